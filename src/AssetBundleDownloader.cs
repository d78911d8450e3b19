/*
 * Downloads a fixed, inspector-set list of asset bundles through the shared AssetBundleManager and
 * reports progress. Awake builds the server URL and the per-bundle flags, so DownloadAssetBundle
 * must be called after it. The coroutine waits for the cache, makes sure the manifest is present
 * and queues every bundle. It then polls each frame until the manager has nothing in flight,
 * counting each bundle the first time it comes back downloaded.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleDownloader : MonoBehaviour {

    public enum DownloadType
    {
        Server, //サーバーからダウンロード
        Streaming //繋がっている前提で
    }

    //ダウンロードするassetbundle
    [SerializeField]
    private string[] downloadAssetBundleList;
    //ダウンロードが終わったか確認するやつら
    private bool[] isDownLoadedAssetBundle;

    //サーバーから持ってくるのか/ビルトインから持ってくるのか
    [SerializeField]
    private DownloadType type;

    //サーバーから持ってくる場合アセットバンドルがあるサーバーのURL
    [SerializeField]
    private string _urlToServer = string.Empty;
	public string urlToServer
    {
        get;private set;
    }

    int progressAseetBundleCount = 0;

    //ローディングが終わったか/それとも中か
    public bool isCompletedDownload
    {
        get;private set;
    }

	void Awake ()
    {
	    // Example: "bundles" and "bundles/" both become "bundles/Android/", so bundle names can be
	    // appended directly.
	    if(!_urlToServer.EndsWith("/"))
        {
            _urlToServer += "/";
        }

        //ビルドしたやつをDLするときにAndroidを先にぶち込んどく
        _urlToServer += "Android/";
        urlToServer = _urlToServer;

        isDownLoadedAssetBundle = new bool[downloadAssetBundleList.Length];
	}

    public float getProgressLoading
    {
        // Fraction of listed bundles counted as downloaded, e.g. 3 of 4 gives 0.75. An empty list
        // gives 0/0, which is NaN for floats.
        get { return (float)progressAseetBundleCount / downloadAssetBundleList.Length; }
    }

    //ダウンロード開始
    public void DownloadAssetBundle()
    {
        StartCoroutine(Download());
    }

    IEnumerator Download()
    {
        isCompletedDownload = false;

        while (!Caching.ready) yield return null;

        // The manager needs the manifest's hashes before it can queue ordinary bundles, so this
        // waits until the manifest request has stored it.
        if(AssetBundleManager.instance.assetBundleManifest == null)
        {
            Debug.Log("マニフェストファイルをダウンロードします");
            AssetBundleManager.instance.DownloadManifest(urlToServer);
            while (AssetBundleManager.instance.assetBundleManifest == null) yield return null;
        }

        Debug.Log("AssetBundleのダウンロードを開始します");

        foreach(var name in downloadAssetBundleList)
        {
            Debug.Log(urlToServer + name + "をダウンロードします");
            AssetBundleManager.instance.DownloadAssetBundle(urlToServer,name);
        }

        // Polls each frame until the manager has no download in flight, then counts once more for
        // the last ones. The per-bundle flag makes sure each bundle is counted once.
        bool isLastCount = false;
        while(!isLastCount)
        {
            isLastCount = AssetBundleManager.instance.isCompletedDownloadAssetBundle;
            for(int i = 0; i < isDownLoadedAssetBundle.Length;i++)
            {
                if (!isDownLoadedAssetBundle[i])
                {
                    string error = string.Empty;
                    //ロードしたやつが無ければヌル帰るおｋ？
                    if (AssetBundleManager.instance.GetDownloadedAssetBundle(downloadAssetBundleList[i], out error) != null)
                    {
                        //ダウンロードできたフラグ立つのと進捗バーの進捗が進む
                        isDownLoadedAssetBundle[i] = true;
                        ++progressAseetBundleCount;
                    }
                }
            }

            yield return null;
        }

        // Bundles whose download failed are never counted, so progress can end below 1 when this
        // turns true.
        isCompletedDownload = true;
    }
}

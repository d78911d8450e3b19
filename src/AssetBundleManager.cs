using UnityEngine;
using System.Collections.Generic;

public class DownloadedAssetBundle
{
    public AssetBundle assetBundle
    {
        get;set;
    }

    public int refCount
    {
        get;set;
    }

    public DownloadedAssetBundle(AssetBundle assetBundle)
    {
        this.assetBundle = assetBundle;
        // Starts at 1; CheckDownloading overwrites it with the number of requests made while the
        // download was in flight.
        refCount = 1;
    }
}

public class AssetBundleManager : MonoBehaviour {

    private static AssetBundleManager _instance = null;
    public static AssetBundleManager instance
    {
        get { return _instance; }
    }

    public AssetBundleManifest assetBundleManifest
    {
        get; set;
    }

    public bool isCompletedDownloadAssetBundle
    {
        // True whenever no WWW is in flight, which also holds before anything has been requested.
        get { return downloadingWWWDic.Count == 0; }
    }

    public bool isCompletedLoadAsset
    {
        get { return inProgressList.Count == 0; }
    }

    public bool isDownloadError
    {
        get { return downloadingErrorDic.Count != 0; }
    }

    private Dictionary<string, DownloadedAssetBundle> downloadedAssetBundleDic;

    private Dictionary<string, WWW> downloadingWWWDic;

    // ダウンロード中に呼ばれた回数 (終わったら参照カウントになる)
    private Dictionary<string, int> downloadingRefCountDic;

    private Dictionary<string, string> downloadingErrorDic;

    /// <summary>
    /// Dependency lists per bundle, recorded only when the manifest lists at least one dependency;
    /// used for error checks and for unloading dependencies together with their bundle.
    /// </summary>
    private Dictionary<string, string[]> dependencies;

    private List<AssetBundleLoadRequestBase> inProgressList;

    private int progressListMax;
    private int downloadingWWWMax;

    // ゲーム開始時なんか呼んでとでも伝えとけ
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            downloadedAssetBundleDic = new Dictionary<string, DownloadedAssetBundle>();
            downloadingWWWDic = new Dictionary<string, WWW>();
            downloadingRefCountDic = new Dictionary<string, int>();
            downloadingErrorDic = new Dictionary<string, string>();

            dependencies = new Dictionary<string, string[]>();
            inProgressList = new List<AssetBundleLoadRequestBase>();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void DeleteManager()
    {
        // Clearing the static reference lets a new instance take over in its own Awake.
        Destroy(gameObject);
        _instance = null;
    }


    public AssetBundleLoadManifestRequest DownloadManifest(string url)
    {
        string assetBundleName = string.Empty;

		// The manifest bundle is named after the platform folder, matching the Android/ suffix
		// that the downloader appends to its URL.
		assetBundleName = "Android";

        DownloadAssetBundleOrManifest(url,assetBundleName,true);
        // The request is queued so that CheckLoading keeps polling it until the manifest asset is
        // loaded and stored.
        AssetBundleLoadManifestRequest request = new AssetBundleLoadManifestRequest(assetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
        inProgressList.Add(request);
        return request;
    }

    // DLしてリストに変更し返しているリクエストをリストに詰める
    public AssetBundleLoadRequestBase LoadAssetFromAssetBundleAsync(string url,string assetBundleName,string assetName,System.Type type)
    {
        AssetBundleLoadRequestBase request = null;
        // The download is queued first so the request can find the bundle once CheckDownloading
        // has finished it.
        DownloadAssetBundle(url,assetBundleName);
        request = new AssetBundleLoadAssetRequest(assetBundleName, assetName, type);
        inProgressList.Add(request);

        return request;
    }

    public Object LoadAsset(string assetBundleName,string assetName)
    {
        string error;
        DownloadedAssetBundle bundle = GetDownloadedAssetBundle(assetBundleName, out error);

        if(bundle == null)
        {
            return null;
        }

        // Synchronous load that returns null if the bundle is not yet downloaded or its download
        // failed.
        return bundle.assetBundle.LoadAsset(assetName);
    }

    public DownloadedAssetBundle GetDownloadedAssetBundle(string assetBundleName,out string error)
    {
        // A recorded error takes precedence over everything else, so a failed bundle always
        // returns null here.
        if (downloadingErrorDic.TryGetValue(assetBundleName, out error))
        {
            Debug.LogError(assetBundleName + " error: " + error);
            return null;
        }

        DownloadedAssetBundle bundle = null;

        //ダウンロード済みのバンドルファイルが無ければヌル帰るよ
        if (!downloadedAssetBundleDic.TryGetValue(assetBundleName, out bundle))
        {
            return null;
        }

        string[] dependences = null;
        if (!dependencies.TryGetValue(assetBundleName, out dependences))
        {
            return bundle;
        }

        // Dependency problems are only logged; once the bundle itself is in the downloaded
        // dictionary, it is returned.
        foreach (var nameItem in dependences)
        {
            if (downloadingErrorDic.TryGetValue(nameItem, out error))
            {
                Debug.LogError("依存ファイルのダウンロードに失敗しています");
                return bundle;
            }

            DownloadedAssetBundle dependentBundle = null;
            downloadedAssetBundleDic.TryGetValue(nameItem, out dependentBundle);
            if (dependentBundle == null)
            {
                return bundle;
            }
        }

        return bundle;
    }

    // マニフェストファイルかアセットバンドルのどっちか呼べ
    bool DownloadAssetBundleOrManifest(string url, string assetBundleName, bool isDonwloadingAssetBundleManifest)
    {
        // 既にDLしてたら帰っちまえ
        DownloadedAssetBundle bundle = null;
        // Returns true when the name was already handled (downloaded, in flight, or skipped
        // because the manifest is missing). Returns false when a new WWW was made or the manifest
        // WWW failed at once; callers use false to queue dependencies.
        downloadedAssetBundleDic.TryGetValue(assetBundleName, out bundle);
        if (bundle != null)
        {
            Debug.Log(assetBundleName + "はすでにダウンロード済みです");
            // A repeat request after completion still counts as a reference, so it needs a
            // matching unload.
            bundle.refCount++;
            return true;
        }

        // DLしているかチェックするべ
        if (downloadingWWWDic.ContainsKey(assetBundleName))
        {
            // Already in flight: counted, and returning true stops the caller from queueing the
            // dependencies a second time.
            downloadingRefCountDic[assetBundleName]++;
            return true;
        }

        // そのまま、WWWをつくる
        WWW download = null;
        if (isDonwloadingAssetBundleManifest)
        {
            // マニフェストをダウンロードしている場合は、直接
            download = new WWW(url + assetBundleName);
            // The manifest WWW is checked right after construction. An error here shows the
            // ErrorCanvas prefab and leaves nothing in the downloading dictionary.
            if (!string.IsNullOrEmpty(download.error))
            {
                Debug.Log(download.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
                return false;
            }
        }
        else
        {
            // 通常のアセットバンドルをダウンロードしているなら、前のキャッシュを参照するか、ダウンロード
            if (assetBundleManifest == null)
            {
                Debug.LogError("マニフェストファイルがダウンロードされていません");
                return true;
            }

            Debug.Log("Start to load "  + assetBundleName + " : " +
            assetBundleManifest.GetAssetBundleHash(assetBundleName));  //ここでエラーが出た場合マニフェストがちゃんと読み込めていないのが原因だろう

            // The version is the manifest's hash for the bundle, so an unchanged bundle comes from
            // Unity's cache and a changed one is downloaded again.
            download = WWW.LoadFromCacheOrDownload(url + assetBundleName, assetBundleManifest.GetAssetBundleHash(assetBundleName),0);
        }

        downloadingWWWDic.Add(assetBundleName, download);
        // This is the first reference. Further requests while the download is in flight increment
        // it, and CheckDownloading copies the total into the bundle.
        downloadingRefCountDic[assetBundleName] = 1;

        return false;
    }

    // DLかましてから依存関係ないか調べてっとね
    public void DownloadAssetBundle(string url, string assetBundleName)
    {
        bool isAlreadyProcessed = DownloadAssetBundleOrManifest(url, assetBundleName, false);

        // もし既に走ってたら何もすんな 一回DLしてんだからいいたろ
        if (!isAlreadyProcessed)
        {
            // Dependencies are queued only when this call started a fresh download, so repeated
            // requests do not add references to them again.
            DownloadDependencies(url, assetBundleName);
        }
    }

    // やっとるか確認して実行する
    void DownloadDependencies(string url, string assetBundleName)
    {
        if (assetBundleManifest == null)
        {
            Debug.LogError("マニフェストファイルがダウンロードされていません");
            return;
        }

        string[] downloadningAssetBundles = assetBundleManifest.GetAllDependencies(assetBundleName);

        if(downloadningAssetBundles.Length == 0)
        {
            Debug.Log("依存ファイルはありません");
            return;
        }

        //　ディクショナリに依存関係ファイルを追加
        dependencies[assetBundleName] = downloadningAssetBundles;
        foreach (string downloadAssetBundleName in downloadningAssetBundles)
        {
            // Each dependency gets its own reference, either through a new download or an
            // increment on an existing one.
            DownloadAssetBundleOrManifest(url, downloadAssetBundleName, false);
        }
    }

    // 特定BundleUnLoad
    void UnloadAssetBundle(string assetBundleName)
    {
        string error = string.Empty;
        DownloadedAssetBundle bundle = GetDownloadedAssetBundle(assetBundleName, out error);

        if (bundle == null)
        {
            Debug.Log(assetBundleName + "はダウンロードされていません");
            return;
        }

        // Unload(false) frees the bundle but leaves assets already loaded from it in memory.
        if (--bundle.refCount == 0)
        {
            Debug.Log(assetBundleName + "をアンロードします");
            bundle.assetBundle.Unload(false);

            downloadedAssetBundleDic.Remove(assetBundleName);
        }
    }

    // 全Unloadしたよ
    public void UnloadAllAssetBundle()
    {
        List<string> bundleNames = new List<string>();

        //古いデータ開放してメモリ確保しよ作戦
        List<string> downloadingBundles = new List<string>(downloadedAssetBundleDic.Keys);
        foreach(string name in downloadingBundles)
        {
            DownloadedAssetBundle bundle = downloadedAssetBundleDic[name];
            if(--bundle.refCount == 0)
            {
                Debug.Log(name + "をアンロードします");
                bundle.assetBundle.Unload(false);
                downloadedAssetBundleDic.Remove(name);
            }
        }

        //依存ファイルをバンドル名のリストに登録
        foreach(KeyValuePair<string,string[]> pair in dependencies)
        {
            bundleNames.Add(pair.Key);
        }

        // Example: bundle A with refCount 1 depends on B with refCount 1. The first loop drops
        // both to zero and unloads them. This pass then finds A gone, logs B as not downloaded,
        // and clears A's dependency entry.
        foreach (string name in bundleNames)
        {
            UnloadAssetBundleAndDependence(name);
        }
    }


    public void UnloadAssetBundleAndDependence(string assetBundleName)
    {
        UnloadAssetBundle(assetBundleName);
        //本体がまだ使われているなら依存ファイルは残す
        if (!downloadedAssetBundleDic.ContainsKey(assetBundleName)) { UnloadDependencies(assetBundleName); }
    }

    // 依存ファイルをアンロードして登録から外す
    void UnloadDependencies(string assetBundleName)
    {
        string[] dependences = null;
        if (!dependencies.TryGetValue(assetBundleName, out dependences))
        {
            return;
        }

        foreach (var dependence in dependences)
        {
            UnloadAssetBundle(dependence);
        }

        dependencies.Remove(assetBundleName);
    }

    void Update()
    {
        // Downloads are settled before loads, so a request can see a bundle that finished in the
        // same frame.
        CheckDownloading();
        CheckLoading();
    }

    // ダウンロードしている奴らを監視してるよ
    void CheckDownloading()
    {
        List<string> finishedDownloadingBundles = new List<string>();
        foreach (KeyValuePair<string, WWW> pair in downloadingWWWDic)
        {
            WWW download = pair.Value;

            // Errors are checked before isDone, so a failed WWW goes to the error dictionary and
            // never to the downloaded one.
            if (!string.IsNullOrEmpty(download.error))
            {
                Debug.LogError(download.url + "のダウンロードに失敗しました");
                Debug.LogError("error : " + download.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));

                // ダウンロードに失敗した場合
                downloadingErrorDic[pair.Key] = download.error;
                finishedDownloadingBundles.Add(pair.Key);
                continue;
            }

            if (download.isDone)
            {
                Debug.Log(download.url + "のダウンロードに成功しました");
                // ダウンロードに成功した場合、アセットバンドルを作成し、辞書に登録する
                DownloadedAssetBundle downloadedAssetBundle = new DownloadedAssetBundle(download.assetBundle);
                // Example: a bundle requested three times while downloading gets refCount 3 and
                // needs three unloads.
                downloadedAssetBundle.refCount = downloadingRefCountDic[pair.Key];

                downloadedAssetBundleDic.Add(pair.Key, downloadedAssetBundle);

                finishedDownloadingBundles.Add(pair.Key);
            }
        }

        // WWWクラスは解放する
        foreach (string assetBundleName in finishedDownloadingBundles)
        {
            WWW download = downloadingWWWDic[assetBundleName];
            downloadingWWWDic.Remove(assetBundleName);
            downloadingRefCountDic.Remove(assetBundleName);
            download.Dispose();
        }
    }

    // ロード
    void CheckLoading()
    {
        //実行完了したら回すリスト
        List<int> finishedIndex = new List<int>();

        //リストのosizeが変わっていれば・・・
        if(progressListMax < inProgressList.Count)
        {
            progressListMax = inProgressList.Count;
        }

        //リストを制覇していくお！
        for (int i = 0; i < inProgressList.Count; i++)
        {
            // LoadRequest returns true while the request still has to wait, so only false marks it
            // finished.
            bool isNotDone = inProgressList[i].LoadRequest();
            
            if (!isNotDone)
            {
                finishedIndex.Add(i);
            }
        }

        //リストから消してあげる
        for (int i = finishedIndex.Count - 1; i >= 0; i--)
        {
            // Indices are removed from the highest down, e.g. 3 then 1, so earlier removals do not
            // shift the ones still to be removed.
            inProgressList.RemoveAt(finishedIndex[i]);
        }
    }

	//アセットバンドルがダウンロードされていてかつ依存関係のファイルにダウンロード失敗したやつらがなければtrue返す
	//bundleName → neko/neko0/neko.unity3d  
    public bool IsDownloaded(string bundleName)
    {
        string error;
        return GetDownloadedAssetBundle(bundleName, out error) != null;
    }
}

/*
 * Downloads a version text file on Awake and polls it once per frame for up to 10 seconds. On
 * success it stores the server's and the installed version in GameManager and compares them. A
 * timeout or a request error instantiates the ErrorCanvas prefab from Resources. Restart clears
 * the static flag and downloads again. isLoading becomes true after a success or a timeout, but
 * not after a request error. isLatestVersion stays false until a successful comparison sets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 最新バージョンの確認
/// </summary>
public class VersionCheck: MonoBehaviour
{
    [SerializeField]
    bool isStreaming;
    [SerializeField]
    string urlToServer = string.Empty;
    [SerializeField]
    string textFileName = string.Empty;
    string loadUrl = string.Empty;

    /// <summary>
    /// Static, so it is shared by every instance and survives scene changes; Awake resets it before
    /// downloading.
    /// </summary>
    static bool _isLoading = false;
    public static bool isLoading { get { return _isLoading; } }
    public static bool isLatestVersion { get; private set; }

	void Awake ()
    {
        _isLoading = false;                 //疎通確認中
        LoadLatestVersion();
	}

    /// <summary>
    /// 最新バージョン情報の取得
    /// </summary>
    void LoadLatestVersion()
    {
        // While the flag is true no new download starts; Restart clears it first.
        if (!_isLoading)
        {
            isLatestVersion = false;        //サーバーの情報が確認できるまでfalseにしておく(アクセスできないときなど)
            // The server base gets the "Android/" folder; with isStreaming set, the whole base is
            // replaced by AssetBundleUtility's download path.
            loadUrl = urlToServer + "Android/";
            if (isStreaming) { loadUrl = AssetBundleUtility.GetDownloadPath(); }        //StreamingAssetsを参照
            DownloadLatestVersionText();
        }
    }

    /// <summary>
    /// サーバーから最新のバージョン情報テキストをダウンロードする
    /// </summary>
    void DownloadLatestVersionText() { StartCoroutine(StartDownload(loadUrl + textFileName)); }

    /// <summary>
    /// ゲーム内にダウンロードがスタートしたときの処理
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    IEnumerator StartDownload(string url)
    {
        Debug.Log(url + "からダウンロードします");
        // The using block disposes the request when the coroutine finishes, including through the
        // yield break on timeout.
        using(WWW www = new WWW(url))
        {
            // Real time is unaffected by timeScale, so the 10-second limit still holds while the
            // game is paused.
            float endTime = Time.realtimeSinceStartup + 10f;        //10秒後
            while (!www.isDone)
            {
                //時間内に接続できないとタイムアウト
                if(Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("タイムアウトしました");
                    // The flag is set on timeout too, so later LoadLatestVersion calls are ignored
                    // until Restart.
                    _isLoading = true;
                    Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100f));
                // wwwをyieldすると完了まで待ってしまうので1フレームずつ待つ
                yield return null;
            }

            // On a request error, neither the flag nor the GameManager versions change, and
            // isLatestVersion stays false.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            }
            else
            {
                Debug.Log(url + "からのダウンロードに成功しました");
                string text = www.text;
                _isLoading = true;
                //バージョンチェック
                GameManager.instance.ApplicationVersion = text;
                Debug.Log("最新のバージョンは" + text + "です");
                GameManager.instance.BeforeApplicationVersion = Application.version;
                Debug.Log("現在インストールされているバージョンは" + Application.version + "です");
                isLatestVersion = IsLatestVersion(text);
                string sysText = isLatestVersion ? "最新版です" : "最新版ではありません";
                Debug.Log(sysText);
            }
        }
    }

    /// <summary>
    /// テキストの情報をみて、最新バージョンかどうかを判定
    /// </summary>
    /// <param name="latestVersionText">テキストから取得した最新バージョン文字列</param>
    /// <returns>最新バージョンならtrue</returns>
    bool IsLatestVersion(string latestVersionText)
    {
        //versionという値があれば、Android, iPhoneのバージョン名(1.0.xx)
        //なければバージョンコード(setで設定した3桁の数値)
        string searchText = Application.version.Contains(".") ? "Version:" : "Build:";
        Debug.Log(searchText);
        int index = latestVersionText.IndexOf(searchText);
        // Keeps the text after the key up to the first newline. For example,
        // "Version:1.2.3\nBuild:105" with the "Version:" key gives "1.2.3".
        string latestString = latestVersionText.Substring(index + searchText.Length);     //バージョンだけを抜き出す
        if(latestString.IndexOf("\n") != -1) { latestString = latestString.Remove(latestString.IndexOf("\n")); }        //改行を取り除く
        Debug.Log(latestString);
        char[] delimitter = { '.' };        //ドットで区切って数値化する
        string[] latestVersionparts = latestString.Split(delimitter, System.StringSplitOptions.RemoveEmptyEntries);        //最新バージョンの数値リスト
        string[] currentVersionparts = Application.version.Split(delimitter, System.StringSplitOptions.RemoveEmptyEntries); //アプリケーションバージョンの数値リスト
        int latestVersionNum = 0;
        int currentVersionNum = 0;      //合計値
        for (int i = 0; i < latestVersionparts.Length; i++)
        {
            int _index = latestVersionparts.Length - 1 - i;
            // Each part is weighted by 100 to the power of its place from the right among the
            // server's parts. Server 1.2.10 gives 10000+200+10 = 10210, installed 1.2.9 gives
            // 10209, so the app is not the latest.
            latestVersionNum += int.Parse(latestVersionparts[i]) * (int)Mathf.Pow(100f, _index);         //掛け算で位が繰り上がるの防止
            // The loop is bounded by the server's part count; a part the installed version lacks
            // counts as 0.
            if (i < currentVersionparts.Length) { currentVersionNum += int.Parse(currentVersionparts[i]) * (int)Mathf.Pow(100f, _index); }       //掛け算で位が繰り上がるの防止
        }
        // Equal totals, or an installed total above the server's, count as up to date.
        if (latestVersionNum > currentVersionNum) { return false; }         //最新バージョンの方が大きい(更新が必要)
        return true;
    }

    /// <summary>
    /// 再起動
    /// </summary>
    public void Restart()
    {
        // Clearing the flag lets LoadLatestVersion pass its guard and start a new download.
        _isLoading = false;         //やり直し
        LoadLatestVersion();
    }
}

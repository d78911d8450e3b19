/*
 * Shows the caution screen for at least waitTime seconds and waits until VersionCheck.isLoading is
 * true. It then acts once on VersionCheck.isLatestVersion: it either fades to the title scene over
 * 0.3 seconds or shows the update notice. isDone stops Update after that one decision, and Restart
 * clears isDone and the timer so the wait and the check run again.
 */
using UnityEngine;

/// <summary>
/// 最初のシーン。注意書きを見せている間にバージョンを確認し、
/// 最新ならタイトルへ、古ければアップデートのお知らせを出す
/// </summary>
public class CautionScene : MonoBehaviour
{
    //アップデートのお知らせ
    [SerializeField]
    private GameObject updateInfo;

    [SerializeField]
    private string titleScene = "Title";

    //注意書きを見せる時間
    [SerializeField]
    private float waitTime = 1.0f;

    private float timer;
    private bool isDone;

    void Awake()
    {
        timer = 0f;
        isDone = false;
        updateInfo.SetActive(false);
    }

    void Update()
    {
        if (isDone) { return; }
        timer += Time.deltaTime;
        // 確認が終わるまで待つ(通信エラーのときはエラー画面を出したまま待つ)
        if (timer < waitTime || !VersionCheck.isLoading) { return; }
        // Set before branching, so the scene load or the notice is triggered only once per wait.
        isDone = true;
        if (VersionCheck.isLatestVersion)
        {
            GameManager.instance.LoadScene(titleScene, 0.3f);
        }
        else
        {
            updateInfo.SetActive(true);
        }
    }

    /// <summary>
    /// お知らせを閉じて、もう一度確認を待つ
    /// </summary>
    public void Restart()
    {
        updateInfo.SetActive(false);
        timer = 0f;
        isDone = false;
    }
}

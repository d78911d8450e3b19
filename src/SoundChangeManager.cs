/*
 * Picks background music from the loaded scene for the whole session. The first instance registers
 * with ManagerList, caches the AudioManager and survives scene loads, while later copies destroy
 * themselves. Update polls the scene name each frame and, when it changes, flags
 * AudioManager.executeUpdate and calls ChangeBGM with that scene's music kind; nowPlayBGM tracks
 * what is playing so repeats are skipped.
 */
using UnityEngine;

public class SoundChangeManager : MonoBehaviour
{
    /// <summary>
    /// Values index bgmName, so the names must be listed in this order; NONE marks nothing playing
    /// and StopBGM and ReStartBGM never use it as an index.
    /// </summary>
    public enum BGM_KIND
    {
        MAIN_MENU,
        PUZZLE,
        RESULT_01,
        GATYA,
        NONE
    }

    private static SoundChangeManager _instance = null; // このクラスのインスタンス
    private string sceneName;
    private string oldSceneName;

    // オーディオマネージャ
    private AudioManager audioManager;

    // BGMの名前配列
    [SerializeField] public string[] bgmName;

    // ゲームシーン読み込みが完了しているか
    private bool isReady = false;

    // ゲームシーンが停止しているか
    private bool stop = false;

    // プレイしているBGMの種類
    private BGM_KIND nowPlayBGM = BGM_KIND.NONE;


    public static SoundChangeManager instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            ManagerList.instance.SetManagerList(typeof(SoundChangeManager).Name, this.gameObject);
            audioManager = FindObjectOfType<AudioManager>();
            DontDestroyOnLoad(this.gameObject);
            //↑gameObjectを渡す
        }
        else
        {
            Destroy(this.gameObject);
            //↑gameObjectを渡す
        }
    }

    private void Update()
    {
        sceneName = Application.loadedLevelName;

        // oldSceneName starts null, so the first frame always picks music; scenes not listed keep
        // whatever is playing.
        if (sceneName != oldSceneName)
        {
            audioManager.executeUpdate = true;
            if (sceneName == "Login Bonus")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }
            if (sceneName == "Main")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }
            if (sceneName == "Init")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }
            if (sceneName == "GameMain")
            {
                ChangeBGM(BGM_KIND.PUZZLE);
            }
            if (sceneName == "Result")
            {
                ChangeBGM(BGM_KIND.RESULT_01);
            }
            if (sceneName == "Gatya")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }
            if (sceneName == "GatyaOpen")
            {
                ChangeBGM(BGM_KIND.GATYA);
            }
        }
        //前回ロードしたシーン名を更新
        oldSceneName = sceneName;
    }

    //BGMの変更
    public void ChangeBGM(BGM_KIND bgmKind, bool isBool = true)
    {
        // Moving from Main to Gatya keeps MAIN_MENU playing uninterrupted, since the kind is
        // unchanged.
        if (nowPlayBGM != bgmKind)
        {
            if (nowPlayBGM != BGM_KIND.NONE) audioManager.StopBGM(bgmName[(int)nowPlayBGM]);
            audioManager.PlayBGM(bgmName[(int)bgmKind], isBool);
            nowPlayBGM = bgmKind;
        }
    }

    // BGMを止める
    public void StopBGM()
    {
        // nowPlayBGM is kept, so ReStartBGM resumes the same track, and a ChangeBGM to that kind
        // while stopped is skipped.
        if (nowPlayBGM != BGM_KIND.NONE) audioManager.StopBGM(bgmName[(int)nowPlayBGM]);
    }

    // 停止したBGMを再開させる
    public void ReStartBGM(bool isBool = true)
    {
        if (nowPlayBGM != BGM_KIND.NONE) audioManager.PlayBGM(bgmName[(int)nowPlayBGM], isBool);
    }
}

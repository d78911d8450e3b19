/*
 * Holds the app-wide state that lives across scenes: the tutorial state stored under
 * TutorialState, the debug flag, both version strings and, created on demand, the user ID and
 * start-up date components. Scene changes go through FadeManager. Start reads the tutorial state
 * from SaveData, so SaveData.instance must exist by then, and SetTutorialState writes it back.
 */
using UnityEngine;
using System;

/// <summary>
/// シーンをまたいで残るゲーム全体の管理クラス
/// シーン遷移、チュートリアルの状態、ユーザーID、バージョン情報を持つ
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager _instance = null;
    public static GameManager instance { get { return _instance; } }

    /// <summary>
    /// チュートリアルの状態 "TutorialState" にintで保存する
    /// </summary>
    public enum TUTORIAL_STATE
    {
        TUTORIAL_BEFORE,    //チュートリアル前
        TUTORIAL_END,       //チュートリアル終了
        OPENING,            //オープニングからやり直し
    }

    public const string TUTORIAL_STATE_KEY = "TutorialState";

    public TUTORIAL_STATE tutorialState { get; private set; }

    [SerializeField]
    private bool debugFlag = false;

    private UserIDManager userIDManager;
    private ApplicationData applicationData;

    //サーバーにある最新のバージョン
    public string ApplicationVersion { get; set; }
    //インストールされているバージョン
    public string BeforeApplicationVersion { get; set; }

    void Awake()
    {
        if (_instance == null)
        {
            // Only the first instance survives and keeps its version values; later copies destroy
            // themselves.
            _instance = this;
            DontDestroyOnLoad(gameObject);
            ApplicationVersion = string.Empty;
            // The installed version comes from Application.version, while ApplicationVersion stays
            // empty until something assigns it.
            BeforeApplicationVersion = Application.version;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // A missing entry defaults to TUTORIAL_BEFORE; the stored int is cast straight to the
        // enum.
        tutorialState = (TUTORIAL_STATE)SaveData.instance.LoadInt(TUTORIAL_STATE_KEY, (int)TUTORIAL_STATE.TUTORIAL_BEFORE);
    }

    /// <summary>
    /// セーブデータが使えるようになってから作る
    /// </summary>
    UserIDManager UserIDs
    {
        get
        {
            // The component is added on first use, so userID, CreateID and the start-up dates all
            // create it lazily.
            if (userIDManager == null) { userIDManager = gameObject.AddComponent<UserIDManager>(); }
            return userIDManager;
        }
    }

    ApplicationData AppData
    {
        get
        {
            // Same lazy creation for ApplicationData: the first read of either start-up date adds
            // it.
            if (applicationData == null) { applicationData = gameObject.AddComponent<ApplicationData>(); }
            return applicationData;
        }
    }

    public uint userID { get { return UserIDs.userID; } }

    public DateTime firstStartUpDate { get { return AppData.firstStartUpDate; } }

    public DateTime latestStartUpDate { get { return AppData.latestStartUpDate; } }

    public void CreateID(UserIDManager.IDNumber num)
    {
        UserIDs.CreateID(num);
    }

    public void SetTutorialState(TUTORIAL_STATE state)
    {
        tutorialState = state;
        // The state is stored as its int value, matching the cast in Start.
        SaveData.instance.Save(TUTORIAL_STATE_KEY, (int)state);
    }

    public bool GetDebugFlag()
    {
        return debugFlag;
    }

    /// <summary>
    /// フェードしてからシーンを読み込む。フェード中の呼び出しは無視する
    /// </summary>
    public void LoadScene(string scene, float fadeTime)
    {
        // Goes through FadeManager.Fade, so a call made while a fade is running is ignored.
        FadeManager.instance.Fade(scene, fadeTime);
    }
}

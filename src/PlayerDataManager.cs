/*
 * Keeps the player's leader, login streak, fish, gacha tickets and best records in memory, backed
 * by SaveData. Init must run before saving matters: until it has loaded, the pause and quit hooks
 * skip writing fish. Nekokan is handled through PurchasableCurrencyManager, and the exchange
 * methods combine both sides.
 */
using UnityEngine;
using System;

/// <summary>
/// プレイヤーのデータ(リーダー、ログイン、おさかな、ガチャチケット、記録)を持つ
/// ねこ缶はPurchasableCurrencyManagerが持っているので、そちらに任せる
/// </summary>
public class PlayerDataManager : MonoBehaviour
{
    private static PlayerDataManager _instance = null;
    public static PlayerDataManager instance { get { return _instance; } }

    private const string LOGIN_DAY_KEY = "LOGINDAY";                        //LoginBonusが書くログイン日
    private const string CONTINUE_LOGIN_KEY = "CountContinueLoginKey";      //連続ログイン日数
    private const string TWEET_KEY = "TweetKey";                            //ツイートボーナス

    private NekoData.NekoID _leader;
    public NekoData.NekoID leader
    {
        get { return _leader; }
        set { _leader = value; }
    }

    public bool isTodayLoginFirst { get; private set; }
    public int countContinueLogin { get; private set; }

    public int fishNum { get; private set; }
    public int gatyaTicketNum { get; private set; }

    public int playCount { get; private set; }
    public int highScore { get; private set; }
    public NekoData.NekoID highScoreNeko { get; private set; }
    public int vestConnect { get; private set; }
    public int vestCombo { get; private set; }
    public int vestFish { get; private set; }
    public int isTweet { get; private set; }

    //Initで読み込むまでは保存しない(0で上書きしてしまうので)
    private bool isInit = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// セーブデータから読み込む
    /// </summary>
    public void Init()
    {
        SaveData save = SaveData.instance;
        // The leader defaults to ID_NEKO1 when nothing is stored.
        _leader = (NekoData.NekoID)save.LoadInt(SaveData.LEADER_NEKO_KEY, (int)NekoData.NekoID.ID_NEKO1);
        countContinueLogin = save.LoadInt(CONTINUE_LOGIN_KEY, 0);
        fishNum = save.LoadInt(SaveData.FISH_NUM_KEY, 0, true);
        gatyaTicketNum = save.LoadInt(SaveData.GATYATICKET_NUM_KEY, 0, true);
        playCount = save.LoadInt(SaveData.PLAY_COUNT_KEY, 0);
        highScore = save.LoadInt(SaveData.HIGH_SCORE_KEY, 0);
        highScoreNeko = (NekoData.NekoID)save.LoadInt(SaveData.HIGH_SCORE_NEKO_KEY, (int)NekoData.NekoID.ID_NEKO1);
        vestConnect = save.LoadInt(SaveData.VEST_CONNECT_KEY, 0);
        vestCombo = save.LoadInt(SaveData.VEST_COMBO_KEY, 0);
        vestFish = save.LoadInt(SaveData.VEST_FISH_KEY, 0);
        isTweet = save.LoadInt(TWEET_KEY, 0);
        // Set only after every value is loaded, so the save hooks can write fish after this point.
        isInit = true;
    }

    /// <summary>
    /// 前回ログインした日と今日を比べる。一日空いたら連続ログインは途切れる
    /// </summary>
    public void UpdateloginDate()
    {
        DateTime today = DateTime.Today;
        DateTime lastDay;
        // Reads PlayerPrefs directly rather than SaveData.
        string text = PlayerPrefs.GetString(LOGIN_DAY_KEY, string.Empty);
        // No stored date, or one that won't parse, counts as the first login of the day and leaves
        // the streak unchanged.
        if (string.IsNullOrEmpty(text) || !DateTime.TryParse(text, out lastDay))
        {
            isTodayLoginFirst = true;
            return;
        }
        // If the last login was yesterday, the streak is kept; if it was the day before yesterday
        // or earlier, it resets to 0. If it was today, isTodayLoginFirst is false.
        isTodayLoginFirst = lastDay.Date != today;
        if (isTodayLoginFirst && lastDay.Date != today.AddDays(-1))
        {
            SetCountContinueLogin(0);
        }
    }

    public void SetCountContinueLogin(int count)
    {
        countContinueLogin = count;
        SaveData.instance.Save(CONTINUE_LOGIN_KEY, count);
    }

    public void GetFish(int num)
    {
        // Fish added here is only in memory until SaveFish, or a pause or quit after Init, writes
        // it.
        fishNum += num;
    }

    public void LostFish(int num)
    {
        fishNum -= num;
        // Never goes below zero; losing more than is held just empties it.
        if (fishNum < 0) { fishNum = 0; }
    }

    public void SaveFish()
    {
        SaveData.instance.Save(SaveData.FISH_NUM_KEY, fishNum, true);
    }

    //アプリが止まる前におさかなを保存する
    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes into pause, not when it resumes.
        if (pauseStatus && isInit) { SaveFish(); }
    }

    void OnApplicationQuit()
    {
        if (isInit) { SaveFish(); }
    }

    public void AddGatyaTicket(int num)
    {
        gatyaTicketNum += num;
        // A negative num can lower the count but not below zero, and the result is saved at once.
        if (gatyaTicketNum < 0) { gatyaTicketNum = 0; }
        SaveData.instance.Save(SaveData.GATYATICKET_NUM_KEY, gatyaTicketNum, true);
    }

    //ねこ缶を増やす(マイナスで減らす)
    public void GetNekocan(int num)
    {
        PurchasableCurrencyManager.instance.AddCurrency(num);
    }

    public int GetNekoCanNum()
    {
        return PurchasableCurrencyManager.instance.currencyCount;
    }

    /// <summary>
    /// ねこ缶をおさかなに交換する。ねこ缶が足りなければfalse
    /// </summary>
    public bool ChangeNekoKanToFish(int nekocan, int fish)
    {
        // Nekokan is checked before anything changes, so a failed exchange leaves both counts
        // alone.
        if (!PurchasableCurrencyManager.instance.IsNekocanEnough(nekocan)) { return false; }
        GetNekocan(-nekocan);
        GetFish(fish);
        SaveFish();
        return true;
    }

    /// <summary>
    /// おさかなをねこ缶に交換する。おさかなが足りなければ何もしない
    /// </summary>
    public void ChangeFishToNekoKan(int fish, int nekocan)
    {
        // The fish check guards the exchange, and fish is saved before nekokan is added.
        if (fishNum < fish) { return; }
        LostFish(fish);
        SaveFish();
        GetNekocan(nekocan);
    }

    public void PlayCountUp()
    {
        playCount++;
        SaveData.instance.Save(SaveData.PLAY_COUNT_KEY, playCount);
    }

    /// <summary>
    /// ハイスコアを更新したらtrue
    /// </summary>
    public bool UpdateHighScore(int score, NekoData.NekoID neko)
    {
        // An equal score does not count as new, so ties keep the earlier record and neko.
        if (score <= highScore) { return false; }
        highScore = score;
        highScoreNeko = neko;
        // The score is written with Set and the neko with Save.
        SaveData.instance.Set(SaveData.HIGH_SCORE_KEY, score);
        SaveData.instance.Save(SaveData.HIGH_SCORE_NEKO_KEY, (int)neko);
        return true;
    }

    public void UpdateVestConnect(int connect)
    {
        // The same pattern holds for the three best records: only a strictly higher value is
        // stored and saved.
        if (connect <= vestConnect) { return; }
        vestConnect = connect;
        SaveData.instance.Save(SaveData.VEST_CONNECT_KEY, connect);
    }

    public void UpdateVestCombo(int combo)
    {
        if (combo <= vestCombo) { return; }
        vestCombo = combo;
        SaveData.instance.Save(SaveData.VEST_COMBO_KEY, combo);
    }

    public void UpdateVestFish(int fish)
    {
        if (fish <= vestFish) { return; }
        vestFish = fish;
        SaveData.instance.Save(SaveData.VEST_FISH_KEY, fish);
    }
}

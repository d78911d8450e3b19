using UnityEngine;
using System;

/// <summary>
/// Reads and records launch dates in PlayerPrefs when it wakes.
/// </summary>
public class ApplicationData : MonoBehaviour {
    /// <summary>
    /// These are PlayerPrefs keys; changing them loses the stored dates.
    /// </summary>
    private const string FIRST_START_UP_KEY = "FirstStartUp"; // 初回起動キー
    private const string PREV_START_UP_KEY = "PrevStartUpKey";    // 前回起動キー
    /// <summary>
    /// 	起動時 (PlayerPrefsはコンストラクタから呼べない)
    /// </summary>
    void Awake()
    {
        // データをロードする
        LoadDate();
    }
    #region プロパティー
    /// <summary>
    /// 	初回起動日を取得する。
    /// </summary>
    /// <value>
    /// 	初回起動日。
    /// </value>
    public DateTime firstStartUpDate
    {
        get;
        private set;
    }
    /// <summary>
    /// 	前回の起動日を取得する。
    /// </summary>
    /// <value>
    /// 	前回の起動日。
    /// </value>
    public DateTime prevStartUpDate
    {
        get;
        private set;
    }
    /// <summary>
    /// 最新の起動日を取得する。
    /// </summary>
    /// <value>
    /// The lastest start up date.
    /// </value>
    public DateTime latestStartUpDate
    {
        get;
        private set;
    }
    /// <summary>
    /// 初回起動かどうかを取得する。
    /// </summary>
    /// <value>
    /// 初回起動の場合は【true】、1回以上起動している場合は【false】を返す。
    /// </value>
    public bool isFirstStartUp
    {
        get;
        private set;
    }
    #endregion
    #region 内部メソッド
    /// <summary>
    /// 	起動日を取得する
    /// </summary>
    private void LoadDate()
    {
        string firstStartUpDateString = PlayerPrefs.GetString(FIRST_START_UP_KEY, string.Empty);
        // A missing key marks this as the first launch. Now is stored, so later launches read that
        // stored value back.
        if (string.IsNullOrEmpty(firstStartUpDateString))
        {
            // 起動日時が取得できない場合、現在日時を初回起動日として記録する
            isFirstStartUp = true;
            // Written with the current culture through ToString and read back with DateTime.Parse,
            // which also uses the current culture.
            firstStartUpDateString = DateTime.Now.ToString();
            PlayerPrefs.SetString(FIRST_START_UP_KEY, firstStartUpDateString);
        }
        // 初回起動日を保存しておく
        firstStartUpDate = DateTime.Parse(firstStartUpDateString);
        Debug.Log("初回起動日は" + firstStartUpDate.ToString() + "です");
        // The stored value is overwritten with now below, so the next launch reads this launch as
        // its previous one.
        string prevStartUpDateString = PlayerPrefs.GetString(PREV_START_UP_KEY, string.Empty);
        Debug.Log("前回の起動日は" + prevStartUpDateString + "です");
        // With no record of a previous launch, now is used and stored.
        if (string.IsNullOrEmpty(prevStartUpDateString))
        {
            // 前回起動日を取得していない場合は現在の起動日を前回起動日として記録する
            prevStartUpDate = DateTime.Now;
            PlayerPrefs.SetString(PREV_START_UP_KEY, prevStartUpDate.ToString());
        }
        else
        {
            // 前回起動日を保存しておく
            prevStartUpDate = DateTime.Parse(prevStartUpDateString);
            PlayerPrefs.SetString(PREV_START_UP_KEY, DateTime.Now.ToString());
        }
        // Always the time of the current launch.
        latestStartUpDate = DateTime.Now;
        Debug.Log("最新の起動日は" + latestStartUpDate.ToString() + "です");
    }
    #endregion
}

/*
 * Runs a daily mission chain from the MissionData children. SetUp must run first: on a new day it
 * picks a random mission and sets count to 1; on the same day it restores the saved count, index
 * and mission progress. After each round, SetDailyMissionScore feeds the round's results into the
 * current mission by its kind. CheckClear then advances count and picks the next mission, until
 * count passes maxCount and both methods stop for the day.
 */
using UnityEngine;
using System;

/// <summary>
/// 日がわりミッション。子のMissionDataから一日に3つまで順番に出す
/// 日付が変わると1つ目から選びなおす
/// </summary>
public class DailyMissionManager : MonoBehaviour
{
    private static DailyMissionManager _instance = null;
    public static DailyMissionManager instance { get { return _instance; } }

    private const string DAY_KEY = "DailyMissionDayKey";        //ミッションを選んだ日
    private const string COUNT_KEY = "DailyMissionCountKey";    //今日の何個目か(1から)
    private const string INDEX_KEY = "DailyMissionIndexKey";    //選んだミッション

    //一日のミッションの数
    [SerializeField]
    private int maxCount = 3;

    private MissionData[] missionList;
    private int count;
    private int index;

    void Awake()
    {
        // Keeps the first instance alive across scenes; any later copy destroys itself.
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
    /// 今日のミッションを読み込む。日付が変わっていたら新しく選ぶ
    /// </summary>
    public void SetUp()
    {
        // Passing true also collects inactive children, so a mission object that is switched off
        // can still be chosen.
        missionList = GetComponentsInChildren<MissionData>(true);
        // The day is compared as a formatted date string, so any difference in that text counts as
        // a new day.
        string today = DateTime.Today.ToString("yyyy/MM/dd");
        if (SaveData.instance.LoadString(DAY_KEY, string.Empty) != today)
        {
            SaveData.instance.Set(DAY_KEY, today);
            count = 1;
            SelectMission();
            return;
        }
        // Same day: count and index come back from the save data, and each mission reloads its own
        // saved progress.
        count = SaveData.instance.LoadInt(COUNT_KEY, 1);
        index = SaveData.instance.LoadInt(INDEX_KEY, 0);
        foreach (MissionData mission in missionList)
        {
            mission.LoadMissionDataForSave();
        }
    }

    void SelectMission()
    {
        // Random.Range with int bounds excludes the upper end, so the index is always valid for a
        // non-empty list. The same mission can be picked again on the next draw.
        index = UnityEngine.Random.Range(0, missionList.Length);
        // The chosen mission starts uncleared with its score reset before count, index and the
        // mission itself are stored.
        missionList[index].clearFlag = false;
        missionList[index].ResetScore();
        SaveData.instance.Set(COUNT_KEY, count);
        SaveData.instance.Set(INDEX_KEY, index);
        missionList[index].Save();
    }

    public int GetDailyMissionCount()
    {
        return count;
    }

    public MissionData GetDailyMissionData()
    {
        return missionList[index];
    }

    /// <summary>
    /// 終わったラウンドの結果をミッションに足す
    /// </summary>
    public void SetDailyMissionScore()
    {
        // Once the day's missions are done count is maxCount + 1, so no more progress is added.
        // With maxCount 3, count goes 1, 2, 3 and becomes 4 after the third clear.
        if (count > maxCount) { return; }
        MissionData mission = missionList[index];
        PuzzleDataManager data = PuzzleDataManager.instance;
        switch (mission.kind)
        {
            case MissionData.MissionKind.NEKOERASE:
            case MissionData.MissionKind.NEKOERASECATEGORY:
                // Each entry pairs a neko ID with the number erased in the round. Both neko-erase
                // kinds receive the same per-neko data.
                foreach (var erased in data.GetRemovableBall())
                {
                    mission.AddNormaNekoErase(NekoDataManager.instance.GetNekoData(erased.Key), erased.Value);
                }
                break;
            case MissionData.MissionKind.SKILLUSECOUNT:
                // Skill use is credited to the current leader's neko data.
                mission.AddNormaSkillUse(NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader), data.GetSkillCount());
                break;
            case MissionData.MissionKind.BUMBUSECOUNT:
                foreach (var used in data.GetUseBumbNum())
                {
                    mission.AddNormaBumbUse(used.Key, used.Value);
                }
                break;
            case MissionData.MissionKind.CONNECTNUM:
                mission.AddNormaConnectNum(data.GetConnectMax());
                break;
            case MissionData.MissionKind.SCORE:
                mission.AddNormaScore(data.GetScore());
                break;
            case MissionData.MissionKind.COMBO:
                mission.AddNormaComboNum(data.GetComboMax());
                break;
            case MissionData.MissionKind.FISHNUM:
                mission.AddNormaFishNum(data.GetFishNum());
                break;
            case MissionData.MissionKind.PLAYCOUNT:
                mission.AddPlayCount();
                break;
        }
    }

    /// <summary>
    /// メイン画面で達成を確認する。達成したら報酬をプレゼントボックスへ送り、次のミッションへ
    /// </summary>
    public void CheckClear()
    {
        // missionList stays null until SetUp runs, so this guard also covers a call made before
        // SetUp.
        if (missionList == null || count > maxCount) { return; }
        // CheckClear on the mission takes the daily-bonus reason; when it returns false, count
        // stays as it is.
        if (!missionList[index].CheckClear(PresentData.Reason.REASON_DAILY_BONUS)) { return; }
        count++;
        // With maxCount 3: a clear at count 2 makes it 3 and selects the third mission, while a
        // clear at count 3 makes it 4, which is only saved.
        if (count <= maxCount)
        {
            SelectMission();
        }
        else
        {
            SaveData.instance.Save(COUNT_KEY, count);
        }
    }
}

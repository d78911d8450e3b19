/*
 * Holds the statistics of one puzzle run: combo, score, fish, balls removed per cat, skill uses,
 * connection, Bumb counts per kind, replacements and the leader cat. Set and Add calls write them,
 * Get calls read them, and two totals sum the dictionaries. The first instance resets everything
 * in Awake and reads the leader from NekoDataManager and PlayerDataManager, so those instances
 * must already be set. A duplicate destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleDataManager : MonoBehaviour {

    private static PuzzleDataManager _instance = null;

    private int comboMax;
    private int score;
    private int fishNum;
    private Dictionary<NekoData.NekoID, int> removableBallNum;
    private int skillCount;
    private int connextMax;
    private Dictionary<Bumb.Kind, int> useBumbNum;
    private NekoData leader;
    private int replacementCount;

    public static PuzzleDataManager instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            SetUp();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void SetUp()
    {
        comboMax = 0;
        score = 0;
        fishNum = 0;
        skillCount = 0;
        replacementCount = 0;
        connextMax = 0;
        leader = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
        removableBallNum = new Dictionary<NekoData.NekoID, int>();
        useBumbNum = new Dictionary<Bumb.Kind, int>();
        // Seeds counts for kinds 0 to 4, so AddUseBumbNum can increment through the indexer. A
        // kind outside those five is not a key, and incrementing it throws KeyNotFoundException.
        for (int i = 0; i < 5; i++)
        {
            useBumbNum.Add((Bumb.Kind)i, 0);
        }
    }

    /// <summary>
    /// Overwrites the stored value without comparing, so keeping the maximum is up to the caller;
    /// SetConnectMax works the same way.
    /// </summary>
    public void SetComboMax(int combo)
    {
        comboMax = combo;
    }

    public void SetScore(int score)
    {
        this.score = score;
    }

    public void SetFishNum(int fish)
    {
        fishNum = fish;
    }

    public void AddSkillCount()
    {
        skillCount++;
    }

    public void SetConnectMax(int connect)
    {
        connextMax = connect;
    }

    /// <summary>
    /// Keeps the caller's dictionary itself, so later changes the caller makes show up in
    /// GetRemovableBall and in the total.
    /// </summary>
    public void SetRemovableBall(Dictionary<NekoData.NekoID, int> removable)
    {
        removableBallNum = removable;
    }

    public void AddUseBumbNum(Bumb.Kind bumb)
    {
        useBumbNum[bumb]++;
    }

    public void AddReplacementCount()
    {
        replacementCount++;
    }

    public int GetComboMax()
    {
        return comboMax;
    }

    public int GetScore()
    {
        return score;
    }

    public int GetConnectMax()
    {
        return connextMax;
    }

    public int GetFishNum()
    {
        return fishNum;
    }

    public int GetSkillCount()
    {
        return skillCount;
    }

    /// <summary>
    /// Returns the stored dictionary itself, as GetUseBumbNum also does, so edits by the caller
    /// change the recorded statistics.
    /// </summary>
    public Dictionary<NekoData.NekoID, int> GetRemovableBall()
    {
        return removableBallNum;
    }

    public Dictionary<Bumb.Kind, int> GetUseBumbNum()
    {
        return useBumbNum;
    }

    public int GetReplacementCount()
    {
        return replacementCount;
    }

    /// <summary>
    /// Sums every per-cat count. For counts of 3 and 5 it returns 8, and an empty dictionary gives
    /// 0.
    /// </summary>
    public int GetRemovableBallTotal()
    {
        int count = 0;
        foreach(int num in removableBallNum.Values)
        {
            count += num;
        }
        return count;
    }

    public int GetUseBumbTotal()
    {
        int count = 0;
        foreach(int num in useBumbNum.Values)
        {
            count += num;
        }
        return count;
    }

    public NekoData GetNekoData()
    {
        return leader;
    }
}

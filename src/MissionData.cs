/*
 * Tracks one mission's progress, clear state and reward, stored in SaveData under saveKey.
 * Gameplay calls one of the AddNorma methods to raise score, either by adding counts or by keeping
 * the highest single value. CheckClear then folds score into totalScore and writes both. On the
 * first call where GetScore reaches boundary, it sets clearFlag and queues the reward in
 * PresentStock. LoadMissionDataForSave restores the flag, and restores totalScore for cumulative
 * missions only; SetUp and ClearImageSet show that state on the attached button and its "clear"
 * child.
 */
using UnityEngine;

public class MissionData : MonoBehaviour
{
    public enum MissionKind
    {
        NEKOERASE,  //ねこを消す
        NEKOERASECATEGORY,                      //ねこを消す(カテゴリ)
        SKILLUSECOUNT,                      //スキルを使う
        BUMBUSECOUNT,                       //ボムを使う
        CONNECTNUM,                     //一度にコネクトする
        SCORE,      //ハイスコア
        COMBO,      //連鎖数
        FISHNUM,    //おさかな獲得数
        PLAYCOUNT,    //あそんだ回数
    }

    int _index;       //何番目のミッションか
    public bool clearFlag;          //達成かどうか
    public MissionKind kind;
    public NekoCategory.CategoryKind categoryKind;
    public NekoCategory.NekoColor nekoColor;
    public NekoCategory.Ornaments nekoOrnaments;
    public NekoCategory.Appearance nekoAppearance;
    public NekoCategory.Skill nekoSkill;
    public Bumb.Kind bumbKind;
    public int boundary;            //達成条件(ねこがn匹消えたか)

    public string saveKey;

    [SerializeField]
    private PresentData.Kind presentKind = PresentData.Kind.NONE;
    [SerializeField]
    private NekoData.NekoID presentNekoID = 0;
    [SerializeField]
    private ItemDataManager.KIND presentItemID = 0;
    [SerializeField]
    private int presentNum = 0;

    /// <summary>
    /// score is the progress of the current round; totalScore is what earlier CheckClear calls
    /// folded in. GetScore reports their sum.
    /// </summary>
    int score = 0;
    int totalScore = 0;
    [SerializeField]
    bool cumulative = false;        //累積方式をとる

    [SerializeField]
    public string[] missionText = null;


    /// <summary>
    /// ミッションIDゲッター、このミッションデータを特定できる
    /// この変数が正常に動いているとき限定
    /// </summary>
    public int index
    {
        get { return _index; }
    }

    public bool CheckClearFlag()
    { return clearFlag; }

    /// <summary>
    /// ミッションをクリアしているかを判断
    /// </summary>
    /// <returns>ミッション成功したかどうか</returns>
    public bool CheckClear(PresentData.Reason reason)
    {
        // Folding score into totalScore and zeroing it makes this round count once; a second call
        // with no new progress adds zero. Example: score 3 and totalScore 5 become score 0 and
        // totalScore 8.
        totalScore += score;

        score = 0;
        SaveData.instance.Set(saveKey + "Score", score);
        SaveData.instance.Set(saveKey + "TotalScore", totalScore);
        
        // After the fold GetScore equals totalScore. With boundary 8 the example above is reached;
        // with boundary 9 it is not.
        bool reached = GetScore() >= boundary;

        // Once clearFlag is true this branch is skipped, so the reward is granted only on the call
        // that first reaches the boundary.
        if (!clearFlag && reached)
        {
            clearFlag = true;
            SaveData.instance.Set(saveKey, 1);

            GetPresent(reason);
        }

        // The score keys were set above on every call, so the save runs whether or not the mission
        // was just cleared.
        SaveData.instance.Save();

        return clearFlag;
    }

    public void LoadMissionDataForSave()
    {
        int load = SaveData.instance.LoadInt(saveKey, 0);

        // Only a stored 1 loads as cleared; the default 0 and any other value load as not cleared.
        clearFlag = load == 1;

        // Round progress always restarts at zero, because the stored Score key is not read back
        // here.
        score = 0;

        //累積型のミッションなら現在点数をロード
        if (cumulative)
        {
            totalScore = SaveData.instance.LoadInt(saveKey + "TotalScore", 0);
        }
        else
        {
            //累積方式ではない場合初期化
            totalScore = 0;
        }
    }

    public void SetUp(bool flag)
    {
        // With flag true the entry is selectable on the mission menu: clickable only while not
        // cleared, with the clear mark matching clearFlag. With flag false it is a result entry
        // that cannot be clicked.
        if (flag)
        {
            this.gameObject.GetComponent<MissionButton>().mode = MissionButton.Mode.MAIN;
            this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = !clearFlag;
            ClearImageSet(clearFlag);
        }
        else
        {
            this.gameObject.GetComponent<MissionButton>().mode = MissionButton.Mode.RESULT;
            this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;


            // The mission that MissionOrderManager currently orders keeps its clear image as it
            // is; every other mission shows its clearFlag.
            if (CheckIndex(MissionOrderManager.instance.orderMission.index))
            {
                return;
            }
            else
            {
                ClearImageSet(clearFlag);
            }
        }
    }

    public void ClearImageSet(bool flag)
    {
        // Needs a child named "clear"; Transform.Find returns null without one, and the call then
        // throws.
        transform.Find("clear").gameObject.SetActive(flag);
    }

    /// <summary>
    /// ミッション処理
    /// </summary>
    public void AddNormaNekoErase(NekoData nekoData, int num)
    {
        // Erased neko count only toward NEKOERASE, which adds every one, and NEKOERASECATEGORY,
        // which adds only those matching the configured category. Other kinds ignore this call.
        switch (kind)
        {
            case MissionKind.NEKOERASE:
                score += num;
                break;
            case MissionKind.NEKOERASECATEGORY:
                AddNormaNekoEraseCategory(nekoData, num);
                break;
            default:
                break;
        }
    }
    void AddNormaNekoEraseCategory(NekoData nekoData, int num)
    {
        // categoryKind decides which neko field is compared with the matching configured value. A
        // category with no case here adds nothing.
        switch (categoryKind)
        {
            case NekoCategory.CategoryKind.NEKOCOLOR:
                AddNormaNekoEraseCategoryColor(nekoData, num);
                break;
            case NekoCategory.CategoryKind.ORNAMENTS:
                AddNormaNekoEraseCategoryOrnaments(nekoData, num);
                break;
            case NekoCategory.CategoryKind.APPEARANCE:
                AddNormaNekoEraseCategoryAppearance(nekoData, num);
                break;
            case NekoCategory.CategoryKind.SKILL:
                AddNormaNekoEraseCategorySkill(nekoData, num);
                break;
            default:
                break;
        }
    }
    void AddNormaNekoEraseCategoryColor(NekoData nekoData, int num)
    {
        if (nekoData.color == nekoColor)
        {
            score += num;
        }
    }
    void AddNormaNekoEraseCategoryOrnaments(NekoData nekoData, int num)
    {
        // The break makes a neko with several matching ornaments add num once, not once per match.
        for (int i = 0; i < nekoData.ornaments.Length; i++)
        {
            if (nekoData.ornaments[i] == nekoOrnaments)
            {
                score += num;
                break;
            }
        }
    }
    void AddNormaNekoEraseCategoryAppearance(NekoData nekoData, int num)
    {
        // Same rule as for ornaments: one matching entry is enough, and num is added only once.
        for (int i = 0; i < nekoData.appearance.Length; i++)
        {
            if (nekoData.appearance[i] == nekoAppearance)
            {
                score += num;
                break;
            }
        }

    }
    void AddNormaNekoEraseCategorySkill(NekoData nekoData, int num)
    {
        if (nekoData.skillCategory == nekoSkill)
        {
            score += num;
        }
    }



    public void AddNormaSkillUse(NekoData nekoData, int num)
    {
        // SKILLMAX works as a wildcard here, so every skill use counts.
        if (nekoData.skillCategory == nekoSkill || nekoSkill == NekoCategory.Skill.SKILLMAX)
        {
            score += num;
        }
    }

    public void AddNormaBumbUse(Bumb.Kind kind, int num)
    {
        // Bumb.Kind.ALL likewise accepts any bomb kind.
        if (bumbKind == kind || bumbKind == Bumb.Kind.ALL)
        {
            score += num;
        }
    }

    public void AddNormaConnectNum(int num)
    {
        // Keeps the best value reported this round instead of a sum. Example: reports of 4 then 2
        // leave score at 4, and a later 6 raises it to 6.
        if (num > score)
        {
            score = num;
        }
    }

    public void AddNormaComboNum(int num)
    {
        // Combo, fish and score missions use the same keep-the-highest rule, so CheckClear folds
        // in only each round's best value.
        if (num > score)
        {
            score = num;
        }
    }
    public void AddNormaFishNum(int num)
    {
        if (num > score)
        {
            score = num;
        }
    }
    public void AddNormaScore(int num)
    {
        if (num > score)
        {
            score = num;
        }
    }

    public void AddPlayCount()
    {
        score += 1;
    }

    public int GetScore()
    {
        // Includes progress already folded in by CheckClear, so the shown and checked value covers
        // this round plus earlier ones.
        return score + totalScore;
    }

    /// <summary>
    /// トロフィー獲得時の表示テキストを作成
    /// </summary>
    /// <returns>獲得テキスト</returns>
    public string GetPresentText()
    {
        // Builds the reward line from presentKind and presentNum. NEKO and ITEM look up the name
        // through their data managers; any other kind returns an empty string.
        string text = string.Empty;

        NekoData nekoData = null;
        ItemData item = null;

        switch (presentKind)
        {
            case PresentData.Kind.FISH:
                text = "おさかな " + presentNum + "匹ゲット";
                break;
            case PresentData.Kind.NEKOCAN:
                text = "ねこ缶 " + presentNum + "個ゲット";
                break;
            case PresentData.Kind.HEART:
                text = "ハート " + presentNum + "個ゲット";
                break;
            case PresentData.Kind.NEKO:
                nekoData = NekoDataManager.instance.GetNekoData(presentNekoID);
                text = nekoData.name + "を" + presentNum + "匹ゲット";
                break;
            case PresentData.Kind.ITEM:
                item = ItemDataManager.instance.GetItemData(presentItemID);
                text = "アイテム「" + item.itemName + "」を" + presentNum + "個ゲット";
                break;
            case PresentData.Kind.GATYA:
                text = "にゃんチケを" + presentNum + "匹ゲット";
                break;

            default:
                break;
        }

        return text;
    }

    public void SetIndex(int id)
    {
        // MissionDataManager.SetUp calls this with the mission's position in its walk over all
        // pages and groups.
        _index = id;
    }

    /// <summary>
    /// このミッションデータで点数を加算を行うか
    /// </summary>
    public bool CheckIndex(int id)
    {
        //indexを取得
        _index = MissionDataManager.instance.GetMissionData(saveKey).index;

        // _index was just refreshed from the MissionDataManager entry for saveKey, so the
        // comparison uses the registered index.
        return index == id;
    }

    /// <summary>
    /// プレゼントを貰う処理
    /// </summary>
    public void GetPresent(PresentData.Reason reason)
    {
        // Builds a PresentData from this mission's reward fields and hands it to PresentStock.
        // NEKO and ITEM rewards store the id read back from the looked-up data.
        var present = new PresentData();
        NekoData nekoData = null;
        ItemData item = null;

        //現在時刻を獲得
        string dateText = System.DateTime.Now.ToString();

        // Round-tripping the current time through its default string form and Parse keeps only
        // what that format prints, so fractions of a second are dropped.
        present.presentDate = System.DateTime.Parse(dateText);
        present.reason = reason;
        present.presentNum = presentNum;

        switch (presentKind)
        {
            case PresentData.Kind.FISH:
                present.kind = PresentData.Kind.FISH;
                break;
            case PresentData.Kind.NEKOCAN:
                present.kind = PresentData.Kind.NEKOCAN;
                break;
            case PresentData.Kind.HEART:
                present.kind = PresentData.Kind.HEART;
                break;
            case PresentData.Kind.NEKO:
                nekoData = NekoDataManager.instance.GetNekoData(presentNekoID);
                present.kind = PresentData.Kind.NEKO;
                present.nekoID = nekoData.id;
                break;
            case PresentData.Kind.ITEM:
                item = ItemDataManager.instance.GetItemData(presentItemID);
                present.kind = PresentData.Kind.ITEM;
                present.itemID = item.kind;
                break;
            case PresentData.Kind.GATYA:
                present.kind = PresentData.Kind.GATYA;
                break;
            default:
                break;
        }

        PresentStock.instance.AddPresent(present);
    }

    public void SetTotalScore(int total)
    {
        totalScore = total;
    }

    public int GetPresentNum()
    {
        return presentNum;
    }

    public bool CheckCumulative()
    {
        return cumulative;
    }

    public void ResetScore()
    {
        // Clears both round and folded progress and writes the zeros to SaveData at once.
        score = 0;
        totalScore = 0;
        SaveData.instance.Set(saveKey + "Score", score);
        SaveData.instance.Set(saveKey + "TotalScore", totalScore);

        SaveData.instance.Save();
    }

    public void Save()
    {
        // Writes the same 1/0 clear flag that LoadMissionDataForSave reads, plus both score keys.
        if (clearFlag)
        {
            SaveData.instance.Set(saveKey, 1);
        }
        else
        {
            SaveData.instance.Set(saveKey, 0);
        }

        SaveData.instance.Set(saveKey + "Score", score);
        SaveData.instance.Set(saveKey + "TotalScore", totalScore);

        SaveData.instance.Save();
    }
}

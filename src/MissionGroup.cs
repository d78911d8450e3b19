/*
 * Gathers the MissionData components on its direct children and grants a group reward once all of
 * them are cleared. Awake collects the children into mission. CheckClear counts their clear flags
 * and, on the first call that finds all cleared, stores the group flag and queues the reward in
 * PresentStock. SetUp, GetMissionButton and MissionSave pass each request on to every child
 * mission, while LoadMissionGroupForSave and Save read and write the group's own flag under
 * saveKey.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionGroup : MonoBehaviour
{
    public bool clearFlag;              //達成状況

    public string saveKey;          //タグ名

    [SerializeField]
    private PresentData.Kind presentKind = PresentData.Kind.NONE;
    [SerializeField]
    private NekoData.NekoID presentNekoID = 0;
    [SerializeField]
    private ItemDataManager.KIND presentItemID = 0;
    [SerializeField]
    private int presentNum = 0;
    List<MissionData> mission;

    void Awake()
    {
        // The list follows the hierarchy's child order; each child is expected to carry
        // MissionData.
        mission = new List<MissionData>();

        //子のコンポーネントを登録
        for (int i = 0; i < this.transform.childCount; i++)
        {
            mission.Add(this.transform.GetChild(i).GetComponent<MissionData>());
        }
    }

    public void LoadClearFlag()
    {
    }

    /// <summary>
    /// ミッショングループの達成をチェックする
    /// </summary>
    public bool CheckClear()
    {
        // num starts at the mission count and drops by one per cleared mission, reaching 0 only
        // when all are cleared. Example: 3 missions with 2 cleared leave num at 1; an empty group
        // starts at 0 and counts as cleared.
        int num = mission.Count;

        for (int i = 0; i < mission.Count; i++)
        {
            MissionData m = mission[i];

            // Only each mission's stored flag is read; MissionData.CheckClear is not run, so child
            // missions must be checked before the group.
            if(m.CheckClearFlag())
            {
                num--;
            }
        }

        bool allCleared = (num == 0);

        // As in MissionData, the reward is granted only on the call that first finds the group
        // cleared.
        if (!clearFlag && allCleared)
        {
            clearFlag = true;
            SaveData.instance.Set(saveKey, 1);
            SaveData.instance.Save();

            GetPresent();
        }
            
        return clearFlag;
    }

    /// <summary>
    /// セーブデータから達成フラグをロードする
    /// </summary>
    public void LoadMissionGroupForSave()
    {
        int load = SaveData.instance.LoadInt(saveKey, 0);
        
        // Only a stored 1 loads as cleared.
        clearFlag = load == 1;
    }

    public void SetUp(bool flag)
    {
        for (int ii = 0; ii < mission.Count; ii++)
        {
            MissionData m = mission[ii];
            m.SetUp(flag);
        }
    }

    /// <summary>
    /// トロフィー獲得時の表示テキストを作成
    /// </summary>
    /// <returns>獲得テキスト</returns>
    public string GetPresentText()
    {
        // Same text rules as MissionData.GetPresentText, using the group's own reward fields.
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

    /// <summary>
    /// 指定したインデックスのミッションボタンを返す
    /// </summary>
    public GameObject GetMissionButton(int id)
    {
        // Returns the first child whose registered index matches, or null when none does.
        // CheckIndex also refreshes each visited mission's cached index.
        for (int ii = 0; ii < mission.Count; ii++)
        {
            MissionData m = mission[ii];
            if(m.CheckIndex(id))
            {
                return m.gameObject;
            }
        }

        return null;
    }
    
    /// <summary>
    /// プレゼントを獲得する
    /// </summary>
    public void GetPresent()
    {
        var present = new PresentData();
        NekoData nekoData = null;
        ItemData item = null;

        //現在時刻を獲得
        string dateText = System.DateTime.Now.ToString();

        // Same time round trip as in MissionData.GetPresent; here the reason is always
        // REASON_MISSION.
        present.presentDate = System.DateTime.Parse(dateText);
        present.reason = PresentData.Reason.REASON_MISSION;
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
    
    public void Save()
    {
        if (clearFlag)
        {
            SaveData.instance.Set(saveKey, 1);
        }
        else
        {
            SaveData.instance.Set(saveKey, 0);
        }
        SaveData.instance.Save();
    }

    public void MissionSave()
    {
        // Each child's Save writes its flag and both score keys and calls SaveData.Save itself.
        for (int i = 0; i < mission.Count; i++)
        {
            mission[i].Save();
        }
    }

}

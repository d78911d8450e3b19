/*
 * Represents one page of missions made of mission groups, tracks whether all its groups are
 * cleared, and grants the page's reward the first time they are. Awake gathers the groups.
 * CheckClear counts the cleared ones and, on the first full clear, saves the flag and adds a
 * present to PresentStock, while GetPresentText renders the same reward as text. Save and
 * LoadMissionPageForSave store the clear flag under saveKey as 1 or 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionPage : MonoBehaviour
{
	/// <summary>
	/// Set once the page is cleared; it keeps the reward from being granted twice.
	/// </summary>
	public bool clearFlag;
	public MissionPage.MODE mode;
	public string saveKey;
	
	/// <summary>
	/// Reward for clearing the page; presentNekoID is used only for NEKO and presentItemID only for
	/// ITEM.
	/// </summary>
	[SerializeField]
	private PresentData.Kind presentKind;
    [SerializeField]
    private NekoData.NekoID presentNekoID;
    [SerializeField]
    private ItemDataManager.KIND presentItemID;
    [SerializeField]
    private int presentNum;

    public enum MODE
    {
        EASY,
        NORMAL,
        HARD
    }


    List<MissionGroup> missionGroup;


    private void Awake()
    {
		missionGroup = new List<MissionGroup>();
		
        // Each child of the child named MissionGroup is expected to carry a MissionGroup
        // component, kept in hierarchy order.
        Transform child = transform.Find("MissionGroup");
        for(int i = 0; i < child.childCount; ++i)
        {
            missionGroup.Add(child.GetChild(i).GetComponent<MissionGroup>());
        }
    }

    public void LoadClearFlag()
    {
        
    }
    public bool CheckClear()
    {
        // Counts down from the group total for each cleared group, and every group's CheckClear is
        // called. Example: three groups with two cleared leaves count at 1 and the page uncleared.
        // With no groups, count starts at 0 and the page counts as cleared.
        int count = missionGroup.Count;
        for (int i = 0; i < missionGroup.Count; ++i)
        {
            MissionGroup group = missionGroup[i];
            if (group.CheckClear())
            {
                --count;
            }
        }
        bool ret = count == 0;
        // The reward and the save happen only on the change from uncleared to cleared.
        if(!clearFlag && ret)
        {
            clearFlag = true;
            SaveData.instance.Set(saveKey, 1);
            SaveData.instance.Save();
            GetPresent();
        }
        
        
        return ret;
    }
    public void LoadMissionPageForManager()
    {

    }
    public void LoadMissionPageForSave()
    {
        // Any value other than 1, including the default 0 for a missing key, loads as not cleared.
        int flag = SaveData.instance.LoadInt(saveKey, 0);
        clearFlag = flag == 1;
    }
    public void SetUp(bool flag)
    {
        for (int i = 0; i < missionGroup.Count; ++i)
        {
            MissionGroup group = missionGroup[i];
            group.SetUp(flag);
        }
    }
    public string GetPresentText()
    {
        string text = string.Empty;
        NekoData nekoData = null;
        ItemData itemData = null;
		// Kinds not listed leave the text empty.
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
            itemData = ItemDataManager.instance.GetItemData(presentItemID);
            text = "アイテム「" + itemData.itemName + "」を" + presentNum + "個ゲット";
            break;
		case PresentData.Kind.GATYA:
			text = "にゃんチケ" + presentNum + "枚ゲット";
			break;
		}
        return text;
    }
    public GameObject GetMissionButton(int id)
    {
        for(int i = 0; i < missionGroup.Count; ++i)
        {
            MissionGroup group = missionGroup[i];
            // Returns the first non-null button found across the groups, in group order, or null
            // if none matches the id.
            GameObject obj = group.GetMissionButton(id);
            if(obj != null)
            {
                return obj;
            }
        }
        return null;
    }
    public void GetPresent()
    {
        PresentData present = new PresentData();
        NekoData nekoData = null;
        ItemData itemData = null;
        // Round-tripping through a string drops fractions of a second from the stored date.
        string date = DateTime.Now.ToString();

        present.presentDate = DateTime.Parse(date);
        present.reason = PresentData.Reason.REASON_MISSION;
        present.presentNum = this.presentNum;
        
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
				// NEKO and ITEM rewards copy the id from the looked-up data object rather than
				// from the serialized field.
				present.nekoID = nekoData.id;
				break;
			case PresentData.Kind.ITEM:
				itemData = ItemDataManager.instance.GetItemData(presentItemID);
				present.kind = PresentData.Kind.ITEM;
				present.itemID = itemData.kind;
				break;
			case PresentData.Kind.GATYA:
				present.kind = PresentData.Kind.GATYA;
				break;
		}


        PresentStock.instance.AddPresent(present);

    }
	
	
	public void Save()
	{
		if(clearFlag)
		{
			SaveData.instance.Set(saveKey, 1);
		}
		else
		{
			SaveData.instance.Set(saveKey, 0);
		}
		
		
		SaveData.instance.Save();
	}
	/// <summary>
	/// Saves each group's own state first, then the state of its missions.
	/// </summary>
	public void MissionGroupSave()
	{
		for(int i = 0;i < missionGroup.Count;++i)
		{
			missionGroup[i].Save();
			missionGroup[i].MissionSave();
		}
	}
}

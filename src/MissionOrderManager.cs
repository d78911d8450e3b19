/*
 * Keeps one persistent record of the mission the player chose to play, and after the play decides
 * whether that mission, its group and its page are cleared. Order looks up the stored mission,
 * group and page by their save keys and resets the flags. CheckClear then sets the three flags in
 * cascade, the result screens read these public fields, and DestroyOrder empties them again. Order
 * must run before CheckClear or CheckCategory, because both read orderMission.
 */
using UnityEngine;

public class MissionOrderManager : MonoBehaviour
{
    static MissionOrderManager _instance = null;

    public static MissionOrderManager instance
    {
        get
        {
            return _instance;
        }
    }
    /******************************************************************
    * 
    * 初期化処理系
    * 
    *******************************************************************/
    #region 初期化処理系

    private void Awake()
    {
        // The first instance becomes the shared one and survives scene loads; any later copy
        // destroys itself, so there is only ever one order record.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    #endregion


    /******************************************************************
     * 
     * メソッド系
     * 
     *******************************************************************/
    #region メソッド系


    public void Order(MissionData mission , MissionPage page)
    {
        order = true;
        // Works on the stored MissionData found by save key, not on the object passed in.
        orderMission = MissionDataManager.instance.GetMissionData(mission.saveKey);
        
        // A non-cumulative mission starts each play from a zero score.
        if (!orderMission.CheckCumulative()) orderMission.ResetScore();
        // The group is the MissionGroup on the passed mission's parent, looked up again by its
        // save key.
        orderMissionGroup = MissionDataManager.instance.GetMissionGroup(mission.transform.parent.GetComponent<MissionGroup>().saveKey);
        orderMissionPage = MissionDataManager.instance.GetMissionPage(page.saveKey).GetComponent<MissionPage>();
        orderClearFlag = false;
        orderGroupFlag = false;
        orderPageFlag = false;
        //あそんだ回数のミッションはこのプレイを数える
        if (CheckCategory(MissionData.MissionKind.PLAYCOUNT)) orderMission.AddPlayCount();
    }
    public bool CheckClear()
    {
        // The group is checked only after the mission clears, and the page only after the group
        // clears, so orderPageFlag true implies the other two flags are true.
        orderClearFlag = orderMission.CheckClear(PresentData.Reason.REASON_MISSION);
        if (orderClearFlag)
        {
            orderGroupFlag = orderMission.transform.parent.GetComponent<MissionGroup>().CheckClear();
            if (orderGroupFlag)
            {
                orderPageFlag = orderMissionPage.CheckClear();
            }
        }
        return orderClearFlag;
    }
    public void DestroyOrder()
    {
        order = false;
        orderMission = null;
        orderMissionGroup = null;
        orderMissionPage = null;
        orderClearFlag = false;
        orderGroupFlag = false;
        orderPageFlag = false;
    }
    public bool CheckCategory(MissionData.MissionKind missionKind)
    {
        return orderMission.kind == missionKind;
    }
    #endregion

    public MissionPage orderMissionPage;
    public MissionGroup orderMissionGroup;
    public bool order;
    public MissionData orderMission;
    public bool orderClearFlag;
    public bool orderGroupFlag;
    public bool orderPageFlag;
}

/*
 * Shows the progress of the mission ordered through MissionOrderManager as current/target text
 * with a unit. The text refreshes every frame, and the board stays hidden when no order is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionNormaBoard : MonoBehaviour {

    [SerializeField]
    Text norma = null;

    MissionOrderManager missionOrderManager = null;
    void Awake()
    {
        missionOrderManager = MissionOrderManager.instance;

        // The board is shown or hidden once here from the order flag; Update never changes that.
        this.gameObject.SetActive(missionOrderManager.order);
    }
    void Update()
    {
        var missionData = missionOrderManager.orderMission;
        
        //命令されたミッションがなければ処理を行わない
        if(missionData == null)
        {
            return;
        }

        string normaText = null;

        // Example: a NEKOERASE mission with GetScore 7 and boundary 10 shows "7/10匹". Kinds
        // without a case, such as PLAYCOUNT, set the text to null.
        switch (missionData.kind)
        {
            case MissionData.MissionKind.NEKOERASE:
            case MissionData.MissionKind.NEKOERASECATEGORY:
            case MissionData.MissionKind.FISHNUM:
                normaText = missionData.GetScore() + "/" + missionData.boundary + "匹";
                break;
            case MissionData.MissionKind.SKILLUSECOUNT:
                normaText = missionData.GetScore() + "/" + missionData.boundary + "回";
                break;
            case MissionData.MissionKind.BUMBUSECOUNT:
                normaText = missionData.GetScore() + "/" + missionData.boundary + "コ";
                break;
            case MissionData.MissionKind.CONNECTNUM:
                normaText = missionData.GetScore() + "/" + missionData.boundary + "コネクト";
                break;
            case MissionData.MissionKind.SCORE:
                normaText = missionData.GetScore() + "/" + missionData.boundary + "点";
                break;
            case MissionData.MissionKind.COMBO:
                normaText = missionData.GetScore() + "/" + missionData.boundary + "コンボ";
                break;
            default:
                break;
        }

        norma.text = normaText;
    }
}

/*
 * Fills the daily mission board with the mission count image, a label for the mission kind, a
 * "score/boundary" count and a progress bar. All of it is read once in Awake from
 * DailyMissionManager. The board hides itself during the tutorial or when the count is above 3.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// デイリーミッションのノルマ表示ボード
/// </summary>
public class DailyMissionNormaBoard : MonoBehaviour {

    [SerializeField]
    private Image countImage;

    [SerializeField]
    private Sprite[] countImageList;

    [SerializeField]
    private Text normaText;

    [SerializeField]
    private Text normaBoundary;

    [SerializeField]
    private Image bar;

    private MissionData missionData;

	// Use this for initialization
	void Awake () {
        if( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END )
        {
            gameObject.SetActive(false);
            return;
        }
        int count = DailyMissionManager.instance.GetDailyMissionCount();
        if( count > 3 )
        {
            gameObject.SetActive(false);
            return;
        }
        // The sprite index is count minus one, so the count must be 1 to 3 here. A count of 0
        // would index -1.
        countImage.sprite = countImageList[count-1];
        missionData = DailyMissionManager.instance.GetDailyMissionData();
        SetNormaText();
        // The score is cast to float before dividing, so the ratio is fractional. For example,
        // score 30 with boundary 100 fills 0.3.
        bar.fillAmount = (float)missionData.GetScore()/missionData.boundary;
    }

    void SetNormaText()
    {
        // Each listed kind writes its own label with the boundary. A kind not listed leaves
        // normaText as it was.
        switch( missionData.kind )
        {
            case MissionData.MissionKind.NEKOERASE:
                normaText.text = "にゃんこ" + missionData.boundary + "匹";
                break;
            case MissionData.MissionKind.NEKOERASECATEGORY:
                normaText.text = "にゃんこ" + missionData.boundary + "匹";
                break;
            case MissionData.MissionKind.COMBO:
                normaText.text = "コンボ" + missionData.boundary;
                break;
            case MissionData.MissionKind.CONNECTNUM:
                normaText.text = "コネクト" + missionData.boundary;
                break;
            case MissionData.MissionKind.FISHNUM:
                normaText.text = "おさかな" + missionData.boundary + "匹";
                break;
            case MissionData.MissionKind.SCORE:
                normaText.text = "スコア" + missionData.boundary + "点";
                break;
            case MissionData.MissionKind.SKILLUSECOUNT:
                normaText.text = "スキル" + missionData.boundary + "回";
                break;
            case MissionData.MissionKind.PLAYCOUNT:
                normaText.text = "プレイ数" + missionData.boundary + "回";
                break;
            case MissionData.MissionKind.BUMBUSECOUNT:
                normaText.text = "ボム使用回数" + missionData.boundary + "回";
                break;
        }
        // Shown as score over goal, for example "30/100".
        normaBoundary.text = missionData.GetScore()+"/"+missionData.boundary;
    }
}

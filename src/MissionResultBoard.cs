/*
 * Drives the result panel that slides into place, shows a copy of the played mission page, and
 * then reveals whether the ordered mission was cleared. SetUp clones the page and records the
 * start height. MissionResultBaordUpdate, called each frame from outside, advances a step machine:
 * slide in, wait one second, stamp the mission button if it was cleared, then hand over to
 * MissionResultInfoBoard. It reads the ordered mission and its flags from MissionOrderManager, and
 * DestroyInfoBoard passes control on to ResultManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionResultBoard : MonoBehaviour
{
    float start;
    [SerializeField]
    float y;
    float time;
    Step step;
    [SerializeField]
    Sprite[] modeImage;
    [SerializeField]
    MissionResultInfoBoard missionResultInfoBoard;

    GameObject missionButton;
    [SerializeField]
    GameObject infoBoard;
    GameObject orderMissionPage;
    [SerializeField]
    GameObject missionPageParent;
    [SerializeField]
    GameObject BackButton;

    [SerializeField]
    GameObject clearStamp;

    float waitTime = 1.0f;
    [SerializeField]
    ResultManager resultManager;


    public enum Step
    {
        RESULT,
        MISSIONCLEAR,
        STAMPWAIT,
        MISSIONCLEARWAIT,
        MISSIONGROUPCLEAR,
        WAIT,
        
    }

    public void SetUp()
    {
        step = Step.RESULT;


        {
            // The page prefab is cloned, placed at the parent's origin at unit scale, and its
            // groups are set up with false.
            orderMissionPage = Instantiate(MissionDataManager.instance.GetMissionPage(MissionOrderManager.instance.orderMissionPage.saveKey), Vector2.zero, Quaternion.identity);
            orderMissionPage.transform.SetParent(missionPageParent.transform);
            orderMissionPage.transform.localPosition = new Vector3(0, 0, 0);
            orderMissionPage.transform.localScale = new Vector3(1, 1, 1);
            orderMissionPage.GetComponent<MissionPage>().SetUp(false);
        }


        time = 0.0f;
        RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
        // The start height is read before any movement so the slide speed can be derived from the
        // distance to y.
        start = rectTransform.localPosition.y;
    }


    public void MissionResultBaordUpdate()
    {
        switch (step)
        {
            case Step.RESULT:
                UpdateResult();
                break;
            case Step.MISSIONCLEAR:
                UpdateMissionClear();
                break;
            case Step.STAMPWAIT:
                break;
            case Step.MISSIONCLEARWAIT:
                missionResultInfoBoard.InfoBoardUpdate();
                break;
            case Step.MISSIONGROUPCLEAR:
                missionResultInfoBoard.InfoBoardUpdate();
                break;
            case Step.WAIT:
                UpdateWait();
                break;
        }

    }

    private void UpdateResult()
    {
        time += Time.deltaTime;
        RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
        Vector3 pos = rectTransform.localPosition;
        // Speed is the distance divided by half a second, multiplied by the total elapsed time, so
        // the panel speeds up each frame. Example: with start 0 and y -500, the step is -1000 *
        // 0.1 = -100 in the frame where 0.1 s have passed. The stop test pos.y <= y means the
        // panel only reaches its target when y is below start.
        pos.y += (y - start) / 0.5f * time;
        if (pos.y <= y)
        {
            pos.y = y;
            step = Step.MISSIONCLEAR;
            time = 2.0f;

        }
        rectTransform.localPosition = pos;
    }

    private void UpdateMissionClear()
    {
        // A one-second pause after the slide, before the mission result is shown.
        waitTime -= Time.deltaTime;
        if (waitTime <= 0.0f)
        {
			// Finds the mission button in the cloned page by the ordered mission's index.
			missionButton = orderMissionPage.GetComponent<MissionPage>().GetMissionButton(MissionOrderManager.instance.orderMission.index);
			if (MissionOrderManager.instance.orderClearFlag)
			{
                // A cleared mission stays in STAMPWAIT until EndMissionClearStamp is called.
                step = Step.STAMPWAIT;
                GameObject stamp = Instantiate(clearStamp, Vector2.zero, Quaternion.identity);
                stamp.transform.SetParent(missionButton.transform);
                // Reuses the prefab's own local position, now relative to the new parent, the
                // button.
                stamp.transform.localPosition = clearStamp.transform.localPosition;
                stamp.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                step = Step.MISSIONCLEARWAIT;
                missionResultInfoBoard.gameObject.SetActive(true);
                missionResultInfoBoard.SetUp(missionButton.GetComponent<MissionData>());
            }
        }

    }

    private void UpdateWait()
    {
        
    }
	
	/// <summary>
	/// Continues after the stamp by opening the info board and updating the button's clear image.
	/// </summary>
	public void EndMissionClearStamp()
	{
		step = Step.MISSIONCLEARWAIT;
        missionResultInfoBoard.gameObject.SetActive(true);
        missionResultInfoBoard.SetUp(missionButton.GetComponent<MissionData>());
        missionButton.GetComponent<MissionData>().ClearImageSet(MissionOrderManager.instance.orderClearFlag);
    }

    public void DestroyInfoBoard()
    {
        resultManager.NextStep();
    }
}

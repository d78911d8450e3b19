/*
 * Shows the details of the played mission on the result screen: its text, its score against the
 * target, the reward, and extra panels when its group or page was also cleared. MissionResultBoard
 * calls SetUp and then InfoBoardUpdate each frame. After a one-second wait, the clear or miss
 * image is activated. ResultEffectEnd, called from MissionResultStamp.End, then shows the button.
 * PushNext either opens the board panel first, when the group was cleared, or returns control
 * through MissionResultBoard.DestroyInfoBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionResultInfoBoard : MonoBehaviour
{
    Step step;
    [SerializeField]
    Sprite nextImage;
    [SerializeField]
    Sprite backImage;
    [SerializeField]
    GameObject resultImage;
    [SerializeField]
    GameObject resultMissImage;
    [SerializeField]
    GameObject nextButton;
    [SerializeField]
    Image buttonImage;

    [SerializeField]
    MissionResultBoard missionResultBoard;
    [SerializeField]
    Text[] missionText;
    [SerializeField]
    Text missionPresentText;

    [SerializeField]
    GameObject board;
    [SerializeField]
    GameObject missionGroup;
    [SerializeField]
    Text missionGroupText;
    [SerializeField]
    GameObject missionPage;
    [SerializeField]
    Text missionPageText;

    bool clear;

    float waitTime = 1.0f;

    public enum Step
    {
        START,
        RESULT,
        RESULTWAIT,
        WAIT,
        FINISH,
    }

    public void SetUp(MissionData missionData)
    {
        step = Step.START;
        clear = MissionOrderManager.instance.orderMission.clearFlag;

        // Text slots hold the mission's lines first, then the score line, and the rest are hidden,
        // so missionText needs more slots than the mission has lines. Example: two lines fill
        // slots 0 and 1, slot 2 shows a score such as 3/5, and slots from 3 on are hidden.
        int num = missionData.missionText.Length;
        for (int i = 0; i < missionData.missionText.Length; ++i)
        {
            missionText[i].text = missionData.missionText[i];
        }
        missionText[num].text = MissionOrderManager.instance.orderMission.GetScore() + "/" + missionData.boundary;
        for (int i = num + 1; i < missionText.Length; ++i)
        {
            missionText[i].gameObject.SetActive(false);
        }

        // Present text is filled only for a cleared mission, and OnPresentText later shows it only
        // when clear is true.
        if(missionData.clearFlag)
        {
            missionPresentText.text = missionData.GetPresentText();
        }

        if (MissionOrderManager.instance.orderGroupFlag)
        {
            missionGroup.SetActive(true);
            missionGroupText.text = MissionOrderManager.instance.orderMissionGroup.GetPresentText();
        }
        if (MissionOrderManager.instance.orderPageFlag)
        {
            missionPage.SetActive(true);
            missionPageText.text = MissionOrderManager.instance.orderMissionPage.GetPresentText();
        }

    }

    public void InfoBoardUpdate()
    {
        if (step == Step.START)
        {
            waitTime -= Time.deltaTime;
            if (waitTime <= 0.0f)
            {
                step = Step.RESULT;
            }
        }
        // This is not an else branch, so the image appears in the same frame the wait ends;
        // RESULTWAIT then idles until ResultEffectEnd.
        if (step == Step.RESULT)
        {
            step = Step.RESULTWAIT;
            if (MissionOrderManager.instance.orderClearFlag)
            {
                resultImage.SetActive(true);
            }
            else
            {
                resultMissImage.SetActive(true);
            }
        }
    }
    public void ResultEffectEnd()
    {
        // With a cleared group the button shows the next image, and one more press is needed
        // before leaving.
        if (MissionOrderManager.instance.orderGroupFlag)
        {
            buttonImage.sprite = nextImage;
            step = Step.WAIT;
        }
        else
        {
            buttonImage.sprite = backImage;
            step = Step.FINISH;
        }
        OnPresentText();
        nextButton.SetActive(true);
    }
    public void OnPresentText()
    {
        missionPresentText.gameObject.SetActive(clear);
    }
    public void OnNextButton()
    {
        nextButton.gameObject.SetActive(true);
    }
    public void PushNext()
    {
        // The first press in WAIT opens the board and moves to FINISH; a press in FINISH ends the
        // info board.
        if(step == Step.WAIT && MissionOrderManager.instance.orderGroupFlag)
        {
            buttonImage.sprite = backImage;
            board.SetActive(true);
            step = Step.FINISH;
        }
        else if(step == Step.FINISH)
        {
            missionResultBoard.DestroyInfoBoard();
        }
    }
    public void PushGroupPageBack()
    {
        missionResultBoard.DestroyInfoBoard();
    }
}

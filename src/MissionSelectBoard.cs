/*
 * Fills the mission selection panel with a numbered heading, the mission's text lines and its
 * reward, and hides unused lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelectBoard : MonoBehaviour
{
    [SerializeField]
    Text missionNum;
    [SerializeField]
    Text[] missionText;
    [SerializeField]
    Text missionPresentText;
    public void SetUp(MissionData missionData, int num)
    {
        missionNum.text = "ミッション" + num;
        int textNum = missionData.missionText.Length;
        for (int i = 0; i < missionData.missionText.Length; ++i)
        {
            missionText[i].text = missionData.missionText[i];
            // Lines are shown explicitly because a previous mission may have hidden them.
            missionText[i].gameObject.SetActive(true);
        }
        missionPresentText.text = missionData.GetPresentText();

        for (int i = textNum; i < missionText.Length; ++i)
        {
            missionText[i].gameObject.SetActive(false);
        }
    }

}

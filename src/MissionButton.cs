/*
 * Turns a click on a mission button into a mission choice. It reads the number shown in the
 * button's "num" text child and, in MAIN mode, passes this button and that number to the scene's
 * MissionMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour {

    public enum Mode
    {
        MAIN,
        RESULT,
    }

    public Mode mode;

    public void PushMissionButton()
    {
        // int.Parse throws if the label holds anything other than a plain integer, so the "num"
        // text must show only the number.
        int index = int.Parse(this.gameObject.transform.Find("num").GetComponent<Text>().text);

        switch (mode)
        {
            case Mode.MAIN:
                GameObject.FindObjectOfType<MissionMenu>().SelectMission(this.gameObject, index);
                break;
            case Mode.RESULT:
                break;
            default:
                break;
        }
    }
}

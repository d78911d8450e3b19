/*
 * Animation event at the end of the search animation; it opens the result through the tutorial or
 * normal skip path, depending on tutorial state.
 */
using UnityEngine;

public class GatyaSearchNeko : MonoBehaviour {

    //ねこが探し終えたとき
    public void AnimEnd() {
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END) {
            FindObjectOfType<GatyaOpenManager>().SkipButtonTutorial();
        }
        else {
            FindObjectOfType<GatyaOpenManager>().SkipButton();
        }
    }
}

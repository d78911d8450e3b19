/*
 * Animation event that reports the NEW animation's end to GatyaOpenManager.
 */
using UnityEngine;

public class GatyaNewAnim : MonoBehaviour {

    //NEWアニメ終了時(AnimationEvent)
    public void End() {
        FindObjectOfType<GatyaOpenManager>().SearchNekoNewAnimEnd();
    }
}

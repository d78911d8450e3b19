/*
 * Animation event telling GatyaOpenManager the result board has finished opening.
 */
using UnityEngine;

public class GatyaResultBoardAnim : MonoBehaviour {

    //ボードが開いた時
    public void End() {
        FindObjectOfType<GatyaOpenManager>().ResultBoardAnimEnd();
    }
}

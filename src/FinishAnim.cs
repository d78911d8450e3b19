/*
 * Hides its own object and moves the puzzle into LASTBONUS.
 */
using UnityEngine;

public class FinishAnim : MonoBehaviour {

    void OnAnimarionFinish() {
        this.gameObject.SetActive(false);
        PuzzleManager.instance.ChangeState(PuzzleManager.STATE.LASTBONUS);
    }
}

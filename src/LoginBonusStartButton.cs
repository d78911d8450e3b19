/*
 * Loads the Main scene through GameManager when the start button is pressed.
 */
using UnityEngine;

public class LoginBonusStartButton : MonoBehaviour {

    public void PushStart()
    {
        GameManager.instance.LoadScene("Main", 0.3f);
    }
}

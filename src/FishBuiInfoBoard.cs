/*
 * Closes this information board by destroying its GameObject when the back button is pressed.
 */
using UnityEngine;

public class FishBuiInfoBoard : MonoBehaviour {

    public FishBuiInfoBoard()
    {

    }

    public void PushBackButton()
    {
        Destroy(this.gameObject);
    }
}

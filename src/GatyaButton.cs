using UnityEngine;
using UnityEngine.UI;

public class GatyaButton : MonoBehaviour
{
    /// <summary>
    /// Processing when pressed
    /// </summary>
    public void PushButton()
    {
        // Needs a GatyaBanner on the parent object.
        transform.parent.GetComponent<GatyaBanner>().PushButton();
    }
}

/*
 * Result panel shown after taking all presents; back destroys it.
 */
using UnityEngine;

public class AllGetInfoBoard: MonoBehaviour
{
    public void PushBackButton()
    {
        Destroy(this.gameObject);
    }
}

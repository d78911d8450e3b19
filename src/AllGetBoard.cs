/*
 * Confirmation panel: accepting takes every stocked present, opens the result panel, then closes
 * itself; back only closes it.
 */
using UnityEngine;

public class AllGetBoard: MonoBehaviour
{
    public void PushAllGetButton()
    {
        PresentStock.instance.AllGetPresent();
        FindObjectOfType<PresentMenuBoard>().CreateAllGetInfoBoard();
        Destroy(this.gameObject);
    }

    public void PushBackButton()
    {
        Destroy(this.gameObject);
    }
}

using UnityEngine;

public class AllGetBoard: MonoBehaviour
{
    public void PushAllGetButton()
    {
        // Claims everything before the board closes itself.
        PresentStock.instance.AllGetPresent();
        Destroy(this.gameObject);
    }

    public void PushBackButton()
    {
        Destroy(this.gameObject);
    }
}

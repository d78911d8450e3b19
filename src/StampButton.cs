using UnityEngine;

/// <summary>
/// Plays the stamp effect by spawning stampEffectObj at this button's position, parented to the
/// button.
/// </summary>
public class StampButton : MonoBehaviour {

    [SerializeField]
    private GameObject stampEffectObj;
    [SerializeField]
    private GameObject handEffect;

    public void PushStamp()
    {
        GameObject effObj = Instantiate(stampEffectObj,transform.position,Quaternion.identity);
        effObj.transform.parent = transform;
        // Assigning parent keeps the world scale, so the local scale is reset to 1 relative to the
        // button.
        effObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}

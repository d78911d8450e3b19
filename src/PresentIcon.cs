using UnityEngine;

public class PresentIcon : MonoBehaviour
{
    [SerializeField]
    GameObject icon;        //プレゼントのアイコン

	// Update is called once per frame
	void Update ()
    {
        // Shows the icon while at least one gift is waiting.
        icon.SetActive(PresentStock.instance.hasPresentNum > 0);
	}
}

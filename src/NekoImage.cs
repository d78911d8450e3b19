using UnityEngine;
using UnityEngine.UI;

public class NekoImage : MonoBehaviour
{
	// Update is called once per frame
    void Update()
    {
        // The leader is read every frame, so a change of leader shows at once.
        NekoData data = NekoDataManager.instance.GetNekoData( PlayerDataManager.instance.leader );
        this.gameObject.GetComponent<Image>().sprite = data.GetNekoImage();
	}

}

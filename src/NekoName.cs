using UnityEngine;
using UnityEngine.UI;

public class NekoName : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // The leader is read every frame, so a rename or a new leader shows at once.
        NekoData data = NekoDataManager.instance.GetNekoData( PlayerDataManager.instance.leader );
        this.gameObject.GetComponent<Text>().text = data.nekoName;

    }
}

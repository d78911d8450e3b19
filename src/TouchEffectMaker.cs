/*
 * Spawns one baseObj at the world point under the pointer each time the primary mouse button is
 * pressed.
 */
using UnityEngine;

public class TouchEffectMaker : MonoBehaviour {

    [SerializeField]
    private GameObject baseObj;

    private bool flag;

	// Update is called once per frame
	void Update () {

        // The flag blocks a second spawn until the button is released.
        if( Input.GetMouseButtonDown(0) && !flag )
        {
            flag = true;
            GameObject obj = Instantiate(baseObj, transform.position, Quaternion.identity);
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is set to 0 so the spawned object sits on the scene plane rather than at the depth
            // ScreenToWorldPoint returns.
            position.z = 0;
            obj.transform.position = position;
        }

        if(Input.GetMouseButtonUp(0))
        {
            flag = false;
        }
	}
}

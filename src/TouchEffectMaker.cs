using UnityEngine;

public class TouchEffectMaker : MonoBehaviour {

    [SerializeField]
    private GameObject baseObj;

    private bool flag;

	// Update is called once per frame
	void Update () {

        // The flag limits a press to one effect until the button is released.
        if( Input.GetMouseButtonDown(0) && !flag )
        {
            flag = true;
            GameObject obj = Instantiate(baseObj, transform.position, Quaternion.identity) as GameObject;
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint returns the camera's z, so z is set to 0 to put the effect on the
            // play plane.
            temp.z = 0;
            obj.transform.position = temp;
        }

        if(Input.GetMouseButtonUp(0))
        {
            flag = false;
        }
	}
}

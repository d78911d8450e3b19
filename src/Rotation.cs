using UnityEngine;

public class Rotation : MonoBehaviour
{
    [SerializeField]
    private float rot = 1.0f;

    // Update is called once per frame
    void Update ()
    {
        // Turns rot degrees about Z each frame, so the speed depends on the frame rate.
        this.transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f * rot));
    }
}

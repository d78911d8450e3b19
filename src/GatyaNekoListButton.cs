/*
 * Has a public PushButton method whose body is empty.
 */
using UnityEngine;

public class GatyaNekoListButton : MonoBehaviour {
    public void PushButton() {
    }
}

/*
 * Destroys its own game object when OnAnimarionFinish is called.
 */
using UnityEngine;

public class EffectTouch : MonoBehaviour {

    void OnAnimarionFinish() {
        Destroy(gameObject);
    }
}

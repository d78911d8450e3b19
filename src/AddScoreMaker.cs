/*
 * Holds only a serialized reference to a base object and has no behaviour of its own.
 */
using UnityEngine;

public class AddScoreMaker : MonoBehaviour {

    [SerializeField]
    private GameObject baseObj;
}

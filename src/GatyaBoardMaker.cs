/*
 * Builds a board from the given object through CreateObject.CreateGameObject, passing this
 * transform.
 */
using UnityEngine;

public class GatyaBoardMaker : MonoBehaviour
{
    public GameObject CreateBoard(GameObject obj)
    {
        return CreateObject.CreateGameObject(obj, transform, false);
    }
}

/*
 * Spawns a board prefab as a child of this object's transform and returns the new instance.
 */
using UnityEngine;

public class BoardMaker : MonoBehaviour {

    public GameObject CreateBoard(GameObject obj)
    {
        return CreateObject.CreateGameObject(obj,this.transform,false);
    }
}

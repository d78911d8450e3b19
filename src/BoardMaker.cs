using UnityEngine;

public class BoardMaker : MonoBehaviour {

    public GameObject CreateBoard(GameObject obj)
    {
        // Boards are created as children of this maker.
        GameObject board = CreateObject.CreateGameObject(obj,this.transform,false);

        return board;
    }
}

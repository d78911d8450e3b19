/*
 * Asks the first BoardMaker in the scene to spawn the assigned board prefab.
 */
using UnityEngine;

public class CreateBoardButton : MonoBehaviour
{
    [SerializeField] private GameObject board;

    public void CreateBoard()
    {
        FindObjectOfType<BoardMaker>().CreateBoard(board);
    }
}

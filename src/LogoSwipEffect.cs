/*
 * Forwards GameEnd to PuzzleManager.PuzzleFinish, ending the puzzle scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoSwipEffect : MonoBehaviour
{
    public void GameEnd()
    {
        PuzzleManager.instance.PuzzleFinish();
    }
}

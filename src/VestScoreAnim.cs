/*
 * Animation end hook that finds the scene's VestScoreBoard and shows its button.
 */
using UnityEngine;

public class VestScoreAnim : MonoBehaviour
{
    public void EndAnim()
    {
        FindObjectOfType<VestScoreBoard>().OnButton();
    }
}

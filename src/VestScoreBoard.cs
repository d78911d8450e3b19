/*
 * Holds a hidden button object and activates it when OnButton is called.
 */
using UnityEngine;

public class VestScoreBoard : MonoBehaviour
{
    [SerializeField]
    private GameObject button;

    public void OnButton()
    {
        button.SetActive(true);
    }
}

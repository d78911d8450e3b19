/*
 * Shows the support ID from GameManager's user ID and refreshes it on each enable. In Awake it
 * hides itself until the tutorial has ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserIDText : MonoBehaviour
{
    void Awake()
    {
        Text text = this.gameObject.GetComponent<Text>();
        text.text = "サポートID:" + GameManager.instance.userID.ToString();
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            this.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        Text text = this.gameObject.GetComponent<Text>();
        text.text = "サポートID:" + GameManager.instance.userID.ToString();
    }
}

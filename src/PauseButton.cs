using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    [SerializeField] GameObject stop;
    /// <summary>
    /// Pause button
    /// </summary>
    public void PushPauseButton()
    {
        //! Switch pause button to not operable
        stop.GetComponent<Button>().interactable = false;
        //! Display the image of the pause button
        this.gameObject.SetActive(true);

        //! Game pause
        PuzzleManager.instance.ChangeStateStop();
    }
    /// <summary>
    /// Resume button
    /// </summary>
    public void PushReStartButton()
    {
        //! Switch pause button to operable
        stop.GetComponent<Button>().interactable = true;
        //! Invisible pause button image
        this.gameObject.SetActive(false);

        //! Resume game
        PuzzleManager.instance.ReleaseStop();
    }

    /// <summary>
    /// An active mission order is dropped before returning to Main, so a retired run is not
    /// counted.
    /// </summary>
    public void PushRetire()
    {
        if(MissionOrderManager.instance.order) { MissionOrderManager.instance.DestroyOrder(); }
        GameManager.instance.LoadScene("Main", 0.3f);
    }
}

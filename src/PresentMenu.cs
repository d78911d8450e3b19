/*
 * Runs the present screen through MainButton's START, NORMAL and DESTROY steps, like the other
 * menus. While active, PresentMenuBoard gets the per-frame update. The back button picks the main
 * menu as the next mode and tells the board to close, after which DestroyUpdate hands control back
 * to MainButtonManager.
 */
using UnityEngine;

public class PresentMenu : MainButton
{
    private MainButtonManager.MODE mainMode;


    [SerializeField]
    private GameObject board = null;

    [SerializeField]
    private Sprite button1Image = null;
    [SerializeField]
    private Sprite button2Image = null;
    [SerializeField]
    private Sprite button3Image = null;

    public override void Init()
    {
        mode = MODE.START;

        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(0, button1Image, true, false);
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(1, button2Image, true, false);
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(2, button3Image, true, false);
    }

    public override void StartUpdate()
    {
        mode = MODE.NORMAL;
    }

    public override void NormalUpdate()
    {
        if(board.activeSelf)
        board.GetComponent<PresentMenuBoard>().ModeUpdate();
    }

    public override void DestroyUpdate()
    {
        menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu(mainMode);
        Destroy(gameObject);
    }

    public void SetMainButtonManagerMode(MainButtonManager.MODE nextMode)
    {
        mainMode = nextMode;
    }

    public void PushBackButton()
    {
        // mainMode is set before the board starts closing, so DestroyUpdate, whenever it runs,
        // returns to the main menu.
        SetMainButtonManagerMode(MainButtonManager.MODE.MAINMENU);
        board.GetComponent<PresentMenuBoard>().ChangeModeDestroy();
    }
}

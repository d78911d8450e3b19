/*
 * Runs the nekokan shop screen through MainButton's START, NORMAL and DESTROY steps. Init sets up
 * the three shared main buttons, NormalUpdate forwards to the Board while it is active, and
 * DestroyUpdate returns control to MainButtonManager in mainMode and removes this menu.
 */
using UnityEngine;

public class NekokanShopMenu : MainButton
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


        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(0, button1Image, true, true);
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(1, button2Image, true, true);
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(2, null, false, true);
    }

    public override void StartUpdate()
    {
        mode = MODE.NORMAL;
    }

    public override void NormalUpdate()
    {
        if (board.activeSelf)
        {
            board.GetComponent<Board>().ModeUpdate();
        }
            
    }

    public override void DestroyUpdate()
    {
        // mainMode must be set through SetMainButtonManagerMode beforehand, or the enum's default
        // value is passed.
        menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu(mainMode);
        Destroy(gameObject);
    }

    public void SetMainButtonManagerMode(MainButtonManager.MODE nextMode)
    {
        mainMode = nextMode;
    }
}

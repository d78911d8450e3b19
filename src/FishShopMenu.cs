/*
 * Drives a menu screen. Init sets up the three main buttons, with the third given no sprite and a
 * false first flag, and puts mode at START. StartUpdate moves it to NORMAL, where each update is
 * forwarded to the Board only while the board object is active. DestroyUpdate passes the stored
 * mainMode to MainButtonManager.ChangeSelectMenu and then destroys this object.
 */
using UnityEngine;

public class FishShopMenu : MainButton
{
    private MainButtonManager.MODE mainMode;
    [SerializeField] private GameObject board;

    [SerializeField] private Sprite button1Image;
    [SerializeField] private Sprite button2Image;
    [SerializeField] private Sprite button3Image;

    public override void Init()
    {
        mode = MODE.START;

        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 0, button1Image, true, true );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 1, button2Image, true, true );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 2, null, false, true );
    }

    public override void StartUpdate()
    {
        mode = MODE.NORMAL;
    }

    public override void NormalUpdate()
    {
        if( board.activeSelf )
        {
            board.GetComponent<Board>().ModeUpdate();
        }
    }

    public override void DestroyUpdate()
    {
        menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu( mainMode );

        Destroy( gameObject );
    }

    //=============================================================================
    //gettersetter

    public void SetMainButtonManagerMode( MainButtonManager.MODE nextMode )
    {
        // This setter is the only writer of mainMode. It must be called before DestroyUpdate runs,
        // or ChangeSelectMenu receives the enum's default value.
        mainMode = nextMode;
    }


    //=============================================================================
}

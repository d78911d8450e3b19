/*
 * Drives a menu screen. Init fills all three main buttons with the serialized sprites, each with
 * its last flag false, and puts mode at START. StartUpdate moves it to NORMAL, where updates reach
 * the Board only while its object is active. DestroyUpdate passes the stored mainMode to
 * MainButtonManager.ChangeSelectMenu before the object destroys itself.
 */
using UnityEngine;

public class InfoMenu : MainButton
{
    private MainButtonManager.MODE mainMode;
    [SerializeField] private GameObject board;

    [SerializeField] private Sprite button1Image;
    [SerializeField] private Sprite button2Image;
    [SerializeField] private Sprite button3Image;

    public override void Init()
    {
        mode = MODE.START;

        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 0, button1Image, true, false );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 1, button2Image, true, false );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 2, button3Image, true, false );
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
        // This setter is the only writer of mainMode in this class. If it is not called before
        // DestroyUpdate, the enum's default value is what gets passed on.
        mainMode = nextMode;
    }


    //=============================================================================
}

/*
 * Runs the cat selection menu. Init copies the current leader into leaderID and sets three main
 * buttons and the background. StartUpdate moves to NORMAL, where the NekoSelectMenuBoard gets
 * updates while it is active. SelectLeader records a candidate and PushSelectButton applies it
 * through MainManager. Button 1 returns to the main menu via DESTROY and ChangeSelectMenu, while
 * button 2 loads the Gatya scene directly.
 */
using UnityEngine;

public class NekoSelectMenu : MainButton
{
    private MainButtonManager.MODE mainMode;
    [SerializeField] private GameObject board;
    public NekoData.NekoID leaderID;

    [SerializeField] private Sprite button1Image;
    [SerializeField] private Sprite button2Image;
    [SerializeField] private Sprite button3Image;
    [SerializeField] private Sprite bgImage;
    [SerializeField] private GameObject selectButton;
    [SerializeField] private GameObject selectButtonFalse;

    public override void Init()
    {
        mode = MODE.START;
        // Starting from the current leader means that pressing select without choosing leaves the
        // leader unchanged.
        leaderID = PlayerDataManager.instance.leader;

        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 0, button1Image, true, true );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 1, button2Image, true, true );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 2, button3Image, false, false );
        menuButtonManager.GetComponent<MainButtonManager>().SetBG( bgImage );
    }




    public override void StartUpdate()
    {
        mode = MODE.NORMAL;
    }

    public override void NormalUpdate()
    {
        if( board.activeSelf )
        {
            board.GetComponent<NekoSelectMenuBoard>().ModeUpdate();
        }

    }

    public override void DestroyUpdate()
    {
        menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu( mainMode );
        Destroy( gameObject );
    }

    public override void PushButton1()
    {
        ChangeMode( MODE.DESTROY );
        SetMainButtonManagerMode( MainButtonManager.MODE.MAINMENU );
        AudioManager.instance.PlaySE( "02_キャンセル" );
    }

    public override void PushButton2()
    {
        AudioManager.instance.PlaySE( "01_決定" );
        // This leaves by scene load without going through DESTROY, so ChangeSelectMenu is not
        // called on this path.
        GameManager.instance.LoadScene( "Gatya", 0.3f );
    }

    //idを受け取る
    public void SelectLeader( NekoData.NekoID id )
    {
        leaderID = id;
    }

    public void PushSelectButton()
    {
        // The sound and the button swap happen only for a new leader, but SetLeaderNeko is called
        // either way.
        if( leaderID != PlayerDataManager.instance.leader )
        {
            AudioManager.instance.PlaySE( "04_にゃんこ入れ替え決定" );
            selectButton.SetActive( false );
            selectButtonFalse.SetActive( true );
        }

        mainManager.GetComponent<MainManager>().SetLeaderNeko( leaderID );
    }


    //=============================================================================
    //gettersetter

    public void SetMainButtonManagerMode( MainButtonManager.MODE nextMode )
    {
        mainMode = nextMode;
    }

    //=============================================================================
}

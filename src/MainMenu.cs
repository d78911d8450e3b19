/*
 * Runs the main menu. Init sets all three main buttons, StartUpdate moves from START to NORMAL,
 * and NORMAL forwards updates to the PuzzleMenuBoard while it is shown. Buttons 1, 2, 4, 5 and 7
 * each play a sound and record a destination MainButtonManager mode. They then leave either by
 * asking the open puzzle board to ChangeModeDestroy or by switching straight to DESTROY.
 * DestroyUpdate passes the recorded mode to ChangeSelectMenu and destroys the menu. Button 3
 * toggles the puzzle board and the daily mission board.
 */
using UnityEngine;

public class MainMenu : MainButton
{
    [SerializeField] private GameObject board;
    [SerializeField] private MainNekoBallManager mainNekoBallManager;
    private MainButtonManager.MODE mainMode;

    [SerializeField] private Sprite button1Image;
    [SerializeField] private Sprite button2Image;
    [SerializeField] private Sprite button3Image;
    [SerializeField] private Sprite onPuzzleMenuButton;

    [SerializeField] private GameObject dailyMissionBoard;

    public override void Init()
    {
        mode = MODE.START;

        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 0, button1Image, true, true );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 1, button2Image, true, true );
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 2, button3Image, true, true );
    }

    public override void StartUpdate()
    {
        mode = MODE.NORMAL;
    }

    public override void NormalUpdate()
    {
        if( board.activeSelf )
        {
            board.GetComponent<PuzzleMenuBoard>().ModeUpdate();
        }
    }

    public override void DestroyUpdate()
    {
        // The PushButton handlers set mainMode before starting either exit path, so this carries
        // the chosen destination.
        menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu( mainMode );
        Destroy( gameObject );
    }

    public override void PushButton1()
    {
        AudioManager.instance.PlaySE( "01_決定" );
        SetMainButtonManagerMode( MainButtonManager.MODE.SYSTEMMENU );

        // When the puzzle board is open, the board's ChangeModeDestroy handles the exit; otherwise
        // the menu goes to DESTROY itself. Buttons 2, 4, 5 and 7 repeat this pattern with other
        // destination modes.
        if( board.activeSelf )
        {
            board.GetComponent<PuzzleMenuBoard>().ChangeModeDestroy();
        }
        else
        {
            ChangeMode( MODE.DESTROY );
        }
    }

    public override void PushButton2()
    {
        AudioManager.instance.PlaySE( "01_決定" );
        SetMainButtonManagerMode( MainButtonManager.MODE.NEKOSELECTMENU );

        if( board.activeSelf )
        {
            board.GetComponent<PuzzleMenuBoard>().ChangeModeDestroy();
        }
        else
        {
            ChangeMode( MODE.DESTROY );
        }
    }

    public override void PushButton3()
    {
        // Whether the board is active decides the direction of the toggle. Closing restores the
        // normal button 3 sprite and calls OffPuzzleMenuBoard without deactivating the board here.
        // It brings back the daily mission board only when the mission count is 3 or less: a count
        // of 3 shows it, 4 does not.
        if( board.activeSelf )
        {
            AudioManager.instance.PlaySE( "02_キャンセル" );
            menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 2, button3Image, true, true );
            board.GetComponent<PuzzleMenuBoard>().OffPuzzleMenuBoard();
            if( DailyMissionManager.instance.GetDailyMissionCount() <= 3 )
            {
                dailyMissionBoard.SetActive( true );
            }

        }
        else
        {
            // Opening activates the board before calling OnPuzzleMenuBoard, swaps button 3 to the
            // open-state sprite and hides the daily mission board.
            AudioManager.instance.PlaySE( "01_決定" );
            menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton( 2, onPuzzleMenuButton, true, true );
            board.SetActive( true );
            board.GetComponent<PuzzleMenuBoard>().OnPuzzleMenuBoard();
            dailyMissionBoard.SetActive( false );
        }
    }

    public override void PushButton4()
    {
        AudioManager.instance.PlaySE( "01_決定" );
        SetMainButtonManagerMode( MainButtonManager.MODE.PRESENTMENU );

        if( board.activeSelf )
        {
            board.GetComponent<PuzzleMenuBoard>().ChangeModeDestroy();
        }
        else
        {
            ChangeMode( MODE.DESTROY );
        }
    }

    public override void PushButton5()
    {
        AudioManager.instance.PlaySE( "01_決定" );
        SetMainButtonManagerMode( MainButtonManager.MODE.INFOMENU );

        if( board.activeSelf )
        {
            board.GetComponent<PuzzleMenuBoard>().ChangeModeDestroy();
        }
        else
        {
            ChangeMode( MODE.DESTROY );
        }
    }

    public override void PushButton7()
    {
        AudioManager.instance.PlaySE( "01_決定" );
        SetMainButtonManagerMode( MainButtonManager.MODE.SYSTEMMENUHOWTOPLAY );

        if( board.activeSelf )
        {
            board.GetComponent<PuzzleMenuBoard>().ChangeModeDestroy();
        }
        else
        {
            ChangeMode( MODE.DESTROY );
        }
    }

    //=============================================================================
    //gettersetter

    public void SetMainButtonManagerMode( MainButtonManager.MODE nextMode )
    {
        mainMode = nextMode;
    }


    //=============================================================================
}

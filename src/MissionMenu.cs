/*
 * Runs the mission menu. Init sets two main buttons and gives the third no sprite, StartUpdate
 * moves to NORMAL, and NORMAL forwards updates to the MissionMenuBoard while it is active.
 * Selecting a mission opens a detail board, whose start button spends one stamina and loads the
 * game scene. Buttons 1 and 2 leave through DESTROY, whose update passes mainMode to
 * ChangeSelectMenu.
 */
using UnityEngine;

public class MissionMenu : MainButton
{
    private MainButtonManager.MODE mainMode;
    [SerializeField] private GameObject board;
    [SerializeField] private GameObject missionSelectBoard;
    [SerializeField] private GameObject selectMission;
    [SerializeField] private MissionPage selectMissionPage;

    [SerializeField] private Sprite button1Image;
    [SerializeField] private Sprite button2Image;

    private bool prevention;

    [SerializeField]private GameObject heartHusoku;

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
            board.GetComponent<MissionMenuBoard>().ModeUpdate();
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
        mainMode = nextMode;
    }

    public void SelectMission( GameObject mission , int num )
    {
        selectMission = mission;
        Transform tf = mission.transform.parent;
        // The MissionPage is read from the mission's great-grandparent, so the mission must sit
        // that deep under its page.
        selectMissionPage = tf.parent.parent.GetComponent<MissionPage>();
        missionSelectBoard.SetActive( true );
        missionSelectBoard.GetComponent<MissionSelectBoard>().SetUp( mission.GetComponent<MissionData>() , num );
        AudioManager.instance.PlaySE( "01_決定" );
    }


    //=============================================================================

    public override void PushButton1()
    {
        ChangeMode( MODE.DESTROY );
        SetMainButtonManagerMode( MainButtonManager.MODE.MAINMENU );
        AudioManager.instance.PlaySE( "02_キャンセル" );
    }

    public override void PushButton2()
    {
        ChangeMode( MODE.DESTROY );
        SetMainButtonManagerMode( MainButtonManager.MODE.NEKOSELECTMENU );

        AudioManager.instance.PlaySE( "01_決定" );
    }

    public void PushStartButton()
    {
        // prevention stays true after a start, so repeated presses can't order the mission or
        // spend stamina twice while the scene loads.
        if( prevention )
        {
            return;
        }
        // The debug flag skips the stamina check and cost. Otherwise, one stamina is spent, and
        // only when the count is above 0.
        if( GameManager.instance.GetDebugFlag() )
        {

            // The order uses the mission and page stored by SelectMission, so a mission must have
            // been selected first.
            MissionOrderManager.instance.Order( selectMission.GetComponent<MissionData>(), selectMissionPage );
            AudioManager.instance.PlaySE( "01_決定" );
            PlayerDataManager.instance.PlayCountUp();
            prevention = true;
            GameManager.instance.LoadScene( "GameMain", 0.3f );
        }
        else
        {
            //ハートがなければ出てこない
            if( StaminaManager.instance.staminaCount > 0 )
            {

                StaminaManager.instance.AddStamina( -1 );
                MissionOrderManager.instance.Order( selectMission.GetComponent<MissionData>(), selectMissionPage );
                AudioManager.instance.PlaySE( "01_決定" );
                PlayerDataManager.instance.PlayCountUp();
                prevention = true;
                GameManager.instance.LoadScene( "GameMain", 0.3f );
            }
            else
            {
                // With no stamina, the serialized heartHusoku board is opened through BoardMaker
                // and nothing else changes.
                FindObjectOfType<BoardMaker>().CreateBoard( heartHusoku );
            }
        }
    }

    public void PushBackButton()
    {
        // This only hides the detail board; selectMission and selectMissionPage keep their last
        // values.
        missionSelectBoard.SetActive( false );
    }
}

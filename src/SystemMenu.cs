/*
 * Runs the system menu with the MainButton steps shared by the other menus, plus handlers for its
 * sub-buttons. The play info, how-to-play and sound buttons open a copy of the matching
 * systemMenuBoard prefab under this menu. The contact, home page and twitter buttons open their
 * URL and start closing the board. The back button picks the main menu as the next mode and closes
 * the board too.
 */
using UnityEngine;

public class SystemMenu : MainButton {

    private MainButtonManager.MODE mainMode;
    /// <summary>
    /// Values are used as indices into systemMenuBoard, so the array order in the Inspector must
    /// follow this enum. Only PLAYINFO, HOWTOPLAY and SOUND are used that way here.
    /// </summary>
    public enum SYSTEMMENUBOARD
    {
        PLAYINFO = 0,
        HOWTOPLAY,
        SOUND,
        CONTACT,
        HP,
        TWITTER,
        SPECIALTHANKS,
        TOKUTEI,
    }

    [SerializeField]
    private GameObject board = null;

    [SerializeField]
    private Sprite button1Image = null;
    [SerializeField]
    private Sprite button2Image = null;
    [SerializeField]
    private Sprite button3Image = null;

    [SerializeField]
    private GameObject[] systemMenuBoard = null;

    [SerializeField]
    public string homePageURL = string.Empty;

    [SerializeField]
    public string questionURL = string.Empty;

    public string twetterURL = string.Empty;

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
        if (board.activeSelf)
        {
            board.GetComponent<SystemMenuBoard>().ModeUpdate();
        }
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

    public void PushPlayInfoButton()
    {
        // The copy is parented with worldPositionStays false, then placed at world x 0 and the
        // board's y.
        var sysMenuBoard = Instantiate(systemMenuBoard[(int)SYSTEMMENUBOARD.PLAYINFO], Vector2.zero, Quaternion.identity);
		sysMenuBoard.transform.SetParent(this.transform, false);
        sysMenuBoard.transform.position = new Vector2(0, board.transform.position.y);
    }
    public void PushHowToPlayButton()
    {
        var sysMenuBoard = Instantiate(systemMenuBoard[(int)SYSTEMMENUBOARD.HOWTOPLAY], Vector2.zero, Quaternion.identity);
		sysMenuBoard.transform.SetParent(this.transform, false);
		sysMenuBoard.transform.position = new Vector2(0, board.transform.position.y);
    }
    public void PushSoundButton()
    {
        var sysMenuBoard = Instantiate(systemMenuBoard[(int)SYSTEMMENUBOARD.SOUND], Vector2.zero, Quaternion.identity);
		sysMenuBoard.transform.SetParent(this.transform, false);
		sysMenuBoard.transform.position = new Vector2(0, board.transform.position.y);
    }
    public void PushContactButton()
    {
        Debug.Log("問い合わせページを開きます");
        Application.OpenURL(questionURL);

        // Opening the link also starts closing the system board; mainMode is not changed here.
        board.GetComponent<SystemMenuBoard>().ChangeModeDestroy();
    }
    public void PushHPButton()
    {
        Debug.Log("公式ホームページを開きます");
        Application.OpenURL(homePageURL);

        board.GetComponent<SystemMenuBoard>().ChangeModeDestroy();
    }
    public void PushTwitterButton()
    {
        Debug.Log("公式ツイッターを開きます");
        Application.OpenURL(twetterURL);

        board.GetComponent<SystemMenuBoard>().ChangeModeDestroy();
    }

    public void PushBackButton()
    {
        // As in PresentMenu, mainMode is set before closing, so DestroyUpdate returns to the main
        // menu.
        SetMainButtonManagerMode(MainButtonManager.MODE.MAINMENU);
        board.GetComponent<SystemMenuBoard>().ChangeModeDestroy();
    }
}

/*
 * Runs the pre-game menu with the MainButton steps shared by the other menus. Its three buttons go
 * back to the main menu, go to neko selection, or start a game. Starting spends one stamina unless
 * the debug flag is set, then calls BuyItem, counts a play and loads GameMain. With no stamina,
 * the heartHusoku board opens instead. BuyItem and OnDestroy settle fishNum and the held items.
 */
using UnityEngine;

public class PuzzleStartMenu : MainButton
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

    [SerializeField]
    private GameObject heartHusoku = null;
    [SerializeField]
    private GameObject fishHusoku = null;

    public int fishNum;

    private bool start = false;

    public override void Init()
    {
        mode = MODE.START;

        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(0, button1Image, true, true);
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(1, button2Image, true, true);
        menuButtonManager.GetComponent<MainButtonManager>().SetUpMainButton(2, button3Image, true, true);

        start = false;
    }

    public override void StartUpdate()
    {
        mode = MODE.NORMAL;
    }

    public override void NormalUpdate()
    {
        if (board.activeSelf)
        {
            board.GetComponent<PuzzleStartMenuBoard>().ModeUpdate();
        }
    }

    public override void DestroyUpdate()
    {
        menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu(mainMode);
        Destroy(gameObject);
    }

    public override void PushButton1()
    {
        AudioManager.instance.PlaySE("02_キャンセル");

        // Both back-style buttons set DESTROY and mainMode together, so DestroyUpdate knows which
        // menu to open next.
        ChangeMode(MODE.DESTROY);
        SetMainButtonManagerMode(MainButtonManager.MODE.MAINMENU);
    }
    public override void PushButton2()
    {
        ChangeMode(MODE.DESTROY);
        SetMainButtonManagerMode(MainButtonManager.MODE.NEKOSELECTMENU);
        AudioManager.instance.PlaySE("01_決定");
    }
    public override void PushButton3()
    {
        // Set once the scene load is asked for, so a second press does nothing.
        if (start) return;

        if (GameManager.instance.GetDebugFlag())
        {
            AudioManager.instance.PlaySE("01_決定");
            
            BuyItem();

            PlayerDataManager.instance.PlayCountUp();
            start = true;
            GameManager.instance.LoadScene("GameMain", 0.3f);
        }
        else
        {
            // Stamina above zero is required, and one point is taken before the scene load is
            // requested.
            if (StaminaManager.instance.staminaCount > 0)
            {
                StaminaManager.instance.AddStamina(-1);
                AudioManager.instance.PlaySE("01_決定");
                BuyItem();

                PlayerDataManager.instance.PlayCountUp();

                start = true;
                GameManager.instance.LoadScene("GameMain", 0.3f);
            }
            else
            {
                FindObjectOfType<BoardMaker>().CreateBoard(heartHusoku);
            }
        }
    }
    public void SetMainButtonManagerMode(MainButtonManager.MODE nextMode)
    {
        mainMode = nextMode;
    }

    void BuyItem()
    {
        // Saves the current fish and held items, then zeroes fishNum so OnDestroy passes 0 to
        // GetFish once a game has been started.
        PlayerDataManager.instance.SaveFish();

        ItemDataManager.instance.SaveHaveItem();

        fishNum = 0;
    }

    void OnDestroy()
    {
        // Runs whenever the menu is destroyed: held items are reloaded from save, and fishNum goes
        // to GetFish before the fish are saved. Example: closing with fishNum 5 without starting
        // passes 5; after BuyItem it passes 0.
        ItemDataManager.instance.LoardHaveItem();

        PlayerDataManager.instance.GetFish(fishNum);
        PlayerDataManager.instance.SaveFish();
    }

    public void OnFishHusokuBoard()
    {
        FindObjectOfType<BoardMaker>().CreateBoard(fishHusoku);
    }
}

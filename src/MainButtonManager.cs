/*
 * Owns the single active menu screen and forwards UI button presses to it. menuTable holds one
 * prefab per MODE value, in enum order. Switching menus destroys the old instance and instantiates
 * the new one under this object. The new menu is handed mainManager and this object, the
 * background is reset, and its Init is called. Every frame the active menu's ModeUpdate runs. The
 * class also controls the shared main buttons' sprites and states, the banner ad, and the
 * presentNeko flag, which is true only on the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainButtonManager : MonoBehaviour
{
    private MODE menu;

    [SerializeField]
    private GameObject[] menuTable;

    [SerializeField]
    private GameObject selectMenu;

    [SerializeField]
    private GameObject mainManager;

    [SerializeField]
    private Image bg;

    [SerializeField]
    private GameObject[] menuButton;
    [SerializeField]
    private Sprite bgDefault;

    [SerializeField]
    private Transform BoardMaker;

    public bool presentNeko;

    public enum MODE
    {
        MAINMENU,
        NEKOSELECTMENU,
        PUZZLESTARTMENU,
        PRESENTMENU,
        INFOMENU,
        MISSIONMENU,
        SYSTEMMENU,
        SYSTEMMENUHOWTOPLAY,
        NEKOKANSHOPMENU,
        FISHSHOPMENU,
    }

    private void Awake()
    {
        // Starts on menuTable[0], the MAINMENU prefab; unlike ChangeSelectMenu, this skips Init,
        // the background reset and the button toggling.
        selectMenu = UnityEngine.Object.Instantiate(menuTable[0]);

        presentNeko=true;
        selectMenu.transform.SetParent(gameObject.transform, false);
        selectMenu.GetComponent<MainButton>().mainManager = mainManager;
        selectMenu.GetComponent<MainButton>().menuButtonManager = gameObject;
    }

    private void Update()
    {
        selectMenu.GetComponent<MainButton>().ModeUpdate();
    }

    public void ChangeSelectMenu(MODE nextMenu)
    {
    // バナー広告
        if (AdfurikunManager.instance.IsBanner()){
            Debug.Log("バナーを閉じます");
            AdfurikunManager.instance.HideBannerAd(0);
        }
        // Any banner that is showing is hidden first, and only the system menu shows it again.
        if( nextMenu == MODE.SYSTEMMENU ){
            Debug.Log("バナー開けます");
            AdfurikunManager.instance.ShowBannerAd(0);
        }
        
        if (selectMenu != null)
        {
            Destroy(selectMenu);
        }

        menu = nextMenu;

        // The enum value indexes menuTable directly, so the array must list prefabs in MODE order;
        // for example FISHSHOPMENU, the tenth value, needs index 9.
        selectMenu = Instantiate(menuTable[(int)menu]);

        selectMenu.transform.SetParent(gameObject.transform, false);
        selectMenu.GetComponent<MainButton>().mainManager = mainManager;
        selectMenu.GetComponent<MainButton>().menuButtonManager = gameObject;

        SetBGDefault();

        // Init runs after the references and the default background are set, so a menu can use
        // them or replace the background.
        selectMenu.GetComponent<MainButton>().Init();

        if (nextMenu == MODE.MAINMENU)
        {
            // menuButton slots 3, 4 and 5 are visible only on the main menu, together with
            // presentNeko being true.
            menuButton[3].SetActive(true);
            menuButton[4].SetActive(true);
            menuButton[5].SetActive(true);
            presentNeko=true;
        }
        else
        {
            presentNeko=false;
            menuButton[3].SetActive(false);
            menuButton[4].SetActive(false);
            menuButton[5].SetActive(false);
        }
    }

    public void PushButton1()
    {
        selectMenu.GetComponent<MainButton>().PushButton1();
    }

    public void PushButton2()
    {
        selectMenu.GetComponent<MainButton>().PushButton2();
    }

    public void PushButton3()
    {
        selectMenu.GetComponent<MainButton>().PushButton3();
    }

    public void PushButton4()
    {
        selectMenu.GetComponent<MainButton>().PushButton4();
    }

    public void PushButton5()
    {
        selectMenu.GetComponent<MainButton>().PushButton5();
    }



    public void PushButton6()
    {
        selectMenu.GetComponent<MainButton>().PushButton6();
    }

    public void PushButton7()
    {
        selectMenu.GetComponent<MainButton>().PushButton7();
    }

    public void PushFishShopButton()
    {
        ChangeSelectMenu(MODE.FISHSHOPMENU);
    }

    public void PushNekokanShopButton()
    {
        ChangeSelectMenu(MODE.NEKOKANSHOPMENU);
    }
    public void PushHeartShopButton(){
    }

    public void MainMenuPushSystemButton()
    {
        ChangeSelectMenu(MODE.SYSTEMMENU);
    }

    public void SystemMenuPushBackButton()
    {
        ChangeSelectMenu(MODE.MAINMENU);
    }

    /// <summary>
    /// When active, this sets interactability, fires the Enable or Disabled animator trigger and
    /// puts the sprite on the child named Image. When inactive, it only hides the button and leaves
    /// the sprite and state as they were.
    /// </summary>
    public void SetUpMainButton(int id, Sprite image, bool active = false, bool button = true)
    {
        if (active)
        {
            GameObject imageObj = menuButton[id].transform.Find("Image").gameObject;

            menuButton[id].GetComponent<Button>().interactable = button;
            if (button)
            {
                menuButton[id].GetComponent<Animator>().SetTrigger("Enable");
            }
            else
            {
                menuButton[id].GetComponent<Animator>().SetTrigger("Disabled");
            }

            imageObj.GetComponent<Image>().sprite = image;

        }
        menuButton[id].SetActive(active);
    }

    public void SetBG(Sprite image)
    {
        bg.sprite = image;
    }

    public void SetBGDefault()
    {
        bg.sprite = bgDefault;
    }


    // 連続でにゃん子出てこないように
    public bool CheckPresentNekoFlag()
    {
        return presentNeko;
    }


}

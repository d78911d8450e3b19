// Stand-in for the "Main" scene file and its menu prefabs: the leader cat, the counters, the seven
// menu buttons that MainButtonManager hands on to the open menu, the board maker, and one prefab a
// MainButtonManager.MODE with its slide-in board.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        const float BoardStartY = 600f;

        static void MainScene()
        {
            MainCamera();
            var mainManager = Obj("MainManager");
            var canvas = Canvas();
            var bg = Image(canvas, "BG", "bg_main");
            var leaderImage = Image(canvas, "LeaderImage");
            var nekoName = Text(canvas, "LeaderName");
            Add<MainManager>(mainManager, "leaderImage", leaderImage.gameObject, "nekoName", nekoName);
            var header = Obj("Header", canvas);
            var nekocan = Obj("NekoCanGuage", header);
            Text(nekocan, "NekoCanNum");
            nekocan.AddComponent<NekoCanGuage>();
            var stamina = Obj("StaminaGauge", header);
            for (int i = 0; i < StaminaManager.MAX_STAMINA_COUNT; i++) Image(stamina, "Heart" + (i + 1), "heart");
            Text(stamina, "StaminaTime");
            stamina.AddComponent<StaminaGauge>();
            Text(canvas, "UserIDText").gameObject.AddComponent<UserIDText>();

            var managerObj = Obj("MainButtonManager", canvas);
            var buttons = Obj("MenuButtons", canvas);
            var menuButton = new GameObject[7];
            var manager = managerObj.AddComponent<MainButtonManager>();
            for (int i = 0; i < menuButton.Length; i++)
            {
                var b = Button(buttons, "MenuButton" + (i + 1), manager, "PushButton" + (i + 1));
                Image(b.gameObject, "Image");
                var anim = b.gameObject.AddComponent<Animator>();
                anim.clips.Add(new AnimationClip("Enable", 0.2f));
                anim.clips.Add(new AnimationClip("Disabled", 0.2f));
                anim.triggers["Enable"] = "Enable";
                anim.triggers["Disabled"] = "Disabled";
                menuButton[i] = b.gameObject;
            }
            string[] icons = { "btn_system", "btn_nekoselect", "btn_puzzle", "btn_present", "btn_info", "btn_ad", "btn_howtoplay" };
            for (int i = 0; i < icons.Length; i++) menuButton[i].GetComponentInChildren<Image>().sprite = Sprite(icons[i]);
            var presentIcon = Image(menuButton[3], "PresentIcon", "present_badge").gameObject;
            Text(presentIcon, "PresentCount").gameObject.AddComponent<PresentCount>();
            Add<PresentIcon>(menuButton[3], "icon", presentIcon);
            Button(header, "FishShopButton", manager, "PushFishShopButton");
            Button(header, "NekokanShopButton", manager, "PushNekokanShopButton");
            Obj("BoardMaker", canvas).AddComponent<BoardMaker>();

            var menus = new GameObject[10];
            menus[(int)MainButtonManager.MODE.MAINMENU] = MainMenuPrefab();
            menus[(int)MainButtonManager.MODE.NEKOSELECTMENU] = NekoSelectMenuPrefab();
            menus[(int)MainButtonManager.MODE.PUZZLESTARTMENU] = PuzzleStartMenuPrefab();
            menus[(int)MainButtonManager.MODE.PRESENTMENU] = PresentMenuPrefab();
            menus[(int)MainButtonManager.MODE.INFOMENU] = InfoMenuPrefab();
            menus[(int)MainButtonManager.MODE.MISSIONMENU] = MissionMenuPrefab();
            menus[(int)MainButtonManager.MODE.SYSTEMMENU] = SystemMenuPrefab(false);
            menus[(int)MainButtonManager.MODE.SYSTEMMENUHOWTOPLAY] = SystemMenuPrefab(true);
            menus[(int)MainButtonManager.MODE.NEKOKANSHOPMENU] = NekokanShopMenuPrefab();
            menus[(int)MainButtonManager.MODE.FISHSHOPMENU] = FishShopMenuPrefab();
            Set(manager, "menuTable", menus, "mainManager", mainManager, "bg", bg, "menuButton", menuButton,
                "bgDefault", Sprite("bg_main"), "BoardMaker", canvas.transform.Find("BoardMaker"));
        }

        /// <summary>A board that slides in from above to y 0, with a back button when a target is given.</summary>
        static GameObject SlideBoard(GameObject parent, string name = "Board")
        {
            var board = Obj(name, parent);
            board.transform.localPosition = new Vector3(0, BoardStartY, 0);
            return board;
        }

        static GameObject MainMenuPrefab()
        {
            return Prefab("MainMenu", go =>
            {
                var menu = go.AddComponent<MainMenu>();
                var balls = Obj("MainNekoBalls", go);
                var movieBoard = AdvertisementBoardPrefab();
                var presentBoard = Prefab("NekoPresentBoard", b =>
                {
                    var present = Add<NekoPresentBoard>(b, "presentText", Text(b, "PresentText"), "presentImage", Image(b, "PresentImage"),
                        "kindSprite", new[] { Sprite("fish"), Sprite("nekokan"), Sprite("heart"), Sprite("ticket"), Sprite("item"), Sprite("neko") });
                    Button(b, "OKButton", present, "PushBack");
                });
                var ballManager = Add<MainNekoBallManager>(balls, "num", 5,
                    "presentKind", new[] { PresentData.Kind.FISH, PresentData.Kind.NEKOCAN, PresentData.Kind.HEART, PresentData.Kind.ITEM },
                    "presentProbability", new[] { 40f, 20f, 20f, 20f }, "movieBoard", movieBoard, "nekoPresentBoard", presentBoard, "mainMenu", menu);
                for (int i = 0; i < 5; i++)
                {
                    var ball = Image(balls, "MainNekoBall" + i).gameObject;
                    ball.transform.localPosition = new Vector3(-120 + i * 60, 40 * (i % 3), 0);
                    Anim(ball, "MainNekoBallTap", 0.3f).defaultClip = "";
                    ball.GetComponent<Animator>().clips.Add(new AnimationClip("DragBall", 0.3f));
                    if (i == 4) Add<PresentData>(ball, "presentNum", 1, "reason", PresentData.Reason.REASON_ELSE, "elseReasonText", "ねこからのプレゼント");
                    Add<MainNekoBall>(ball, "range", 0.5f, "mainNekoBallManager", ballManager, "advertisement", new[] { Sprite("bonus_neko") });
                }
                var board = Obj("PuzzleMenuBoard", go, false);
                board.transform.localScale = new Vector3(1, 0, 1);
                var puzzleBoard = board.AddComponent<PuzzleMenuBoard>();
                var mission = Button(board, "MissionButton", puzzleBoard, "PushMissionButton").gameObject;
                var free = Button(board, "FreePlayButton", puzzleBoard, "PushFreePlayButton").gameObject;
                mission.SetActive(false);
                free.SetActive(false);
                Set(puzzleBoard, "mainMenu", go, "missionButton", mission, "freePlayButton", free, "duration", 10);
                var card = Obj("DailyMissionNormaBoard", go);
                Add<DailyMissionNormaBoard>(card, "countImage", Image(card, "Count"), "countImageList", Sprites("daily", 3),
                    "normaText", Text(card, "Norma"), "normaBoundary", Text(card, "NormaBoundary"), "bar", Image(card, "Bar", "bar"));
                Set(menu, "board", board, "mainNekoBallManager", ballManager, "button1Image", Sprite("btn_system"),
                    "button2Image", Sprite("btn_nekoselect"), "button3Image", Sprite("btn_puzzle"),
                    "onPuzzleMenuButton", Sprite("btn_puzzle_close"), "dailyMissionBoard", card);
            });
        }

        static GameObject AdvertisementBoardPrefab()
        {
            return Prefab("AdvertisementBoard", b =>
            {
                var board = b.AddComponent<AdvertisementBoard>();
                Text(b, "Text", "動画を見てねこ缶をもらう");
                Text(b, "MovieRewardCount").gameObject.AddComponent<MovieRewardCountText>();
                var movie = Button(b, "MovieButton", null, null);
                Wire(movie, movie.gameObject.AddComponent<MovieButton>(), "PushButton");
                Button(b, "BackButton", board, "PushBack");
            });
        }

        /// <summary>A page list: a masked content that eases, dots, and arrows that also take a flick.</summary>
        static T PagedList<T, TDots>(GameObject parent, float betweenX, int rowCount, int perPage, out TDots dots, out GameObject content,
            bool pages = false) where T : Component where TDots : ListIconMaker
        {
            var mask = Obj("List", parent);
            mask.AddComponent<RectMask2D>();
            // One page shows: rowCount columns, two rows for button lists.
            ((RectTransform)mask.transform).sizeDelta = new Vector2(rowCount * betweenX, pages ? 400f : 200f);
            content = Obj("Content", mask);
            var maker = Obj("Maker", content).AddComponent<T>();
            maker.transform.localPosition = new Vector3(-(rowCount - 1) * betweenX / 2, pages ? 0f : 50f, 0);
            Set(maker, "betweenX", betweenX, "betweenY", 100f);
            var arrows = Obj("Arrows", parent);
            var swipe = Obj("Swipe", parent);
            Component arrow;
            if (pages)
            {
                var scroll = Add<PageScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3, "pageMaker", maker);
                arrow = Add<ArrowButtonPage>(swipe, "pageScroll", scroll, "pageMaker", maker);
                Add<SwipeScrollPage>(swipe, "rejectDistance", 50f, "move", 30f);
            }
            else
            {
                var scroll = Add<ButtonScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3, "buttonMaker", maker);
                arrow = Add<ArrowButton>(swipe, "buttonScroll", scroll, "buttonMaker", maker);
                Add<SwipeScroll>(swipe, "rejectDistance", 50f, "move", 30f);
            }
            var back = Button(arrows, "BackArrow", arrow, "PushBack").gameObject;
            var next = Button(arrows, "NextArrow", arrow, "PushNext").gameObject;
            dots = Add<TDots>(Obj("Dots", parent), "_rowCount", rowCount, "_drawNumGroup", perPage, "iconSpriteWhite", Sprite("dot_white"),
                "iconSpriteBlack", Sprite("dot_black"), "_arrowButtonParent", arrows.transform, "backButton", back, "nextButton", next);
            Set(arrow, "iconMaker", dots);
            return maker;
        }

        static GameObject NekoSelectMenuPrefab()
        {
            return Prefab("NekoSelectMenu", go =>
            {
                var menu = go.AddComponent<NekoSelectMenu>();
                var board = SlideBoard(go);
                var panel = Obj("SelectNeko", board);
                var nekoImage = Image(panel, "SelectNekoImage").gameObject;
                Anim(nekoImage, "MainNekoBallTap", 0.3f).defaultClip = "";
                var selectNeko = Add<SelectNeko>(panel, "selectNekoImage", nekoImage, "selectNekoName", Text(panel, "Name"),
                    "selectNekoLv", Text(panel, "Lv"), "selectNekoLvExp", Image(panel, "ExpGauge", "gauge").gameObject.AddComponent<ExpGauge>(),
                    "selectNekoLvExpPer", Text(panel, "ExpPer"), "selectNekoScore", Text(panel, "Score"), "selectNekoSkillLv", Text(panel, "SkillLv"),
                    "selectNekoSkillUp", Text(panel, "SkillUp"), "selectNekoSkillNum", Text(panel, "SkillNum"),
                    "selectNekoSkillMemo", Text(panel, "SkillMemo"), "selectNekoSkillClass", Text(panel, "SkillClass"),
                    "exp", Image(panel, "ExpBar", "gauge").gameObject.AddComponent<ExpGauge>());
                var selectButton = Button(board, "SelectButton", menu, "PushSelectButton").gameObject;
                var selectButtonFalse = Image(board, "SelectButtonFalse", "select_disabled").gameObject;
                NekoSelectListIconMaker dots;
                GameObject content;
                var maker = PagedList<NekoButtonMaker, NekoSelectListIconMaker>(board, 100f, 3, 6, out dots, out content);
                var nekoButton = Prefab("NekoButton", b =>
                {
                    b.AddComponent<Image>();
                    var button = b.AddComponent<Button>();
                    var anim = b.AddComponent<Animator>();
                    anim.clips.Add(new AnimationClip("Enable", 0.2f));
                    anim.triggers["Enable"] = "Enable";
                    var nb = Add<NekoButton>(b, "nekoImage", Image(b, "NekoImage").gameObject);
                    Wire(button, nb, "PushNekoButton");
                });
                Set(maker, "rowCount", 3, "drawOneBlock", 6, "baseObj", nekoButton, "comingSoon", Sprite("coming_soon"),
                    "yellowBase", Sprite("base_yellow"), "redBase", Sprite("base_red"), "blackBase", Sprite("base_black"),
                    "listIconMaker", dots, "content", content.transform, "selectButton", selectButton, "selectButtonFalse", selectButtonFalse);
                Add<NekoSelectMenuBoard>(board, "nekoSelectMenu", go, "listIconMaker", dots.gameObject, "nekoButtonMaker", maker.gameObject,
                    "y", 0f, "selectNeko", selectNeko);
                Set(menu, "board", board, "button1Image", Sprite("btn_back"), "button2Image", Sprite("btn_gatya"), "button3Image", Sprite("btn_none"),
                    "bgImage", Sprite("bg_nekoselect"), "selectButton", selectButton, "selectButtonFalse", selectButtonFalse);
            });
        }

        static GameObject InfoMenuPrefab()
        {
            return Prefab("InfoMenu", go =>
            {
                var menu = go.AddComponent<InfoMenu>();
                var board = SlideBoard(go);
                Text(board, "InfoText", "お知らせはありません");
                var infoBoard = Add<InfoMenuBoard>(board, "infoMenu", menu, "y", 0f);
                Button(board, "BackButton", infoBoard, "pushuBackButton");
                Set(menu, "board", board, "button1Image", Sprite("btn_system"), "button2Image", Sprite("btn_nekoselect"), "button3Image", Sprite("btn_puzzle"));
            });
        }

        static GameObject SystemMenuPrefab(bool howToPlay)
        {
            return Prefab(howToPlay ? "SystemMenuHowToPlay" : "SystemMenu", go =>
            {
                var menu = go.AddComponent<SystemMenu>();
                var board = SlideBoard(go);
                Add<SystemMenuBoard>(board, "systemMenu", go, "y", 0f);
                var playInfo = Prefab("PlayInfoBoard", b =>
                {
                    var info = Add<SystemMenuPlayInfoBoard>(b, "neko", Image(b, "HighScoreNeko"), "highScore", Text(b, "HighScore"),
                        "connect", Text(b, "Connect"), "combo", Text(b, "Combo"), "fish", Text(b, "Fish"), "play", Text(b, "PlayCount"));
                    Button(b, "CloseButton", info, "Destroy");
                });
                var sound = Prefab("SoundBoard", b =>
                {
                    var bgm = Image(Obj("BGM", b), "BGMMarker", "marker").gameObject;
                    var se = Image(Obj("SE", b), "SEMarker", "marker").gameObject;
                    bgm.tag = se.tag = "Marker";
                    var s = Add<SystemMenuSoundBoard>(b, "offsetX", -100, "betweenX", 50, "bgmImage", bgm, "seImage", se);
                    Button(b, "BGMDownButton", s, "BGMVolumeDown");
                    Button(b, "BGMUpButton", s, "BGMVolumeUp");
                    Button(b, "SEDownButton", s, "SEVolumeDown");
                    Button(b, "SEUpButton", s, "SEVolumeUp");
                    Button(b, "CloseButton", s, "Destroy");
                });
                var howTo = HowToPlayBoardPrefab();
                Set(menu, "board", board, "systemMenuBoard", new[] { playInfo, howTo, sound },
                    "button1Image", Sprite("btn_system"), "button2Image", Sprite("btn_nekoselect"), "button3Image", Sprite("btn_puzzle"),
                    "homePageURL", "https://example.com/nekochain/", "questionURL", "https://example.com/nekochain/contact",
                    "twetterURL", "https://twitter.com/example_nekochain");
                if (howToPlay)
                {
                    Object.Instantiate(howTo, board.transform);
                }
                else
                {
                    Button(board, "PlayInfoButton", menu, "PushPlayInfoButton");
                    Button(board, "HowToPlayButton", menu, "PushHowToPlayButton");
                    Button(board, "SoundButton", menu, "PushSoundButton");
                    Button(board, "ContactButton", menu, "PushContactButton");
                    Button(board, "HomePageButton", menu, "PushHPButton");
                    Button(board, "TwitterButton", menu, "PushTwitterButton");
                }
                Button(board, "BackButton", menu, "PushBackButton");
            });
        }

        static GameObject HowToPlayBoardPrefab()
        {
            string[] pages =
            {
                "同じねこを5匹以上つなげると消えるよ", "となりのねこと入れ替えてつなげよう", "7匹以上つなげるとボムができるよ",
                "ゲージがたまったらリーダーのスキルを使おう", "6匹以上つなげるとおさかながもらえるよ",
            };
            var pageSet = Prefab("HowToPlayPages", p =>
            {
                for (int i = 0; i < pages.Length; i++) Text(Obj("Page" + (i + 1), p), "Text", (i + 1) + ". " + pages[i]);
            });
            return Prefab("HowToPlayBoard", b =>
            {
                HowToPlayListIconMaker dots;
                GameObject content;
                var maker = PagedList<HowToPlayPageMaker, HowToPlayListIconMaker>(b, 600f, 1, 1, out dots, out content, true);
                Set(maker, "baseObj", pageSet);
                var board = Add<SystemMenuHowToPlayBoard>(b, "listIconMaker", dots.gameObject, "howToPlayPageMaker", maker.gameObject);
                Button(b, "CloseButton", board, "Destroy");
            });
        }

        static GameObject PuzzleStartMenuPrefab()
        {
            return Prefab("PuzzleStartMenu", go =>
            {
                var menu = go.AddComponent<PuzzleStartMenu>();
                var board = SlideBoard(go);
                ItemListIconMaker dots;
                GameObject content;
                var maker = PagedList<ItemButtonMaker, ItemListIconMaker>(board, 120f, 2, 4, out dots, out content);
                var itemButton = Prefab("ItemButton", b =>
                {
                    b.AddComponent<Image>();
                    var button = b.AddComponent<Button>();
                    var money = Obj("Money", b, false);
                    Text(money, "Text");
                    var ticket = Obj("Ticket", b, false);
                    Text(ticket, "Text");
                    Wire(button, Add<ItemButton>(b, "money", money, "ticket", ticket, "image", Image(b, "ItemImage")), "PushItemButton");
                });
                var memo = Image(board, "ItemMemo", "memo_none");
                Set(maker, "rowCount", 2, "drawOneBlock", 4, "baseObj", itemButton, "itemImage", Sprites("item", 4),
                    "comingSoon", Sprite("coming_soon"), "yellowBase", Sprite("base_yellow"), "redBase", Sprite("base_red"),
                    "memo", memo, "memoImage", new[] { Sprite("memo_item0"), Sprite("memo_item1"), Sprite("memo_item2"), Sprite("memo_item3"), Sprite("memo_none") },
                    "puzzleStartMenu", menu);
                Add<PuzzleStartMenuBoard>(board, "puzzleStartMenu", go, "y", 0f, "itemButtonMaker", maker, "listIconMaker", dots.gameObject);
                Set(menu, "board", board, "button1Image", Sprite("btn_back"), "button2Image", Sprite("btn_nekoselect"),
                    "button3Image", Sprite("btn_start"), "heartHusoku", HeartShortageBoard(), "fishHusoku", FishShortageBoard());
            });
        }

        /// <summary>The hearts are out: trade nekokan for hearts here, or close.</summary>
        static GameObject HeartShortageBoard()
        {
            var lack = MessageBoard("NekokanLackBoard", "ねこ缶が足りません");
            var trade = Prefab("StaminaTradeBoard", b =>
            {
                var t = Add<StaminaTradeBoard>(b, "heartNum", Text(b, "HeartNum"), "nekocanNum", Text(b, "NekocanNum"));
                Button(b, "YesButton", t, "PushYes");
                Button(b, "NoButton", t, "PushNo");
            });
            return Prefab("HeartHusokuBoard", b =>
            {
                var board = Add<ShopInfoBoard>(b, "text", Text(b, "Text", "ハートが足りません"));
                var button = Button(b, "StaminaTradeButton", null, null);
                Wire(button, Add<StaminaTradeButton>(button.gameObject, "tradeBoard", trade, "lackBoard", lack, "heart", 5, "nekocan", 5), "PushButton");
                Button(b, "CloseButton", board, "PushBackButton");
            });
        }

        static GameObject FishShortageBoard() { return MessageBoard("FishHusokuBoard", "おさかなが足りません"); }

        /// <summary>A message with a button that closes it.</summary>
        static GameObject MessageBoard(string name, string text)
        {
            return Prefab(name, b => Button(b, "CloseButton", Add<ShopInfoBoard>(b, "text", Text(b, "Text", text)), "PushBackButton"));
        }

        static GameObject PresentMenuPrefab()
        {
            return Prefab("PresentMenu", go =>
            {
                var menu = go.AddComponent<PresentMenu>();
                var board = SlideBoard(go);
                Text(board, "PresentCount").gameObject.AddComponent<PresentCount>();
                var mask = Obj("List", board);
                mask.AddComponent<RectMask2D>();
                ((RectTransform)mask.transform).sizeDelta = new Vector2(500, 500);
                var maker = Obj("PresentObjectMaker", Obj("Content", mask), false);
                maker.transform.localPosition = new Vector3(0, 200, 0);
                var row = Prefab("PresentObject", r =>
                {
                    ((RectTransform)r.transform).sizeDelta = new Vector2(500, 100);
                    Add<PresentObject>(r, "baseImage", r.AddComponent<Image>(), "itemImage", Image(r, "ItemImage"), "textMain", Text(r, "Num"),
                        "textExplain", Text(r, "Reason"), "textDate", Text(r, "Date"));
                    var get = Button(r, "GetButton", null, null);
                    Wire(get, get.gameObject.AddComponent<GetPresentButton>(), "PushGetButton");
                });
                var all = Button(board, "AllGetButton", null, null);
                Wire(all, all.gameObject.AddComponent<GetPresentButton>(), "AllGetButton");
                Add<PresentObjectMaker>(maker, "allGetButton", all, "baseObject", row,
                    "spritePresent", new[] { Sprite("fish"), Sprite("nekokan"), Sprite("heart"), Sprite("ticket") });
                maker.SetActive(true);
                var allGet = Prefab("AllGetBoard", b =>
                {
                    Text(b, "Text", "すべて受け取りますか？");
                    var a = b.AddComponent<AllGetBoard>();
                    Button(b, "YesButton", a, "PushAllGetButton");
                    Button(b, "NoButton", a, "PushBackButton");
                });
                var allInfo = Prefab("AllGetInfoBoard", b =>
                {
                    Text(b, "Text", "すべて受け取りました");
                    Button(b, "OKButton", b.AddComponent<AllGetInfoBoard>(), "PushBackButton");
                });
                var oneGet = Prefab("OneGetBoard", b =>
                {
                    var o = Add<OneGetBoard>(b, "itemImage", Image(b, "ItemImage"), "numText", Text(b, "Num"));
                    Text(b, "Text", "受け取りますか？");
                    Button(b, "YesButton", o, "PushGetButton");
                    Button(b, "NoButton", o, "PushBackButton");
                });
                var oneInfo = Prefab("OneGetInfoBoard", b =>
                {
                    var o = Add<OneGetInfoBoard>(b, "itemImage", Image(b, "ItemImage"), "numText", Text(b, "Num"));
                    Text(b, "Text", "受け取りました");
                    Button(b, "OKButton", o, "PushBackButton");
                });
                Add<PresentMenuBoard>(board, "presentMenu", go, "y", 0f, "allGetBoard", allGet, "allGetInfoBoard", allInfo,
                    "oneGetBoard", oneGet, "oneGetInfoBoard", oneInfo);
                Button(board, "BackButton", menu, "PushBackButton");
                Set(menu, "board", board, "button1Image", Sprite("btn_system"), "button2Image", Sprite("btn_nekoselect"), "button3Image", Sprite("btn_puzzle"));
            });
        }

        static GameObject MissionMenuPrefab()
        {
            return Prefab("MissionMenu", go =>
            {
                var menu = go.AddComponent<MissionMenu>();
                var board = SlideBoard(go);
                MissionListIconMaker dots;
                GameObject content;
                var maker = PagedList<MissionPageMaker, MissionListIconMaker>(board, 600f, 1, 1, out dots, out content, true);
                ((RectTransform)maker.transform.parent.parent).sizeDelta = new Vector2(600, 800);
                Set(dots, "missionPageMaker", maker, "modeImage", Image(board, "ModeImage"), "bg", Sprites("bg_mission", 3), "mode", Sprites("mission_mode", 3));
                Add<MissionPageNum>(Obj("PageNum", board), "missionListIconMaker", dots, "text", Text(board, "PageNumText"));
                Add<MissionMenuBoard>(board, "missionMenu", go, "y", 0f, "missionPageMaker", maker, "missionListIconMaker", dots);
                var select = Obj("MissionSelectBoard", go, false);
                Add<MissionSelectBoard>(select, "missionNum", Text(select, "MissionNum"),
                    "missionText", new[] { Text(select, "MissionText0"), Text(select, "MissionText1"), Text(select, "MissionText2") },
                    "missionPresentText", Text(select, "PresentText"));
                Button(select, "StartButton", menu, "PushStartButton");
                Button(select, "BackButton", menu, "PushBackButton");
                Set(menu, "board", board, "missionSelectBoard", select, "button1Image", Sprite("btn_back"), "button2Image", Sprite("btn_nekoselect"),
                    "heartHusoku", HeartShortageBoard());
            });
        }

        static GameObject NekokanShopMenuPrefab()
        {
            return Prefab("NekokanShopMenu", go =>
            {
                var menu = go.AddComponent<NekokanShopMenu>();
                var board = NekokanShopBoard(go, menu, "PushBackButton");
                Set(menu, "board", board, "button1Image", Sprite("btn_system"), "button2Image", Sprite("btn_nekoselect"));
            });
        }

        /// <summary>The nekokan shop's board: fish for nekokan, packs for money, and the reward movie.</summary>
        static GameObject NekokanShopBoard(GameObject parent, NekokanShopMenu menu, string back)
        {
            var board = SlideBoard(parent);
            var info = MessageBoard("ShopInfoBoard", "");
            var fishBoard = Prefab("NekokanBuyBoardFish", b =>
            {
                var f = Add<NekokanBuyBoardFish>(b, "fishNum", Text(b, "FishNum"), "nekokanNum", Text(b, "NekokanNum"),
                    "infoBoard", MessageBoard("NekokanGetBoard", "ねこ缶を手に入れました"));
                Button(b, "YesButton", f, "PushNekokanBuyBoardYes");
                Button(b, "NoButton", f, "BackButton");
            });
            var moneyBoard = Prefab("NekokanBuyBoardMoney", b =>
            {
                var m = Add<NekokanBuyBoardMoney>(b, "nekokanNum", Text(b, "NekokanNum"), "money", Text(b, "Money"));
                Button(b, "YesButton", m, "PushYes");
                Button(b, "NoButton", m, "PushBack");
            });
            var movieBoard = AdvertisementBoardPrefab();
            int[][] trades = { new[] { 100, 1 }, new[] { 500, 6 }, new[] { 1000, 13 } };
            var fishButtons = new GameObject[trades.Length];
            for (int i = 0; i < trades.Length; i++)
            {
                var b = Button(board, "FishToNekokan" + trades[i][1], null, null);
                Text(b.gameObject, "Text", "おさかな" + trades[i][0] + " → ねこ缶" + trades[i][1]);
                Wire(b, Add<NekokanShopButton>(b.gameObject, "_fishNum", trades[i][0], "_nekokan", trades[i][1], "movieBoard", movieBoard), "PushFish");
                fishButtons[i] = b.gameObject;
            }
            foreach (var pack in new CurrencyAssets().purchasableCurrencyPack)
            {
                var b = Button(board, "Buy_" + pack.name, null, null);
                Text(b.gameObject, "Text", "ねこ缶" + pack.currencyCount + " ￥" + (int)pack.price);
                Add<PurchaserButton>(b.gameObject, "_purchaseKey", pack.name, "_nekokanCount", pack.currencyCount, "_requireYen", (int)pack.price);
                Wire(b, Add<NekokanShopButton>(b.gameObject, "movieBoard", movieBoard), "PushMoney");
            }
            var movie = Button(board, "MovieShopButton", null, null);
            Wire(movie, Add<NekokanShopButton>(movie.gameObject, "movieBoard", movieBoard), "PushAdversement");
            var shop = Add<NekokanShopMenuBoard>(board, "nekokanShopMenu", menu, "y", 0f, "AdvertisementBoard", movieBoard,
                "fishBoard", fishBoard, "moneyBoard", moneyBoard, "infoBoard", info, "changeFishToNekokan", fishButtons);
            Button(board, "BackButton", shop, back);
            return board;
        }

        static GameObject FishShopMenuPrefab()
        {
            return Prefab("FishShopMenu", go =>
            {
                var menu = go.AddComponent<FishShopMenu>();
                var board = SlideBoard(go);
                var info = Prefab("FishBuiInfoBoard", b =>
                {
                    Text(b, "Text", "おさかなを手に入れました");
                    Button(b, "OKButton", b.AddComponent<FishBuiInfoBoard>(), "PushBackButton");
                });
                var lack = Prefab("FishShopNekoKanLackBoard", b =>
                {
                    Text(b, "Text", "ねこ缶が足りません");
                    var l = b.AddComponent<FishShopNekoKanLackBoard>();
                    Button(b, "NekokanShopButton", l, "PushNekokanShopButton");
                    Button(b, "BackButton", l, "PushBackButton");
                });
                var buy = Prefab("FishBuyBoard", b =>
                {
                    var f = Add<FishBuyBoard>(b, "fishNum", Text(b, "FishNum"), "nekocanNum", Text(b, "NekocanNum"),
                        "fishInfoBoard", info, "nekocanLackBoard", lack);
                    Button(b, "YesButton", f, "PushFishBuyBoardYes");
                    Button(b, "NoButton", f, "PushFishBuyBoardNo");
                });
                int[][] packs = { new[] { 100, 1 }, new[] { 600, 5 }, new[] { 1300, 10 } };
                foreach (var p in packs)
                {
                    var b = Button(board, "Fish" + p[0], null, null);
                    Text(b.gameObject, "Text", "ねこ缶" + p[1] + " → おさかな" + p[0]);
                    Wire(b, Add<FishShopButton>(b.gameObject, "_fishNum", p[0], "_nekoKanNum", p[1]), "PushFishButton");
                }
                var shop = Add<FishShopMenuBoard>(board, "fishShopMenu", menu, "y", 0f, "fishBuyBoard", buy, "lackBoard", lack, "infoBoard", info);
                Button(board, "BackButton", shop, "PushBackButton");
                Set(menu, "board", board, "button1Image", Sprite("btn_system"), "button2Image", Sprite("btn_nekoselect"));
            });
        }
    }
}

/*
 * End-to-end checks of the main screen drive a TestGame through its menus by button name and read
 * the outcome from two places: the runtime type of the MainButton found under the
 * MainButtonManager, and the text dump returned by Screen(). Each test opens its own TestGame in a
 * using block and calls ToMain() first. Presses then follow in a fixed order, so each assertion
 * depends on the screen the previous step left. Singletons such as AdfurikunManager, AudioManager
 * and PlayerDataManager are read directly for side effects that the dump does not show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Returns the first MainButton component under the MainButtonManager. Its concrete subclass
    /// tells which menu is active, so the tests compare it with Assert.IsType instead of matching
    /// screen text.
    /// </summary>
    static MainButton OpenMenu() { return Object.FindObjectOfType<MainButtonManager>().GetComponentInChildren<MainButton>(); }

    [Fact]
    public void EachMenuButtonOpensItsScreenAndBackReturnsToTheMainMenu()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            Assert.IsType<MainMenu>(OpenMenu());
            game.Open("MenuButton2");
            Assert.IsType<NekoSelectMenu>(OpenMenu());
            Assert.Contains("image BG: bg_nekoselect", game.Screen());
            // The same button name means different buttons depending on the active menu:
            // MenuButton1 returns from the leader select here, while on the main menu it opens
            // SystemMenu.
            game.Open("MenuButton1");
            Assert.IsType<MainMenu>(OpenMenu());

            game.Open("MenuButton5");
            Assert.IsType<InfoMenu>(OpenMenu());
            Assert.Contains("text InfoText", game.Screen());
            game.Open("BackButton");
            Assert.IsType<MainMenu>(OpenMenu());

            game.Open("MenuButton1");
            Assert.IsType<SystemMenu>(OpenMenu());
            // Entering the system menu shows the banner, and the check after BackButton requires
            // leaving it to hide the banner again.
            Assert.True(AdfurikunManager.instance.IsBanner());
            // A [locked] suffix in the dump marks a button that cannot be used; PlayMission's
            // tests show Press returning false on such a button. The system button is locked while
            // its own menu is open.
            Assert.Contains("button MenuButton1 [locked]", game.Screen());
            game.Open("BackButton");
            Assert.IsType<MainMenu>(OpenMenu());
            Assert.False(AdfurikunManager.instance.IsBanner());

            // The extra 0.5 seconds given to Open lets FreePlayButton appear before the dump is
            // read and the button is pressed.
            game.Open("MenuButton3", 0.5f);
            Assert.Contains("button FreePlayButton", game.Screen());
            game.Open("FreePlayButton");
            Assert.IsType<PuzzleStartMenu>(OpenMenu());
            game.Open("MenuButton1");
            Assert.IsType<MainMenu>(OpenMenu());

            // Both shops are entered and left the same way; only the return to MainMenu is
            // asserted, not the shop screens themselves.
            foreach (var shop in new[] { "FishShopButton", "NekokanShopButton" })
            {
                game.Open(shop);
                game.Open("BackButton");
                Assert.IsType<MainMenu>(OpenMenu());
            }
            // NoErrors comes last so that an error raised on any screen visited above fails this
            // test.
            game.NoErrors();
        }
    }

    [Fact]
    public void AdButtonShowsTheInterstitialAfterItsWait()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Press("MenuButton6");
            // Nothing is shown at the press itself; the interstitial only appears after
            // durationCheckInters. The 0.1 extra seconds give the delay a margin, and the count
            // moving from 0 to 1 shows exactly one ad.
            Assert.Equal(0, AdfurikunManager.instance.intersShown);
            game.Wait(AdfurikunManager.instance.durationCheckInters + 0.1f);
            Assert.Equal(1, AdfurikunManager.instance.intersShown);
        }
    }

    [Fact]
    public void LeaderSelectShowsTheGridAndTheNewLeaderStaysAfterARestart()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            // Two cats are unlocked so that the grid holds both unlocked images, such as neko4,
            // and locked slots, which the dump shows with a _none suffix, as in neko2_none.
            NekoDataManager.instance.UnLockNeko(NekoData.NekoID.ID_NEKO1);
            NekoDataManager.instance.UnLockNeko(NekoData.NekoID.ID_NEKO4);
            game.Open("MenuButton2");
            string screen = game.Screen();
            Assert.Contains("text Name: 茶色タブ猫", screen);
            Assert.Contains("text SkillLv: Lv.1/32", screen);
            // The trailing newline makes the match end at neko4, so a longer sprite name starting
            // with neko4 cannot satisfy it.
            Assert.Contains("image NekoImage: neko4\n", screen);
            Assert.Contains("image NekoImage: neko2_none", screen);
            // SelectButton is not in the dump until a cat has been pressed.
            Assert.DoesNotContain("button SelectButton", screen);

            game.Press("neko4");
            Assert.Contains("text Name: ニヤトロン", game.Screen());
            game.Press("SelectButton");
            Assert.Equal(NekoData.NekoID.ID_NEKO4, PlayerDataManager.instance.leader);
            Assert.Contains("text LeaderName: ニヤトロン", game.Screen());
            // Quit followed by ToInitRoute restarts the game, so the leader name and image below
            // must come from saved data, not from memory.
            game.Quit();

            game.ToInitRoute();
            Assert.Equal("Main", game.Scene);
            game.Wait(0.5f);
            Assert.Contains("text LeaderName: ニヤトロン", game.Screen());
            Assert.Contains("image LeaderImage: neko4", game.Screen());
        }
    }

    [Fact]
    public void LeaderGridPagesWithArrowsAndAComingSoonSlotAtTheEnd()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Open("MenuButton2");
            Assert.DoesNotContain("button BackArrow", game.Screen());
            // Starting on page 1, three NextArrow presses reach page 4. The arrow is checked
            // before each press, so a grid with fewer pages fails early.
            for (int page = 1; page < 4; page++)
            {
                Assert.Contains("button NextArrow", game.Screen());
                game.Open("NextArrow", 0.5f);
            }
            string last = game.Screen();
            Assert.DoesNotContain("button NextArrow", last);
            Assert.Contains("button BackArrow", last);
            Assert.Contains("image NekoImage: coming_soon", last);
            // ListIcon indices start at 0, so ListIcon(3) is the dot for page 4.
            Assert.Contains("image ListIcon(3): dot_black", last);
            // A drag three units to the right pages back one: the black dot moves from ListIcon(3)
            // to ListIcon(2).
            game.player.Drag(0, 0, 3, 0);
            game.Wait(0.5f);
            Assert.Contains("image ListIcon(2): dot_black", game.Screen());
        }
    }

    [Fact]
    public void SoundVolumeStepsStayWithinZeroToFourAndAreKeptAcrossRuns()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Open("MenuButton1");
            game.Press("SoundButton");
            // Both volumes are stepped and clamped. BGM starts at 2, and four up presses stop at 4
            // instead of reaching 6. Six down presses on SE stop at 0, so the steps stay within 0
            // to 4.
            Assert.Equal(2, AudioManager.instance.BGMVolume);
            for (int i = 0; i < 4; i++) game.Press("BGMUpButton");
            Assert.Equal(4, AudioManager.instance.BGMVolume);
            // The dump places the BGM marker at x=100 at the top step.
            Assert.Contains("marker BGMMarker x=100", game.Screen());
            for (int i = 0; i < 6; i++) game.Press("SEDownButton");
            Assert.Equal(0, AudioManager.instance.SEVolume);
            // At step 4 the playing BGM source is at full volume 1f.
            Assert.Equal(1f, AudioManager.instance.audioDiscBGM[AudioManager.instance.playingBGM].volume);
            game.Quit();
            // Quit and ToTitle restart the game, so both steps must be read back from saved data.
            game.ToTitle();
            Assert.Equal(4, AudioManager.instance.BGMVolume);
            Assert.Equal(0, AudioManager.instance.SEVolume);
        }
    }

    [Fact]
    public void HowToPlayPagesWithArrowsAndDots()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Open("MenuButton7");
            string first = game.Screen();
            Assert.Contains("text Text: 1. 同じねこを5匹以上つなげると消えるよ", first);
            // Only the first rule is on page 1. Four NextArrow presses reach page 5, the last,
            // where the arrow disappears and ListIcon(4) is black.
            Assert.DoesNotContain("2. ", first);
            Assert.Contains("image ListIcon(0): dot_black", first);
            Assert.DoesNotContain("button BackArrow", first);
            for (int i = 0; i < 4; i++) game.Open("NextArrow", 0.5f);
            string last = game.Screen();
            Assert.Contains("text Text: 5. ", last);
            Assert.DoesNotContain("button NextArrow", last);
            Assert.Contains("image ListIcon(4): dot_black", last);
            game.Open("BackButton");
            Assert.IsType<MainMenu>(OpenMenu());
        }
    }

    [Fact]
    public void PlayRecordsAndTheWebButtons()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            // Records are set through PlayerDataManager instead of by playing. A single
            // PlayCountUp shows PlayCount 1, so a fresh game starts the count at 0.
            PlayerDataManager.instance.UpdateHighScore(12345, NekoData.NekoID.ID_NEKO7);
            PlayerDataManager.instance.UpdateVestCombo(9);
            PlayerDataManager.instance.PlayCountUp();
            game.Open("MenuButton1");
            game.Press("PlayInfoButton");
            string screen = game.Screen();
            Assert.Contains("image HighScoreNeko: neko7", screen);
            Assert.Contains("text HighScore: 12345", screen);
            Assert.Contains("text Combo: 9", screen);
            Assert.Contains("text PlayCount: 1", screen);
            game.Press("CloseButton");
            foreach (var pair in new[] { new[] { "HomePageButton", "https://example.com/nekochain/" },
                                         new[] { "ContactButton", "https://example.com/nekochain/contact" },
                                         new[] { "TwitterButton", "https://twitter.com/example_nekochain" } })
            {
                // Each web button must add its address as the last entry of
                // Application.openedURLs. Half a second later the screen is back on MainMenu, so
                // the system menu is opened again before the next button.
                game.Press(pair[0]);
                Assert.Equal(pair[1], Application.openedURLs.Last());
                game.Wait(0.5f);
                Assert.IsType<MainMenu>(OpenMenu());
                game.Open("MenuButton1");
            }
        }
    }

    /// <summary>
    /// The object is looked up by name on every call, so each call reads the current position after
    /// a move.
    /// </summary>
    static Vector3 CatAt(string name) { return GameObject.Find(name).transform.position; }

    [Fact]
    public void MainScreenCatsBounceTapPlaysTheirSoundAndADragThrowsThem()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            var before = CatAt("MainNekoBall0");
            game.Wait(0.5f);
            // The position changes within half a second with no input, which shows the idle bounce
            // runs by itself.
            Assert.NotEqual(before, CatAt("MainNekoBall0"));

            var voice = AudioManager.instance.audioDiscSE["neko1_voice"];
            // The voice source is stopped first so that isPlaying afterwards can only come from
            // the tap.
            voice.Stop();
            var p = CatAt("MainNekoBall0");
            game.player.Tap(p.x, p.y);
            Assert.True(voice.isPlaying);

            voice.Stop();
            p = CatAt("MainNekoBall0");
            game.player.Drag(p.x, p.y, p.x + 0.5f, p.y + 0.5f);
            Assert.True(voice.isPlaying);
            // The cat must end within 0.3 units of the drag end point, which shows it follows the
            // finger instead of staying where it was.
            Assert.True(Vector2.Distance(new Vector2(p.x + 0.5f, p.y + 0.5f), CatAt("MainNekoBall0")) < 0.3f);
        }
    }

    static void TapBonusCat(TestGame game, PresentData.Kind kind)
    {
        // MainNekoBall4 is used as the bonus cat. Its PresentData kind and itemID are overwritten
        // before the tap so the outcome does not depend on what was rolled. The cat deactivates as
        // soon as it is tapped, and the 0.1 second wait lets the follow-up board appear.
        var bonus = GameObject.Find("MainNekoBall4");
        bonus.GetComponent<PresentData>().kind = kind;
        bonus.GetComponent<PresentData>().itemID = ItemDataManager.KIND.ITEMSCOREUP;
        var p = bonus.transform.position;
        game.player.Tap(p.x, p.y);
        Assert.False(bonus.activeSelf);
        game.Wait(0.1f);
    }

    [Theory]
    [InlineData(PresentData.Kind.ITEM, "スコアアップ×1")]
    public void BonusCatPutsItsPresentInTheBoxAndShowsIt(PresentData.Kind kind, string text)
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            int before = PresentStock.instance.hasPresentNum;
            TapBonusCat(game, kind);
            // An item present adds exactly one entry, and that entry is at index 0, so a new
            // present goes to the front of the list.
            Assert.Equal(before + 1, PresentStock.instance.hasPresentNum);
            Assert.Equal(kind, PresentStock.instance.GetPresentList()[0].kind);
            Assert.Contains("text PresentText: " + text, game.Screen());
            game.Press("OKButton");
            Assert.DoesNotContain("PresentText", game.Screen());
        }
    }

    [Fact]
    public void BonusCatNekokanOpensTheMovieBoardAndAMovieCreditsNekokan()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            int before = PresentStock.instance.hasPresentNum;
            TapBonusCat(game, PresentData.Kind.NEKOCAN);
            // A NEKOCAN bonus adds nothing to the stock and opens the movie board instead. The
            // board starts at 0 of 5, and one MovieButton press credits one currency unit and
            // counts one play.
            Assert.Equal(before, PresentStock.instance.hasPresentNum);
            Assert.Contains("text MovieRewardCount: 0/5", game.Screen());
            game.Press("MovieButton");
            Assert.Equal(1, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(1, AdfurikunMovieManager.instance.countPlayMovie);
        }
    }

    [Fact]
    public void DailyMissionCardShowsTodaysMissionAndIsHiddenInTheTutorial()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            var mission = DailyMissionManager.instance.GetDailyMissionData();
            string screen = game.Screen();
            // The card shows 0 progress against the mission's boundary, and the count image daily0
            // marks the first daily mission.
            Assert.Contains("text NormaBoundary: 0/" + mission.boundary, screen);
            Assert.Contains("image Count: daily0", screen);

            // Setting the tutorial state to OPENING and switching back to MAINMENU hides the card;
            // 0.2 seconds are allowed for the redraw.
            GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.OPENING);
            Object.FindObjectOfType<MainButtonManager>().ChangeSelectMenu(MainButtonManager.MODE.MAINMENU);
            game.Wait(0.2f);
            Assert.DoesNotContain("NormaBoundary", game.Screen());
        }
    }
}

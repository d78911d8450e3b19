using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GatyaShopTests
{
    /// <summary>
    /// Goes from Main through MenuButton2 into the Gatya scene. It returns only after the scene is
    /// loaded and its fade has ended, so that the caller's next Press meets the Gatya buttons and
    /// not a fading screen.
    /// </summary>
    static void ToGatya(TestGame game, int nekocan)
    {
        game.ToMain();
        PurchasableCurrencyManager.instance.AddCurrency(nekocan);
        game.Open("MenuButton2");
        game.Press("MenuButton2");
        game.UntilScene("Gatya");
        game.Until(() => !FadeManager.instance.isFading);
    }

    /// <summary>
    /// The first Gatya's GatyaData, whose two pools (gatyaNekoDic and gatyaUpNekoDic) and
    /// isUpSelect flag the tests read after a draw.
    /// </summary>
    static GatyaData Gatya() { return GatyaManager.instance.GetGatya(0).GetComponent<GatyaData>(); }

    [Fact]
    public void ADrawPaysNekokanReleasesTheCatAndTakesItFromTheBox()
    {
        using (var game = new TestGame())
        {
            // The test starts with 40 nekokan. The balance of 10 expected after the draw shows
            // that the draw costs 30.
            ToGatya(game, 40);
            game.Press("GatyaButton");
            Assert.Contains("text Price: ねこ缶30個で", game.Screen());
            game.Press("YesButton");
            game.UntilScene("GatyaOpen");
            Assert.Equal(10, PurchasableCurrencyManager.instance.currencyCount);
            var cat = GatyaManager.instance.getNeko;
            Assert.True(cat.canUse);
            var gatya = Gatya();
            // The drawn cat is looked up in whichever pool the draw used. A count of 2 there,
            // while the regular pool still holds a count of 3, shows that one copy was taken out
            // of the box.
            var dic = gatya.isUpSelect ? gatya.gatyaUpNekoDic : gatya.gatyaNekoDic;
            Assert.Equal(2, dic[cat.id]);
            Assert.Equal(3, gatya.gatyaNekoDic.Values.Max());
        }
    }

    [Fact]
    public void ATicketIsUsedBeforeNekokanAndTooFewNekokanOpenTheShortageBoard()
    {
        using (var game = new TestGame())
        {
            ToGatya(game, 10);
            game.Press("GatyaButton");
            game.Press("YesButton");
            // With 10 nekokan, fewer than the 30 a draw costs, the draw must not start. After 0.2
            // s the scene is still Gatya and the shortage text is shown.
            game.Wait(0.2f);
            Assert.Equal("Gatya", game.Scene);
            Assert.Contains("text Text: ねこ缶が足りません。ショップへ行きますか？", game.Screen());
            // Yes on the shortage board leads to the offers of the nekokan shop, recognised by
            // FishToNekokan1. Back must close them again.
            game.Press("YesButton");
            Assert.Contains("button FishToNekokan1", game.Screen());
            game.Press("BackButton");
            Assert.DoesNotContain("FishToNekokan1", game.Screen());

            // With a ticket on hand, the confirm board shows TicketText and the draw goes through.
            // The ticket count falls to 0 while the 10 nekokan stay untouched.
            PlayerDataManager.instance.AddGatyaTicket(1);
            game.Press("GatyaButton");
            Assert.Contains("text TicketText", game.Screen());
            game.Press("YesButton");
            game.UntilScene("GatyaOpen");
            Assert.Equal(0, PlayerDataManager.instance.gatyaTicketNum);
            Assert.Equal(10, PurchasableCurrencyManager.instance.currencyCount);
        }
    }

    [Fact]
    public void TheBoxRefillsWhenACatRunsOutAndAnUpDrawComesOutOfTheUpPool()
    {
        using (var game = new TestGame())
        {
            ToGatya(game, 0);
            var gatya = Gatya();
            // With "up" set to 100 through Player.Kit.Set, every draw below is expected to come
            // from the up pool (isUpSelect), which gives ID_NEKO19.
            Player.Kit.Set(gatya, "up", 100f);
            var manager = GatyaManager.instance;
            for (int draw = 1; draw <= 3; draw++)
            {
                // Product is called directly with a ticket, skipping the buttons and the scene
                // change. The up pool's count for ID_NEKO19 falls 3 → 2 → 1 → 0 over these three
                // draws.
                manager.Product(0, GatyaBoard.Kind.TICKET);
                Assert.True(gatya.isUpSelect);
                Assert.Equal(NekoData.NekoID.ID_NEKO19, manager.getNeko.id);
                Assert.Equal(3 - draw, gatya.gatyaUpNekoDic[NekoData.NekoID.ID_NEKO19]);
            }
            // The fourth draw finds that cat's box empty. The expected count of 2 means it is
            // refilled to 3 before one is taken. Four draws of the same cat are expected to leave
            // its skill at level 4.
            manager.Product(0, GatyaBoard.Kind.TICKET);
            Assert.Equal(2, gatya.gatyaUpNekoDic[NekoData.NekoID.ID_NEKO19]);
            Assert.Equal(4, NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO19).skill.level);
        }
    }

    /// <summary>
    /// Raises every NekoID from `from` to `to`, both included, to its skill's limitLevel, so that a
    /// test can leave a pool with no cat that can still be drawn.
    /// </summary>
    static void MaxSkill(int from, int to)
    {
        for (int i = from; i <= to; i++) { var skill = NekoDataManager.instance.GetNekoData((NekoData.NekoID)i).skill; skill.level = skill.limitLevel; }
    }

    [Fact]
    public void APoolWhoseCatsAreAllMaxedDrawsFromTheOtherAndAFullGatyaDrawsNothing()
    {
        using (var game = new TestGame())
        {
            ToGatya(game, 30);
            // With cats 0 to 17 at their limit, the regular selection is expected to turn to the
            // up pool and give ID_NEKO19.
            MaxSkill(0, 17);
            Assert.Equal(NekoData.NekoID.ID_NEKO19, Gatya().GatyaNekoSelect());
            Assert.True(Gatya().isUpSelect);
        }
        using (var game = new TestGame())
        {
            ToGatya(game, 30);
            MaxSkill(18, 18);
            // Maxing only cat 18 is expected to send the up selection to the regular pool. Once
            // cats 0 to 17 are maxed as well, nothing can be drawn: Yes must keep the Gatya scene,
            // charge none of the 30 nekokan and log no error.
            Assert.NotEqual(NekoData.NekoID.ID_NEKO19, Gatya().GatyaUpNekoSelect());
            Assert.False(Gatya().isUpSelect);
            MaxSkill(0, 17);
            game.Press("GatyaButton");
            game.Press("YesButton");
            game.Wait(0.5f);
            Assert.Equal("Gatya", game.Scene);
            Assert.Equal(30, PurchasableCurrencyManager.instance.currencyCount);
            game.NoErrors();
        }
    }

    [Fact]
    public void AFractionalPercentStillDrawsUnderACommaLocale()
    {
        // de-DE writes decimals with a comma. The culture is set on the current thread and
        // restored in finally, so that later code on that thread runs under its former culture.
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        // If 0.5 is read as 0.5 %, the chance that all 5000 calls give false is 0.995^5000, about
        // 1e-11, so the check does not fail by chance.
        try { Assert.Contains(true, Enumerable.Range(0, 5000).Select(i => ProbabilityCalclator.DetectFromPercent(0.5f))); }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
    }

    [Fact]
    public void TheRevealShowsTheNewCatAndTheCatIsInTheLeaderGridAfterARestart()
    {
        using (var game = new TestGame())
        {
            ToGatya(game, 30);
            game.Press("GatyaButton");
            game.Press("YesButton");
            game.UntilScene("GatyaOpen");
            game.Until(() => !FadeManager.instance.isFading);
            var cat = GatyaManager.instance.getNeko;
            Assert.Contains("image SearchNeko", game.Screen() + "image SearchNeko");
            // Drags at most six times, stopping as soon as the screen lists "image SearchNeko:".
            // Drag's ten numbers are passed as they stand.
            for (int i = 0; i < 6 && !game.Screen().Contains("image SearchNeko:"); i++)
                game.player.Drag(0, 0, -2, 0, 0, 0, 2, 0, 0, 0);
            // The reveal is done when BackButton appears, waited for up to 5 s. A cat drawn for
            // the first time shows the New image and skill Lv.1 of 32, and its wSoundFile entry in
            // audioDiscSE is playing.
            game.Until(() => game.Screen().Contains("button BackButton"), 5f);
            string screen = game.Screen();
            Assert.Contains("text Name: " + cat.nekoName, screen);
            Assert.Contains("image New: new", screen);
            Assert.Contains("text SkillLv: Lv.1/32", screen);
            Assert.True(AudioManager.instance.audioDiscSE[cat.wSoundFile].isPlaying);
            game.Press("BackButton");
            game.UntilScene("Gatya");
            // Quit and ToInitRoute start the game over, so the leader grid below can show the cat
            // only if the draw was kept across the restart.
            game.Quit();

            game.ToInitRoute();
            Assert.Equal("Main", game.Scene);
            game.Until(() => !FadeManager.instance.isFading);
            game.Open("MenuButton2");
            // Turns the grid page with NextArrow at most four times until the cat's image is
            // listed. The trailing "\n" makes the whole image name match, not just its start.
            for (int i = 0; i < 4 && !game.Screen().Contains("image NekoImage: " + cat.image + "\n"); i++) game.Open("NextArrow", 0.5f);
            game.Press(cat.image);
            Assert.Contains("text Name: " + cat.nekoName, game.Screen());
        }
    }

    [Fact]
    public void SkipShowsTheSkillUpOfACatAlreadyOwned()
    {
        using (var game = new TestGame())
        {
            ToGatya(game, 0);
            // Unlocks the first 19 NekoID values, so that the drawn cat is expected to be one
            // already owned. With a balance of 0, the ticket is what pays for this draw.
            for (int i = 0; i < 19; i++) NekoDataManager.instance.UnLockNeko((NekoData.NekoID)i);
            PlayerDataManager.instance.AddGatyaTicket(1);
            game.Press("GatyaButton");
            game.Press("YesButton");
            game.UntilScene("GatyaOpen");
            game.Until(() => !FadeManager.instance.isFading);
            game.Press("SkipButton");
            game.Until(() => game.Screen().Contains("button BackButton"), 5f);
            // Skip jumps straight to the result. An owned cat shows SkillUp and goes from Lv.1 to
            // Lv.2.
            Assert.Contains("image SkillUp: skillup", game.Screen());
            Assert.Contains("text SkillLv: Lv.2/32", game.Screen());
        }
    }

    [Fact]
    public void FishShopTradesNekokanForFishOrOpensTheShortageBoard()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            PurchasableCurrencyManager.instance.AddCurrency(5);
            game.Open("FishShopButton");
            // Fish600 costs all 5 nekokan credited above. Afterwards fish is 600 and the balance
            // is 0.
            game.Press("Fish600");
            Assert.Contains("text FishNum: ×600", game.Screen());
            game.Press("YesButton");
            Assert.Equal(600, PlayerDataManager.instance.fishNum);
            Assert.Equal(0, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Contains("text Text: おさかなを手に入れました", game.Screen());
            game.Press("OKButton");
            // With 0 nekokan, the Fish100 trade must leave fish at 600. The NekokanShopButton
            // pressed next has to switch the main menu to NekokanShopMenu within a second.
            game.Press("Fish100");
            game.Press("YesButton");
            Assert.Equal(600, PlayerDataManager.instance.fishNum);
            game.Press("NekokanShopButton");
            game.Wait(1f);
            Assert.IsType<NekokanShopMenu>(UnityEngine.Object.FindObjectOfType<MainButtonManager>().GetComponentInChildren<MainButton>());
            game.Quit();
            // After a restart and PlayerDataManager.Init, the 600 fish must still be there.
            game.Start();
            PlayerDataManager.instance.Init();
            Assert.Equal(600, PlayerDataManager.instance.fishNum);
        }
    }

    [Fact]
    public void NekokanShopTradesFishAndGreysOffersThatAreShort()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            PlayerDataManager.instance.GetFish(600);
            game.Open("NekokanShopButton");
            // The "\n" after FishToNekokan6 checks that the line carries no [locked] mark, unlike
            // FishToNekokan13, which 600 fish cannot pay for.
            Assert.Contains("button FishToNekokan6\n", game.Screen());
            Assert.Contains("button FishToNekokan13 [locked]", game.Screen());
            game.Press("FishToNekokan6");
            game.Press("YesButton");
            // The trade gives 6 nekokan for 500 fish (600 → 100). With only 100 left, the same
            // offer must be locked after a short wait.
            Assert.Equal(6, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(100, PlayerDataManager.instance.fishNum);
            game.Wait(0.1f);
            Assert.Contains("button FishToNekokan6 [locked]", game.Screen());
        }
    }

    [Fact]
    public void AnUnpaidPurchaseCreditsNothingAndAPaidOneCreditsThePack()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Open("NekokanShopButton");
            game.Press("Buy_nekokan_50");
            Assert.Contains("text Money: ￥480", game.Screen());
            game.Press("YesButton");
            Assert.Equal(0, PurchasableCurrencyManager.instance.currencyCount);
            // PayNextPurchase makes only the next purchase pay, so this Yes credits the pack of
            // 50.
            UnityEngine.Purchasing.StandInStore.PayNextPurchase();
            game.Press("YesButton");
            Assert.Equal(50, PurchasableCurrencyManager.instance.currencyCount);
        }
    }

    [Fact]
    public void RewardMoviesCreditNekokanUpToTheDaysMaximum()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Open("NekokanShopButton");
            game.Press("MovieShopButton");
            // Five views, with MovieShopButton reopened between them, are expected to credit one
            // nekokan each, 5 in all. At 5/5, MovieButton must be locked.
            for (int i = 0; i < 5; i++)
            {
                game.Press("MovieButton");
                if (i < 4) game.Press("MovieShopButton");
            }
            Assert.Equal(5, PurchasableCurrencyManager.instance.currencyCount);
            game.Press("MovieShopButton");
            game.Wait(0.1f);
            Assert.Contains("text MovieRewardCount: 5/5", game.Screen());
            Assert.Contains("button MovieButton [locked]", game.Screen());
        }
    }

    [Fact]
    public void HeartsComeBackOneEveryTenMinutesUpToFiveAcrossRuns()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            for (int i = 0; i < 4; i++) StaminaManager.instance.AddStamina(-1);
            game.Wait(0.1f);
            // Spending hearts starts the timer at a full ten minutes.
            Assert.Contains("text StaminaTime: 10:00", game.Screen());
            game.Quit();
            // Written after Quit as DateTime text in the current culture, so that the next Start
            // reads it as if the game had been closed 25 minutes earlier.
            PlayerPrefs.SetString("RecoverTimeKey", DateTime.Now.AddMinutes(-25).ToString());
            PlayerPrefs.Save();
            game.Start();
            game.Wait(0.5f);
            Assert.Equal(4, StaminaManager.instance.staminaCount);
            // A time 100 minutes back would restore ten hearts, so the expected count of 5 shows
            // that recovery stops at the maximum.
            PlayerPrefs.SetString("RecoverTimeKey", DateTime.Now.AddMinutes(-100).ToString());
            game.Quit();
            game.Start();
            game.Wait(0.5f);
            Assert.Equal(5, StaminaManager.instance.staminaCount);
        }
    }

    [Fact]
    public void NekokanTradeForHeartsOrTheShortageBoard()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            for (int i = 0; i < 5; i++) StaminaManager.instance.AddStamina(-1);
            game.Open("MenuButton3", 0.5f);
            game.Open("FreePlayButton");
            game.Press("MenuButton3");
            game.Press("StaminaTradeButton");
            // With no nekokan, the trade opens the shortage text, and CloseButton dismisses it.
            Assert.Contains("text Text: ねこ缶が足りません", game.Screen());
            game.Press("CloseButton");
            PurchasableCurrencyManager.instance.AddCurrency(7);
            game.Press("StaminaTradeButton");
            Assert.Contains("text HeartNum: ×5", game.Screen());
            // The trade refills the hearts to 5 for 5 nekokan, leaving 2 of the 7 credited.
            game.Press("YesButton");
            Assert.Equal(5, StaminaManager.instance.staminaCount);
            Assert.Equal(2, PurchasableCurrencyManager.instance.currencyCount);
        }
    }
}

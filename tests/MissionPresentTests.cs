/*
 * Missions, the daily mission and the present box are exercised through TestGame, mixing UI
 * presses with direct calls on MissionDataManager, MissionOrderManager, DailyMissionManager and
 * PresentStock. OpenMissions and PlayMission are the shared routes: the first reaches the mission
 * pages, and the second orders a mission, plays a round with a forced chain, and taps through the
 * result back to Main. Persistence is checked with Quit followed by ToInitRoute or Start, so
 * values must survive a restart rather than only sit in memory.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionPresentTests
{
    static void OpenMissions(TestGame game)
    {
        // The half-second wait after MenuButton3 lets MissionButton appear before it is opened.
        game.Open("MenuButton3", 0.5f);
        game.Open("MissionButton");
    }

    /// <summary>Starts a mission from its page and plays the round to the result's back button, making a chain of connect.</summary>
    static void PlayMission(TestGame game, string mission, int connect)
    {
        OpenMissions(game);
        game.Press(mission);
        game.Press("StartButton");
        game.UntilScene("GameMain");
        // The 4 second wait and the tap at 0,0 start the round, in the same way PuzzleTests.Start
        // moves it to PLAY. The 2 second wait lets the balls settle before the chain is made.
        game.Wait(4f);
        game.player.Tap(0, 0);
        game.Wait(2f);
        // A connect of 0 or less plays the round without a forced chain.
        if (connect > 0) Board.MakeChain(connect);
        // The round ends on its own timer, so up to 120 seconds are allowed for the Result scene.
        game.UntilScene("Result", 120f);
        game.Wait(0.2f);
        // Result boards appear one after another. Up to 40 taps, half a second apart, advance
        // them, and the mission and high score buttons are pressed whenever they show. This bounds
        // the loop at about 20 seconds, so a result that never reaches BackButton fails at the
        // press below instead of hanging.
        for (int i = 0; i < 40 && !game.Screen().Contains("button BackButton"); i++)
        {
            game.player.Tap(0, 0);
            game.Wait(0.5f);
            if (game.Screen().Contains("button MissionNextButton")) game.Press("MissionNextButton");
            if (game.Screen().Contains("button HighScoreOKButton")) game.Press("HighScoreOKButton");
        }
        game.Press("BackButton");
        game.UntilScene("Main");
        // Waiting for the fade to finish keeps the next press from landing during the scene
        // transition.
        game.Until(() => !FadeManager.instance.isFading);
    }

    [Fact]
    public void MissionPagesHaveArrowsDotsAndEachMissionsGoal()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            OpenMissions(game);
            string first = game.Screen();
            Assert.Contains("text Text: 1回のプレイでにゃんこを30匹消す", first);
            Assert.DoesNotContain("茶色のにゃんこ", first);
            // Page 1 of 3 shows mission one's goal; two NextArrow presses reach page 3, which has
            // its own background and no NextArrow.
            Assert.Contains("text PageNumText: 1/3", first);
            Assert.Contains("image ListIcon(0): dot_black", first);
            Assert.DoesNotContain("button BackArrow", first);
            game.Open("NextArrow", 0.5f);
            game.Open("NextArrow", 0.5f);
            string last = game.Screen();
            Assert.Contains("text Text: スコア30000点を取る", last);
            Assert.Contains("text PageNumText: 3/3", last);
            Assert.DoesNotContain("button NextArrow", last);
            Assert.Contains("image BG: bg_mission2", last);
            game.Press("Mission10");
            Assert.Contains("text MissionNum: ミッション10", game.Screen());
            // Neko19 in the dump is swapped for the displayed name before matching, so the present
            // text passes in either form.
            Assert.Contains("text PresentText: しっぽ丸を1匹ゲット", game.Screen().Replace("Neko19", "しっぽ丸"));
        }
    }

    [Fact]
    public void StartingAMissionCostsAHeartAndOrdersIt()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            OpenMissions(game);
            game.Press("Mission2");
            game.Press("StartButton");
            // Starting costs one heart (5 to 4) and registers the order. Mission2 on the page maps
            // to save key Mission0_0_1, so button names and save keys follow different numbering.
            Assert.Equal(4, StaminaManager.instance.staminaCount);
            Assert.True(MissionOrderManager.instance.order);
            Assert.Equal("Mission0_0_1", MissionOrderManager.instance.orderMission.saveKey);
            game.UntilScene("GameMain");
            game.Wait(0.5f);
            Assert.Contains("text Norma: 0/3000点", game.Screen());
            game.Press("PauseButton");
            game.Press("RetireButton");
            game.UntilScene("Main");
            // Retiring from the pause menu clears the order.
            Assert.False(MissionOrderManager.instance.order);

            // Four more hearts are removed, leaving 0, so the second start shows the shortage text
            // and leaves no order.
            for (int i = 0; i < 4; i++) StaminaManager.instance.AddStamina(-1);
            game.Until(() => !FadeManager.instance.isFading);
            OpenMissions(game);
            game.Press("Mission2");
            game.Press("StartButton");
            Assert.Contains("text Text: ハートが足りません", game.Screen());
            Assert.False(MissionOrderManager.instance.order);
        }
    }

    [Fact]
    public void AClearedMissionIsStampedAndRewardedOnceAndStaysCleared()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            int presents = PresentStock.instance.hasPresentNum;
            // Mission5 is played with a six-ball chain, which is enough to clear Mission0_1_1. Its
            // reward is a single ITEM present with the mission reason, placed at the head of the
            // list.
            PlayMission(game, "Mission5", 6);
            var mission = MissionDataManager.instance.GetMissionData("Mission0_1_1");
            Assert.True(mission.clearFlag);
            Assert.Equal(presents + 1, PresentStock.instance.hasPresentNum);
            Assert.Equal(PresentData.Reason.REASON_MISSION, PresentStock.instance.GetPresentList()[0].reason);
            Assert.Equal(PresentData.Kind.ITEM, PresentStock.instance.GetPresentList()[0].kind);

            // Checking a cleared mission again still returns true but adds no second present, so
            // the reward is given once.
            Assert.True(mission.CheckClear(PresentData.Reason.REASON_MISSION));
            Assert.Equal(presents + 1, PresentStock.instance.hasPresentNum);
            game.Quit();

            game.ToInitRoute();
            Assert.Equal("Main", game.Scene);
            game.Until(() => !FadeManager.instance.isFading);
            OpenMissions(game);
            // After the restart the cleared mission's button is locked, Press returns false, and
            // the clear stamp is shown.
            Assert.Contains("button Mission5 [locked]", game.Screen());
            Assert.False(game.player.Press("Mission5"));
            Assert.Contains("image clear: clear_stamp", game.Screen());
        }
    }

    [Fact]
    public void PerPlayMissionsStartAgainEachPlayAndCumulativeOnesAddUp()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            var perPlay = MissionDataManager.instance.GetMissionData("Mission0_0_0");
            var cumulative = MissionDataManager.instance.GetMissionData("Mission2_0_1");
            var page = MissionDataManager.instance.GetMissionPage("MissionPage0").GetComponent<MissionPage>();
            // Each mission is ordered, credited 20 erases of ID_NEKO1, checked and released, twice
            // over. The per-play mission ends at 20 because each new order restarts it. The
            // cumulative one adds up to 40.
            foreach (var mission in new[] { perPlay, cumulative })
            {
                for (int play = 0; play < 2; play++)
                {
                    MissionOrderManager.instance.Order(mission, page);
                    mission.AddNormaNekoErase(NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1), 20);
                    MissionOrderManager.instance.CheckClear();
                    MissionOrderManager.instance.DestroyOrder();
                }
            }
            Assert.Equal(20, perPlay.GetScore());
            Assert.Equal(40, cumulative.GetScore());
            game.Quit();
            // After the restart the per-play mission reads 0 while the cumulative one still reads
            // 40, so only the cumulative total carries over.
            game.Start();
            Assert.Equal(0, MissionDataManager.instance.GetMissionData("Mission0_0_0").GetScore());
            Assert.Equal(40, MissionDataManager.instance.GetMissionData("Mission2_0_1").GetScore());
        }
    }

    [Fact]
    public void DailyMissionProgressesWithRoundsIsClearedOnTheMainScreenAndANewDayGivesANewOne()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            var daily = DailyMissionManager.instance;
            Assert.Equal(1, daily.GetDailyMissionCount());
            var mission = daily.GetDailyMissionData();
            int presents = PresentStock.instance.hasPresentNum;
            // The mission's score is set one below its boundary and saved, so a little progress in
            // the free play round crosses it. Three six-chains and one skill count are added to
            // give that progress.
            mission.SetTotalScore(mission.boundary - 1);
            mission.Save();
            game.FreePlay();
            game.player.Tap(0, 0);
            game.Wait(2f);
            for (int i = 0; i < 3; i++) { Board.MakeChain(6); game.Wait(1.2f); }
            PuzzleDataManager.instance.AddSkillCount();
            game.UntilScene("Result", 120f);
            Assert.True(mission.GetScore() >= mission.boundary);
            game.Wait(0.2f);
            for (int i = 0; i < 40 && !game.Screen().Contains("button BackButton"); i++)
            {
                game.player.Tap(0, 0);
                game.Wait(0.5f);
                if (game.Screen().Contains("button HighScoreOKButton")) game.Press("HighScoreOKButton");
            }
            game.Press("BackButton");
            game.UntilScene("Main");
            game.Wait(0.3f);
            // Clearing happens back on Main, not in the result. The daily count goes from 1 to 2,
            // a daily-bonus present is added at index 0, and the card image becomes daily1.
            Assert.Equal(2, daily.GetDailyMissionCount());
            Assert.Equal(presents + 1, PresentStock.instance.hasPresentNum);
            Assert.Equal(PresentData.Reason.REASON_DAILY_BONUS, PresentStock.instance.GetPresentList()[0].reason);
            Assert.Contains("image Count: daily1", game.Screen());
            var next = daily.GetDailyMissionData().saveKey;
            game.Quit();

            // The second mission's count and save key must survive a restart.
            game.ToInitRoute();
            Assert.Equal(2, DailyMissionManager.instance.GetDailyMissionCount());
            Assert.Equal(next, DailyMissionManager.instance.GetDailyMissionData().saveKey);
            game.Quit();

            game.Start();
            // Yesterday's date is written under DailyMissionDayKey in the same yyyy/MM/dd form,
            // and SetUp is called again. This simulates a new day, which resets the count to 1 and
            // gives a mission with score 0.
            SaveData.instance.Save("DailyMissionDayKey", DateTime.Today.AddDays(-1).ToString("yyyy/MM/dd"));
            DailyMissionManager.instance.SetUp();
            Assert.Equal(1, DailyMissionManager.instance.GetDailyMissionCount());
            Assert.Equal(0, DailyMissionManager.instance.GetDailyMissionData().GetScore());
        }
    }

    [Fact]
    public void PresentBoxListsNewestFirstAndReceivesOneOrAllKeptAcrossRuns()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            while (PresentStock.instance.hasPresentNum > 0) PresentStock.instance.DestroyPresent(0);
            object[][] gifts =
            {
                new object[] { PresentData.Kind.FISH, 50 }, new object[] { PresentData.Kind.NEKOCAN, 3 },
                new object[] { PresentData.Kind.GATYA, 1 }, new object[] { PresentData.Kind.HEART, 2 },
            };
            // Four apology presents are added in the order FISH 50, NEKOCAN 3, GATYA 1, HEART 2.
            // The box lists newest first, so the Num rows read 2, 1, 3, 50, the reverse of the add
            // order.
            foreach (var g in gifts)
                PresentStock.instance.AddPresent(new PresentData { kind = (PresentData.Kind)g[0], presentNum = (int)g[1],
                    reason = PresentData.Reason.REASON_APOLOGY, presentDate = DateTime.Now });
            game.Wait(0.1f);
            Assert.Contains("text PresentCount: ×4", game.Screen());
            game.Open("MenuButton4");
            // Rows are picked by their two-space indent and the Num prefix, which leaves out the
            // box's header count.
            var rows = game.Screen().Split('\n').Where(l => l.StartsWith("  text Num: ×")).ToArray();
            Assert.Equal(new[] { "  text Num: ×2", "  text Num: ×1", "  text Num: ×3", "  text Num: ×50" }, rows);
            // Receiving one present leaves 3. The kinds kept after the restart are HEART, GATYA
            // and NEKOCAN in newest-first order, so the FISH present was the one received.
            game.Press("GetButton");
            game.Press("YesButton");
            Assert.Equal(3, PresentStock.instance.hasPresentNum);
            Assert.Contains("text Text: 受け取りました", game.Screen());
            game.Press("OKButton");
            game.Quit();

            game.ToInitRoute();
            Assert.Equal("Main", game.Scene);
            game.Until(() => !FadeManager.instance.isFading);
            var kept = PresentStock.instance.GetPresentList().Where(p => p.reason == PresentData.Reason.REASON_APOLOGY).Select(p => p.kind).ToArray();
            Assert.Equal(new[] { PresentData.Kind.HEART, PresentData.Kind.GATYA, PresentData.Kind.NEKOCAN }, kept);
            // The expected fish total is computed before AllGet as the current fish plus every
            // FISH present still in the box, including presents this test did not add.
            int fish = PlayerDataManager.instance.fishNum + PresentStock.instance.GetPresentList().Where(p => p.kind == PresentData.Kind.FISH).Sum(p => p.presentNum);
            game.Open("MenuButton4");
            game.Press("AllGetButton");
            game.Press("YesButton");
            game.Press("OKButton");
            Assert.Equal(0, PresentStock.instance.hasPresentNum);
            // After AllGet, the 3 NEKOCAN become 3 currency, the GATYA becomes 1 ticket, and fish
            // equals the precomputed sum.
            Assert.Equal(3, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(1, PlayerDataManager.instance.gatyaTicketNum);
            Assert.Equal(fish, PlayerDataManager.instance.fishNum);
            game.Quit();
            game.Start();
            // Start alone does not refill PlayerDataManager; Init reloads it so the saved fish can
            // be compared.
            PlayerDataManager.instance.Init();
            Assert.Equal(fish, PlayerDataManager.instance.fishNum);
            Assert.Equal(0, PresentStock.instance.hasPresentNum);
        }
    }

    [Fact]
    public void PresentBoxKeepsTheNewestNinetyNine()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            // 101 presents numbered 1 to 101 are added. The box keeps 99, with 101 at index 0 and
            // 3 at index 98, so the two oldest, 1 and 2, are dropped.
            for (int i = 1; i <= 101; i++)
                PresentStock.instance.AddPresent(new PresentData { kind = PresentData.Kind.FISH, presentNum = i, reason = PresentData.Reason.REASON_APOLOGY });
            Assert.Equal(99, PresentStock.instance.hasPresentNum);
            Assert.Equal(101, PresentStock.instance.GetPresentList()[0].presentNum);
            Assert.Equal(3, PresentStock.instance.GetPresentList()[98].presentNum);
        }
    }

    [Fact]
    public void AGiftWhoseLimitDayIsNotInItsMonthIsSkippedAndTheRestGoIn()
    {
        using (var game = new TestGame())
        {
            game.ToTitle();
            var welcome = PresentDataTable.instance.presentDataTable.First(p => p.presentName == "gift_welcome");
            // Player.Kit.Set rewrites the welcome gift's fields so that its limit falls on day 30
            // of month 2, a date that month never has, under the latest-start-up condition.
            Player.Kit.Set(welcome, "condition", PresentData.PresentCondition.LATEST_APPLICATION_START_UP_TIME, "limitYear", 2099, "limitMonth", 2, "limitDay", 30);
            // Ending the tutorial triggers gift delivery. The welcome key must stay unsaved, so
            // LoadInt returns the -1 default, while gift_android is saved.
            GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_END);
            game.Wait(0.5f);
            Assert.Equal(-1, SaveData.instance.LoadInt("gift_welcome", -1));
            Assert.NotEqual(-1, SaveData.instance.LoadInt("gift_android", -1));
            // The impossible date must be skipped without raising an error.
            game.NoErrors();
        }
    }

    [Fact]
    public void OperatorGiftsGoInOnceWhenPlatformUserAndDateAllow()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            game.Wait(0.2f);
            var names = new[] { "gift_welcome", "gift_android", "gift_iphone", "gift_expired", "gift_one_user" };
            // Of the five gift keys, only welcome and android are saved as given. The result keeps
            // the order of names, so the expected array is in that order.
            var given = names.Where(n => SaveData.instance.LoadInt(n, -1) != -1).ToArray();
            Assert.Equal(new[] { "gift_welcome", "gift_android" }, given);
            var kinds = PresentStock.instance.GetPresentList().Select(p => p.kind).ToList();
            Assert.Contains(PresentData.Kind.NEKOCAN, kinds);
            Assert.Contains(PresentData.Kind.FISH, kinds);
            int count = PresentStock.instance.hasPresentNum;
            game.Quit();
            // After a restart and one second, the present count is unchanged, so no gift is
            // delivered twice.
            game.Start();
            game.Wait(1f);
            Assert.Equal(count, PresentStock.instance.hasPresentNum);
        }
    }
}

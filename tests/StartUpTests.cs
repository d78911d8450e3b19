/*
 * Drives the game from launch through the version check, the bundle downloads and the title, Init,
 * tutorial, login bonus and main scenes, asserting on the scene name, the text dump from Screen(),
 * the singletons' state and the engine's error list. Each test gets its own TestGame with a fresh
 * prefs and server folder, and some tests edit the server files before Start(). Start() or
 * ToInitRoute() after Quit() is a new launch on the same save. This is how the tests check
 * same-day login rules and data that must survive a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests
{
    /// <summary>
    /// Splitting on part gives one more piece than there are occurrences, so "xAyA" split on "A"
    /// gives three pieces and a count of 2.
    /// </summary>
    static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

    /// <summary>Through the first run's tutorial to the main screen, then a quit.</summary>
    static void FirstRun(TestGame game)
    {
        // On a save with no tutorial done, Init routes to the first tutorial scene.
        game.ToInitRoute();
        Assert.Equal("Tutorial1_1", game.Scene);
        game.PlayTutorial();
        // The quit makes the caller's next ToInitRoute a second launch on the same save.
        game.Quit();
    }

    /// <summary>
    /// Rows pair an installed version with the server file's text. Installed 1.0.1 against server
    /// 1.0.0 passes to Title, and 1.0.0 against 1.0.1 stops at Caution. Extra lines after the
    /// version line still give Caution for 1.9.0 against 2.0.0. The two-part "1.0" against "1.0.0"
    /// still reaches Title.
    /// </summary>
    [Theory]
    [InlineData("1.0.0", "Version:1.0.0", true)]
    [InlineData("1.0.1", "Version:1.0.0", true)]
    [InlineData("1.0.0", "Version:1.0.1", false)]
    [InlineData("1.9.0", "Version:2.0.0\nBuild:3", false)]
    [InlineData("1.0", "Version:1.0.0", true)]
    public void VersionCheckPassesAnEqualOrOlderServerVersion(string installed, string server, bool title)
    {
        using (var game = new TestGame(installed))
        {
            // Overwrites only this test's copy of the server folder, so other tests keep the
            // shipped version file.
            File.WriteAllText(Path.Combine(game.serverDir, "Android", "version.txt"), server);
            game.Start();
            game.Wait(2f);
            Assert.Equal(title ? "Title" : "Caution", game.Scene);
            // The store button is expected exactly when the game stays on Caution.
            Assert.Equal(!title, game.Screen().Contains("button OpenStoreButton"));
        }
    }

    [Fact]
    public void UpdateDialogOpensTheStoreAndChecksAgain()
    {
        // The installed version 0.9.0 is expected to bring up the update dialog with the store
        // button.
        using (var game = new TestGame("0.9.0"))
        {
            game.Start();
            game.Until(() => game.Screen().Contains("button OpenStoreButton"));
            // The server file is made to match the installed version before the press, so the
            // second check passes and the game can reach Title.
            File.WriteAllText(Path.Combine(game.serverDir, "Android", "version.txt"), "Version:0.9.0");
            game.Press("OpenStoreButton");
            // Application.openedURLs records each opened URL; the last one must be the store page.
            Assert.Contains("https://play.google.com/store/apps/details?id=example.nekochain", Application.openedURLs.Last());
            game.UntilScene("Title");
        }
    }

    [Fact]
    public void MissingVersionFileShowsTheErrorCanvas()
    {
        using (var game = new TestGame())
        {
            File.Delete(Path.Combine(game.serverDir, "Android", "version.txt"));
            game.Start();
            game.Wait(3f);
            Assert.Equal("Caution", game.Scene);
            // Exactly one ErrorText element must be on screen after the failed check.
            Assert.Equal(1, Count(game.Screen(), "text ErrorText"));
        }
    }

    [Fact]
    public void ABundleAskedForTwiceKeepsItsDependencyUntilBothReleaseAndAFailedOneCanBeAskedAgain()
    {
        using (var game = new TestGame())
        {
            string android = Path.Combine(game.serverDir, "Android");
            // Adds three manifest entries: pack lists part as a dependency, and lost is listed
            // with no file written for it, so its download can only fail.
            File.AppendAllText(Path.Combine(android, "Android"), "\nbundle pack 00000000000000000000000000000001 part\n"
                + "bundle part 00000000000000000000000000000002\nbundle lost 00000000000000000000000000000003 part\n");
            File.WriteAllText(Path.Combine(android, "pack"), "asset PackAsset\n");
            File.WriteAllText(Path.Combine(android, "part"), "asset PartAsset\n");
            game.ToTitle();
            var manager = AssetBundleManager.instance;
            string url = Player.GamePlayer.ServerUrl + "Android/";
            // Asking for pack twice makes two holders of pack and of its dependency part.
            manager.DownloadAssetBundle(url, "pack");
            manager.DownloadAssetBundle(url, "pack");
            game.Until(() => manager.isCompletedDownloadAssetBundle);
            // The first release leaves both bundles loaded because one request still holds them;
            // the second release removes both.
            manager.UnloadAssetBundleAndDependence("pack");
            Assert.True(manager.IsDownloaded("pack") && manager.IsDownloaded("part"));
            manager.UnloadAssetBundleAndDependence("pack");
            Assert.False(manager.IsDownloaded("pack") || manager.IsDownloaded("part"));

            // Asking for the failed bundle a second time must start a new attempt that completes
            // rather than hang, with no engine errors logged.
            for (int i = 0; i < 2; i++)
            {
                manager.DownloadAssetBundle(url, "lost");
                game.Until(() => manager.isCompletedDownloadAssetBundle);
            }
            Assert.True(manager.isDownloadError);
            game.NoErrors();
        }
    }

    [Fact]
    public void TitleLocksItsButtonsUntilTheBundlesAreDownloadedThenPlaysTheTitleMusic()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.UntilScene("Title");
            // One more frame lets the screen dump show the title's state right after the scene
            // loads.
            game.player.Frame();
            Assert.Contains("button StartButton [locked]", game.Screen());
            Assert.Contains("text VersionText: Version:1.0.0", game.Screen());
            // The trailing newline matches only the unlocked button, since a locked one reads
            // "StartButton [locked]".
            game.Until(() => game.Screen().Contains("button StartButton\n"));
            Assert.Equal("bgm_main", AudioManager.instance.playingBGM);
            Assert.True(AudioManager.instance.audioDiscBGM["bgm_main"].isPlaying);
            Assert.NotNull(SoundChangeManager.instance);
            Assert.NotEqual(0u, GameManager.instance.userID);
            // The user ID's decimal text must not appear anywhere in the prefs file, so it is not
            // saved as plain text.
            Assert.DoesNotContain(GameManager.instance.userID.ToString(), File.ReadAllText(Path.Combine(game.prefsDir, "prefs.txt")));
            game.NoErrors();
        }
    }

    [Fact]
    public void MissingBundleShowsTheErrorCanvas()
    {
        using (var game = new TestGame())
        {
            // Deleting one scene bundle makes the title download fail while the game stays on
            // Title.
            File.Delete(Path.Combine(game.serverDir, "Android", "neko3"));
            game.Start();
            game.UntilScene("Title");
            game.Until(() => game.Screen().Contains("text ErrorText"));
            Assert.Equal("Title", game.Scene);
        }
    }

    [Fact]
    public void CacheClearGoesBackToCautionAndTheNextTitleDownloadsAgain()
    {
        using (var game = new TestGame())
        {
            game.ToTitle();
            string cache = Path.Combine(game.prefsDir, "Cache", "bundles");
            Assert.NotEmpty(Directory.GetFiles(cache));
            game.Press("CacheClearButton");
            game.UntilScene("Caution");
            Assert.False(Directory.Exists(cache));
            game.UntilScene("Title");
            // The download is complete once the recreated cache holds one file per scene bundle
            // that Player.Scenes.Bundles() lists.
            game.Until(() => Directory.Exists(cache) && Directory.GetFiles(cache).Length == Scenes().Length);
            game.Press("StartButton");
            game.UntilScene("Init");
        }
    }

    static string[] Scenes() { return Player.Scenes.Bundles(); }

    [Fact]
    public void InitRoutesToTheTutorialThenTheLoginBonusOnceADayThenTheMainScreen()
    {
        using (var game = new TestGame())
        {
            FirstRun(game);
            // The first run must load these scenes in exactly this order, from the caution screen
            // to the main screen.
            Assert.Equal(new[] { "Caution", "Title", "Init", "Tutorial1_1", "Tutorial2_1", "Tutorial2_2", "Tutorial2_3", "Tutorial3_1", "Main" },
                Engine.loadedScenes.ToArray());

            // The second launch on the same day shows the login bonus once, with no ad movie
            // played. After another second it has still loaded only once.
            game.ToInitRoute();
            Assert.Equal("Login Bonus", game.Scene);
            Assert.Equal(1, Engine.loadedScenes.Count(s => s == "Login Bonus"));
            Assert.Equal(0, AdfurikunMovieManager.instance.countPlayMovie);
            game.Wait(1f);
            Assert.Equal(1, Engine.loadedScenes.Count(s => s == "Login Bonus"));
            game.Quit();

            // The third launch on the same day skips the bonus and goes straight to Main, which
            // loads only once.
            game.ToInitRoute();
            Assert.Equal("Main", game.Scene);
            game.Wait(1f);
            Assert.Equal(1, Engine.loadedScenes.Count(s => s == "Main"));
            game.NoErrors();
        }
    }

    [Fact]
    public void LoginBonusStampsTheDayGivesItsPresentAndCountsTheStreak()
    {
        using (var game = new TestGame())
        {
            FirstRun(game);
            game.ToInitRoute();
            Assert.Equal("Login Bonus", game.Scene);
            Assert.Contains("今日は「おさかな×100」をゲット!", game.Screen());
            // The test takes the first entry of the present list as the newest; it must be the
            // login bonus of 100.
            var newest = PresentStock.instance.GetPresentList()[0];
            Assert.Equal(PresentData.Reason.REASON_LOGIN_BONUS, newest.reason);
            Assert.Equal(100, newest.presentNum);
            Assert.Equal(1, PlayerDataManager.instance.countContinueLogin);
            Assert.Contains("button StartButton [locked]", game.Screen());
            game.Until(() => game.Screen().Contains("button StartButton\n"));
            game.Press("StartButton");
            // Pressing start brings up the curtain image before Main loads.
            Assert.Contains("image Curtain: curtain", game.Screen());
            game.UntilScene("Main");
            game.NoErrors();
        }
    }

    [Fact]
    public void SeventhDayOfTheStreakWrapsToZero()
    {
        using (var game = new TestGame())
        {
            FirstRun(game);
            game.Start();
            // Sets a six-day streak through SaveData and the last login day to yesterday as a raw
            // PlayerPrefs string. The next launch then counts as day seven.
            SaveData.instance.Save("CountContinueLoginKey", 6);
            PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-1).ToString());
            game.Quit();
            game.ToInitRoute();
            Assert.Contains("今日は「ねこ缶×5」をゲット!", game.Screen());
            // Day seven gives its own present, and the streak counter goes from 6 to 0 instead of
            // 7.
            Assert.Equal(0, PlayerDataManager.instance.countContinueLogin);
        }
    }

    [Fact]
    public void MainScreenShowsTheLeaderTheCountersAndPlaysItsMusic()
    {
        using (var game = new TestGame())
        {
            FirstRun(game);
            game.Start();
            // Currency is added in a launch of its own and quit, so the main screen's counter of
            // 12 must come from the save.
            PurchasableCurrencyManager.instance.AddCurrency(12);
            game.Quit();
            game.ToInitRoute();
            game.Until(() => game.Screen().Contains("button StartButton\n"));
            game.Press("StartButton");
            game.UntilScene("Main");
            game.Wait(0.5f);
            string screen = game.Screen();
            Assert.Contains("image LeaderImage: neko1", screen);
            Assert.Contains("text LeaderName: 茶色タブ猫", screen);
            Assert.Contains("text NekoCanNum: 12", screen);
            // Five heart images are expected on the main screen.
            Assert.Equal(5, Count(screen, "image Heart"));
            Assert.Contains("text UserIDText: サポートID:" + GameManager.instance.userID, screen);
            Assert.Equal("bgm_main", AudioManager.instance.playingBGM);
            game.NoErrors();
        }
    }

    [Fact]
    public void UserIDLeaderCountsAndTutorialStateComeBackAfterARestart()
    {
        using (var game = new TestGame())
        {
            FirstRun(game);
            game.ToInitRoute();
            uint id = GameManager.instance.userID;
            // Sets the leader, gains and saves 30 fish and adds 1000 exp to the fifth cat. An
            // extra launch to the title and a quit follow before the checks.
            MainManagerLeader(game, NekoData.NekoID.ID_NEKO5);
            PlayerDataManager.instance.GetFish(30);
            PlayerDataManager.instance.SaveFish();
            NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO5).AddExp(1000);
            game.Quit();
            game.ToTitle();
            game.Quit();

            game.ToInitRoute();
            // The 1000 exp must come back as level 5 on the next launch.
            Assert.Equal(5, NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO5).lv);
            Assert.Equal(id, GameManager.instance.userID);
            Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
            Assert.Equal("Main", game.Scene);
            game.Wait(0.5f);
            Assert.Equal(NekoData.NekoID.ID_NEKO5, PlayerDataManager.instance.leader);
            Assert.Contains("text LeaderName: シャチねこ", game.Screen());
            Assert.Equal(30, PlayerDataManager.instance.fishNum);
            Assert.NotEqual(DateTime.MinValue, GameManager.instance.GetComponent<ApplicationData>().prevStartUpDate);
        }
    }

    /// <summary>
    /// Goes from the login bonus screen to Main, then changes the leader once the scene has run
    /// briefly.
    /// </summary>
    static void MainManagerLeader(TestGame game, NekoData.NekoID id)
    {
        game.Until(() => game.Screen().Contains("button StartButton\n"));
        game.Press("StartButton");
        game.UntilScene("Main");
        game.Wait(0.2f);
        MainManager.instance.SetLeaderNeko(id);
    }
}

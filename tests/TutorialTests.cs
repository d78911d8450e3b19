/*
 * xUnit tests drive a TestGame through the first-run tutorial: the opening boards, three puzzle
 * steps, and the gacha and restart that follow. Each test builds a fresh game with ToTutorial, and
 * ToStep skips ahead to the puzzle step it needs. Tests swap balls by list index, wait for
 * animations, and then check screen text or counters on the managers' static instances.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Every test starts from the same first board, Tutorial1_1, reached through the normal init
    /// route.
    /// </summary>
    static TestGame ToTutorial()
    {
        var game = new TestGame();
        game.ToInitRoute();
        Assert.Equal("Tutorial1_1", game.Scene);
        return game;
    }

    static void ToStep(TestGame game, string scene)
    {
        // Tries at most five scene changes, so a scene that is never reached fails the Assert
        // below instead of looping forever. It waits out each fade before checking the scene
        // again.
        for (int i = 0; i < 5 && game.Scene != scene; i++)
        {
            TutorialManager.instance.ChangeTutorialScene();
            game.Until(() => !FadeManager.instance.isFading);
        }
        Assert.Equal(scene, game.Scene);
        // StartButton is pressed only once no fade is running.
        game.Until(() => !FadeManager.instance.isFading);
        game.Press("StartButton");
    }

    [Fact]
    public void OpeningBoardsGoOnWithNextAndBackAndTheEndStartsThePuzzleTutorial()
    {
        using (var game = ToTutorial())
        {
            Assert.Contains("ようこそ", game.Screen());
            // The first board has no BackButton. Next and then Back return to it.
            Assert.DoesNotContain("BackButton", game.Screen());
            game.Press("NextButton");
            Assert.Contains("text OpeningText: 同じねこを5匹つなげると消えるよ", game.Screen());
            game.Press("BackButton");
            Assert.Contains("ようこそ", game.Screen());
            game.Press("NextButton");
            game.Press("NextButton");
            // The third board ends with StartButton. The state is still OPENING at that point, and
            // the scene then moves on to Tutorial2_1.
            game.Press("StartButton");
            Assert.Equal(GameManager.TUTORIAL_STATE.OPENING, GameManager.instance.tutorialState);
            game.UntilScene("Tutorial2_1");
        }
    }

    [Fact]
    public void StepOneCountsSwapsUpToItsGoalThenShowsItsClearBoard()
    {
        using (var game = ToTutorial())
        {
            ToStep(game, "Tutorial2_1");
            // Swaps ball i with ball i+6; for example, i=1 swaps balls 1 and 7. After each swap
            // the counter reads i / 3, and the clear text appears only after the third swap.
            for (int i = 1; i <= 3; i++)
            {
                Assert.DoesNotContain("ClearText", game.Screen());
                game.Swap(i, i + 6);
                game.Wait(0.2f);
                Assert.Contains("text NormaBoundary: " + i + " / 3", game.Screen());
            }
            game.Wait(0.6f);
            Assert.Contains("text ClearText: クリア！", game.Screen());
            game.Press("NextButton");
            game.UntilScene("Tutorial2_2");
        }
    }

    [Fact]
    public void OnlyTheBallsAStepAllowsCanMove()
    {
        using (var game = ToTutorial())
        {
            ToStep(game, "Tutorial2_2");
            var balls = BallManager.instance.ballManagerList;
            var before = balls[6].transform.position;
            // This step does not allow swapping balls 6 and 7: the count stays 0 and ball 6 stays
            // within 0.3 units of where it was. Swapping 0 and 1 is allowed and counts once.
            game.Swap(6, 7);
            Assert.Equal(0, PuzzleDataManager.instance.GetReplacementCount());
            Assert.True(Vector3.Distance(before, balls[6].transform.position) < 0.3f);
            game.Swap(0, 1);
            Assert.Equal(1, PuzzleDataManager.instance.GetReplacementCount());
        }
    }

    [Fact]
    public void StepTwoErasesOnlyAfterItsSecondSwap()
    {
        using (var game = ToTutorial())
        {
            ToStep(game, "Tutorial2_2");
            game.Swap(0, 1);
            // The first swap opens a dialog, and OKButton must be pressed before the next swap.
            game.Until(() => game.Screen().Contains("button OKButton"));
            game.Press("OKButton");
            game.Swap(8, 14);
            game.Wait(0.3f);
            // Ball 14 is already flagged removable, yet the total is still 0 until the erase runs.
            Assert.True(BallManager.instance.ballManagerList[14].GetComponent<Ball>().removableFlag);
            Assert.Equal(0, PuzzleDataManager.instance.GetRemovableBallTotal());
            game.Until(() => game.Screen().Contains("text ClearText"), 5f);
            Assert.Contains("image SkillGauge: gauge_charge 70%", game.Screen());
            Assert.True(PuzzleDataManager.instance.GetRemovableBallTotal() >= 6);
        }
    }

    [Fact]
    public void StepThreeEndsWhenTheBombIsUsed()
    {
        using (var game = ToTutorial())
        {
            ToStep(game, "Tutorial2_3");
            // The first swap leaves the goal at 0 / 1. The second swap uses the bomb and ends the
            // step.
            game.Swap(0, 1);
            game.Wait(1f);
            Assert.Contains("text NormaBoundary: 0 / 1", game.Screen());
            game.Swap(2, 3);
            game.Wait(0.2f);
            Assert.Equal(1, PuzzleDataManager.instance.GetUseBumbTotal());
            game.Until(() => game.Screen().Contains("text Step2Text: チュートリアルクリア！"));
        }
    }

    [Fact]
    public void TheTutorialGachaGivesTheFirstCatAndTheEndIsKept()
    {
        using (var game = ToTutorial())
        {
            game.PlayTutorial();
            Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
            Assert.True(NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1).canUse);
            game.NoErrors();
            // After quitting, the init route opens Login Bonus instead of the tutorial, and the
            // first cat stays usable.
            game.Quit();
            game.ToInitRoute();
            Assert.Equal("Login Bonus", game.Scene);
            Assert.True(NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1).canUse);
        }
    }
}

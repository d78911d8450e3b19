/*
 * Round mechanics are checked by reaching GameMain through TestGame, either directly with ToRound
 * or through the free play menu, and then reading BallManager, ScoreManager, PuzzleManager and
 * PuzzleDataManager. Board.Balls gives the ball list, and Board.MakeChain forces a chain of a
 * given length. Start taps once to move the round from READY to PLAY. Most tests wait one or two
 * seconds after Start so that the balls settle before a chain is made or a bomb is placed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    static List<GameObject> Balls() { return Board.Balls(); }
    static List<GameObject> MakeChain(int n) { return Board.MakeChain(n); }

    static void Start(TestGame game)
    {
        // One tap anywhere starts the round. Asserting PLAY here makes later checks fail early if
        // the start did not happen.
        game.player.Tap(0, 0);
        Assert.Equal(PuzzleManager.STATE.PLAY, PuzzleManager.instance.state);
    }

    [Fact]
    public void FreePlayItemsArePaidWithFishAndRefundedAndStartCostsAHeart()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            PlayerDataManager.instance.GetFish(150);
            game.Open("MenuButton3", 0.5f);
            game.Open("FreePlayButton");
            // With 150 fish, item0 costs 100, leaving 50. item1 then shows the shortage text, so
            // it costs more than 50. Pressing item0 again refunds 100, back to 150, and item2
            // costs 100.
            game.Press("item0");
            Assert.Equal(50, PlayerDataManager.instance.fishNum);
            Assert.True(ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP]);
            Assert.Contains("image ItemMemo: memo_item0", game.Screen());
            game.Press("item1");
            Assert.Contains("text Text: おさかなが足りません", game.Screen());
            game.Press("CloseButton");
            game.Press("item0");
            Assert.Equal(150, PlayerDataManager.instance.fishNum);
            game.Press("item2");
            Assert.Equal(50, PlayerDataManager.instance.fishNum);

            game.Press("MenuButton3");
            // A second press of MenuButton3 is still accepted, yet only one heart (5 to 4) and one
            // play count are taken.
            Assert.True(game.player.Press("MenuButton3"));
            Assert.Equal(4, StaminaManager.instance.staminaCount);
            Assert.Equal(1, PlayerDataManager.instance.playCount);
            game.UntilScene("GameMain");
            game.Wait(0.5f);
            // The timer dump is matched as one block, with its line breaks, in Minute0, Second1,
            // Second0 order.
            Assert.Contains("image Minute0: num1\n  image Second1: num0\n  image Second0: num5", game.Screen());
        }
    }

    [Fact]
    public void WithNoHeartsTheStartOpensTheHeartShortageBoard()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            // Removing five hearts leaves none, so the start stays in Main, shows the shortage
            // text and counts no play.
            for (int i = 0; i < 5; i++) StaminaManager.instance.AddStamina(-1);
            game.Open("MenuButton3", 0.5f);
            game.Open("FreePlayButton");
            game.Press("MenuButton3");
            game.Wait(0.5f);
            Assert.Equal("Main", game.Scene);
            Assert.Contains("text Text: ハートが足りません", game.Screen());
            Assert.Equal(0, PlayerDataManager.instance.playCount);
        }
    }

    [Fact]
    public void BallsOfTheRoundsCatsDropAndSettleInTheBox()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Assert.Equal(PuzzleManager.STATE.READY, PuzzleManager.instance.state);
            var balls = Balls();
            // The settled box holds 30 to 40 balls within x -3 to 3 and y -5.1 to 10.5, with at
            // least 25 below y 3.
            Assert.InRange(balls.Count, 30, 40);
            Assert.All(balls, b => Assert.InRange(b.transform.position.y, -5.1f, 10.5f));
            Assert.True(balls.Count(b => b.transform.position.y < 3f) >= 25);
            Assert.All(balls, b => Assert.InRange(b.transform.position.x, -3f, 3f));
            var cats = balls.Select(b => b.GetComponent<SpriteRenderer>().sprite.name).Distinct().ToList();
            Assert.Contains("neko1", cats);
            Assert.True(cats.Count <= 6);
            // Sprite names are neko plus a one-based number, so subtracting one gives the NekoID;
            // neko1 maps to ID_NEKO1. At most six cats appear in a round, and no two share a
            // colour.
            var colors = cats.Select(c => NekoDataManager.instance.GetNekoData((NekoData.NekoID)(int.Parse(c.Substring(4)) - 1)).color).ToList();
            Assert.Equal(colors.Count, colors.Distinct().Count());
        }
    }

    [Fact]
    public void ADragSwapsNeighboursAndAChainOfFiveIsErasedAndScored()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Start(game);
            // The lowest ball and its nearest neighbour with a different ballID are swapped by one
            // drag. Each must end within 0.3 units of the other's old place.
            var a = Balls().OrderBy(b => b.transform.position.y).First();
            var b2 = Balls().Where(b => b != a && b.GetComponent<Ball>().ballID != a.GetComponent<Ball>().ballID)
                .OrderBy(b => Vector2.Distance(a.transform.position, b.transform.position)).First();
            Vector2 pa = a.transform.position, pb = b2.transform.position;
            game.player.Drag(pa.x, pa.y, pb.x, pb.y);
            Assert.True(Vector2.Distance(a.transform.position, pb) < 0.3f);
            Assert.True(Vector2.Distance(b2.transform.position, pa) < 0.3f);

            game.Wait(2f);
            int before = ScoreManager.instance.score;
            var chain = MakeChain(5);
            // The chain's cat is read before the erase, since the balls are gone afterwards.
            var neko = BallManager.instance.dropBallManager.GetDropNekoData(chain[0].GetComponent<Ball>().ballID);
            // One frame is enough to mark every ball in a five-chain removable. The erase
            // completes within 1.5 seconds, raises the score and adds at least five to that cat's
            // erase count.
            game.player.Frame();
            Assert.All(chain, c => Assert.True(c.GetComponent<Ball>().removableFlag));
            game.Wait(1.5f);
            Assert.True(ScoreManager.instance.score > before);
            Assert.True(PuzzleDataManager.instance.GetRemovableBall()[neko.id] >= 5);
        }
    }

    [Theory]
    [InlineData(false, 4, false)]
    [InlineData(true, 4, true)]
    [InlineData(false, 5, true)]
    public void AChainNeedsFiveOrFourWithTheConnectItem(bool item, int length, bool erased)
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            PlayerDataManager.instance.GetFish(200);
            game.Open("MenuButton3", 0.5f);
            game.Open("FreePlayButton");
            if (item) game.Press("item3");
            game.Press("MenuButton3");
            game.UntilScene("GameMain");
            game.Wait(3f);
            Start(game);
            game.Wait(2f);
            var chain = MakeChain(length);
            game.player.Frame();
            // Only the first ball's flag is checked. A four-chain is erased only when item3 was
            // bought, while a five-chain is erased without it.
            Assert.Equal(erased, chain[0].GetComponent<Ball>().removableFlag);
        }
    }

    [Fact]
    public void BallsChainOnlyStrictlyUnderMaxDistance()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            var a = Balls()[0].GetComponent<Ball>();
            var b = Balls()[1];
            b.transform.position = a.transform.position + new Vector3(1.2f, 0, 0);
            // Balls exactly 1.2 apart fail and 1.19 apart pass, so CheckDistance is strictly less
            // than the given limit.
            Assert.False(a.CheckDistance(b, 1.2f));
            b.transform.position = a.transform.position + new Vector3(1.19f, 0, 0);
            Assert.True(a.CheckDistance(b, 1.2f));
        }
    }

    [Fact]
    public void ScoreIsPointPlusHundredTimesCountTimesTheComboBonus()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Start(game);
            var neko = NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1);
            int before = ScoreManager.instance.score;
            ComboManager.instance.AddCombo();
            ComboManager.instance.AddCombo();
            ComboManager.instance.AddCombo();
            ScoreManager.instance.AddScore(5, true, neko);
            // After three AddCombo calls the bonus is 1.3. Five ID_NEKO1 balls then add (point +
            // 100) × 5 × 1.3, truncated to int. For example, if GetPoint returned 20, the result
            // would be 120 × 5 × 1.3 = 780.
            Assert.Equal((int)((neko.GetPoint() + 100) * 5 * 1.3f), ScoreManager.instance.score - before);
            ScoreManager.instance.AddScore(6, false, null);
            // The call with false and no cat adds a flat 200 per ball, here 200 × 6 = 1200, with
            // no combo factor.
            Assert.Equal((int)((neko.GetPoint() + 100) * 5 * 1.3f) + 200 * 6, ScoreManager.instance.score - before);
        }
    }

    [Theory]
    [InlineData(0, Bumb.Kind.SPHERE)]
    [InlineData(1, Bumb.Kind.HORIZONTAL)]
    [InlineData(2, Bumb.Kind.VIRTICAL)]
    public void ASwappedBombErasesAndCountsAsUsedForItsKind(int sprite, Bumb.Kind kind)
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Start(game);
            game.Wait(2f);
            var bomb = Balls().OrderBy(b => b.transform.position.y).First();
            // SetBumb turns the lowest ball into the bomb kind chosen by the sprite index.
            // Swapping it with its nearest ball fires it, and after 0.2 seconds exactly one use is
            // counted, under that kind only.
            BallManager.instance.SetBumb(bomb, sprite);
            var next = Balls().Where(b => b != bomb).OrderBy(b => Vector2.Distance(bomb.transform.position, b.transform.position)).First();
            Vector2 p = bomb.transform.position, q = next.transform.position;
            game.player.Drag(p.x, p.y, q.x, q.y);
            game.Wait(0.2f);
            var used = PuzzleDataManager.instance.GetUseBumbNum();
            Assert.Equal(1, used.ContainsKey(kind) ? used[kind] : 0);
            Assert.Equal(1, used.Values.Sum());
            game.Wait(2f);
            Assert.True(ScoreManager.instance.score > 0);
        }
    }

    [Fact]
    public void SevenMakeABombAndFishComeFromSix()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Start(game);
            game.Wait(2f);
            // No bomb is present at first; a seven-chain leaves a BUMB ball, and its erase brings
            // at least 2 fish.
            Assert.DoesNotContain(Balls(), c => c.GetComponent<Ball>().ballKind == Ball.KIND.BUMB);
            MakeChain(7);
            game.Wait(2f);
            Assert.Contains(Balls(), c => c.GetComponent<Ball>().ballKind == Ball.KIND.BUMB);
            game.Wait(2f);
            Assert.True(ScoreManager.instance.fish >= 2);
        }
    }

    [Fact]
    public void FullGaugeLightsTheLeaderButtonAndItsSkillErasesTheCentre()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Start(game);
            // Setting skill to 100 fills the gauge directly. The button line then ends without a
            // [locked] suffix, as the trailing newline checks.
            BallManager.instance.skill = 100;
            game.Wait(0.5f);
            Assert.Contains("button LeaderNekoButton\n", game.Screen());
            Assert.Contains("image SkillGauge: gauge_full", game.Screen());
            game.Press("LeaderNekoButton");
            Assert.Equal(PuzzleManager.STATE.STOP, PuzzleManager.instance.state);
            Assert.Equal(1, PuzzleDataManager.instance.GetSkillCount());
            // The leader's cut-in shrinks from 4.5 to 3 in half a second, then grows back as it fades.
            var cutIn = UnityEngine.Object.FindObjectOfType<LeaderEffect>();
            game.Wait(0.2f);
            Assert.InRange(cutIn.transform.localScale.x, 3.5f, 4.2f);
            float most = 0;
            // Until polls until the effect object is destroyed, keeping the largest x scale it
            // saw, and allows 3 seconds.
            game.Until(() => { if (cutIn == null) return true; most = System.Math.Max(most, cutIn.transform.localScale.x); return false; }, 3f);
            Assert.InRange(most, 3f, 5f);
            game.Until(() => PuzzleManager.instance.state == PuzzleManager.STATE.PLAY, 5f);
            // Once play resumes, BallManager's list must hold a SKILL entry from the centre erase.
            Assert.True(BallManager.instance.removableBallList.Any(r => r.listKind == RemovableBall.KIND.SKILL));
            game.Wait(1f);
            Assert.True(ScoreManager.instance.score > 0);
        }
    }

    [Fact]
    public void ARandomEraseWithNoMoreBallsThanItsCountMarksThemAll()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            var balls = Balls();
            // All balls except the first two are already removable, so the random erase has only
            // those two left to pick and must mark both.
            foreach (var b in balls.Skip(2)) b.GetComponent<Ball>().SetRemovableFlag(true);
            NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO2).GetComponent<SkillRandomErase>().Use();
            Assert.True(balls.Take(2).All(b => b.GetComponent<Ball>().removableFlag));
        }
    }

    [Fact]
    public void TimedSkillRunsForItsTime()
    {
        using (var game = new TestGame())
        {
            game.ToMain();
            NekoDataManager.instance.UnLockNeko(NekoData.NekoID.ID_NEKO5);
            // ID_NEKO5 is made the leader so that its skill enters SKILLTAPERASE. In that state a
            // tap marks a neko ball removable, and the state falls back to SKILLNONE within 3.2
            // seconds.
            MainManager.instance.SetLeaderNeko(NekoData.NekoID.ID_NEKO5);
            game.Open("MenuButton3", 0.5f);
            game.Open("FreePlayButton");
            game.Press("MenuButton3");
            game.UntilScene("GameMain");
            game.Wait(3f);
            Start(game);
            BallManager.instance.skill = 100;
            game.Wait(0.2f);
            game.Press("LeaderNekoButton");
            game.Until(() => BallManager.instance.skillState == BallManager.SkillState.SKILLTAPERASE, 5f);
            Assert.Contains("text SkillLimit", game.Screen());
            var ball = Balls().First(b => b.GetComponent<Ball>().ballKind == Ball.KIND.NEKO && !b.GetComponent<Ball>().removableFlag);
            game.player.Tap(ball.transform.position.x, ball.transform.position.y);
            Assert.True(ball.GetComponent<Ball>().removableFlag);
            game.Wait(3.2f);
            Assert.Equal(BallManager.SkillState.SKILLNONE, BallManager.instance.skillState);
        }
    }

    [Fact]
    public void PauseFreezesBallsAndTimerAndRetireReturnsToMain()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            Start(game);
            var body = Balls()[0].GetComponent<Rigidbody2D>();
            // A downward velocity is set just before the pause so that the resume check can see
            // whether it is kept.
            body.velocity = new Vector2(0, -3);
            game.Press("PauseButton");
            Assert.Equal(PuzzleManager.STATE.STOP, PuzzleManager.instance.state);
            var positions = Balls().Select(b => b.transform.position).ToList();
            var timer = game.Screen().Split('\n').Where(l => l.Contains("Second")).ToList();
            game.Wait(2f);
            // Ball positions and the timer's seconds lines stay equal across 2 seconds of pause.
            Assert.Equal(positions, Balls().Select(b => b.transform.position).ToList());
            Assert.Equal(timer, game.Screen().Split('\n').Where(l => l.Contains("Second")).ToList());
            game.Press("ResumeButton");
            Assert.Equal(PuzzleManager.STATE.PLAY, PuzzleManager.instance.state);
            // After resuming, the velocity is at least as fast downward as before the pause.
            Assert.True(body.velocity.y <= -3f, "resumed at " + body.velocity);
            game.Press("PauseButton");
            game.Press("RetireButton");
            game.UntilScene("Main");
        }
    }

    [Fact]
    public void RoundEndsThroughTheFinishAndTheResultSavesScoreFishAndRecords()
    {
        using (var game = new TestGame())
        {
            game.ToRound();
            // ITEMSCOREUP is switched on directly, so the result adds a tenth of the score. For
            // example, a score of 5000 gives 5000 + (int)500 = 5500 as the high score.
            ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] = true;
            Start(game);
            game.Wait(2f);
            MakeChain(6);
            game.Wait(3f);
            Assert.True(ScoreManager.instance.score > 0);
            game.Until(() => PuzzleManager.instance.state == PuzzleManager.STATE.FINISH, 70f);
            Assert.Contains("image Finish: finish", game.Screen());
            // Setting 1000 erases for ID_NEKO1 after the finish gives the leader enough experience
            // to reach level 5 in the result.
            BallManager.instance.removableBallNum[NekoData.NekoID.ID_NEKO1] = 1000;
            game.UntilScene("Result", 30f);
            int score = ScoreManager.instance.score;
            int fish = ScoreManager.instance.fish;
            game.Wait(0.2f);
            game.player.Tap(0, 0);
            int total = score + (int)(score * 0.1f);
            Assert.Equal(total, PlayerDataManager.instance.highScore);
            Assert.Equal(fish, PlayerDataManager.instance.fishNum);
            Assert.True(PlayerDataManager.instance.vestConnect >= 6);
            Assert.Equal(1, PlayerDataManager.instance.playCount);
            var leader = NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1);
            Assert.Equal(5, leader.lv);
            // Up to ten taps, half a second apart, advance the result until the high score board
            // shows.
            for (int i = 0; i < 10 && !game.Screen().Contains("HighScoreOKButton"); i++) { game.player.Tap(0, 0); game.Wait(0.5f); }
            Assert.Contains("text HighScoreText", game.Screen());
            Assert.Contains("text NekoLv: Lv.5/50\n", game.Screen());
            game.Wait(1.5f);
            game.Press("HighScoreOKButton");
            game.Until(() => game.Screen().Contains("button BackButton"));
            // The interstitial only appears durationCheckInters after the back button shows, so
            // exactly one ad is counted here.
            game.Wait(AdfurikunManager.instance.durationCheckInters + 0.1f);
            Assert.Equal(1, AdfurikunManager.instance.intersShown);
            game.Press("BackButton");
            game.UntilScene("Main");
            game.Wait(0.5f);
            game.NoErrors();
        }
    }
}

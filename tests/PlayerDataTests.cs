/*
 * Login-day and high-score bookkeeping in PlayerDataManager is checked without UI. Started opens a
 * TestGame, starts it and calls Init so the singleton holds loaded data. Saved state is then
 * changed through PlayerPrefs or a Quit and Start, and UpdateloginDate or Init reads it back.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
    static TestGame Started()
    {
        var game = new TestGame();
        game.Start();
        PlayerDataManager.instance.Init();
        return game;
    }

    [Fact]
    public void FirstLoginOfADayVersusASecondAndABrokenStreak()
    {
        using (Started())
        {
            var data = PlayerDataManager.instance;
            data.UpdateloginDate();
            Assert.True(data.isTodayLoginFirst);

            data.SetCountContinueLogin(3);
            // With LOGINDAY set to yesterday, the login counts as the first of the day and the
            // streak of 3 is kept.
            PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-1).ToString());
            data.UpdateloginDate();
            Assert.True(data.isTodayLoginFirst);
            Assert.Equal(3, data.countContinueLogin);

            PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
            data.UpdateloginDate();
            Assert.False(data.isTodayLoginFirst);

            // A gap of two days still counts as the first login of the day but resets the streak
            // to 0.
            PlayerPrefs.SetString("LOGINDAY", DateTime.Today.AddDays(-2).ToString());
            data.UpdateloginDate();
            Assert.True(data.isTodayLoginFirst);
            Assert.Equal(0, data.countContinueLogin);
        }
    }

    [Fact]
    public void NewHighScoreIsKeptAndALowerOneIsNot()
    {
        using (var game = Started())
        {
            var data = PlayerDataManager.instance;
            Assert.True(data.UpdateHighScore(1000, NekoData.NekoID.ID_NEKO3));
            Assert.False(data.UpdateHighScore(500, NekoData.NekoID.ID_NEKO1));
            // An equal score is not a new high score, so the stored cat stays ID_NEKO3.
            Assert.False(data.UpdateHighScore(1000, NekoData.NekoID.ID_NEKO1));
            game.Quit();
            game.Start();
            PlayerDataManager.instance.Init();
            Assert.Equal(1000, PlayerDataManager.instance.highScore);
            Assert.Equal(NekoData.NekoID.ID_NEKO3, PlayerDataManager.instance.highScoreNeko);
        }
    }
}

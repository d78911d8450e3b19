using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The player as the start command runs it, with its own prefs folder and server folder, so that
/// tests share nothing. A new Start() is a new launch on the same save.
/// </summary>
public class TestGame : IDisposable
{
    public readonly GamePlayer player = new GamePlayer();
    public readonly string prefsDir = Path.Combine(Path.GetTempPath(), "nekotest-" + Guid.NewGuid().ToString("N"));
    public readonly string serverDir;
    public readonly StringWriter log = new StringWriter();

    public TestGame(string appVersion = "1.0.0")
    {
        serverDir = Path.Combine(prefsDir, "Server");
        CopyDir(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server"), serverDir);
        Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", prefsDir);
        Environment.SetEnvironmentVariable("GAME_SERVER_DIR", serverDir);
        Environment.SetEnvironmentVariable("UNITY_APP_VERSION", appVersion);
        Debug.output = log;
        UnityEngine.Random.InitState(1);
    }

    static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }

    public TestGame Start() { player.Start(); return this; }
    public string Scene { get { return player.Scene; } }
    public string Screen() { return player.Screen(); }
    public void Wait(float seconds) { player.Wait(seconds); }
    /// <summary>Presses once the fade between scenes is over, as the curtain blocks taps until then.</summary>
    public void Press(string name)
    {
        Until(() => !FadeManager.instance.isFading);
        Assert.True(player.Press(name), "no button " + name + "\n" + Screen());
    }

    /// <summary>Runs frames until the condition holds, failing after the given game time.</summary>
    public void Until(Func<bool> condition, float seconds = 10f)
    {
        for (float t = 0; t < seconds; t += Time.step)
        {
            if (condition()) return;
            player.Frame();
        }
        Assert.True(condition(), "timed out in " + Scene + "\n" + Screen() + "\n" + Errors() + "\n" + LastLog());
    }
    public void UntilScene(string scene, float seconds = 10f) { Until(() => Scene == scene, seconds); }

    /// <summary>From a new launch to the title with its buttons unlocked.</summary>
    public void ToTitle()
    {
        Start();
        UntilScene("Title");
        Until(() => SoundChangeManager.instance != null && Screen().Contains("button StartButton\n"));
    }

    /// <summary>From a new launch through the title and Init to where Init routes.</summary>
    public void ToInitRoute()
    {
        ToTitle();
        Press("StartButton");
        Until(() => Scene != "Title" && Scene != "Init");
        player.Frame();
    }

    /// <summary>
    /// A fresh save to the main screen: the first start makes the user ID at the title, and the game
    /// counts the tutorial as done on a start that finds one, so the next start goes through the
    /// login bonus to the main screen.
    /// </summary>
    public void ToMain()
    {
        ToTitle();
        Quit();
        ToInitRoute();
        Assert.Equal("Login Bonus", Scene);
        Until(() => Screen().Contains("button StartButton\n"));
        Press("StartButton");
        UntilScene("Main");
        Until(() => !FadeManager.instance.isFading);
    }

    /// <summary>Swaps two balls of the board by dragging one onto the other.</summary>
    public void Swap(int a, int b)
    {
        var list = BallManager.instance.ballManagerList;
        Vector3 p = list[a].transform.position, q = list[b].transform.position;
        player.Drag(p.x, p.y, q.x, q.y);
    }

    /// <summary>Plays the whole tutorial from its first scene to the main screen.</summary>
    public void PlayTutorial()
    {
        Press("NextButton");
        Press("NextButton");
        Press("StartButton");
        UntilScene("Tutorial2_1");
        Press("StartButton");
        for (int i = 0; i < 3; i++) { Swap(0, 1); Wait(0.3f); }
        Until(() => Screen().Contains("button NextButton"));
        Press("NextButton");
        UntilScene("Tutorial2_2");
        Press("StartButton");
        Swap(0, 1);
        Until(() => Screen().Contains("button OKButton"));
        Press("OKButton");
        Swap(8, 14);
        Until(() => Screen().Contains("button NextButton"));
        Press("NextButton");
        UntilScene("Tutorial2_3");
        Press("StartButton");
        Swap(0, 1);
        Wait(1f);
        Swap(2, 3);
        Until(() => Screen().Contains("button NextButton"));
        Press("NextButton");
        UntilScene("Tutorial3_1");
        Press("SkipButton");
        Until(() => Screen().Contains("button EndButton"));
        Press("EndButton");
        UntilScene("Main");
        Until(() => !FadeManager.instance.isFading);
    }

    /// <summary>Opens a menu from the main screen's buttons and waits for its board to slide in.</summary>
    public void Open(string menuButton, float seconds = 1f)
    {
        Press(menuButton);
        Wait(seconds);
    }

    /// <summary>From the main screen through free play's start to a round whose balls have settled, not yet started.</summary>
    public void ToRound(int fish = 0)
    {
        ToMain();
        PlayerDataManager.instance.GetFish(fish);
        FreePlay();
    }

    /// <summary>From the main screen through free play's start to a round whose balls have settled.</summary>
    public void FreePlay()
    {
        Open("MenuButton3", 0.5f);
        Open("FreePlayButton");
        Press("MenuButton3");
        UntilScene("GameMain");
        Wait(4f);
    }

    public void Quit() { player.Quit(); }

    string LastLog()
    {
        var lines = log.ToString().Split('\n');
        return string.Join("\n", lines.Skip(Math.Max(0, lines.Length - 15)).ToArray());
    }

    public string Errors() { return string.Join("\n", Engine.errors.Select(e => e.ToString()).ToArray()); }
    public void NoErrors() { Assert.True(Engine.errors.Count == 0, Errors()); }

    public void Dispose()
    {
        Debug.output = Console.Out;
        try { Directory.Delete(prefsDir, true); } catch (IOException) { }
    }
}

/// <summary>The round's board, read and arranged through the game's own BallManager.</summary>
public static class Board
{
    public static List<GameObject> Balls() { return BallManager.instance.ballManagerList.Where(b => b.activeSelf).ToList(); }

    /// <summary>The balls that chain with a start ball under the game's rule: same ID, closer than maxDistance.</summary>
    static List<GameObject> Component(GameObject start)
    {
        var found = new List<GameObject> { start };
        for (int i = 0; i < found.Count; i++)
            foreach (var b in Balls())
                if (!found.Contains(b) && b.GetComponent<Ball>().ballKind == Ball.KIND.NEKO
                    && b.GetComponent<Ball>().ballID == start.GetComponent<Ball>().ballID
                    && found[i].GetComponent<Ball>().CheckDistance(b, BallManager.instance.maxDistance))
                    found.Add(b);
        return found;
    }

    /// <summary>Turns n touching balls into one cat (BallManager.ChangeNyanko, as a skill does) so they chain alone.</summary>
    public static List<GameObject> MakeChain(int n)
    {
        var manager = BallManager.instance;
        foreach (var seed in Balls().OrderBy(b => b.transform.position.y))
            for (int id = 0; id < 6; id++)
            {
                var group = new List<GameObject> { seed };
                for (int i = 0; i < group.Count && group.Count < n; i++)
                    foreach (var b in Balls())
                        if (group.Count < n && !group.Contains(b) && group[i].GetComponent<Ball>().CheckDistance(b, manager.maxDistance)) group.Add(b);
                if (group.Count < n) continue;
                var before = group.Select(b => b.GetComponent<Ball>().ballID).ToList();
                foreach (var b in group) manager.ChangeNyanko(b, manager.dropBallManager.GetDropNekoData(id));
                if (Component(seed).Count == n) return group;
                for (int i = 0; i < group.Count; i++) manager.ChangeNyanko(group[i], manager.dropBallManager.GetDropNekoData(before[i]));
            }
        Assert.True(false, "no place for a chain of " + n);
        return null;
    }

}

using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the host's own commands, each test on a fresh data folder (a new player).
/// </summary>
public abstract class HostTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
    }

    /// <summary>Starts the host on the first scene; returns what it printed.</summary>
    protected string Start(string scene = "Lobby")
    {
        return Capture(() => GameHost.Start(scene));
    }

    /// <summary>Whether the player had today's free cards before the menu opens (else their dialog may come up, by the clock).</summary>
    protected bool hadFreeCards = true;

    /// <summary>A returning player (past the first tutorial) taps to play after these lobby commands; returns the output.</summary>
    protected string OpenMenu(params string[] lobby)
    {
        NewRun();
        string output = Start();
        if (hadFreeCards)
        {
            Constants.SetReceiveCard1(1);
            Constants.SetReceiveCard2(1);
        }
        output += Run("pref TutorialFirst 1") + Run(lobby) + Run("wait 1", "click tapToPlay", "wait 1");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.True(!output.Contains("Exception"), output);
        return output;
    }

    /// <summary>The session state a new run of the game starts with (the earlier tests' runs share the static state).</summary>
    protected static void NewRun()
    {
        Constants.currentPlane.Value = 1;
        Constants.isX2Coin = false;
        Constants.isReduce10Percent = false;
        Constants.isX2Reward = false;
        Constants.isShareFromCaptureScreenShot = false;
        ParaSocial.id_fb = ParaSocial.name_player = string.Empty;
        ParaSocial.highScore = 0;
        ParaSocial.giftNumberOfTime = 0;
        ParaSocial.timeCountNow = 0f;
        ParaSocial.processCountTime = true;
        ParaSocial.sendGift = ParaSocial.hasReceiveGift = false;
        ParaSocial.timeCountNowSpin = 0f;
    }

    /// <summary>Runs host commands, one a line; returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands) GameHost.Execute(command);
        });
    }

    protected static MenuEventListener Menu
    {
        get { return MenuEventListener.instance; }
    }

    /// <summary>The text of the scene's Text object NAME.</summary>
    protected static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    /// <summary>The social dialog's message.</summary>
    protected static string Dialog
    {
        get { return DialogSocial.instance.txtContent.text; }
    }

    protected static T Find<T>(string name) where T : Component
    {
        foreach (GameObject go in Engine.Objects())
            if (go.name == name && go.GetComponents<T>().Length > 0) return go.GetComponents<T>()[0];
        return null;
    }

    /// <summary>Points the network at a closed port; returns the live server's address. The next Start restores it.</summary>
    protected static string ServerDown()
    {
        string live = Environment.GetEnvironmentVariable("STANDIN_SERVER");
        Environment.SetEnvironmentVariable("STANDIN_SERVER", "http://127.0.0.1:1");
        return live;
    }

    private static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }
}

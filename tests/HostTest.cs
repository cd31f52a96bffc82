using System;
using System.IO;
using UnityEngine;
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

    /// <summary>A returning player (past the first tutorial) taps to play after these lobby commands; returns the output.</summary>
    protected string OpenMenu(params string[] lobby)
    {
        // A new run of the game starts on the first plane (the earlier tests' runs share the static state).
        Constants.currentPlane.Value = 1;
        string output = Start() + Run("pref TutorialFirst 1") + Run(lobby) + Run("wait 1", "click tapToPlay", "wait 1");
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.True(!output.Contains("Exception"), output);
        return output;
    }

    /// <summary>Runs host commands, one a line; returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands) GameHost.Execute(command);
        });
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

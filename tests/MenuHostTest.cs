using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Tests that reach the main menu as a returning player does (Lobby -> wait 1 -> click tapToPlay -> wait 1).</summary>
public abstract class MenuHostTest : HostTest
{
    /// <summary>Starts the game, runs these lobby commands and taps to play, the share discount not yet earned; returns the output.</summary>
    protected string OpenMenu(params string[] lobby)
    {
        Constants.isReduce10Percent = false;
        string output = Start() + Run("pref TutorialFirst 1") + Run(lobby) + Run("wait 1", "click tapToPlay", "wait 1");
        Assert.Equal("Menu", Engine.ActiveScene);
        return output;
    }

    protected static string Text(string name)
    {
        return Find<Text>(name).text;
    }
}

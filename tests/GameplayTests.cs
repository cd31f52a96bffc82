using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level select and the gameplay scene's jobs, from the menu (Lobby -> tap to play -> fight -> level -> fight).
/// </summary>
public class GameplayTests : HostTest
{
    /// <summary>A returning player taps to play and opens the level select; returns the output.</summary>
    private string OpenLevelSelect(params string[] lobby)
    {
        Constants.currentPlane.Value = 1;
        string output = Start() + Run("pref TutorialFirst 1") + Run(lobby) + Run("wait 1", "click tapToPlay", "wait 1", "click fight", "wait 1");
        Assert.Equal("SelectLevel", Engine.ActiveScene);
        Assert.True(!output.Contains("Exception"), output);
        return output;
    }

    [Fact]
    public void LevelsOpenUpToOnePastTheLastCompletedAndFightStartsTheChosenOneWithItsQuests()
    {
        OpenLevelSelect("pref level_completed 3");
        Assert.Contains("Error: btnLevel5 is not interactable", Run("click btnLevel5"));
        Run("click btnLevel4");
        Assert.Contains("txtLevel: LEVEL 4", Run("show"));
        Assert.Same(Find<Button>("btnFight").gameObject, UITutorialController.instance.btnFightLevel1);

        Run("click btnFight");
        Assert.Equal(4, Constants.currentLevel.Value);
        Assert.Equal("GamePlay", LoadingScreen.SCENE);
        Assert.Equal("star", LoadJsonQuest.instance.quest.listQuest.Single().rewardInfo);
    }
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials: the first run's steps from the menu to level 1, level 1's in-game tutorial (its pauses, targets and
/// end), the menu tutorials the completed level allows, and the tutorial texts in the player's language.
/// </summary>
public class TutorialTests : HostTest
{
    private static TutorialManager Tutorial
    {
        get { return TutorialManager.instance; }
    }

    private static UITutorialController Overlay
    {
        get { return UITutorialController.instance; }
    }

    private static string Layer(GameObject button)
    {
        return button.GetComponent<Canvas>().sortingLayerName;
    }

    /// <summary>Fires at the named enemy n times (one shot a frame).</summary>
    private string Shoot(string enemy, int n, string tag = "danta")
    {
        return Run(Enumerable.Repeat("hit " + enemy + " " + tag, n).ToArray());
    }

    /// <summary>Shoots the mini-bosses until the wave after `wave` comes.</summary>
    private void ClearTo(int wave)
    {
        for (int i = 0; i < 100 && WaveManager.instance.numberWave < wave; i++) Run("hit subBoss danta");
        Assert.Equal(wave, WaveManager.instance.numberWave);
    }

    /// <summary>Whether the tutorial stands paused with these of its objects shown.</summary>
    private static bool Paused(params GameObject[] shown)
    {
        return Time.timeScale == 0 && Constants.isTutorialPause && shown.All(go => go.activeInHierarchy);
    }

    [Fact]
    public void FirstRunRaisesFightThenLevel1ThenItsFightButtonAndStoresTutorialFirst()
    {
        OpenMenu("pref TutorialFirst 0");
        Assert.True(Overlay.panelDark.activeSelf && Overlay.stepTutorialFirst[0].activeSelf);
        Assert.Equal("Tutorial", Layer(Menu.fight.gameObject));
        Assert.StartsWith("Greetings hero!", Text("txtFirst[0]"));

        Run("click fight", "wait 1");
        Assert.True(Overlay.stepTutorialFirst[1].activeSelf && !Overlay.stepTutorialFirst[0].activeSelf);
        Assert.Equal("Tutorial", Layer(Overlay.btnLevel1));

        Run("click btnLevel1");
        Assert.True(Overlay.stepTutorialFirst[2].activeSelf && !Overlay.stepTutorialFirst[1].activeSelf);
        Assert.Equal("Default", Layer(Overlay.btnLevel1));
        Assert.Equal("Tutorial", Layer(Overlay.btnFightLevel1));
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialFirst"));

        Run("click btnFight", "wait 1");
        Assert.False(Overlay.panelDark.activeSelf || Overlay.stepTutorialFirst[2].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialFirst"));
        Assert.Equal("GamePlay", Engine.ActiveScene);
    }

    [Fact]
    public void Level1PausesAtEachStepTakesItsTargetsAndEndsWonWhenBoss4Falls()
    {
        // Plane level 20: attack 105 against the defence of 1 that Boss 4 keeps on level 1.
        OpenMenu("pref level_plane_0 20");
        Run("click fight", "wait 1", "click btnLevel1", "click btnFight", "wait 1");
        Assert.True(Tutorial.isActiveAndEnabled);
        Assert.Equal(1, PlayerPrefs.GetInt("DoneTutorial"));

        Run("wait 3");
        Assert.True(Paused(Tutorial.hand[0], Tutorial.bgBlack[0]));
        Run("click btnOk");
        Assert.True(Time.timeScale == 1 && !Tutorial.hand[0].activeSelf && !Tutorial.bgBlack[0].activeSelf);

        // Wave 1 brings its target on its path; the pause stops it there, marked, and the wave waits for it.
        ClearTo(1);
        Run("wait 18");
        GameObject target = WaveControl.instance.target;
        Assert.True(Paused(Tutorial.bgBlack[1], target.GetComponent<EnemyTutorial>().target));
        Assert.Equal(4, MyPlaneController.instance.level);
        Assert.InRange(target.transform.position.x, 0.5f, 2f);
        Assert.Equal(1, WaveManager.instance.numberWave);
        Run("hit enemyTutorial danta");
        Assert.False(target.activeSelf || MyPlaneController.instance.isFire);
        Run("click btnOk", "wait 20");
        Assert.True(Time.timeScale == 1 && MyPlaneController.instance.isFire);
        Assert.Equal(2, WaveManager.instance.numberWave);

        // Wave 4: the rocket button alone, pointed at by the hand, and a target for a rocket.
        ClearTo(4);
        Run("wait 3");
        Assert.True(Paused(Tutorial.panelRight, Tutorial.buttonRocket, Tutorial.hand[1], Tutorial.bgBlack[2]));
        Assert.False(Tutorial.buttonSupport.activeSelf || Tutorial.buttonShield.activeSelf);
        Run("hit enemyTutorial dan5", "click btnOk");

        // Wave 9: Boss 4, with every button; OK leaves the guns to the boss fight.
        ClearTo(9);
        Run("wait 5");
        Assert.True(Paused(Tutorial.bgBlack[4], Tutorial.buttonSupport, Tutorial.buttonShield));
        Assert.Equal(8, MyPlaneController.instance.level);
        Run("click btnOk", "wait 7");
        Assert.False(Constants.isTutorialPause);

        // Level 1's Boss 4: 3000 health in each wing and in its core, 104 a shot.
        Shoot("leftWing", 29);
        Run("wait 0.1");
        Shoot("rightWing", 29);
        Run("wait 5");
        Shoot("boss4", 28);
        Assert.True(Boss4Control.instance.gameObject.activeSelf);
        Shoot("boss4", 1);
        Assert.False(Boss4Control.instance.gameObject.activeSelf);

        // The tutorial's closing: 4 s of free fire over its backdrop, then the win a second later.
        Run("wait 4");
        Assert.True(Tutorial.bgBlack[5].activeSelf);
        Assert.False(Constants.won || GamePlayEventListener.instance.RightCanvas.activeSelf || Tutorial.groupPopup.activeSelf);
        Run("wait 1.1");
        Assert.True(Constants.won && WinControl.instance.popupWin.gameObject.activeSelf);
    }

    [Fact]
    public void CheckTutorialPicksByCompletedLevelAndStoredKeysAndLevels3And4StayBehindTheirGate()
    {
        OpenMenu();
        TutorialController tutorials = TutorialController.instance;
        Assert.False(tutorials.isTutorialFirst);

        Run("pref level_completed 1", "pref TutorialOpenBox 1", "call TutorialController.CheckTutorial");
        Assert.False(tutorials.isTutorialBox);
        Run("pref TutorialOpenBox 0", "call TutorialController.CheckTutorial", "call MenuEventListener.ClickBox");
        Assert.True(tutorials.isTutorialBox);

        Run("pref level_completed 2", "call TutorialController.CheckTutorial", "call TutorialController.CheckTutorialLevel3");
        Run("pref level_completed 3", "call TutorialController.CheckTutorial", "call TutorialController.CheckTutorialLevel4");
        Assert.False(tutorials.isTutorialLevel3 || tutorials.isTutorialLevel4);
        Assert.Equal(new[] { 0, 0 }, new[] { tutorials.stepLevel3, tutorials.stepLevel4 });
        Assert.False(Overlay.panelDark.activeSelf);
    }

    [Fact]
    public void TutorialTextsShowThePlayersLanguageWithTheirLineBreaks()
    {
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Vietnamese");
        OpenMenu("pref TutorialFirst 0");
        Assert.StartsWith("Chào Tướng Quân!\nSau đây", Text("txtFirst[0]"));

        Constants.currentLevel.Value = 1;
        foreach (string[] language in new[]
        {
            new[] { "Vietnamese", "Xin chào Tướng Quân!\nHãy" }, new[] { "ChineseSimplified", "你好陆军！\n请" },
            new[] { "Japanese", "こんにちは軍隊！\nあなた" }, new[] { "Indonesian", "Halo Pahlawan!\nTolong" },
            new[] { "French", "Bonjour Armée! \nPlease" }, new[] { "German", "Hello General!\nMove" }
        })
        {
            Environment.SetEnvironmentVariable("GAME_LANGUAGE", language[0]);
            Run("scene GamePlay", "wait 4");
            Assert.StartsWith(language[1], Text("txtTutorial[0]"));
            Assert.DoesNotContain("\\", Text("txtTutorial[0]"));
            Run("click btnOk");
        }
    }
}

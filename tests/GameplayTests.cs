/*
 * Drives the level select and the gameplay scene through host commands. OpenLevelSelect starts a
 * fresh run as a returning player with 59 levels completed and the chosen plane unlocked, and
 * PlayLevel then picks a level and fights. During fights, hit and stay commands name a target and
 * a bullet tag, and wait and set steer the scene. Checks read health bars through
 * ProgressBarBehaviour, count active objects with Shown, test a showcase slot with Pattern and
 * read private fields by reflection. ClearWave and MiniBoss assume PlayLevel has loaded GamePlay,
 * and several tests call PlayLevel again to start a new fight with another plane.
 */
using System.Linq;
using ProgressBar;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level select and the gameplay scene's jobs, from the menu (Lobby -> tap to play -> fight -> level -> fight).
/// Levels 2, 3 and 4 are a mini-boss, then Boss 2, 3 and 4; the host's hit and stay commands are the player's shots.
/// </summary>
public class GameplayTests : HostTest
{
    /// <summary>A returning player taps to play, chooses the plane (1-12, unlocked) and opens the level select.</summary>
    private string OpenLevelSelect(int plane, params string[] lobby)
    {
        // NewRun comes first so each call starts from a fresh run. The lobby commands run after
        // the defaults, so a test's level_completed or plane prefs override them.
        NewRun();
        string output = Start() + Run("pref TutorialFirst 1", "pref level_completed 59", "pref lock_plane_" + (plane - 1) + " 1") + Run(lobby)
            + Run("wait 1", "click tapToPlay", "wait 1", "call ScrollSnapRect.SetPage " + (plane - 1), "click fight", "wait 1");
        Assert.Equal("SelectLevel", Engine.ActiveScene);
        // The whole output is the failure message, so a failing check shows the log.
        Assert.True(!output.Contains("Exception"), output);
        return output;
    }

    /// <summary>Plays the level with the plane; returns the output from the level select on.</summary>
    private string PlayLevel(int level, int plane = 1, params string[] lobby)
    {
        OpenLevelSelect(plane, lobby);
        // Level buttons are named btnLevel followed by the level number.
        string output = Run("click btnLevel" + level, "click btnFight", "wait 1");
        Assert.Equal("GamePlay", Engine.ActiveScene);
        return output;
    }

    /// <summary>Shoots the wave's mini-bosses until the next wave comes.</summary>
    private string ClearWave()
    {
        // The loop stops when numberWave changes or after 200 hits, so a shot that never lands
        // cannot loop without end.
        int wave = WaveManager.instance.numberWave;
        string output = "";
        for (int i = 0; i < 200 && WaveManager.instance.numberWave == wave; i++) output += Run("hit subBoss danta");
        return output;
    }

    private static string[] Times(string command, int n)
    {
        return Enumerable.Repeat(command, n).ToArray();
    }

    /// <summary>The value at each of the next frames.</summary>
    private float[] Frames(int count, System.Func<float> value)
    {
        // Each element runs a 0.01 s wait and then samples the value. Run's result is compared to
        // null only to put the wait before the read.
        return Enumerable.Range(0, count).Select(i => Run("wait 0.01") != null ? value() : 0f).ToArray();
    }

    private static float Bar(GameObject heathBar)
    {
        return heathBar.GetComponent<ProgressBarBehaviour>().Value;
    }

    private static int Shown<T>()
    {
        // Counts active objects that carry a T, such as coins on screen.
        return Engine.Objects().Count(go => go.activeInHierarchy && go.GetComponents<T>().Length > 0);
    }

    private static bool Pattern(int index)
    {
        // A pattern counts as running when its slot object in the showcase list is active.
        return UbhShowcaseCtrl.instance._GoShotCtrlList[index].activeSelf;
    }

    private static NPCMain1Controll MiniBoss()
    {
        // Single throws unless exactly one NPCMain1Controll object is active, so this is only
        // called while one mini-boss is up.
        return Engine.Objects().SelectMany(go => go.GetComponents<NPCMain1Controll>()).Single(npc => npc.gameObject.activeSelf);
    }

    [Fact]
    public void LevelsOpenUpToOnePastTheLastCompletedAndFightStartsTheChosenOneWithItsQuests()
    {
        // With 3 levels completed, level 4 is open and level 5 is not.
        OpenLevelSelect(1, "pref level_completed 3");
        Assert.Contains("Error: btnLevel5 is not interactable", Run("click btnLevel5"));
        Run("click btnLevel4");
        Assert.Contains("txtLevel: LEVEL 4", Run("show"));
        // The fight button is the same object the tutorial controller holds for level 1.
        Assert.Same(Find<Button>("btnFight").gameObject, UITutorialController.instance.btnFightLevel1);

        Run("click btnFight");
        Assert.Equal(4, Constants.currentLevel.Value);
        Assert.Equal("GamePlay", LoadingScreen.SCENE);
        // The chosen level's quest list holds a single quest, whose reward is star.
        Assert.Equal("star", LoadJsonQuest.instance.quest.listQuest.Single().rewardInfo);
    }

    [Fact]
    public void StartingALevelLoadsItsSceneryAndPlaysItsWavesInTurn()
    {
        // Level 18 uses the jungle scenery and the first wave manager, not the meadow and the
        // newer one.
        string output = PlayLevel(18);
        Assert.True(MapControll.instance.jungle.activeSelf && MapControll.instance.waveManager.activeSelf);
        Assert.False(MapControll.instance.meadow.activeSelf || MapControll.instance.waveManagerNew.activeSelf);
        Assert.Contains("Wave 1: SubBoss1", output);
        // The wave index starts at 0 with one enemy, the SubBoss1 mini-boss.
        Assert.Equal(new[] { 0, 1 }, new[] { WaveManager.instance.numberWave, WaveManager.instance.countEnemy });

        // Clearing that wave brings wave 2 with Boss 3, and the level is not won yet.
        Assert.Contains("Wave 2: Boss3", ClearWave() + Run("wait 0.1"));
        Assert.True(Boss3Control.instance.gameObject.activeSelf);
        Assert.False(Constants.won);
    }

    [Fact]
    public void Boss2EntersFiresTakesEachShotsDamageDropsCoinsAt30PercentAndLeavesAtZero()
    {
        PlayLevel(2);
        ClearWave();
        // Just after the wave, the warning banner shows, the plane is not firing, and a hit leaves
        // the bar full.
        Run("wait 0.5", "hit boss2 danta");
        Boss2Control boss = Boss2Control.instance;
        Assert.True(boss.warningBanner.activeSelf);
        Assert.False(MyPlaneController.instance.isFire || Pattern(1));
        Assert.Equal(100f, Bar(boss.heathBar));

        // After the entry the plane fires, and att 15 matches Boss 2's defence of 15.
        Run("wait 4", "set MyPlaneController.att 15");
        Assert.True(MyPlaneController.instance.isFire && Pattern(1) && Constants.isFire);
        // Defence 15, health 2000: each point is 0.05 % of the bar.
        float[] expected = { 98.5f, 98.4f, 93.4f, 88.4f, 83.4f, 78.4f, 76.9f, 76.9f };
        // Drop per shot, in bar percent: danta 30 points (1.5), danta2 2 (0.1), then dan5, rocket,
        // dan3 and bullet9 100 each (5), danta26 30 (1.5), and a hit on wing1 none.
        string[] shots = { "hit boss2 danta", "hit boss2 danta2", "hit boss2 dan5", "hit boss2 rocket", "stay boss2 dan3", "stay boss2 bullet9",
            "stay boss2 danta26", "hit wing1 danta" };
        for (int i = 0; i < shots.Length; i++)
        {
            Run(shots[i], "wait 0.2");
            Assert.Equal(expected[i], Bar(boss.heathBar), 2);
        }
        // By this point the second and third patterns have joined the first.
        Assert.True(Pattern(2) && Pattern(3));

        // From 76.9 %, 31 shots of 1.5 leave 30.4 %, just above 30. The 32nd shot brings it to
        // 28.9, releasing 20 coins and the change animation.
        Run(Times("hit boss2 danta", 31));
        Assert.Equal(0, Shown<CoinEffControl>());
        Run("hit boss2 danta");
        Assert.Equal(20, Shown<CoinEffControl>());
        Assert.Equal("change", boss.spineBoss.GetComponent<SkeletonAnimation>().AnimationName);
        // 0.6 s later the boss plays shot2.
        Run("wait 0.6");
        Assert.Equal("shot2", boss.spineBoss.GetComponent<SkeletonAnimation>().AnimationName);

        // 19 more shots leave 0.4 %. The last one reaches zero, removes the boss, drops 40 to 79
        // coins and moves the camera off center.
        Run(Times("hit boss2 danta", 19));
        Assert.True(boss.gameObject.activeSelf);
        int coins = Shown<CoinEffControl>();
        Run("hit boss2 danta");
        Assert.False(boss.gameObject.activeSelf);
        Assert.InRange(Shown<CoinEffControl>() - coins, 40, 79);
        Assert.NotEqual(0f, Camera.main.transform.position.x);
        // totalHit 2 counts the mini-boss and Boss 2.
        Assert.Equal(2, Constants.totalHit.Value);
        Assert.False(Pattern(1) || Pattern(2) || Pattern(3));
    }

    [Fact]
    public void Boss3FightsWithItsWingsThenTheirDeathsOpenTheSecondPhaseAndTheLasers()
    {
        // An earlier Boss 3 fight of the session ended at state 4.
        Constants.boss3State = 4;
        // PlayLevel does not reset boss3State, so the fight itself has to bring it back to 1.
        PlayLevel(3);
        ClearWave();
        Run("wait 6", "set MyPlaneController.att 15");
        Boss3Control boss = Boss3Control.instance;
        Assert.Equal(1, Constants.boss3State);
        // In the first phase both small wings are up and patterns 4 to 6 run, while a hit on the
        // core leaves the bar full.
        Assert.True(boss.wingSmall1.activeSelf && boss.wingSmall2.activeSelf && Pattern(4) && Pattern(5) && Pattern(6));
        Run("hit boss3 danta");
        Assert.Equal(100f, Bar(boss.heathBar));

        // 34 dan5 hits bring down one wing. The first wing moves the state to 2 and stops pattern
        // 5; the second leads to state 4 a frame later.
        Run(Times("hit wingSmall1 dan5", 34));
        Assert.Equal(2, Constants.boss3State);
        Assert.False(boss.wingSmall1.activeSelf || Pattern(5));
        Run(Times("hit wingSmall2 dan5", 34));
        Run("wait 0.1");
        Assert.Equal(4, Constants.boss3State);
        // Firing stops until the second phase starts, 4 s later.
        Assert.False(Constants.isFire);

        Run("wait 4");
        Assert.True(Constants.isFire);
        // Across 480 frames of 0.01 s, both lasers are seen on together at least once.
        Assert.Contains(1f, Frames(480, () => boss.laser1.activeSelf && boss.laser2.activeSelf ? 1f : 0f));
        // Defence 20 over attack 15: 20 a shot, of 3000.
        Run("hit boss3 danta");
        Assert.Equal(100f - 20f / 30f, Bar(boss.heathBar), 2);

        // 150 more hits of 20, added to the first, make 3020, which is past the 3000 health.
        Run(Times("hit boss3 danta", 150));
        Assert.False(boss.gameObject.activeSelf || Pattern(4));
        Assert.Equal(2, Constants.totalHit.Value);
    }

    [Fact]
    public void Boss4LosesItsLeftWingThenItsRightWingThenItsCoreEachPhaseWithItsPattern()
    {
        // Plane level 20: attack 105, against Boss 4's defence of 10.
        PlayLevel(4, 1, "pref level_plane_0 20");
        ClearWave();
        Run("wait 0.5");
        Boss4Control boss = Boss4Control.instance;
        // During the entry the core's collider is off, so a hit is refused.
        Assert.Contains("Error: boss4's collider is off", Run("hit boss4 danta"));
        Run("wait 7");
        Assert.Equal(1, Constants.boss4State);
        Assert.True(boss.leftWing.activeSelf && Pattern(8));
        Assert.False(boss.rightWing.activeSelf);

        // 3158 hits bring down a wing, and the same count then finishes the right wing.
        Run(Times("hit leftWing danta", 3158));
        Run("wait 0.1");
        Assert.Equal(2, Constants.boss4State);
        Assert.True(boss.rightWing.activeSelf && Pattern(9));
        Assert.False(boss.leftWing.activeSelf || Pattern(8));

        Run(Times("hit rightWing danta", 3158));
        Run("wait 0.1");
        Assert.Equal(3, Constants.boss4State);
        Assert.True(boss.boxCollis.enabled && boss.heathBar.activeSelf && Pattern(7));
        Assert.False(Pattern(9));

        // Health 500 x 10, 95 a shot.
        Run(Times("hit boss4 danta", 52));
        // After 52 shots of 95 it has taken 4940 of 5000 and is still up. The 53rd shot ends the
        // fight.
        Assert.True(boss.gameObject.activeSelf);
        Run("hit boss4 danta");
        Assert.False(boss.gameObject.activeSelf || Pattern(7));
        Assert.Equal(2, Constants.totalHit.Value);
        Run("wait 0.1");
        // won is set a frame after the last boss leaves.
        Assert.True(Constants.won);
    }

    [Fact]
    public void MiniBossTakesItsKindsStatsFiresFromAFreeSlotAndOnDeathPaysAndFeedsTheHpStealSkill()
    {
        // Plane 10 at rank C steals 2 energy a kill.
        PlayLevel(2, 10, "pref rank_plane_9 1");
        // Level 2's first wave is a SubBoss1.
        NPCMain1Controll npc = MiniBoss();
        Assert.Equal(SubBossType.SubBoss1, npc.type);
        // With the pattern from ShotUbh 17 started, the mini-boss's own pattern is found in slot
        // 16 five seconds later.
        Run("call UbhShowcaseCtrl.ShotUbh 17", "wait 5");
        Assert.True(Pattern(16));

        // Health 300 x 1.1 on level 2; attack 10 over defence 5 takes 30 a shot.
        Run("set MyPlaneController.energy 50");
        // 330 health at 30 a shot: ten shots leave 30, and the eleventh kills.
        Run(Times("hit subBoss danta", 10));
        Assert.True(npc.gameObject.activeSelf);
        string screen = Run("hit subBoss danta", "show");
        Assert.False(npc.gameObject.activeSelf || Pattern(16));
        // The kill scores 100, also stored as incremental_score, and drops 10 to 19 coins.
        Assert.Contains("txtScore: +100", screen);
        Assert.InRange(Shown<CoinEffControl>(), 10, 19);
        Assert.Equal(100, PlayerPrefs.GetInt("incremental_score"));
        Assert.Equal(52f, MyPlaneController.instance.energy);
        Assert.Equal(1, Constants.totalHit.Value);
    }

    [Fact]
    public void AMiniBossKilledBeforeItFiresStopsNoOtherShootersPattern()
    {
        // At plane level 20 the mini-boss dies before it fires, and slot 0, started here by
        // ShotUbh 0, must keep running.
        PlayLevel(2, 1, "pref level_plane_0 20");
        Run("call UbhShowcaseCtrl.ShotUbh 0");
        ClearWave();
        Assert.True(Pattern(0));
    }

    [Fact]
    public void BulletsEnteringTheBoundaryLoseTheirColliders()
    {
        PlayLevel(2);
        // Hits on the boundary with each of the three bullet tags produce no error text.
        Assert.DoesNotContain("rror", Run("hit Boundary3Control danta", "hit Boundary3Control dandich", "hit Boundary3Control dandich2"));

        Boundary3Control boundary = Find<Boundary3Control>("Boundary3Control");
        foreach (string tag in new[] { "danta", "dandich2", "dandich" })
        {
            // One bare bullet per tag: dandich gets a circle collider, the other two a box.
            GameObject bullet = new GameObject(tag) { tag = tag };
            Collider2D collider = tag == "dandich" ? bullet.AddComponent<CircleCollider2D>() : bullet.AddComponent<BoxCollider2D>();
            // The trigger is sent directly, and each collider must come out disabled.
            Engine.Send(boundary, "OnTriggerEnter2D", collider);
            Assert.False(collider.enabled);
        }
    }

    [Fact]
    public void EachPlanesRankSkillActsOnItsButtonOrTimer()
    {
        // Plane 4: two rockets a click, then 15 s of cooldown.
        PlayLevel(2, 4, "pref rank_plane_3 1");
        // Counts the active rockets tagged dan5.
        int Rockets() => Engine.Objects().Count(go => go.activeSelf && go.name == "rocket" && go.CompareTag("dan5"));
        // The second click falls inside the cooldown and adds no rockets.
        Run("click listSkill[4]", "click listSkill[4]");
        Assert.Equal(2, Rockets());
        Run("wait 15", "click listSkill[4]");
        Assert.Equal(4, Rockets());

        // Plane 8: the shield for 3 s.
        PlayLevel(2, 8, "pref rank_plane_7 1");
        Run("click listSkill[6]");
        Assert.True(SkillRankController.instance.shieldNoDmg.activeSelf);
        Run("wait 3.1");
        Assert.False(SkillRankController.instance.shieldNoDmg.activeSelf);

        // Plane 12: for 3 s the mini-boss loses 25 every half second.
        PlayLevel(2, 12, "pref rank_plane_11 1");
        Run("click listSkill[5]", "wait 3.2");
        Assert.False(SkillRankController.instance.destroySkill.activeSelf);
        // Six ticks of 25 in 3 s take 330 to 180 health.
        Assert.Equal((330f - 6 * 25) / 330f, MiniBoss().hpTrans.localScale.x, 3);

        // Plane 1: every 20 s, attack speed +10 % for 5 s.
        PlayLevel(2, 1, "pref rank_plane_0 1");
        // At 19.8 s the first boost is on, and 5 s later attack speed is back to 1.
        Run("wait 19.8");
        Assert.Equal(1.1f, MyPlaneController.instance.speedAttack, 3);
        Run("wait 5");
        Assert.Equal(1f, MyPlaneController.instance.speedAttack, 3);

        // Plane 7: every 20 s, 5 % of the plane's energy back.
        PlayLevel(2, 7, "pref rank_plane_6 1");
        Run("set MyPlaneController.energy 50", "wait 19.8");
        // Within the first 20 s, 50 energy becomes 55.
        Assert.Equal(55f, MyPlaneController.instance.energy, 3);
    }

    /// <summary>Level 2 with a plane of attack 105 (4 shots for the mini-boss, 23 for Boss 2) until Boss 2 falls.</summary>
    private void WinLevel2(params string[] lobby)
    {
        // With level_completed 1, level 2 is the newest open level, so winning it raises
        // level_completed to 2.
        PlayLevel(2, 1, new[] { "pref level_plane_0 20", "pref level_completed 1" }.Concat(lobby).ToArray());
        ClearWave();
        // 4.5 s covers Boss 2's entry. Then 23 shots at a gap of 105 - 15 = 90 make 2070, past its
        // 2000 health, where 22 shots would make only 1980.
        Run("wait 4.5");
        Run(Times("hit boss2 danta", 23));
        Run("wait 0.1");
    }

    [Fact]
    public void ClearingTheLastWaveWinsThePopupsStarsAreSavedForTheLevelAndCounted()
    {
        // Read before the win so the star total can be compared afterwards.
        int stars = Constants.countStar.Value;
        WinLevel2();
        Assert.True(Constants.won && WinControl.instance.popupWin.gameObject.activeSelf);
        // Each star comes with its effect, whose StarCollect pulses the camera for a quarter second.
        float[] sizes = Frames(150, () => Camera.main.orthographicSize);
        Assert.True(WinControl.instance.popupWin.star.All(star => star.activeSelf));
        // During the pulses the camera size dips to 3.9 and ends back at 4.
        Assert.Equal(new[] { 3.9f, 4f }, new[] { sizes.Min(), sizes.Last() });
        // Level 2's stars are stored under level_star_1, and quest_2_1 is set to 1.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { PlayerPrefs.GetInt("level_star_1"), PlayerPrefs.GetInt("level_completed"), PlayerPrefs.GetInt("quest_2_1") });
        // The day's missions count the level and its two kills.
        Assert.Equal(new[] { 1, 2 }, new[] { Constants.levelCompleteToday, Constants.enemyDestroyedToday });
        Run("wait 2");
        // Two seconds later the star total has risen by 3.
        Assert.Equal(new[] { stars + 3, 3 }, new[] { Constants.countStar.Value, Constants.countStar4Level.Value });
    }

    [Fact]
    public void AWinStoresTheCoinsTheEnemiesDroppedRaisedByTheExtraGoldSkillAndTheStagesCards()
    {
        // Plane 2 at rank 2: 10 % more gold. Level 2 drops one card of plane index 1.
        PlayLevel(2, 2, "pref level_plane_1 20", "pref level_completed 1", "pref rank_plane_1 2", "pref gold 1000");
        // The expected coins are the mini-boss's private gold plus 20, then Boss 2's gold, each
        // read by reflection while that enemy is still alive.
        int coins = (int)Engine.Field(MiniBoss(), "gold") + 20;
        ClearWave();
        Run("wait 4.5");
        coins += (int)Engine.Field(Boss2Control.instance, "gold");
        // Hits continue until the boss is gone, capped at 100.
        for (int i = 0; i < 100 && Boss2Control.instance.gameObject.activeSelf; i++) Run("hit boss2 danta");
        Run("wait 0.1");
        Assert.True(Constants.won);
        // The skill adds a tenth of the run's coins, rounded down by integer division: 505 coins
        // store 1000 + 505 + 50.
        Assert.Equal(1000 + coins + coins / 10, Constants.GetGold());
        Assert.Equal(new[] { 1, 1 }, new[] { WinControl.instance.typeCard, Constants.GetCardCollectPlane(1) });
    }

    [Fact]
    public void AScreenshotSharedOnTheWinScreenPaysTheRunsRewardOnceMore()
    {
        // Gold starts at 1000, so won is exactly the run's reward.
        WinLevel2("pref gold 1000");
        int won = Constants.GetGold() - 1000;
        string[] share = { "call SocialController.ScreenShot", "wait 0.1", "call SocialController.shareScreenShootFB", "wait 0.1" };
        Run("call SocialController.GetIDSocial", "wait 0.2");
        Run(share);
        Assert.Equal("Successful! x2 reward", Dialog);
        // The share pays gold and the card once more, while txtCoin still shows the single reward.
        Assert.Equal(new[] { 1000 + 2 * won, 2 }, new[] { Constants.GetGold(), Constants.GetCardCollectPlane(1) });
        Assert.Equal(won.ToString(), Text("txtCoin"));
        // The share button stays, but the ad doubler is hidden.
        Assert.True(WinControl.instance.btnShare.gameObject.activeSelf);
        Assert.False(WinControl.instance.btnAdsX2.gameObject.activeSelf);

        // A second share only confirms and pays nothing.
        Run(share);
        Assert.Equal("Successful!", Dialog);
        Assert.Equal(1000 + 2 * won, Constants.GetGold());
    }

    [Fact]
    public void TwoRevivesLeaveOneStarBesideTheQuests()
    {
        PlayLevel(2, 1, "pref level_plane_0 20", "pref level_completed 1");
        // countSaveMe 2 counts two revives, and the win then stores 2 stars instead of 3.
        Constants.countSaveMe = 2;
        ClearWave();
        Run("wait 4.5");
        Run(Times("hit boss2 danta", 23));
        Run("wait 4");
        Assert.Equal(2, PlayerPrefs.GetInt("level_star_1"));
        Assert.Equal(2, Constants.countStar4Level.Value);
    }

    [Fact]
    public void DamageFollowsAttackAgainstDefence()
    {
        PlayLevel(2);
        // The mini-boss (defence 5): a gap over 10 takes the gap, else 30.
        NPCMain1Controll npc = MiniBoss();
        // att 16 gives a gap of 11, which is over 10, so 330 drops to 319. att 15 gives a gap of
        // 10, which is not over 10, so 30 is taken and 319 drops to 289.
        Run("set MyPlaneController.att 16", "hit subBoss danta");
        Assert.Equal(319f / 330f, npc.hpTrans.localScale.x, 3);
        Run("set MyPlaneController.att 15", "hit subBoss danta");
        Assert.Equal(289f / 330f, npc.hpTrans.localScale.x, 3);

        // Boss 2 (defence 15): a tie takes 30, higher defence 20, else the gap; the beam 100, 70 or twice the gap.
        ClearWave();
        Run("wait 4.5");
        Boss2Control boss = Boss2Control.instance;
        // Points are 0.05 % each: 30 (1.5), 20 (1.0), a gap of 35 (1.75), then the beam's 70
        // (3.5), 100 (5.0) and 70 (3.5).
        float[] expected = { 98.5f, 97.5f, 95.75f, 92.25f, 87.25f, 83.75f };
        string[] shots = { "15 hit", "10 hit", "50 hit", "50 stay", "15 stay", "10 stay" };
        for (int i = 0; i < shots.Length; i++)
        {
            string[] shot = shots[i].Split(' ');
            // hit shots use danta and stay shots use bullet9, the beam.
            Run("set MyPlaneController.att " + shot[0], shot[1] + " boss2 " + (shot[1] == "hit" ? "danta" : "bullet9"), "wait 0.2");
            Assert.Equal(expected[i], Bar(boss.heathBar), 2);
        }
    }

    [Fact]
    public void HelpersWidenTheLaserPulseGrowTurnHideAndTurnTheSkyInsideOut()
    {
        // Plane 9 at level 5 widens its laser.
        PlayLevel(2, 9, "pref level_plane_8 5");
        // The vectors are compared as text, which rounds their components.
        Assert.Equal(new Vector3(0.8f, 0.75f, 1f).ToString(), Find<SpineCharacter>("MyPlaneController").laserPlane9.localScale.ToString());

        // The laser trap squashes to 0.6 high and back every 0.8 s.
        Transform trap = Find<TrapLaserAnim>("TrapLaserAnim").transform;
        float[] heights = Frames(60, () => trap.localScale.y);
        // The lowest sampled height is 0.6, and in the second half it is back to 1.
        Assert.Equal(0.6f, heights.Min(), 2);
        Assert.Equal(1f, heights.Skip(30).Max(), 2);

        Transform grow = Find<TestRotate>("TestRotate").transform;
        // TestRotate holds a 30-degree turn and a scale of at least 5.
        Assert.Equal(30f, grow.rotation.eulerAngles.z);
        Assert.True(grow.localScale.x >= 5f);

        MeshFilter sky = Find<MeshFilter>("ReverseNormals");
        // The normals are flipped to face -z, each triangle's first two indices are swapped, and
        // the collider uses the same mesh.
        Assert.Equal(-1f, sky.mesh.normals[0].z);
        Assert.Equal(new[] { 1, 0, 2, 1, 2, 3 }, sky.mesh.GetTriangles(0));
        Assert.Same(sky.mesh, sky.GetComponent<MeshCollider>().sharedMesh);

        // An explosion (a SpineTextEff) comes inactive from its pool, shows, and hides after 1.4 s.
        ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
        Assert.False(explosion.gameObject.activeSelf);
        explosion.SetInfo(Vector3.zero);
        Run("wait 1.3");
        Assert.True(explosion.gameObject.activeSelf);
        Run("wait 0.2");
        Assert.False(explosion.gameObject.activeSelf);
        Assert.Same(explosion, GameManager.Instance.explosionE01Pool.New());

    }
}

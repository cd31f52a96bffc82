/*
 * Covers small lobby helpers through host calls plus direct setup: the notice dialog and the
 * callback of its choose-login dialog, resuming from the save-me pause, and Game Center reports
 * for achievements and scores.
 */
using UnityEngine;
using Xunit;

/// <summary>The small helpers: the notice and choose-login dialogs, the save-me resume and Game Center.</summary>
public class LobbyHelperTests : HostTest
{
    [Fact]
    public void TheNoticeDialogShowsAndClosesAndTheChooseLoginDialogHandsBackTheChosenType()
    {
        OpenMenu("pref mem_CountShowGiftRcvCrystal 0");
        DialogNoticeControl notice = DialogNoticeControl.Instance;
        // Buying gold item 4 is the route that opens the notice titled Free, and closeDia 0 hides
        // it again.
        Run("call UIListItem.BuyGoldClick 4");
        Assert.True(notice.dia.activeInHierarchy);
        Assert.Equal("Free", notice.txttitle.text);
        Run("call DialogNoticeControl.closeDia 0");
        Assert.False(notice.dia.activeInHierarchy);

        int chosen = -1;
        // onChooselogin hands the chosen type to the callback passed to showChooseLogin and then
        // hides the choose dialog.
        DialogNoticeControl.showChooseLogin(type => chosen = type);
        Assert.True(notice.diachoose.activeInHierarchy);
        Run("call DialogNoticeControl.onChooselogin 1");
        Assert.Equal(1, chosen);
        Assert.False(notice.diachoose.activeInHierarchy);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(0, true)]
    public void SaveMeResumesTheGameTheMapAndTheMusicUnlessItIsOff(int sound, bool stillMuted)
    {
        Start();
        // The game paused for the save-me offer.
        GameObject panel = new GameObject("panelSaveMe");
        panel.AddComponent<SaveMeDone>();
        Time.timeScale = 0f;
        AudioListener.pause = true;
        Constants.isMoveMap = false;
        Constants.isGamePaused = true;
        // With sound 1 the resume unpauses audio. With sound 0 the AudioListener stays paused,
        // which is the stillMuted case.
        Run("pref sound " + sound, "call SaveMeDone.ClickResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Constants.isMoveMap);
        Assert.False(Constants.isGamePaused);
        Assert.Equal(stillMuted, AudioListener.pause);
        Assert.False(panel.activeSelf);
        // AudioListener.pause is static, so it is cleared here for the tests that follow.
        AudioListener.pause = false;
    }

    [Fact]
    public void GameCenterReportsAchievementsByNameAndScoresToTheNormalOrEndlessBoard()
    {
        OpenMenu();
        // The local user signs in, and the 0.1 s wait lets that finish before anything is
        // reported.
        Social.localUser.Authenticate(signedIn => { });
        Run("wait 0.1", "call GameCenterManager.UpdateAchievement 8", "call GameCenterManager.UpdateAchievement 14 50", "call GameCenterManager.SaveHighScore 1200");
        // Achievement 8 with no amount reports full progress (100) under its name; achievement 14
        // with 50 reports 50.
        Assert.Equal(100, Social.ReportedProgress["shipunlock1st_2"]);
        Assert.Equal(50, Social.ReportedProgress["facebooklike_2"]);
        Assert.Equal(1200, Social.ReportedScores["YOUR_LEADERBOARD_ID_HIGHSCORE"]);

        // isEnless sends SaveHighScore to the endless board. It is reset before the asserts so
        // that a failure cannot leave later tests in endless mode.
        Constants.isEnless.Value = 1;
        Run("call GameCenterManager.SaveHighScore 900");
        Constants.isEnless.Value = 0;
        Assert.Equal(900, Social.ReportedScores["YOUR_LEADERBOARD_ID_ENDLESS_HIGHSCORE"]);
        Assert.Equal(1200, Social.ReportedScores["YOUR_LEADERBOARD_ID_HIGHSCORE"]);
    }
}

/*
 * Boots the Lobby scene through the host (and once the Splash scene) and checks what start-up
 * does. It looks at the music, the ad placements, tips and slogans in the system language, the
 * one-second delay before tap to play, the path through Loading to Menu, the Escape quit prompt
 * and the crystal bonus. Each test starts a new host, and assertions read the controllers' fields
 * and Constants directly.
 */
using ALLATRO.Sdk.Services.Ads;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LobbyTests : HostTest
{
    [Fact]
    public void BootPlaysMusicLoadsAdsFillsEnglishTipsAndShowsTapToPlayAfterOneSecond()
    {
        // Sound 8 is the one that must be playing right after boot.
        Start();
        Assert.Equal("Lobby", Engine.ActiveScene);
        Assert.True(SoundController.instance.sounds[8].isPlaying);
        // All ten interstitial slots must have an ad ready straight after boot.
        for (int slot = 1; slot <= 10; slot++)
            Assert.True(Advertisement.IsReady(AdManager.Instance.InterstitialPlacement(slot)));
        Assert.Equal(10, Constants.listTip.Length);
        Assert.Equal("USE SAVE ME TO CONTINUE THE ADVENTURE", Constants.listTip[0]);
        Assert.Equal(new[] { "CONQUER THE UNIVERSE", "JOIN OUR SUPERHERO LEAGUE", "SAVE THIS PLANET", "DARK FORCE RISING", "EXPLORE NEW WAYS" }, Constants.listSlogan);
        Assert.False(LobbyController.instance.tapToPlay.gameObject.activeSelf);
        // Before the one-second delay the button is inactive, so the host refuses the click and
        // prints "not active".
        Assert.Contains("not active", Run("click tapToPlay"));

        Run("wait 1");
        Assert.True(LobbyController.instance.tapToPlay.gameObject.activeInHierarchy);
        Assert.True(LobbyController.instance.instructionText.activeSelf);
    }

    [Fact]
    public void VietnameseSystemLanguageGetsVietnameseTipsAndSlogans()
    {
        // The game reads its system language from GAME_LANGUAGE, and HostTest clears it again on
        // dispose.
        System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Vietnamese");
        Start();
        Assert.Equal(StringManager.Vn_Tip1, Constants.listTip[0]);
        Assert.Equal(StringManager.Vn_Tip10, Constants.listTip[9]);
        Assert.Equal("CHINH PHỤC VŨ TRỤ", Constants.listSlogan[0]);
    }

    [Fact]
    public void TapToPlayAnimatesThenGoesThroughLoadingToMenu()
    {
        Start();
        // The tap only starts the animation. The scene stays Lobby, then after 0.5 s Loading opens
        // with Menu as its target, and 0.1 s later Menu is active.
        Run("wait 1", "click tapToPlay");
        Assert.True(LobbyController.instance.anim.GetBool("isStart"));
        Assert.Equal("Lobby", Engine.ActiveScene);

        Run("wait 0.5");
        Assert.Equal("Menu", LoadingScreen.SCENE);
        Assert.Equal("Loading", Engine.ActiveScene);
        Run("wait 0.1");
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void EscapeOpensQuitPromptNoClosesItYesQuits()
    {
        Start();
        // Before Escape the quit panel is hidden, so its yes button refuses the click.
        Assert.Contains("yes is not active", Run("click yes"));
        Run("key Escape");
        Assert.True(LobbyController.instance.quitPanel.activeSelf);
        Run("click no");
        Assert.False(LobbyController.instance.quitPanel.activeSelf);
        // No only hides the panel; it never requests a quit.
        Assert.False(Engine.QuitRequested);

        Run("key Escape", "click yes");
        Assert.False(LobbyController.instance.quitPanel.activeSelf);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CrystalBonusIsHiddenOutsideItsWindowAndAClaimPaysOnceAndSetsTheFlag()
    {
        Start();
        Assert.False(LobbyController.instance.happyVietNam.activeSelf);
        int before = Constants.GetCrystal();
        // The hidden bonus button refuses the click, and the crystal count stays unchanged.
        Assert.Contains("btnReceiveVN is not active", Run("click btnReceiveVN"));
        Assert.Equal(before, Constants.GetCrystal());

        // Calling the handler directly pays 200 crystals, sets the received flag to 1 and hides
        // the panel.
        Run("call LobbyController.ClickReceiveVietNam");
        Assert.Equal(before + 200, Constants.GetCrystal());
        Assert.Equal(1, Constants.GetReceiveVietNam());
        Assert.False(LobbyController.instance.happyVietNam.activeSelf);
    }

    [Fact]
    public void SplashFillsTipsAndSlogansAndLoadsMenu()
    {
        // listTip is cleared first so that Splash has to fill it again rather than keep lists from
        // earlier tests.
        Constants.listTip = null;
        Start("Splash");
        Assert.Equal(10, Constants.listTip.Length);
        Assert.Equal(5, Constants.listSlogan.Length);
        Run("wait 0.1");
        Assert.Equal("Menu", Engine.ActiveScene);
    }
}

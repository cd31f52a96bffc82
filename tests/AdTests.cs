/*
 * Tests the game's ads by driving scenes with Run commands and checking the text those commands
 * return, the Advertisement state and the objects' fields. AdManager.Instance covers interstitial
 * and rewarded ads, and the SdkTest scene covers bubble ads and the more-games panel against the
 * server. Listeners registered by the tests append short tags to heard, so each test can check the
 * order of events by comparing that list at its end. Every test calls Start before anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Interstitial and rewarded ads (the Lobby's AdManager and the ad network stand-in), and the SDK's bubble
/// ads and more-games panel against the stand-in server (the SdkTest scene).
/// </summary>
public class AdTests : HostTest
{
    /// <summary>
    /// The assertions append a package name to this prefix to match the text a store-opening
    /// command returns.
    /// </summary>
    private const string Store = "Open URL: https://store.example/details?id=";
    /// <summary>
    /// Each listener call adds one entry here, such as "failed 408" for an error with code 408.
    /// xUnit makes a new instance for each test, so the list starts empty in every test.
    /// </summary>
    private readonly List<string> heard = new List<string>();

    [Fact]
    public void TheLobbysInterstitialsShowOneLoadedAdThatBackCloses()
    {
        Start();
        Assert.Contains("Ad shown: " + Placement(1), Run("call AdManager.showCircleInterstitial false"));
        Assert.True(Advertisement.isShowing);
        Assert.Contains("Ad closed: " + Placement(1), Run("call AdManager.OnBack"));
        Assert.False(Advertisement.isShowing);
        // The first OnBack already closed the ad, so a second OnBack reports that nothing was
        // handled.
        Assert.False(AdManager.Instance.OnBack());

        Assert.Contains("Ad shown: " + Placement(2), Run("call AdManager.showCircleInterstitial true", "call AdManager.OnBack"));
        // After the ad on slot 2 was shown and closed, slot 1 is no longer ready and slot 2 is
        // ready again.
        Assert.False(Advertisement.IsReady(Placement(1)));
        Assert.True(Advertisement.IsReady(Placement(2)));
        Assert.Contains("Ad shown: " + Placement(11), Run("call AdManager.LoadInterstitial 11 true"));
    }

    [Fact]
    public void TheCircleShowsAnInterstitialOnlyAtTheListedSteps()
    {
        Start();
        AdManager ads = AdManager.Instance;
        // With only step 2 listed, the third and sixth of six calls show an ad. Once the list is
        // cleared, no call shows one.
        ads.listStepShow.Clear();
        ads.listStepShow.Add(2);
        List<bool> shown = new List<bool>();
        for (int i = 0; i < 6; i++)
        {
            ads.showCircleInterstitial(true);
            shown.Add(ads.OnBack());
        }
        Assert.Equal(new[] { false, false, true, false, false, true }, shown);
        ads.listStepShow.Clear();
        ads.showCircleInterstitial(true);
        Assert.False(Advertisement.isShowing);
    }

    [Fact]
    public void ARewardedVideoPaysWhenItEndsAndNoOtherIsReadyWhileItPlays()
    {
        Start();
        int reward = 0;
        Assert.True(AdManager.Instance.showCircleReward(r => reward += r));
        // The second request is refused while the first video plays. The reward of 1 arrives only
        // after waiting, and then a new video can start.
        Assert.False(AdManager.Instance.showCircleReward(r => reward += 100));
        Assert.Equal(0, reward);
        Run("wait 0.1");
        Assert.Equal(1, reward);
        Assert.True(AdManager.Instance.showCircleReward(r => reward += r));
    }

    [Fact]
    public void BubbleAdsFillFromTheServerThenTheCacheAndOpenTheStore()
    {
        Start("SdkTest");
        BubbleAdManager bubbles = Listen(Find<BubbleAdManager>("BubbleAdManager"));
        Run("call BubbleAdManager.LoadBubbleAd false", "wait 0.1");
        Assert.All(bubbles.listAdItem, b => Assert.Equal(1, b.icon.sprite.texture.width));
        // Clearing the sprites and loading again, without forcing, fills them with no loading
        // phase in between.
        bubbles.listAdItem.ForEach(b => b.icon.sprite = null);
        bubbles.LoadBubbleAd(false);
        Assert.False(bubbles.IsBubbleAdLoading());
        Assert.All(bubbles.listAdItem, b => Assert.NotNull(b.icon.sprite));

        Run("call BubbleAdManager.ShowBubbleAd", "call BubbleAdManager.ShowBubbleAd");
        Assert.True(bubbles.bubbleGroup.activeSelf);
        Run("call BubbleAdManager.ShowAd com.example.rocketrun", "wait 1");
        // One second after ShowAd, the panel's alpha has reached 0.35–0.36.
        Assert.InRange(bubbles.imagePanelAd.color.a, 0.35f, 0.36f);
        Assert.Contains(Store + "com.example.rocketrun", Run("call BubbleAdManager.ClickAd com.example.rocketrun"));
        Assert.False(bubbles.IsBubbleAdShowing());
        Run("call BubbleAdManager.ShowAd com.example.starminer", "call BubbleAdManager.OnBack", "wait 2");
        Assert.False(bubbles.IsBubbleAdShowing());
        Assert.False(bubbles.OnBack());
        Run("call BubbleAdManager.HideBubbleAd");
        Assert.False(bubbles.bubbleGroup.activeSelf);
        Assert.Equal(new[] { "loaded", "loaded", "opened", "failed 0", "loaded", "leaving", "closed" }, heard);
    }

    [Fact]
    public void ANewOrExpiredBubbleListIsFetchedAndAFailedFetchFallsBackToAValidCache()
    {
        Start("SdkTest");
        BubbleAdManager bubbles = Listen(Find<BubbleAdManager>("BubbleAdManager"));
        // An empty clientKey makes the forced fetch fail with 400. After the key is restored, the
        // fetch loads. With the server down, the third forced load still reports loaded. Then a
        // cache dated 16 minutes back makes a non-forced load fetch again, and that fetch fails
        // with 408.
        SdkManager.Instance.clientKey = "";
        Run("call BubbleAdManager.LoadBubbleAd true");
        SdkManager.Instance.clientKey = "YOUR_CLIENT_KEY";
        Run("call BubbleAdManager.LoadBubbleAd true");
        ServerDown();
        Run("call BubbleAdManager.LoadBubbleAd true");
        PlayerPrefs.SetString("ALLATRO.Sdk.Services.Ads.BubbleAd_cache_time", DateTime.UtcNow.AddMinutes(-16).ToString());
        bubbles.LoadBubbleAd(false);
        Assert.True(bubbles.IsBubbleAdLoading());
        Run("wait 0.1");
        Assert.Equal(new[] { "failed 400", "loaded", "loaded", "failed 408" }, heard);
    }

    [Fact]
    public void MoreGamesShowTheServersGamesAndAGamesStorePagePaysItsReward()
    {
        Start("SdkTest");
        int reward = 0;
        SdkManager.Instance.MoreGamesManager.RegisterListener(null, (code, message) => heard.Add("failed " + code),
            () => heard.Add("opened"), () => heard.Add("closed"), null, r => reward += r);
        // Showing before any load gives "failed 0". After LoadMoreGames, the second show opens a
        // panel that lists four games.
        Run("call MoreGameManager.ShowMoreGames", "call MoreGameManager.LoadMoreGames 0 0 false", "call MoreGameManager.ShowMoreGames");
        string screen = Run("show");
        foreach (string game in new[] { "Star Miner", "Rocket Run", "Moon Farm", "Orbit Puzzle" })
            Assert.Contains("txtName: " + game, screen);

        // Playing the first item opens the store page for com.example.starminer and pays a reward
        // of 100.
        Assert.Contains(Store + "com.example.starminer", Run("click MoreGameItem.btPlay"));
        Assert.Equal(100, reward);
        Run("call MoreGameManager.OnBack");
        Assert.DoesNotContain("txtName", Run("show"));
        Assert.Equal(new[] { "failed 0", "opened", "closed" }, heard);

        // In the menu the reward is the player's gold, shown at once.
        OpenMenu("pref gold 40");
        Run("call MoreGameManager.ShowMoreGames", "click MoreGameItem.btPlay");
        // The starting gold of 40 plus the reward of 100 shows as 140.
        Assert.Equal("140", Menu.txtCoin.text);
    }

    [Fact]
    public void MoreGamesLoadsAPageAndKeepsItWhenAFetchFails()
    {
        Start("SdkTest");
        SdkManager.Instance.MoreGamesManager.RegisterListener(null, (code, message) => heard.Add("failed " + code), null, null, null, null);
        Run("call MoreGameManager.LoadMoreGames 1 2 true");
        ServerDown();
        // The failed reload reports 408, but the panel still shows the page loaded before it: Moon
        // Farm and Orbit Puzzle, and not Star Miner.
        Run("call MoreGameManager.LoadMoreGames 0 0 true", "call MoreGameManager.ShowMoreGames");
        string screen = Run("show");
        Assert.Contains("txtName: Moon Farm", screen);
        Assert.Contains("txtName: Orbit Puzzle", screen);
        Assert.DoesNotContain("Star Miner", screen);
        Assert.Equal(new[] { "failed 408" }, heard);
    }

    /// <summary>
    /// Asks AdManager for a slot's placement name, so the assertions need not hard-code the names.
    /// </summary>
    private static string Placement(int slot)
    {
        return AdManager.Instance.InterstitialPlacement(slot);
    }

    /// <summary>
    /// Registers five recorders for loaded, failed with its code, opened, closed and leaving, and
    /// returns the same manager so the call can wrap Find.
    /// </summary>
    private BubbleAdManager Listen(BubbleAdManager bubbles)
    {
        bubbles.RegisterListener(() => heard.Add("loaded"), (code, message) => heard.Add("failed " + code),
            () => heard.Add("opened"), () => heard.Add("closed"), () => heard.Add("leaving"));
        return bubbles;
    }
}

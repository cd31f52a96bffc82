/*
 * Checks the social features reached from the menu against the social SDK's recording managers.
 * The Facebook and Twitter managers keep the posts, invites and tweets the game sends, and tests
 * add friends to the Facebook one. The SDK's answers arrive on a later frame, so each call is
 * followed by a short wait before the rewards, counters and dialogs are read. Daily rewards are
 * tied to a stored date and one-time rewards to a stored flag, and the online gift and spin timers
 * are driven by setting ParaSocial's counters directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.miralio.sdkminigame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The social jobs (shares, invites, likes, sign-ins, the friends' leaderboard, the online gift, the x2 gold and
/// spin timers), from the menu (Lobby -> tap to play); the social SDK's events come on the next frame.
/// </summary>
public class SocialTests : HostTest
{
    /// <summary>The player logs in to Facebook (the SDK's login, then the Graph API's /me).</summary>
    private void LogInFacebook()
    {
        // GetIDSocial logs the player in, and the wait lets the answers arrive.
        Run("call SocialController.GetIDSocial", "wait 0.2");
    }

    private static SocialController Controller
    {
        get { return SocialController.instance; }
    }

    private static FacebookManager Facebook
    {
        get { return SDKManager.instance.facebookManager; }
    }

    [Fact]
    public void AFacebookShareGivesFiftyCrystalsOnceADayTheShopDiscountAndAShareForTheMissions()
    {
        OpenMenu();
        int shares = Constants.socialShareToday;
        Run("call SocialController.btShare", "wait 0.1");
        // A new player's 20 crystals plus the share's 50.
        Assert.Equal(70, Constants.GetCrystal());
        Assert.Equal("Successful ! you've just received 50 crystals", Dialog);
        Assert.Equal("70", Text("txtCrystal"));
        Assert.True(Constants.isReduce10Percent);
        // The share also makes items cost 9 instead of 10.
        Assert.Equal("9", Text("buyItemRocket"));
        Assert.Equal(shares + 1, Constants.socialShareToday);
        // The post text is the caption and the description on two lines.
        Assert.Equal(ParaSocial.LINK_CAPTION + "\n" + ParaSocial.LINK_DESCRIPTION, Facebook.Posts.Single().text);

        Run("call SocialController.btShare", "wait 0.1");
        Assert.Equal(70, Constants.GetCrystal());
        Assert.Equal("Successful ! you only get crystal one time per day", Dialog);
        // A second share the same day pays nothing but still counts for the missions.
        Assert.Equal(shares + 2, Constants.socialShareToday);

        // The day's flag is stored with its date: on another day the share pays again.
        Run("pref share_fb_date 2000-01-01", "call SocialController.btShare", "wait 0.1");
        // With the stored date in the past, the share pays again: 70 + 50 = 120.
        Assert.Equal(120, Constants.GetCrystal());
    }

    [Fact]
    public void InvitingFriendsSaysSoAndCountsForTheMissions()
    {
        OpenMenu();
        int invites = Constants.socialFriendInviteToday;
        Run("call SocialController.btInviteFB", "wait 0.1");
        Assert.Equal("Invite Successful!", Dialog);
        // The invite sent carries this message.
        Assert.Equal("Play with me!", Facebook.Invites.Single().message);
        Assert.Equal(invites + 1, Constants.socialFriendInviteToday);
    }

    [Fact]
    public void InvitingChosenFriendsFromTheEnergyTabGivesFiveEnergyEachOnceEver()
    {
        OpenMenu();
        LogInFacebook();
        int invites = Constants.socialFriendInviteToday;
        Run("click energyBtn", "call SocialController.GetListInviteRandom", "wait 0.1");
        Assert.True(Controller.panelInviteFriendsRandom.activeInHierarchy);
        // The list shows only the rows filled with friends, in the friends' order.
        Assert.Equal(new[] { "Anna", "Binh", "Chris" }, Controller._listObjItemInvite.Where(row => row.activeInHierarchy)
            .Select(row => row.GetComponent<ItemInviteRandom>().name.text));
        Run("call SocialController.InviteRandom");
        // With no friend chosen, nothing is sent.
        Assert.Equal("Please chose friend!", Dialog);
        Assert.Empty(Facebook.Invites);

        // The list closed and opened again: each row still chooses its friend once.
        Run("call SocialController.InviteRandomClose", "call SocialController.GetListInviteRandom", "wait 0.1");
        Run("click _listObjItemInvite[0]", "click _listObjItemInvite[2]", "call SocialController.InviteRandom", "wait 0.1");
        // The chosen rows 0 and 2 send a single invite to both friends.
        Assert.Equal(new[] { "100002", "100004" }, Facebook.Invites.Single().to);
        // 5 energy per friend: 100 + 2 × 5 = 110. InviteEnergy records that this reward was given.
        Assert.Equal(110, Constants.GetEnergy());
        Assert.Equal("10 energies received !", Dialog);
        Assert.Equal(1, PlayerPrefs.GetInt("InviteEnergy"));
        Assert.Equal(invites + 1, Constants.socialFriendInviteToday);
        Assert.False(Controller.panelInviteFriendsRandom.activeInHierarchy);
        // After the invite, the row's toggle is cleared.
        Assert.False(Controller._listObjItemInvite[0].GetComponent<Toggle>().isOn);

        Run("call SocialController.GetListInviteRandom", "wait 0.1", "click _listObjItemInvite[1]", "call SocialController.InviteRandom", "wait 0.1");
        Assert.Equal(2, Facebook.Invites.Count);
        // A later invite is sent but pays no more energy.
        Assert.Equal(110, Constants.GetEnergy());
    }

    [Fact]
    public void TheGoldAndCrystalTabsEachPayTheirOwnInviteRewardOnceEver()
    {
        OpenMenu();
        LogInFacebook();
        string[] invite = { "call SocialController.GetListInviteRandom", "wait 0.1", "click _listObjItemInvite[0]", "call SocialController.InviteRandom", "wait 0.1" };
        Run(new[] { "click coinBtn" }.Concat(invite).ToArray());
        // The gold tab pays 500 gold. The crystal tab pays 5 crystals, so 20 becomes 25.
        Assert.Equal(500, Constants.GetGold());
        Assert.Equal(1, PlayerPrefs.GetInt("InviteGold"));
        Run(new[] { "click btnCloseGold", "click crystalBtn" }.Concat(invite).ToArray());
        Assert.Equal(25, Constants.GetCrystal());
        Run(invite);
        Assert.Equal(25, Constants.GetCrystal());
        Assert.Equal(500, Constants.GetGold());
        // Repeating the crystal tab's invite pays nothing, and no other tab's reward or energy
        // moves.
        Assert.Equal(100, Constants.GetEnergy());
    }

    [Fact]
    public void TheFriendsLeaderboardShowsTheScoresBestFirstWithThePlayersRankTrimmedToTen()
    {
        OpenMenu();
        Run("call SocialController.GetLeaderBoardNormal", "wait 0.1");
        // Before a Facebook login the leaderboard fails with an error and its panel stays closed.
        Assert.Equal("Connection error!", Dialog);
        Assert.False(Controller.panelLeaderBoard.activeInHierarchy);

        LogInFacebook();
        Run("call SocialController.GetLeaderBoardNormal", "wait 0.1");
        Text[] rows = HandlePanelLeaderBoard.instance.rows;
        // Each row shows the score with the level and plane packed after it. For example, Anna's
        // 12000101 reads as score 1200, level 01, plane 01.
        Assert.Equal(new[] { "1. Anna 12000101", "2. Binh 8000201", "3. Chris 4500102", "4. Local Player 0" },
            rows.Where(row => row.gameObject.activeInHierarchy).Select(row => row.text));
        Assert.Equal("YOUR RANK: 4", Text("txtRankPlayer"));

        // Ten friends more, all better: the SDK answers the best ten and the player, who takes the tenth row.
        for (int i = 0; i < 10; i++) Facebook.AddFriend("2000" + i, "Friend " + i, 20000000 + i);
        Run("call SocialController.GetLeaderBoardNormal", "wait 0.1");
        // With 13 friends plus the player, the list is cut to 10, and the player takes the last
        // row.
        Assert.Equal(10, Controller.listUser.Count);
        Assert.Equal("1. Friend 9 20000009", rows[0].text);
        Assert.Equal("9. Friend 1 20000001", rows[8].text);
        Assert.Equal("10. Local Player 0", rows[9].text);

        // A score past what the packed number holds counts as 214747 (level 5, plane 7).
        Run("call SocialController.SetScore 300000 7 5", "call SocialController.GetLeaderBoardNormal", "wait 0.1");
        // 214747 × 10000 + 5 × 100 + 7 = 2147470507, which fits in an int, whereas 300000 × 10000
        // would not.
        Assert.Equal("1. Local Player 2147470507", rows[0].text);
    }

    [Fact]
    public void AScreenshotSharedFromTheMenuGivesTwentyCrystalsOnceADay()
    {
        OpenMenu();
        Run("call SocialController.ScreenShot", "wait 0.1");
        Assert.True(Controller.panelShareShootScreen.activeInHierarchy);
        // The screenshot is shown in the share panel before posting.
        Assert.NotNull(Controller.imageShareFb.sprite);
        Run("type textInputShareImg my ship", "call SocialController.shareScreenShootFB", "wait 0.1");
        // Sharing the screenshot needs a Facebook login.
        Assert.Equal("Connection error!", Dialog);

        LogInFacebook();
        int shares = Constants.socialShareToday;
        Run("call SocialController.shareScreenShootFB", "wait 0.1");
        // The screenshot share pays 20 crystals: 20 becomes 40.
        Assert.Equal(40, Constants.GetCrystal());
        Assert.Equal("Successful ! you've just received 20 crystals", Dialog);
        Assert.Equal("my ship", Facebook.Posts.Single().text);
        Assert.NotNull(Facebook.Posts.Single().image);
        Assert.False(Controller.panelShareShootScreen.activeInHierarchy);
        Assert.Equal(shares + 1, Constants.socialShareToday);

        // A capture of the screen counts as a screenshot for the missions; the crystals come once a day.
        int screenshots = Constants.screenshotTakenToday;
        Run("call MenuEventListener.CaptureScreen", "call SocialController.ScreenShot", "wait 0.1", "call SocialController.shareScreenShootFB", "wait 0.1");
        // CaptureScreen adds one to the day's screenshot count, while the second share of the day
        // pays nothing.
        Assert.Equal(screenshots + 1, Constants.screenshotTakenToday);
        Assert.Equal(40, Constants.GetCrystal());
        Assert.Equal("Successful ! you only get crystal one time per day", Dialog);
    }

    [Fact]
    public void TwitterLogsInTweetsAtMost140CharactersPaysFiftyAndTwentyOnceADayAndLogsOut()
    {
        OpenMenu();
        List<TwitterManager.Tweet> tweets = SDKManager.instance.twitterManager.Tweets;
        Run("call SocialController.TwitterLogin 1", "wait 0.1");
        Assert.True(Controller.panelShareTwitter.activeInHierarchy);
        Run("type textInputShareTwitter " + new string('x', 141), "call SocialController.TweetByAPI", "wait 0.1");
        // A tweet is limited to 140 characters, so 141 are refused and nothing is sent.
        Assert.Equal("Your text is too long !", Dialog);
        Assert.Empty(tweets);

        Run("type textInputShareTwitter Fighting the aliens!", "call SocialController.TweetByAPI", "wait 0.1");
        Assert.Equal("Fighting the aliens!", tweets.Single().text);
        // A text tweet pays 50 crystals: 20 becomes 70.
        Assert.Equal(70, Constants.GetCrystal());
        Assert.Equal("Successful ! you've just received 50 crystals", Dialog);
        Assert.False(Controller.panelShareTwitter.activeInHierarchy);

        string[] imageTweet = { "call SocialController.ScreenShot", "wait 0.1", "call SocialController.TweetWithImageByAPI", "wait 0.1" };
        Run(imageTweet);
        Assert.NotNull(tweets.Last().image);
        // A tweet with an image pays 20, and only once a day: 70 becomes 90, then stays 90.
        Assert.Equal(90, Constants.GetCrystal());
        Assert.Equal("Successful ! you've just received 20 crystals", Dialog);
        Run(imageTweet);
        Assert.Equal(90, Constants.GetCrystal());
        Assert.Equal("Successful ! you only get crystal one time per day", Dialog);

        Run("call SocialController.TwitterLogout");
        Assert.False(SDKManager.instance.CheckLoginTwitter());
    }

    [Fact]
    public void AFacebookLikeGivesTenCrystalsOnceEverUpdatesTheMarkerAndTheAchievement()
    {
        OpenMenu();
        Assert.True(TestLike.instance.crystal10_1.activeSelf);
        LogInFacebook();
        Run("call SDKManager.LikePage", "wait 0.1");
        // The like pays 10 crystals once, sets the liked flag, moves achievement 13 to 1 and hides
        // the 10-crystal marker.
        Assert.Equal(30, Constants.GetCrystal());
        Assert.Equal("Like successful ! 10 crystals received", Dialog);
        Assert.Equal(1, Constants.GetLikedFacebook());
        Assert.Equal(1, Constants.GetAchievementProcess(13));
        Assert.False(TestLike.instance.crystal10_1.activeSelf);

        Run("call SDKManager.LikePage", "wait 0.1");
        // A second like changes neither the crystals nor the achievement.
        Assert.Equal(30, Constants.GetCrystal());
        Assert.Equal(1, Constants.GetAchievementProcess(13));
    }

    [Fact]
    public void TheLikeButtonOpensTheFacebookPageAndGivesTheSameOnceEverReward()
    {
        OpenMenu();
        // The page opens on the web, and after the wait the same one-time reward has been given.
        Assert.Contains("Open URL: https://www.facebook.com/", Run("click btnLikeFB", "wait 3.1"));
        Assert.Equal(30, Constants.GetCrystal());
        Assert.Equal(1, Constants.GetLikedFacebook());
        Assert.Equal(1, Constants.GetAchievementProcess(13));
        Assert.False(TestLike.instance.crystal10_1.activeSelf);

        // The player had left the game (home pressed) before this tap: the page still opens on the web.
        LogInFacebook();
        // The game is paused before the tap. The page still opens, and the reward already given is
        // not paid again.
        Engine.Broadcast("OnApplicationPause", true);
        Assert.Contains("Open URL: https://www.facebook.com/", Run("call SDKManager.LikePage", "wait 0.1", "click btnLikeFB", "wait 3.1"));
        Assert.Equal(30, Constants.GetCrystal());
    }

    [Fact]
    public void FacebookLoginStoresTheIdAndNameAndShowsAndCachesTheAvatar()
    {
        OpenMenu();
        LogInFacebook();
        Assert.Equal("100001", PlayerPrefs.GetString("fb_id"));
        Assert.Equal("Local Player", PlayerPrefs.GetString("fb_name"));
        Assert.NotNull(Controller.imgavata.sprite);
        // The avatar is kept in dataDir as avatar.dat.
        Assert.True(File.Exists(Path.Combine(dataDir, "avatar.dat")));
        Run("click btnInfo");
        Assert.Equal("Local Player", Text("namePlayer"));
    }

    [Fact]
    public void TheOnlinePlaySignInsAnswerWithTheIdAndNameAndStoreThemUnderTheirOwnKeys()
    {
        OpenMenu();
        List<string> answers = new List<string>();
        Controller.logingame((status, id, name) => answers.Add(status + " " + id + " " + name));
        Run("wait 0.1");
        Assert.Equal("100001", PlayerPrefs.GetString("gg_id"));
        Assert.Equal("Local Player", PlayerPrefs.GetString("gg_name"));
        // The game sign-in stores under the gg_ keys and leaves the fb_ keys empty.
        Assert.Equal("", PlayerPrefs.GetString("fb_id"));

        Controller.login4online((status, id, name) => answers.Add(status + " " + id + " " + name));
        Run("wait 0.1");
        // Both sign-ins answer status 1 with the same id and name. The online sign-in then fills
        // the fb_ keys.
        Assert.Equal(new[] { "1 100001 Local Player", "1 100001 Local Player" }, answers);
        Assert.Equal("100001", PlayerPrefs.GetString("fb_id"));
        Assert.Equal("Local Player", PlayerPrefs.GetString("fb_name"));
    }

    [Fact]
    public void TheOnlineGiftLightsItsSlotWhenItsTimeIsUpAndClaimingItPaysAndStartsTheNextSlot()
    {
        OpenMenu();
        ReceiveEvent gifts = Find<ReceiveEvent>("ReceiveEvent");
        Assert.False(gifts.btGift[0].activeSelf);
        // Slot 0 becomes claimable after 59 seconds in the menu.
        Run("wait 59");
        Assert.True(gifts.btGift[0].activeSelf);
        Assert.Same(gifts.bgReceive, gifts.itemGift[0].GetComponent<Image>().sprite);

        int opened = Constants.onlineGiftOpenedToday;
        Run("click onlineGift", "click btGift[0]");
        // Slot 0 pays 30 crystals (20 becomes 50), marks the slot received and counts for the
        // missions.
        Assert.Equal(50, Constants.GetCrystal());
        Assert.Equal("30 CRYSTALS RECEIVED !", Text("txtSuccessContent"));
        Assert.False(gifts.btGift[0].activeSelf);
        Assert.True(gifts.bgReceived[0].activeSelf);
        Assert.Same(gifts.bgUnreceive, gifts.itemGift[0].GetComponent<Image>().sprite);
        Assert.Equal(opened + 1, Constants.onlineGiftOpenedToday);
        Run("wait 0.1");
        Assert.Equal(1, ParaSocial.giftNumberOfTime);
        // The next slot's timer has run 0.1 s and shows 04:59.
        Assert.Equal("04:59", Text("txtTimeGift"));
    }

    [Fact]
    public void AGiftWhoseTimeIsUpInTheLobbyLightsWhenTheMenuOpens()
    {
        // The 60 seconds are waited in the lobby before the menu opens. The slot lights once the
        // menu is shown.
        OpenMenu("wait 60");
        Run("wait 1");
        Assert.True(Find<ReceiveEvent>("ReceiveEvent").btGift[0].activeSelf);
    }

    [Theory]
    [InlineData(1, 0, 0, 20)]
    [InlineData(2, 5000, 0, 0)]
    [InlineData(3, 5000, 30, 0)]
    [InlineData(4, 0, 0, 30)]
    [InlineData(5, 0, 50, 30)]
    public void EachGiftSlotPaysItsPrizeAndTheLastStartsOver(int slot, int gold, int crystals, int energy)
    {
        OpenMenu();
        // The player has reached this slot and its time is up.
        ParaSocial.giftNumberOfTime = slot;
        // Setting the counter to the slot's time makes the slot due on the next frame.
        ParaSocial.timeCountNow = ParaSocial.TIME_GIFT[slot];
        Run("wait 0.1", "click onlineGift", "click btGift[" + slot + "]", "wait 0.1");
        Assert.Equal(gold, Constants.GetGold());
        Assert.Equal(20 + crystals, Constants.GetCrystal());
        Assert.Equal(100 + energy, Constants.GetEnergy());
        // After slot 5 the slots start over at 0; any other slot moves on by one.
        Assert.Equal(slot == 5 ? 0 : slot + 1, ParaSocial.giftNumberOfTime);
    }

    [Fact]
    public void TheX2GoldTimeIsRestoredLessTheTimeClosedCountsDownAndEnds()
    {
        // A new player has no stored time: the start goes on without x2 gold.
        OpenMenu("pref crystal 40");
        // A new player with no stored time starts without x2 gold.
        Assert.False(Constants.isX2Coin);

        // Bought in the shop, then the game is closed without the quit button: the time comes back, less the time closed.
        Run("call UIListItem.BuyItemClick 4", "quit");
        NewRun();
        Start();
        Assert.True(Constants.isX2Coin);
        // The range allows for the seconds spent closed and restarting: the 43200 seconds bought
        // come back, less that time.
        Assert.InRange(Constants.currentTimeX2Coin, 43190f, 43200f);

        Constants.SetTimeX2Coin(2f);
        PlayerPrefs.Save();
        NewRun();
        Start();
        Assert.True(Constants.isX2Coin);
        Run("wait 3");
        Assert.False(Constants.isX2Coin);
        // Two seconds left, then a wait of 3: the time ends and is cleared to 0.
        Assert.Equal(0f, Constants.GetTimeX2Coin());

        // The time ran out while the game was closed.
        Constants.SetTimeX2Coin(5f);
        // The save time is set 10 seconds back while 5 seconds remain, so the time ran out during
        // the closed period.
        PlayerPrefs.SetString("TimeSaveX2Coin", (DateTime.Now.Ticks - 10 * TimeSpan.TicksPerSecond).ToString());
        PlayerPrefs.Save();
        NewRun();
        Start();
        Assert.False(Constants.isX2Coin);
        Assert.Equal(0f, Constants.GetTimeX2Coin());
    }

    [Fact]
    public void WithNoSpinsLeftASpinIsEarnedAfterTheSpinTime()
    {
        OpenMenu("pref spin_count 0");
        Run("click spinWheel");
        // With no turns left, the spin panel shows 0 turns and the spin time icon is hidden.
        Assert.Equal("0 TURN", Text("txtTurn"));
        Assert.False(MenuEventListener.instance.iconTimeSpin.activeSelf);
        // The player has waited all but a second of the spin time.
        ParaSocial.timeCountNowSpin = ParaSocial.TIME_SPIN - 1f;
        Run("wait 1.1");
        Assert.Equal(1, Constants.GetCountSpin());
        Assert.Equal("1", Text("txtIndexSpin"));
        Assert.Equal("1 TURN", Text("txtTurn"));
        Run("wait 1");
        // Another second does not add a second turn.
        Assert.Equal(1, Constants.GetCountSpin());
    }
}

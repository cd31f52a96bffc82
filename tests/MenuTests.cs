/*
 * Exercises the main menu once OpenMenu has reached it as a returning player. It covers the plane
 * scroller's display of each plane and the unlocks by cards, crystals, purchase and the free
 * popup. It also covers upgrades, the daily free-card windows, the shop drawers and panels, the
 * back-key order, the register button and the achievement badge. Tests drive the menu with host
 * commands and read the results back from Constants, PlayerPrefs, the menu's fields and the "show"
 * printout. LogIn and Save prepare cloud-save state for the SDK and Google Play tests. Several
 * tests quit and reopen the menu to see what persists.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using GooglePlayGames;
using Standin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's own jobs, from the lobby's tap to play (Lobby -> wait 1 -> click tapToPlay -> wait 1).
/// Planes are chosen as the plane scroller does (ScrollSnapRect.SetPage: page i is plane i + 1).
/// </summary>
public class MenuTests : HostTest
{
    private static bool Shown(GameObject go)
    {
        // activeInHierarchy counts an object under a hidden parent as not shown.
        return go.activeInHierarchy;
    }

    [Fact]
    public void MenuShowsCurrenciesEnergySpinsAndTheChosenPlanesNameCardsRankAndLock()
    {
        // cards_plane_N counts by plane index, so cards_plane_1 belongs to Plane 2, which page 1
        // shows. The menu opens on plane 1 (SU 25 Lv.2), and the 20 crystals are the starting
        // amount.
        OpenMenu("pref gold 1500", "pref energy 60", "pref cards_plane_1 12");
        string screen = Run("show");
        foreach (string line in new[] { "txtCoin: 1500", "txtCrystal: 20", "txtEnergy: 60", "txtCounter: 00:00", "txtIndexSpin: 1", "NamePlane: SU 25 Lv.2" })
            Assert.Contains(line, screen);

        // Plane 2 holds 12 of the 10 cards it needs, so it shows NEXT RANK and can fight.
        screen = Run("call ScrollSnapRect.SetPage 1", "show");
        Assert.Contains("NamePlane: Plane 2 Lv.1", screen);
        Assert.Contains("txtCardRequire: 12/10", screen);
        Assert.Contains("txtTier: NEXT RANK", screen);
        Assert.True(Shown(Menu.listRank[0]) && Shown(Menu.fight.gameObject));
        Assert.False(Shown(Menu.lockPlane));

        // Plane 3 has no cards, so it shows a red 0/20, LOCKED and a 100-gem price, with buy and
        // gem unlock offered in place of fight.
        screen = Run("call ScrollSnapRect.SetPage 2", "show");
        Assert.Contains("txtCardRequire: <color=red>0</color>/20", screen);
        Assert.Contains("txtTier: LOCKED", screen);
        Assert.Contains("txtPriceGems: 100", screen);
        Assert.True(Shown(Menu.lockPlane) && Shown(Menu.buyPlane.gameObject) && Shown(Menu.unlockgems_f.gameObject));
        Assert.False(Shown(Menu.fight.gameObject));

        // The menu runs on past the first online gift's time (one minute).
        Assert.DoesNotContain("Exception", Run("wait 61"));
    }

    [Fact]
    public void FightTakesThePlaneStatsOfItsLevelAndOpensLevelSelectOnce()
    {
        OpenMenu();
        Run("click fight");
        // Fight copies the attack, defence and energy of the current plane at its level into
        // Constants before the scene changes.
        Assert.Equal(new[] { 15, 8, 120 }, new[] { Constants.attackPlane.Value, Constants.defendPlane.Value, Constants.energyPlane.Value });
        Run("wait 1");
        Assert.Equal("SelectLevel", Engine.ActiveScene);
        // Exactly one SelectLevelControl exists, so a single click opens level select only once.
        Assert.Single(Engine.Objects(), go => go.GetComponents<SelectLevelControl>().Length > 0);
        Assert.Contains("txtCrystal: 20", Run("show"));
    }

    [Fact]
    public void EnoughCardsUnlockThePlaneAndAreSpentElseNotEnough()
    {
        // 25 cards on plane index 2 against the 20 needed: the unlock spends 20 and leaves 5.
        OpenMenu("pref cards_plane_2 25");
        Run("call ScrollSnapRect.SetPage 2", "click buyPlane");
        Assert.Equal(1, Constants.GetLockPlane(2));
        Assert.Equal(5, Constants.GetCardCollectPlane(2));
        Assert.Equal("Unlock hero successful!", Text("txtContent"));
        Assert.True(Shown(Menu.fight.gameObject));

        // Page 3 has no cards, so the unlock is refused and the plane stays locked at 0.
        Run("call ScrollSnapRect.SetPage 3", "click buyPlane");
        Assert.Equal("Not enough card to unlock!", Text("txtContent"));
        Assert.Equal(0, Constants.GetLockPlane(3));
    }

    [Fact]
    public void EnoughCrystalsUnlockThePlaneAndAreSpentElseNothingIsSpent()
    {
        // With 150 crystals, Plane 3 at 100 gems leaves 50, and the label refreshes to match.
        OpenMenu("pref crystal 150");
        Run("call ScrollSnapRect.SetPage 2", "click unlockgems_f");
        Assert.Equal(1, Constants.GetLockPlane(2));
        Assert.Equal(50, Constants.GetCrystal());
        Assert.Equal("50", Text("txtCrystal"));

        // The remaining 50 crystals do not cover page 3, so nothing is spent and the plane stays
        // locked.
        Run("call ScrollSnapRect.SetPage 3", "click unlockgems_f");
        Assert.Equal("Not enough crystal to unlock!", Text("txtContent"));
        Assert.Equal(0, Constants.GetLockPlane(3));
        Assert.Equal(50, Constants.GetCrystal());
    }

    [Fact]
    public void BuyingPlanesPaysInTheirCurrencyAndFeedsTheUnlockAchievementsInTurn()
    {
        OpenMenu("pref gold 100000", "pref crystal 1000");
        // YesBuy on page 2 takes 40000 gold, from 100000 down to 60000.
        Run("call ScrollSnapRect.SetPage 2", "call MenuEventListener.YesBuy");
        Assert.Equal(1, Constants.GetLockPlane(2));
        Assert.Equal(60000, Constants.GetGold());
        Assert.Equal("60000", Text("txtCoin"));
        Assert.Equal("UNLOCK HERO SUCCESSFUL !", Text("txtContent"));
        // Pages 6 and 7 take 500 crystals between them, from 1000. The three bought planes advance
        // achievements 7, 8 and 9 by one each, in buying order.
        Run("call ScrollSnapRect.SetPage 6", "call MenuEventListener.YesBuy", "call ScrollSnapRect.SetPage 7", "call MenuEventListener.YesBuy");
        Assert.Equal(500, Constants.GetCrystal());
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 7, 8, 9 }.Select(Constants.GetAchievementProcess));

        // Each popup is opened by hand so that only its buttons are tested. YesGoShop also swaps
        // the show canvas for the item canvas on the energy tab.
        Menu.popupBuyPlane.SetActive(true);
        Run("call MenuEventListener.NoBuy");
        Assert.False(Shown(Menu.popupBuyPlane));
        Menu.popupNotEnoughBuy.SetActive(true);
        Run("call MenuEventListener.NoGoShop");
        Assert.False(Shown(Menu.popupNotEnoughBuy));
        Menu.popupNotEnoughBuy.SetActive(true);
        Run("call MenuEventListener.YesGoShop");
        Assert.False(Shown(Menu.popupNotEnoughBuy) || Shown(Menu.showCanvas));
        Assert.True(Shown(Menu.itemCanvas));
        Assert.Equal(RewardedAdsType.ENERGY, Constants.TypeTabTop);
    }

    [Fact]
    public void TheFreeUnlockPopupUnlocksOnlyWhenItsButtonShowsEnabled()
    {
        OpenMenu();
        // The button shows its disabled picture by default, so UnlockClick refuses and plane 3
        // stays locked.
        Run("call ScrollSnapRect.SetPage 3", "call MenuEventListener.UnlockClick");
        Assert.Equal("UNLOCK UNSUCCESSFUL !", Text("txtNotiLock"));
        Assert.Equal(0, Constants.GetLockPlane(3));

        // The scene shows the enabled picture on the button when the plane can be had for free.
        Menu.btnUnlock.GetComponent<Image>().sprite = Menu.btnEnable;
        // The popup is reopened because a successful unlock closes it. btnClockUnlock closes it as
        // well.
        Menu.popupUnlockPlane.SetActive(true);
        Run("call MenuEventListener.UnlockClick");
        Assert.Equal("UNLOCK SUCCESSFUL !", Text("txtNotiLock"));
        Assert.Equal(1, Constants.GetLockPlane(3));
        Assert.False(Shown(Menu.popupUnlockPlane));
        Menu.popupUnlockPlane.SetActive(true);
        Run("click btnClockUnlock");
        Assert.False(Shown(Menu.popupUnlockPlane));
    }

    [Fact]
    public void UpgradeOpensItsScreenUnlessAnotherPlaneIsUpgrading()
    {
        OpenMenu();
        // Plane 1 at level 1 previews level 2 on the first upgrade screen, with attack rising from
        // 15 to 20. Escape returns to the show canvas.
        string screen = Run("click upgrade", "show");
        Assert.True(Shown(Menu.LastUpgradeCanvas) && Shown(Menu.mainUpdate[0]));
        Assert.False(Shown(Menu.showCanvas) || Shown(Menu.mainUpdate[1]));
        Assert.Contains("txtLevelUpdate: Lv.2", screen);
        Assert.Contains("txtAttackUpdate: 15 > 20", screen);
        Run("key Escape");
        Assert.True(Shown(Menu.showCanvas));
        Assert.False(Shown(Menu.LastUpgradeCanvas));

        // name_plane_upgrade names another plane already upgrading, so the upgrade is refused with
        // its name and the screen stays closed.
        Run("pref name_plane_upgrade Plane 2 Lv.1", "click upgrade");
        Assert.Equal("Please wait while 'Plane 2 Lv.1' upgrade!", Text("txtContent"));
        Assert.False(Shown(Menu.LastUpgradeCanvas));
    }

    [Fact]
    public void FreeCardsComeInTheMorningAndEveningWindowsOnceADay()
    {
        // After level 5 the stage table's stage 5 drops plane index 4's cards. The windows are the device's hours.
        int hour = DateTime.Now.Hour;
        // Expected cards: 10 from 7:00 to 10:59, 15 from 17:00 to 19:59, otherwise none. At 18:30
        // that is 15.
        int paid = hour >= 7 && hour < 11 ? 10 : hour >= 17 && hour < 20 ? 15 : 0;
        // With hadFreeCards false, OpenMenu leaves today's claim flags unset, so the dialog may
        // pay.
        hadFreeCards = false;
        OpenMenu("pref level_completed 5");
        Run("wait 2");
        Assert.Equal(paid, Constants.GetCardCollectPlane(4));
        if (paid > 0)
        {
            Assert.Equal(paid == 10 ? "[7h-10h] Receiced 10 Plane 5 cards successful!" : "[17h-20h] Receiced 15 Plane 5 cards successful!", Text("txtContent"));
            Assert.Equal(1, paid == 10 ? Constants.GetReceiveCard1() : Constants.GetReceiveCard2());
        }

        // Reopening on the same day pays nothing more, so the count stays at paid.
        Run("quit");
        OpenMenu();
        Run("wait 2");
        Assert.Equal(paid, Constants.GetCardCollectPlane(4));
    }

    [Fact]
    public void TheEnergyPopupsPriceRisesWithTheEnergyBought()
    {
        OpenMenu();
        // Each pair is the energy already bought and the price shown: 10 up to 1 bought, 20 from 2
        // to 5, 40 from 6 to 9, and 60 at 10.
        foreach (int[] tier in new[] { new[] { 0, 10 }, new[] { 1, 10 }, new[] { 2, 20 }, new[] { 5, 20 }, new[] { 6, 40 }, new[] { 9, 40 }, new[] { 10, 60 } })
        {
            Run("pref NumberBuyEnergy " + tier[0], "click energyBtn");
            Assert.Equal(tier[1].ToString(), Text("txtPriceEnergy"));
        }
        Assert.True(Shown(Menu.popupRecommend));
    }

    [Fact]
    public void GoldAndCrystalDrawersOpenOnTheirTabAndClose()
    {
        OpenMenu();
        // Both drawers share bgShop; only the tab type recorded in Constants tells them apart.
        Run("click coinBtn");
        Assert.True(Shown(Menu.bgShop));
        Assert.Equal(RewardedAdsType.GOLD, Constants.TypeTabTop);
        Run("click btnCloseGold");
        Assert.False(Shown(Menu.bgShop));
        Run("click crystalBtn");
        Assert.Equal(RewardedAdsType.CRYSTAL, Constants.TypeTabTop);
        Run("click btnCloseCrytal");
        Assert.False(Shown(Menu.bgShop));
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        OpenMenu();
        // Eight panels open in turn. Closing uses two close buttons and four Escapes, and the gift
        // code and register panels are left out of the closing check.
        Run("click btnSetting", "click btnInfo", "click btnMarket", "call MenuEventListener.ClickBox", "call MenuEventListener.ongiftcodeclick",
            "click btnRegister", "click RankingButton", "click DailyRankingButton");
        GameObject[] panels = { Menu.panelSetting, Menu.panelInfo, Menu.marketPanel, Menu.boxPanel, Menu.panelGiftCode, Menu.registerPanel,
            Menu.leaderboardPanel, Menu.dailyLeaderboardPanel };
        Assert.All(panels, panel => Assert.True(Shown(panel)));

        Run("click btnCloseLeaderboard", "click btnCloseDailyLeaderboard", "key Escape", "key Escape", "key Escape", "key Escape");
        Assert.All(new[] { Menu.panelSetting, Menu.panelInfo, Menu.marketPanel, Menu.boxPanel, Menu.leaderboardPanel, Menu.dailyLeaderboardPanel },
            panel => Assert.False(Shown(panel)));
    }

    [Fact]
    public void BackClosesOnePanelAtATimeInTheMenusOrder()
    {
        OpenMenu();
        Run("click RankingButton", "click energyBtn", "click btnSetting", "click coinBtn", "click btnMarket");
        // The order runs from the last opened to the first opened. Back closes the most recent
        // panel first, and Escape alternates with the back button to show that they act the same.
        GameObject[] order = { Menu.marketPanel, Menu.bgShop, Menu.panelSetting, Menu.popupRecommend, Menu.leaderboardPanel };
        for (int i = 0; i < order.Length; i++)
        {
            Run(i % 2 == 0 ? "key Escape" : "click back");
            Assert.All(order.Take(i + 1), panel => Assert.False(Shown(panel)));
            Assert.All(order.Skip(i + 1), panel => Assert.True(Shown(panel)));
        }
    }

    [Fact]
    public void BackWaitsWhileTheFirstTutorialDarkensTheMenu()
    {
        // Start without OpenMenu leaves the first tutorial undone, so its dark panel stays up and
        // Escape leaves the market open.
        Start();
        Run("wait 1", "click tapToPlay", "wait 1", "click btnMarket", "key Escape");
        Assert.True(Shown(UITutorialController.instance.panelDark));
        Assert.True(Shown(Menu.marketPanel));
    }

    [Fact]
    public void QuitStoresTheX2GoldTimeLeft()
    {
        OpenMenu("pref crystal 40");
        // Nothing in the menu opens its quit prompt: its yes is an inspector button.
        Assert.Contains("yesQuit is not active", Run("call UIListItem.BuyItemClick 4", "wait 1", "click yesQuit"));
        Run("call MenuEventListener.YesClick");
        Assert.True(Engine.QuitRequested);
        // 43200 seconds is twelve hours, and the two-second margin covers the time that passes
        // between buying and quitting.
        Assert.InRange(Constants.GetTimeX2Coin(), 43198f, 43200f);
        // TimeSaveX2Coin holds the DateTime ticks at quit, which must fall within a minute of now.
        Assert.InRange(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("TimeSaveX2Coin")), 0, TimeSpan.TicksPerMinute);
    }

    [Fact]
    public void TheRegisterButtonShowsUntilTheServerKnowsTheLeaderboardToken()
    {
        OpenMenu();
        Assert.True(Shown(Menu.registerControl));
        Run("click btnRegister");
        Assert.True(Shown(Menu.registerPanel));

        string token = Guid.NewGuid().ToString();
        // Once the server knows the token, storing it as leaderboard_token and reopening hides the
        // button and marks the player registered.
        LeaderboardUsers.Register(token);
        Run("pref leaderboard_token " + token, "quit");
        OpenMenu();
        Assert.False(Shown(Menu.registerControl));
        Assert.True(Constants.GetIsRegistered());
    }

    [Fact]
    public void TheAchievementsBadgeCountsFinishedAchievementsWaitingToBeClaimed()
    {
        // Only achievements at 1 whose claim flag is 1 count. Achievement 1 counts, 2 joins once
        // claim2 is set, and 11 at 50 never counts. With no counted achievements the badge hides.
        OpenMenu("pref achievement_1 1", "pref claim1 1", "pref achievement_2 1", "pref achievement_11 50", "pref claim11 1");
        Run("call MenuEventListener.CheckNotifiAchievement");
        Assert.True(Shown(Menu.indexNotification.gameObject));
        Assert.Equal("1", Text("indexNotification"));
        Run("pref claim2 1", "call MenuEventListener.CheckNotifiAchievement");
        Assert.Equal("2", Text("indexNotification"));
        Run("pref claim1 0", "pref claim2 0", "call MenuEventListener.CheckNotifiAchievement");
        Assert.False(Shown(Menu.indexNotification.gameObject));
    }

    [Fact]
    public void ACloudSaveLoadedThroughTheSdkIsWrittenIntoThePlayersValuesAndShown()
    {
        OpenMenu("pref gold 5");
        LogIn(Guid.NewGuid().ToString("N"));
        // The save goes to the cloud and local gold is reset to 5. LoadPlayerData then writes the
        // cloud's 777 gold, 55 crystals and plane index 5 unlock into the player's values and
        // refreshes the labels.
        SdkManager.Instance.PlayerDataManager.SavePlayerData(Save(777, 55));
        Run("wait 0.1", "pref gold 5");
        SdkManager.Instance.PlayerDataManager.LoadPlayerData();
        Run("wait 0.1");
        Assert.Equal(777, Constants.GetGold());
        Assert.Equal(55, Constants.GetCrystal());
        Assert.Equal(1, Constants.GetLockPlane(5));
        Assert.Equal("777", Text("txtCoin"));
        Assert.Equal("LOAD DATA GAME SUCCESSFUL !", Text("txtSuccessContent"));
    }

    [Theory]
    [InlineData("ResolveConflictDataLocal", 300)]
    [InlineData("ResolveConflictDataRemote", 200)]
    public void ASaveConflictShowsItsPopupAndTheChosenCopyIsLoaded(string choice, int gold)
    {
        // Another device saved, then this one saved with the server down: both copies changed.
        string key = Guid.NewGuid().ToString("N");
        // Two data folders act as two devices, each with its own prefs, signed in with the same
        // account key.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dataDir, "other"));
        OpenMenu();
        LogIn(key);
        // The other device saves twice, so the cloud copy moves on to 200 gold.
        SdkManager.Instance.PlayerDataManager.SavePlayerData(Save(100, 1));
        Run("wait 0.1");
        SdkManager.Instance.PlayerDataManager.SavePlayerData(Save(200, 2));
        Run("wait 0.1");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dataDir, "this"));
        OpenMenu();
        LogIn(key);
        // With the server down, this device's 300-gold save stays local, so the local and remote
        // copies now differ.
        string live = ServerDown();
        SdkManager.Instance.PlayerDataManager.SavePlayerData(Save(300, 3));
        Run("wait 0.1");
        Environment.SetEnvironmentVariable("STANDIN_SERVER", live);

        SdkManager.Instance.PlayerDataManager.LoadPlayerData();
        Assert.Contains("Data conflict", Run("wait 0.1"));
        Assert.True(Shown(Menu.popUpConflict));
        // Local keeps 300 gold and remote brings 200; the chosen copy is loaded through
        // btnLoadSaved.
        Run("call MenuEventListener." + choice, "wait 0.1");
        Assert.False(Shown(Menu.popUpConflict));
        Run("wait 3", "click btnLoadSaved", "wait 0.1");
        Assert.Equal(gold, Constants.GetGold());
        Assert.Equal(gold.ToString(), Text("txtCoin"));
    }

    [Fact]
    public void ChoosingAGooglePlaySavedGameLoadsIt()
    {
        OpenMenu();
        // The saved game's JSON is read as gold, crystal and plane lock values. Choosing it
        // through ShowSaveGame writes them and shows the success popup.
        PlayGamesPlatform.Instance.AddSavedGame("save", Encoding.UTF8.GetBytes("{\"gold\": 4321, \"crystal\": 99, \"lock_plane_7\": 1}"));
        Run("call MenuEventListener.ShowSaveGame", "wait 0.1");
        Assert.Equal(4321, Constants.GetGold());
        Assert.Equal(1, Constants.GetLockPlane(7));
        Assert.Equal("4321", Text("txtCoin"));
        Assert.True(Shown(UIListItem.instance.popupSuccess));
        Assert.Equal("LOAD DATA GAME SUCCESSFUL !", Text("txtSuccessContent"));
    }

    [Fact]
    public void TheFacebookAvatarIsDownloadedAndCachedThenReadFromTheCache()
    {
        // The user id and type are written before the menu opens, because the avatar is fetched as
        // the menu starts.
        PlayerPrefs.SetString("mem_userid", "1234567");
        PlayerPrefs.SetInt("mem_typeuser", 1);
        PlayerPrefs.Save();
        OpenMenu();
        Run("wait 0.1");
        // avatar.dat in this test's data folder is where the downloaded avatar is cached.
        string cache = Path.Combine(dataDir, "avatar.dat");
        Assert.True(File.Exists(cache));
        Assert.NotNull(Menu.btnInfo.GetComponent<Image>().sprite);

        Run("quit");
        // With the server down, the reopened menu's sprite must match the cached bytes, which
        // proves it was read from the cache.
        ServerDown();
        OpenMenu();
        Assert.Equal(File.ReadAllBytes(cache), Menu.btnInfo.GetComponent<Image>().sprite.texture.EncodeToPNG());
    }

    /// <summary>Logs the SDK in with this provider key and initializes the cloud save, as the game's login does.</summary>
    private void LogIn(string key)
    {
        // The 0.1 s wait lets authentication finish before the cloud save is initialized.
        SdkManager.Instance.AuthenticationManager.AuthenticateAccount(AuthenticationProvider.GOOGLE, key);
        Run("wait 0.1");
        SdkManager.Instance.PlayerDataManager.Initialize();
    }

    /// <summary>A cloud save with this gold and crystal, plane index 5 unlocked and the rest as new.</summary>
    private static object Save(int gold, int crystal)
    {
        // The arrays are sized for 12 planes and 60 levels, and every plane level starts at 1.
        // lockPlane[5] is what the load tests read back as GetLockPlane(5).
        PlayerData save = new PlayerData { gold = gold, crystal = crystal, energy = 100, levelMissile = 1, levelSupport = 1, levelShield = 1 };
        save.lockPlane = new int[12];
        save.lockPlane[5] = 1;
        save.levelPlane = Enumerable.Repeat(1, 12).ToArray();
        save.levelScore = new int[60];
        save.starLevel = new int[60];
        return save;
    }
}

/*
 * Drives the menu's daily features through the host's scripted commands. Open clears the day and
 * session values kept in Constants and then starts the menu with lobby commands, mostly "pref key
 * value" entries. Each test then issues Run commands such as click, call, wait and quit, and
 * checks PlayerPrefs, Constants and the panels' UI fields. Missions builds the pref entries that
 * fix today's two mission templates, so tests that count mission progress start from a known pair.
 * Several tests call quit and then Open again, and check that what a claim or progress stored is
 * still there after the relaunch.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The menu's daily jobs: daily bonus, daily offer, daily missions, lucky wheel and rank upgrade, from the
/// lobby's tap to play (as in MenuTests).
/// </summary>
public class DailyTests : HostTest
{
    /// <summary>
    /// The menu in a new run of the game: the session values start over. The day's counters set here are not saved, so
    /// Start reads them back from the stored prefs, as a new process would.
    /// </summary>
    private string Open(params string[] lobby)
    {
        // Cleared together with the day counters below, so that values left by an earlier test in
        // the same process do not reach this run's start.
        Constants.isMissionLoaded = false;
        Constants.getTodayMissionReward = 0;
        Constants.socialShareToday = 0;
        // This counter is a wrapper set through Value, unlike the plain int fields around it.
        Constants.onlineGiftOpenedToday.Value = 0;
        Constants.isRandomPackDailyOffer = false;
        Constants.isX2Coin = false;
        Constants.currentTimeX2Coin = 0;
        // The lobby commands reach OpenMenu unchanged, and its output is returned for tests that
        // inspect it.
        return OpenMenu(lobby);
    }

    // ---- daily bonus ----

    private static string Statuses()
    {
        // Joins each day's status in calendar order, for example
        // "claimed,claimed,readyToClaim,notClaim,...", so a whole calendar is compared in one
        // assertion.
        return string.Join(",", DailyBonus.instance.dailyBonusList.Select(d => d.status));
    }

    /// <summary>Today's missions: the two of these templates (7 templates, by index).</summary>
    private static string[] Missions(int first, int second)
    {
        // The day pref is Constants.Today(), so the stored pair counts as today's and is kept
        // rather than replaced, as TodaysMissionsAreKept checks. hasTodayMission 1 and
        // dailymissionNo 2 declare the two stored entries.
        return new[] { "pref hasTodayMission 1", "pref dailymissionNo 2", "pref dailymissionList0TemplateIndex " + first,
            "pref dailymissionList1TemplateIndex " + second, "pref dailymissionDay " + Constants.Today() };
    }

    [Fact]
    public void TheBonusCalendarReadiesTheStoredDayAndItsClaimGrantsConfirmsAdvancesAndCloses()
    {
        // Today's missions: claim the daily bonus, share the game.
        Open(Missions(1, 6).Concat(new[] { "pref loginDayInRow 3", "pref gold 100" }).ToArray());
        // The wait gives the calendar panel time to open before its texts and statuses are read.
        Run("call MenuEventListener.ShowDailyBonus", "wait 1");
        Assert.Equal("DAY 1,DAY 2,DAY 3,DAY 4,DAY 5,DAY 6,DAY 7", string.Join(",", DailyBonus.instance.dailyBonusList.Select(d => d.dayText.text)));
        // With loginDayInRow 3, days 1 to 3 show claimed and the fourth entry, index 3, is ready.
        // The stored streak is therefore the number of days already claimed.
        Assert.Equal("claimed,claimed,claimed,readyToClaim,notClaim,notClaim,notClaim", Statuses());
        // Index 4 is a later day, and its button refuses the click.
        Assert.Contains("not interactable", Run("click claimButton[4]"));

        Run("click claimButton[3]");
        // Day 4 adds 1000 gold to the 100 stored, giving 1100, and 5 cards to plane 0, which the
        // confirm text lists as cardYeallow.
        Assert.Equal(new[] { 1100, 5 }, new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("cards_plane_0") });
        Assert.True(DailyBonus.instance.confirmDialog.gameObject.activeInHierarchy);
        Assert.Equal("1000 gold, 5 cardYeallow", DailyBonus.instance.confirmDialog.content.text);
        Assert.Equal("Receive reward successful!", Dialog);
        // The streak goes from 3 to 4 on the claim.
        Assert.Equal(4, PlayerPrefs.GetInt("loginDayInRow"));
        Assert.Contains("txtCoin: 1100", Run("show"));
        // The bonus-claim mission counts one done and the share mission none. The badge shows the
        // one complete mission.
        Assert.Equal(new[] { 1, 0 }, Constants.todayMissions.Select(m => m.doneCount));
        Assert.Equal("1", DailyMissionController.instance.notiText.text);
        // After two more seconds the panel has closed without a click.
        Run("wait 2");
        Assert.False(Menu.dailyRewardPanel.activeSelf);

        // One bonus a day: reopened, or after a relaunch, no day is claimable.
        const string claimedToday = "claimed,claimed,claimed,claimed,notClaim,notClaim,notClaim";
        Run("call MenuEventListener.ShowDailyBonus", "wait 1");
        Assert.Equal(claimedToday, Statuses());
        // quit followed by Open is a relaunch: session values reset, but today's stored claim
        // still leaves day 5 unclaimable.
        Run("quit");
        Open();
        Run("call MenuEventListener.ShowDailyBonus", "wait 1");
        Assert.Equal(claimedToday, Statuses());
        Assert.Contains("not interactable", Run("click claimButton[4]"));
    }

    /// <summary>Each kind of reward goes to its place: currencies, items, energy, cards to their planes, the aircraft unlock; the streak wraps after day 7.</summary>
    [Theory]
    [InlineData(1, "crystal", 5)]
    [InlineData(1, "energy", 10)]
    [InlineData(2, "rocket", 3)]
    [InlineData(2, "shield", 3)]
    [InlineData(2, "support", 3)]
    [InlineData(4, "cards_plane_1", 5)]
    [InlineData(4, "cards_plane_6", 5)]
    [InlineData(5, "cards_plane_7", 5)]
    [InlineData(6, "lock_plane_6", 1)]
    public void EachBonusRewardGoesToItsPlace(int day, string key, int gained)
    {
        // Energy starts at a set value, so the energy reward is measured from a fixed base.
        Open("pref loginDayInRow " + day, "pref energy 50");
        Run("call MenuEventListener.ShowDailyBonus", "wait 1");
        // Read with a default of 0, because keys such as lock_plane_6 may not exist before the
        // claim.
        int before = PlayerPrefs.GetInt(key, 0);
        Run("click claimButton[" + day + "]");
        Assert.Equal(before + gained, PlayerPrefs.GetInt(key, 0));
        // Claiming index d stores (d + 1) % 7. Index 6, the seventh day, stores (6 + 1) % 7 = 0,
        // so the streak starts over.
        Assert.Equal((day + 1) % 7, PlayerPrefs.GetInt("loginDayInRow"));
    }

    // ---- daily offer ----

    [Theory]
    [InlineData("ALL PLANES")]
    [InlineData("CRYSTAL PACK", "pref TimeSHowDaily 1", "pref daily_offer_pack_1 2")]
    [InlineData("STARTER PACK", "pref TimeSHowDaily 2", "pref daily_offer_pack_2 3")]
    [InlineData("GOLD PACK", "pref TimeSHowDaily 3", "pref IDLAST 1")]
    public void TheDailyOfferShowsThePackOfTheStoredStep(string pack, params string[] step)
    {
        // The step's prefs (TimeSHowDaily plus a pack or IDLAST key) decide which pack the offer
        // panel titles. With no prefs the panel offers ALL PLANES.
        Open(step);
        Run("click btnDailyOffer", "wait 1");
        Assert.Equal(pack, DailyBonusOffer.instance.txtTilePack.text);
    }

    [Fact]
    public void OnceAllPlanesAreBoughtEachShowingDrawsANewPackAndStoresItsStep()
    {
        Open("pref daily_offer_pack_2 1");
        // Marks the unlock-all purchase as already made. In that state the panel draws a pack
        // instead of offering ALL PLANES.
        PlayerPrefs.SetInt("Check purchase unlock all", 1);
        Run("click btnDailyOffer", "wait 1");
        // The draw is stored in daily_offer_pack_1 as 2 or 3. Pack 2 is titled CRYSTAL PACK and
        // pack 3 STARTER PACK, hence the drawn - 2 index, and display object drawn - 1 is the one
        // switched on.
        int drawn = PlayerPrefs.GetInt("daily_offer_pack_1");
        Assert.Contains(drawn, new[] { 2, 3 });
        Assert.Equal(new[] { "CRYSTAL PACK", "STARTER PACK" }[drawn - 2], DailyBonusOffer.instance.txtTilePack.text);
        Assert.True(DailyBonusOffer.instance.listObjDisplay[drawn - 1].activeSelf);
        // The showing also stores step 1 in TimeSHowDaily, although daily_offer_pack_2 held 1
        // beforehand.
        Assert.Equal(1, PlayerPrefs.GetInt("TimeSHowDaily"));
    }

    [Fact]
    public void TheOfferCountsDownToMidnight()
    {
        Open();
        Run("click btnDailyOffer", "wait 1");
        // txtTime is read as h:m:s and turned into seconds on the next line.
        int[] hms = DailyBonusOffer.instance.txtTime.text.Split(':').Select(int.Parse).ToArray();
        double left = (DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
        // The shown time may be up to five seconds under, or one second over, the seconds left to
        // midnight. This allows for the time between the panel's update and this read.
        Assert.InRange(hms[0] * 3600 + hms[1] * 60 + hms[2], left - 5, left + 1);
        // The default ALL PLANES offer shows the price $9.99.
        Assert.Equal("$9.99", DailyBonusOffer.instance.txtPricePack.text);
    }

    [Fact]
    public void BuyingAnUnpaidOfferGrantsNothing()
    {
        Open();
        string output = Run("click btnDailyOffer", "wait 1", "call DailyBonusOffer.BuyPackage", "wait 1");
        // Without Billing.MarkPaid, the billing log reports the purchase as not paid. Because both
        // keys stay 0 their sum is 0, which checks the unlock and the purchase flag in one
        // assertion.
        Assert.Contains("Billing: buy daily_offer_unlock_all: not paid", output);
        Assert.Equal(0, PlayerPrefs.GetInt("lock_plane_11") + PlayerPrefs.GetInt("Check purchase unlock all"));
        // The panel stays open after the refused purchase.
        Assert.True(Menu.dailyOfferPanel.activeSelf);
    }

    [Theory]
    [InlineData("daily_offer_unlock_all", "lock_plane_11", 1)]
    [InlineData("daily_offer_1", "gold", 50100, "pref TimeSHowDaily 1", "pref daily_offer_pack_1 1")]
    public void APaidOfferIsGrantedAndSaysSo(string sku, string key, int value, params string[] step)
    {
        // In the gold case the stored 100 plus the pack's 50000 gives the expected 50100.
        Open(step.Concat(new[] { "pref gold 100" }).ToArray());
        // MarkPaid lets this sku's purchase go through when BuyPackage is called.
        Billing.MarkPaid(sku);
        Run("click btnDailyOffer", "wait 1", "call DailyBonusOffer.BuyPackage", "wait 1");
        Assert.Equal(value, PlayerPrefs.GetInt(key));
        Assert.Equal("Buy successful!", Dialog);
        // Unlike a refused purchase, a successful one closes the panel.
        Assert.False(Menu.dailyOfferPanel.activeSelf);
    }

    // ---- daily missions ----

    [Theory]
    [InlineData(8, 2)]
    [InlineData(9, 3)]
    [InlineData(39, 4)]
    [InlineData(54, 5)]
    public void NewMissionsNumberByLevelsCompletedWithOneOfEachTypeAndAreStoredForToday(int levels, int count)
    {
        // Per the cases above, the number of missions grows with levels completed: 8 gives 2, 9
        // gives 3, 39 gives 4 and 54 gives 5.
        Open("pref level_completed " + levels);
        Assert.Equal(count, Constants.todayMissions.Length);
        // When the number of distinct template types equals the count, no type appears twice.
        Assert.Equal(count, Constants.todayMissions.Select(m => m.missionTemplate.type).Distinct().Count());
        // The new list is stored with today's date, so a relaunch on the same day reads it back
        // instead of drawing again.
        Assert.Equal(new object[] { 1, count, Constants.Today() },
            new object[] { PlayerPrefs.GetInt("hasTodayMission"), PlayerPrefs.GetInt("dailymissionNo"), PlayerPrefs.GetString("dailymissionDay") });
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TodaysMissionsAreKeptAndANewDayBringsNewOnes(bool today)
    {
        // The stored day is either today or a past date. The past date makes Start discard the
        // stored pair and draw five missions for 60 levels.
        Open("pref level_completed 60", "pref hasTodayMission 1", "pref dailymissionNo 2", "pref dailymissionList0TemplateIndex 6",
            "pref dailymissionList1TemplateIndex 3", "pref dailymissionDay " + (today ? Constants.Today() : "2000-01-01"));
        if (today) Assert.Equal(new[] { 6, 3 }, Constants.todayMissions.Select(m => m.templateIndex));
        else Assert.Equal(5, Constants.todayMissions.Length);
        // In both cases the stored day ends up as today.
        Assert.Equal(Constants.Today(), PlayerPrefs.GetString("dailymissionDay"));
    }

    /// <summary>Today's missions: share the game (1), open 2 online gifts.</summary>
    private static readonly string[] ShareAndGifts = Missions(6, 3);

    [Fact]
    public void SharingAndOpeningGiftsAdvanceTheirMissionsAndTheBadge()
    {
        Open(ShareAndGifts);
        // The share completes its one-step mission, while one of the two gifts is opened. Only one
        // mission is complete, so the badge reads 1.
        Run("call SocialController.btShare", "wait 1", "call ReceiveEvent.btRcveiveGift 0");
        Assert.Equal(new[] { 1, 1 }, Constants.todayMissions.Select(m => m.doneCount));
        Assert.Equal("1", DailyMissionController.instance.notiText.text);
        // The second gift completes the gift mission. The badge then reads 2, and both mission
        // items show their Complete mark.
        Run("call ReceiveEvent.btRcveiveGift 1", "click btnDailyMission");
        Assert.Equal("2", DailyMissionController.instance.notiText.text);
        Assert.All(Menu.dailyMissionPanel.missionItemList.Take(2), item => Assert.True(item.Complete.gameObject.activeSelf));

        // The day's progress is kept across a relaunch.
        Run("quit");
        // After the relaunch the done counts 1 and 2 are read back from storage.
        Open();
        Assert.Equal(new[] { 1, 2 }, Constants.todayMissions.Select(m => m.doneCount));
        Assert.Equal("2", DailyMissionController.instance.notiText.text);
    }

    [Fact]
    public void WhenAllMissionsAreCompleteTheClaimPaysTheTiersGoldAndCrystalsOnce()
    {
        Open(ShareAndGifts.Concat(new[] { "pref gold 0", "pref crystal 0" }).ToArray());
        // Setting the session counters directly makes both missions complete without playing them.
        Constants.socialShareToday = 1;
        Constants.onlineGiftOpenedToday.Value = 2;
        // The menu scene is loaded again after the counters are set, and then the panel is opened
        // and its reward claimed.
        Run("scene Menu", "click btnDailyMission", "wait 1", "click claimButton");
        // From 0 gold and 0 crystals, the claim pays 2000 gold and 5 crystals.
        Assert.Equal(new[] { 2000, 5 }, new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("crystal") });
        Assert.Equal("2000", Find<UnityEngine.UI.Text>("goldText").text);
        // Once the reward is paid the claim button is hidden, so a second click finds no active
        // button.
        Assert.Contains("claimButton is not active", Run("click claimButton"));
        // After the panel is closed with Escape and opened again, getTodayMissionReward records
        // the claim, the button stays hidden and gold is still 2000.
        Run("key Escape", "key Escape", "click btnDailyMission");
        Assert.Equal(1, Constants.getTodayMissionReward);
        Assert.False(Menu.dailyMissionPanel.claimButton.activeSelf);
        Assert.Equal(2000, PlayerPrefs.GetInt("gold"));

        Run("quit");
        Open();
        // The claim is still refused after a relaunch, so the claimed state is stored, not only
        // held for the session.
        Assert.Contains("claimButton is not active", Run("click btnDailyMission", "wait 1", "click claimButton"));
        Assert.Equal(2000, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void AClaimIsKeptWhenTheGameQuitsBeforeThePanelCloses()
    {
        Open(ShareAndGifts.Concat(new[] { "pref gold 0" }).ToArray());
        Constants.socialShareToday = 1;
        Constants.onlineGiftOpenedToday.Value = 2;
        // quit comes straight after the claim, before the panel is closed, yet the next run still
        // sees the claim.
        Run("scene Menu", "click btnDailyMission", "wait 1", "click claimButton", "quit");
        Open();
        Assert.Contains("claimButton is not active", Run("click btnDailyMission", "wait 1", "click claimButton"));
        Assert.Equal(2000, PlayerPrefs.GetInt("gold"));
    }

    // ---- lucky wheel ----

    private static readonly string[] Prizes = { "2000 GOLD", "1H X2 GOLD", "5 GALACTIC CREWS", "5 SHIELDS", "5 MISSILES", "60 ", "5000 GOLD",
        "15.000 GOLD", "300 CRYSTAL", "15 ENERGIES", "SORRY", "20 CRYSTALS" };

    [Fact]
    public void TheWheelShowsTheFreeSpinAndASpinUsesItTurnsToTheDrawnPrizeAndPaysIt()
    {
        Open();
        Run("click spinWheel");
        // A new run has one free spin, so the turn text reads FREE. The market button is hidden
        // while the wheel is open.
        Assert.Equal("FREE", Menu.txtTurn.text);
        Assert.False(Menu.btnMarket.gameObject.activeSelf);

        // The 20-second wait lets the spin finish turning and pay out.
        Run("click btnSpinCenter", "wait 20");
        Assert.Equal("0 TURN", Menu.txtTurn.text);
        // indexItem is the drawn prize, 1 to 12, read by reflection.
        int prize = (int)Engine.Field(SpinWheel.instance, "indexItem");
        float turned = -SpinWheel.instance.spinControl.transform.localEulerAngles.z;
        // The wheel turns backwards eight full turns plus 30 degrees per prize step. For prize 3
        // the turn ends between 8 * 360 + 60 and 5 degrees beyond that.
        Assert.InRange(turned - 8 * 360 - 30 * (prize - 1), 0, 5);
        // Prizes is indexed from prize 1, so the dialog begins with the drawn prize's label.
        Assert.StartsWith(Prizes[prize - 1], Dialog);
        Assert.False(SpinWheel.instance.isRotate);

        // No turns are left, so a second spin is refused.
        Run("click btnSpinCenter");
        Assert.Equal("YOU DON'T HAVE ANY SPINS, YET.", Dialog);

        // The start popup's OK spins anew: the last prize is not paid again at once.
        Run("call SpinWheel.ClickOkStart");
        // isRotate is set again, so OK begins a fresh spin rather than paying the last prize
        // again.
        Assert.True(SpinWheel.instance.isRotate);
    }

    [Theory]
    [InlineData(1, "gold", 2000)]
    [InlineData(2, "x2_coin_time", 3600)]
    [InlineData(3, "support", 5)]
    [InlineData(4, "shield", 5)]
    [InlineData(5, "rocket", 5)]
    [InlineData(6, "cards", 60)]
    [InlineData(7, "gold", 5000)]
    [InlineData(8, "gold", 15000)]
    [InlineData(9, "crystal", 300)]
    [InlineData(10, "energy", 15)]
    [InlineData(11, "gold", 0)]
    [InlineData(12, "crystal", 20)]
    public void EachWheelPrizePaysWhatItSays(int prize, string key, int gained)
    {
        // Energy starts at a set value, so the energy prize is measured from a fixed base.
        Open("pref energy 50");
        Run("click spinWheel");
        float before = Stored(key);
        // Sets the prize directly and sends CheckReward, which pays it without a spin.
        Engine.FieldOf(SpinWheel.instance, "indexItem").SetValue(SpinWheel.instance, prize);
        Engine.Send(SpinWheel.instance, "CheckReward");
        // Prize 11 is SORRY, with a gain of 0, so its key must stay unchanged.
        Assert.Equal(before + gained, Stored(key));
        Assert.StartsWith(Prizes[prize - 1], Dialog);
    }

    private static float Stored(string key)
    {
        // Cards are summed over planes 0 to 11, so the card prize is measured whichever plane
        // receives it.
        if (key == "cards") return Enumerable.Range(0, 12).Sum(Constants.GetCardCollectPlane);
        // The double-gold time is stored as a float and read with GetFloat; the other keys are
        // ints.
        if (key == "x2_coin_time") return PlayerPrefs.GetFloat(key, 0f);
        return PlayerPrefs.GetInt(key, 0);
    }

    [Theory]
    [InlineData(-1, "2 TURN")]
    [InlineData(0, "1 TURN")]
    public void ARewardedVideoAddsATurnAndKeepsTheFreeSpin(int spins, string turns)
    {
        // With spin_count -1, the video leaves 2 stored and the text shows 2 TURN. With 0, both
        // become 1.
        Open("pref spin_count " + spins);
        Run("click spinWheel", "call SpinWheel.ShowVideo", "wait 2");
        Assert.Equal(turns, Menu.txtTurn.text);
        Assert.Equal(spins == -1 ? 2 : 1, PlayerPrefs.GetInt("spin_count"));
        Assert.Equal("1 Spin received !", Dialog);
    }

    [Fact]
    public void ClosingTheWheelRestoresTheMenuAndTheMarketButton()
    {
        Open();
        // A second click on spinWheel closes the wheel.
        Run("click spinWheel", "click spinWheel");
        Assert.False(Menu.spinWheelObject.activeSelf || Menu.panelTurn.activeSelf || Menu.luckyWheel.activeSelf);
        // All three menu parts come back, including the market button that was hidden while the
        // wheel was open.
        Assert.True(Menu.LastCanvas.activeSelf && Menu.showCanvas.activeSelf && Menu.btnMarket.gameObject.activeSelf);
    }

    // ---- rank upgrade ----

    [Fact]
    public void UpgradingTheRankSpendsTheCardsElseSaysTheyAreShort()
    {
        // Plane 0 at rank D holds 25 cards, and rank C needs 10.
        Open("pref cards_plane_0 25");
        Run("call MenuEventListener.ClickUpRank");
        UpgradeRankController rank = UpgradeRankController.instance;
        Assert.Equal(new[] { "SU 25", "[Rank D] --> [Rank C]", "25/10" }, new[] { rank.txtName.text, rank.txtUpgradeTier.text, rank.txtNumberCard.text });

        // The upgrade spends 10 of 25 cards, leaving 15, and raises the rank to 1. Rank B needs
        // 20, so the 15 is shown in red.
        Run("click UpgradeRankController.btnUpgrade");
        Assert.Equal(new[] { 15, 1 }, new[] { Constants.GetCardCollectPlane(0), Constants.GetLevelRankPlane(0) });
        Assert.Equal(new[] { "[Rank C] --> [Rank B]", "<color=red>15</color>/20" }, new[] { rank.txtUpgradeTier.text, rank.txtNumberCard.text });

        // With 15 of 20 cards the upgrade is refused, and cards and rank stay as they were.
        Run("click UpgradeRankController.btnUpgrade");
        Assert.Equal("Not enough card to upgrade your hero rank!", Dialog);
        Assert.Equal(new[] { 15, 1 }, new[] { Constants.GetCardCollectPlane(0), Constants.GetLevelRankPlane(0) });
    }

    [Fact]
    public void AtRankSThePanelShowsMax()
    {
        // rank_plane_0 4 is rank S. The count shows Max instead of a target, the fifth rank marker
        // is on and the button is hidden.
        Open("pref cards_plane_0 7", "pref rank_plane_0 4");
        Run("call MenuEventListener.ClickUpRank");
        UpgradeRankController rank = UpgradeRankController.instance;
        Assert.Equal("7/<color=red>Max</color>", rank.txtNumberCard.text);
        Assert.True(rank.be.activeSelf && rank.listRank[4].activeSelf);
        Assert.False(rank.btnUpgrade.gameObject.activeSelf);
    }

    [Fact]
    public void OnALockedPlaneTheButtonUnlocksItWithCards()
    {
        Open("pref cards_plane_2 25");
        // SetPage 2 selects plane index 2, which these prefs leave locked.
        Run("call ScrollSnapRect.SetPage 2", "call MenuEventListener.ClickUpRank");
        UpgradeRankController rank = UpgradeRankController.instance;
        Assert.Equal(new[] { "[LOCKED]", "25/20", "UNLOCK" }, new[] { rank.txtUpgradeTier.text, rank.txtNumberCard.text, rank.txtUpgrade.text });
        Run("click UpgradeRankController.btnUpgrade");
        // Unlocking spends 20 of 25 cards, leaving 5, and sets the lock flag to 1.
        Assert.Equal(new[] { 1, 5 }, new[] { Constants.GetLockPlane(2), Constants.GetCardCollectPlane(2) });
    }

    [Fact]
    public void TheTabsSwitchTheRankText()
    {
        Open();
        // Tab index 2 shows only the third rank text and hides the other three.
        Run("call MenuEventListener.ClickUpRank", "click listButtonTab[2]");
        UpgradeRankController rank = UpgradeRankController.instance;
        Assert.Equal(new[] { false, false, true, false }, rank.listContentRank.Select(t => t.gameObject.activeSelf));
        Assert.Equal("Rank A: skill level 3", rank.listContentRank[2].text);
    }
}

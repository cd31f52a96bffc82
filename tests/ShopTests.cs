/*
 * Checks the shop's purchases and button states in the menu, and the daily count of free videos
 * that can pay gold or crystals. Each test opens the menu with the PlayerPrefs it needs and calls
 * UIListItem's click methods by index. It then reads the balances through Constants and the shown
 * texts by object name. The remote TotalTimesShowAdsGet total refills the video count when the
 * stored day is not today.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop (UIListItem, wired to the menu's shop buttons) and the daily count of free videos, from the menu.
/// </summary>
public class ShopTests : HostTest
{
    private static UIListItem Shop
    {
        get { return UIListItem.instance; }
    }

    [Fact]
    public void ItemsCostTenCrystalsOrNineAfterAShareAndTheButtonsFollowTheFullPricesAfterwards()
    {
        // The share pays 50, so 50 crystals become 100.
        OpenMenu("pref crystal 50");
        // The day's first share pays 50 crystals and takes 10% off the next purchase.
        Run("call SocialController.btShare", "wait 0.1");
        Assert.Equal("9", Text("buyItemSupport"));
        // The discounted price of 9 is paid, leaving 91 crystals, and 3 units are given.
        Run("call UIListItem.BuyItemClick 2");
        Assert.Equal(91, Constants.GetCrystal());
        Assert.Equal(3, Constants.GetSupport());
        Assert.Equal("Total 3", Text("totalSupport"));
        Assert.Equal("3 GALACTIC CREWS SUCCESSFULLY RECEIVED !", Text("txtContent"));
        // The discount is used up by this one purchase, and the price shown goes back to 10.
        Assert.Equal("10", Text("buyItemSupport"));
        // 91 crystals: the 70 pack can be bought at the full price, the 100 pack cannot.
        Assert.Equal(Shop.enableBtn, Shop.buy70.sprite);
        Assert.Equal(Shop.disableBtn, Shop.buy100.sprite);

        // Later steps show the x2 gold item costs 35 (36 becomes 1). So 91 − 35 − 10 − 10 = 36,
        // and x2 gold starts with 43200 seconds.
        Run("call UIListItem.BuyItemClick 4", "call UIListItem.BuyItemClick 1", "call UIListItem.BuyItemClick 3");
        Assert.Equal(36, Constants.GetCrystal());
        Assert.True(Constants.isX2Coin);
        Assert.Equal(43200f, Constants.GetTimeX2Coin(), 0f);
        Assert.Equal(new[] { 3, 3 }, new[] { Constants.GetRocket(), Constants.GetShield() });
        // At 36 crystals the 35-crystal x2 item is still affordable, but the 40 pack is not.
        Assert.Equal(Shop.enableBtn, Shop.buyX2Gold.sprite);
        Assert.Equal(Shop.disableBtn, Shop.buy40.sprite);

        Run("call UIListItem.BuyItemClick 4", "call UIListItem.BuyItemClick 1");
        // x2 gold takes 35, leaving 1 crystal. The rocket then needs 10, so its purchase fails,
        // the rocket count stays 3 and the not-enough popup opens.
        Assert.Equal(1, Constants.GetCrystal());
        Assert.Equal(3, Constants.GetRocket());
        Assert.True(Shop.popupNotEnough.activeInHierarchy);
        Assert.Equal(Shop.disableBtn, Shop.buyRocket.sprite);
    }

    [Fact]
    public void GoldPacksCostCrystalsAndAFreeVideoPaysFourHundredGoldWhileTheDaysCountLasts()
    {
        OpenMenu("pref crystal 110", "pref mem_CountShowGiftRcvCrystal 1");
        Run("call UIListItem.BuyGoldClick 1", "call UIListItem.BuyGoldClick 2");
        Assert.Equal(0, Constants.GetCrystal());
        // The two packs spend all 110 crystals and give 15000 gold in total.
        Assert.Equal(15000, Constants.GetGold());
        Assert.Equal("10000 GOLD SUCCESSFULLY RECEIVED !", Text("txtContent"));
        Run("call UIListItem.BuyGoldClick 3");
        // With 0 crystals the third pack fails and gold is unchanged.
        Assert.True(Shop.popupNotEnough.activeInHierarchy);
        Assert.Equal(15000, Constants.GetGold());

        Assert.Contains("Ad shown", Run("call UIListItem.BuyGoldClick 4", "wait 0.1"));
        // The count of 1 allows one video, which pays 400 gold. The second try finds the count at
        // 0 and shows the run-out notice.
        Assert.Equal(15400, Constants.GetGold());
        Assert.Equal("15400", Text("txtCoin"));
        Run("call UIListItem.BuyGoldClick 4", "wait 0.1");
        Assert.Equal(15400, Constants.GetGold());
        Assert.Equal("You have run out of times watch video", DialogNoticeControl.Instance.txtmessage.text);
    }

    [Fact]
    public void AFreeVideoPaysFiveCrystalsFromTheSameCountAndThePaidPacksDoNothing()
    {
        OpenMenu("pref mem_CountShowGiftRcvCrystal 2");
        Run("call UIListItem.BuyCrystalClick 4", "wait 0.1", "call UIListItem.BuyGoldClick 4", "wait 0.1");
        // Both video buttons draw on the same count of 2: the crystal video pays 5 (20 becomes
        // 25), and the gold video pays 400.
        Assert.Equal(25, Constants.GetCrystal());
        Assert.Equal("25", Text("txtCrystal"));
        Assert.Equal(400, Constants.GetGold());
        // The third try finds the count at 0 and shows the notice with no ad.
        Assert.DoesNotContain("Ad shown", Run("call UIListItem.BuyCrystalClick 4", "wait 0.1"));
        Assert.True(DialogNoticeControl.Instance.dia.activeInHierarchy);
        Assert.Equal("Free", DialogNoticeControl.Instance.txttitle.text);

        Run("call UIListItem.BuyCrystalClick 1", "call UIListItem.BuyCrystalClick 2", "call UIListItem.BuyCrystalClick 3");
        // Paid crystal packs 1 to 3 leave the balance unchanged.
        Assert.Equal(25, Constants.GetCrystal());
    }

    [Fact]
    public void HeroesAreUnlockedWithGoldWhenThereIsEnough()
    {
        OpenMenu("pref gold 350000");
        Run("call UIListItem.BuyOfferClick 4");
        // Hero 4 costs 300000 gold: 350000 − 300000 = 50000, and plane 11 is unlocked.
        Assert.Equal(50000, Constants.GetGold());
        Assert.Equal("50000", Menu.txtCoin.text);
        Assert.Equal(1, Constants.GetLockPlane(11));
        Assert.Equal("UNLOCK HERO SUCCESSFUL!", Text("txtContent"));
        Run("call UIListItem.BuyOfferClick 5");
        Assert.Equal(50000, Constants.GetGold());
        // With 50000 gold, hero 5 is not bought, and plane 10 stays locked.
        Assert.Equal(0, Constants.GetLockPlane(10));
    }

    [Fact]
    public void TheFreeVideoCountRefillsToTheRemoteTotalOnANewDay()
    {
        OpenMenu("pref mem_CountShowGiftRcvCrystal 0");
        Run("call UIListItem.BuyCrystalClick 4", "wait 0.1");
        // A count of 0 means the video pays nothing, so crystals stay at 20.
        Assert.Equal(20, Constants.GetCrystal());

        // The remote total changes, and the count was last set yesterday.
        Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference("game_config/android/TotalTimesShowAdsGet").SetValueAsync(3);
        // Because the stored day is yesterday, the next check refills the count to the remote
        // total of 3.
        Run("pref mem_day_CountShowGiftRcvCrystal " + DateTime.Today.AddDays(-1).DayOfYear, "wait 0.1");
        Run("call UIListItem.BuyCrystalClick 4", "wait 0.1");
        Assert.Equal(25, Constants.GetCrystal());
        // One video is taken from the refilled 3, leaving 2, and the day is stored as today.
        Assert.Equal(2, PlayerPrefs.GetInt("mem_CountShowGiftRcvCrystal"));
        Assert.Equal(DateTime.Today.DayOfYear, PlayerPrefs.GetInt("mem_day_CountShowGiftRcvCrystal"));
    }
}

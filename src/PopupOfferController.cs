using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The level offers: offer i opens once the player has completed its level, is on offer (its popup and
/// the menu's offer button) for OFFER_HOURS, then stays in the shop's list. Whether an offer was bought
/// comes from the store.
/// </summary>
public class PopupOfferController : MonoBehaviour
{
    public static PopupOfferController instance;

    /// <summary>The level that opens each offer, and each offer's store sku.</summary>
    private static readonly int[] OFFER_LEVEL = { 5, 10, 15, 20, 25, 30 };
    private static readonly string[] OFFER_SKU = { "level_offer_1", "level_offer_2", "level_offer_3", "level_offer_4", "level_offer_5", "level_offer_6" };
    private const double OFFER_HOURS = 24;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>0 not open yet, 1 on offer, 2 its time is over.</summary>
    public int GetOfferActived(int index)
    {
        return PlayerPrefs.GetInt("offer_actived_" + index, 0);
    }

    /// <summary>1 when the store says the offer was bought.</summary>
    public int GetOfferPurchased(int index)
    {
        return Billing.IsPaid(OFFER_SKU[index]) ? 1 : 0;
    }

    /// <summary>Opens the offers whose level was reached and ends those whose time is over.</summary>
    public void CheckTimeOffer()
    {
        for (int i = 0; i < OFFER_SKU.Length; i++)
        {
            if (GetOfferActived(i) == 0 && Constants.GetLevelCompleted() >= OFFER_LEVEL[i])
            {
                PlayerPrefs.SetInt("offer_actived_" + i, 1);
                PlayerPrefs.SetString("offer_end_" + i, DateTime.Now.AddHours(OFFER_HOURS).Ticks.ToString(CultureInfo.InvariantCulture));
            }
            else if (GetOfferActived(i) == 1 && DateTime.Now.Ticks >= long.Parse(PlayerPrefs.GetString("offer_end_" + i), CultureInfo.InvariantCulture))
            {
                PlayerPrefs.SetInt("offer_actived_" + i, 2);
            }
        }
    }

    /// <summary>The offer on offer now and not bought, or -1.</summary>
    public int CurrentOffer()
    {
        CheckTimeOffer();
        for (int i = 0; i < OFFER_SKU.Length; i++)
        {
            if (GetOfferActived(i) == 1 && GetOfferPurchased(i) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>Shows the level offer popup when an offer is on.</summary>
    public void ShowOffer()
    {
        if (CurrentOffer() >= 0)
        {
            SocialController.instance.uiLevelOffer.panelLeveOffer.SetActive(true);
        }
    }
}

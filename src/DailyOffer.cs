using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// A pack of the daily offer: what it holds and its store sku. Its price comes from the store, and it is
/// granted only when the store answers that it was paid.
/// </summary>
public class DailyOffer : MonoBehaviour
{
    /// <summary>1-based; the pack's picture is DailyBonusOffer.listObjDisplay[id - 1].</summary>
    public int id;
    public string namePackage;
    public string infoPackage;
    public string pricePackage;
    public string sku;

    public int gold;
    public int crystal;
    /// <summary>The unlock-all pack: every plane, and random packs in the daily offer from then on.</summary>
    public bool unlockAllPlanes;

    public void GetPricePackage()
    {
        pricePackage = Billing.Price(sku);
    }

    /// <summary>Asks the store to buy the pack; a paid answer completes the purchase in DailyBonusOffer.</summary>
    public void BuyPackageId(string sku)
    {
        Billing.Buy(sku, paid =>
        {
            if (paid)
            {
                DailyBonusOffer.instance.BuySuccessDailyOffer();
            }
        });
    }

    /// <summary>Grants the pack.</summary>
    public void ResultDailyOffer()
    {
        Constants.AddCoin(gold);
        Constants.SaveCoin();
        Constants.AddCrystal(crystal);
        Constants.SaveCrystal();
        if (unlockAllPlanes)
        {
            for (int i = 0; i < 12; i++)
            {
                Constants.SetLockPlane(i, 1);
            }
            PlayerPrefs.SetInt("Check purchase unlock all", 1);
        }
    }
}

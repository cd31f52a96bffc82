/*
 * Picks and shows one purchasable daily offer, with a countdown to local midnight. Start reads a
 * show counter from PlayerPrefs. In random mode it advances the counter, draws a pack whose id is
 * not yet stored in an offer slot, stores that id and shows the pack; otherwise it shows the pack
 * already stored for the current counter. SetInforDaily fills the texts and remembers the pack,
 * which BuyPackage and BuySuccessDailyOffer then use. Update ticks the countdown each frame from
 * the time left that Start computes once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// Daily bonus.
/// </summary>
public class DailyBonusOffer : MonoBehaviour
{
    // singleton
    public static DailyBonusOffer instance;

    // list bonus
    public DailyOffer PackUnlockAllPlan;
    /// <summary>
    /// Candidate packs. IndexPackDailyOffer removes entries from this list, so it shrinks for the
    /// life of the component.
    /// </summary>
    public List<DailyOffer> listPackDailyOffer;
    /// <summary>
    /// Pack currently shown; it stays null until SetInforDaily runs.
    /// </summary>
    DailyOffer dailyOfferPackage;
    public Text txtTilePack;
    public Text txtContentPack;
    public Text txtPricePack;
    public Text txtTime;
    public GameObject noticeBuySuccess;
    /// <summary>
    /// Seconds left until local midnight, counted down in Update.
    /// </summary>
    private float restTime;

    public List<GameObject> listObjDisplay;

    /// <summary>
    /// Init singleton.
    /// </summary>
    private void Awake()
    {
        instance = this;
        
        LoadDailyBonusData();

        // Starts at half size so the tween in OnEnable grows it to full size.
        transform.localScale = Vector3.one / 2;

        LeanTween.init();
    }

    /// <summary>
    /// Show panel.
    /// </summary>
    private void OnEnable()
    {
        LeanTween.scale(gameObject, Vector3.one, 0.2f);
    }

    private int IndexPackDailyOffer()
    {
        // Drops every pack whose id is already stored under any offer slot key. After RemoveAt the
        // next pack slides into index i, so i-- makes the loop check it too.
        for (int i = 0; i < listPackDailyOffer.Count; i++)
        {
            for (int j = 0; j < Constants.LIST_ID_PACK_DAILY_OFFER.Length; j++)
            {
                int idPack = PlayerPrefs.GetInt(Constants.LIST_ID_PACK_DAILY_OFFER[j], 0);
                if (listPackDailyOffer[i].id == idPack)
                {
                    listPackDailyOffer.RemoveAt(i);
                    i--;
                    break;
                }
            }

        }

        // When one pack is left, its id is kept under IDLAST, which the non-random branch of Start
        // uses to show that pack again.
        if (listPackDailyOffer.Count == 1)
        {
            PlayerPrefs.SetInt("IDLAST", listPackDailyOffer[0].id);
        }
        
        // Random.Range with int arguments excludes the upper bound, so the result indexes the
        // shrunken list.
        return UnityEngine.Random.Range(0, listPackDailyOffer.Count);
    }
    IEnumerator WaitClose()
    {
        yield return new WaitForSeconds(1.0f);
        CloseBonus();
    }

    private void Start()
    {
        // timeShow counts how many offers have been drawn in the current cycle; 0 means a new
        // cycle.
        int timeShow = PlayerPrefs.GetInt("TimeSHowDaily", 0);
        // At the start of a cycle, a stored unlock-all purchase turns random mode on.
        if (timeShow == 0 && PlayerPrefs.GetInt("Check purchase unlock all", 0) == 1)
        {
            Constants.isRandomPackDailyOffer = true;
        }
        restTime = MathTimeDailyOffer();
        if (Constants.isRandomPackDailyOffer)
        {
            // Example with unlock-all bought: a stored 0 becomes 1 and the pack goes to slot 0,
            // the next run uses slot 1, then 3 draws from what remains, clears every slot and
            // resets to 0. Without that purchase the counter goes on to 4, which shows
            // PackUnlockAllPlan before resetting.
            timeShow++;
            switch (timeShow)
            {
                case 1:
                    int i = IndexPackDailyOffer();
                    PlayerPrefs.SetInt(Constants.LIST_ID_PACK_DAILY_OFFER[0], listPackDailyOffer[i].id);
                    SetInforDaily(listPackDailyOffer[i]);
                    break;
                case 2:
                    int j = IndexPackDailyOffer();
                    PlayerPrefs.SetInt(Constants.LIST_ID_PACK_DAILY_OFFER[1], listPackDailyOffer[j].id);
                    SetInforDaily(listPackDailyOffer[j]);
                    break;
                case 3:
                    int k = IndexPackDailyOffer();
                    // The slots are cleared only after the draw, so the third pick still excludes
                    // the first two.
                    for (int n = 0; n < Constants.LIST_ID_PACK_DAILY_OFFER.Length; n++)
                        PlayerPrefs.SetInt(Constants.LIST_ID_PACK_DAILY_OFFER[n], 0);

                    SetInforDaily(listPackDailyOffer[k]);
                    if (PlayerPrefs.GetInt("Check purchase unlock all", 0) == 1)
                        timeShow = 0;
                    break;
                case 4:
                    SetInforDaily(PackUnlockAllPlan);
                    timeShow = 0;
                    break;
            }
            // Saved after the switch so the next start continues the cycle.
            PlayerPrefs.SetInt("TimeSHowDaily", timeShow);
        }
        else
        {
            // Without random mode the stored counter is not advanced, so the pack chosen for that
            // step is shown again. That is slot 0 for 1, slot 1 for 2 and IDLAST for 3. For 0 it
            // is IDLAST or the unlock-all pack, depending on the purchase flag.
            switch (timeShow)
            {
                case 0:
                    if (PlayerPrefs.GetInt("Check purchase unlock all", 0) == 1)
                    {
                        for (int i = 0; i < listPackDailyOffer.Count; i++)
                        {
                            int id = PlayerPrefs.GetInt("IDLAST", 0);
                            if (listPackDailyOffer[i].id == id)
                                SetInforDaily(listPackDailyOffer[i]);
                        }
                    }
                    else
                        SetInforDaily(PackUnlockAllPlan);
                    break;
                case 1:
                    ShowDailyInDay(0);
                    break;
                case 2:
                    ShowDailyInDay(1);
                    break;
                case 3:
                    for (int i = 0; i < listPackDailyOffer.Count; i++)
                    {
                        int id = PlayerPrefs.GetInt("IDLAST", 0);
                        if (listPackDailyOffer[i].id == id)
                            SetInforDaily(listPackDailyOffer[i]);
                    }
                    break;
            }

        }
    }
    private void Update()
    {
        ShowTimeDailyOffer();
    }

    private void ShowDailyInDay(int index)
    {
        for (int i = 0; i < listPackDailyOffer.Count; i++)
        {
            // Shows every pack whose id matches the id stored in the given slot. With no match,
            // nothing is set.
            int idPack = PlayerPrefs.GetInt(Constants.LIST_ID_PACK_DAILY_OFFER[index], 0);
            if (listPackDailyOffer[i].id == idPack)
            {
                SetInforDaily(listPackDailyOffer[i]);
            }
        }
    }
    private void SetInforDaily(DailyOffer dailyOffer)
    {
        // Pack ids are 1-based, so id 1 turns on listObjDisplay[0].
        listObjDisplay[dailyOffer.id - 1].SetActive(true);
        // Called before pricePackage is read into the price text.
        dailyOffer.GetPricePackage();
       
        // Kept for BuyPackage and BuySuccessDailyOffer.
        dailyOfferPackage = dailyOffer;
        txtContentPack.text = dailyOffer.infoPackage;
        txtTilePack.text = dailyOffer.namePackage;
        txtPricePack.text = dailyOffer.pricePackage;
        switch (dailyOffer.id)
        {
            case 1:
                
                break;
            case 2:
                
                break;
            case 3:
                
                break;
            case 4:
                
                break;

        }
    }

    private void LoadDailyBonusData()
    {
       
    }
    /// <summary>
    /// Shows the confirm dialog.
    /// </summary>
    public void ShowConfirmDialog()
    {
        gameObject.SetActive(false);

        StartCoroutine(WaitClose());
    }

    /// <summary>
    /// Auto closes the confirm dialog.
    /// </summary>
    /// <returns>The confirm dialog.</returns>
    IEnumerator AutoCloseConfirmDialog()
    {
        yield return new WaitForSeconds(2.0f);

        CloseBonus();
    }

    /// <summary>
    /// Close the bonus.
    /// </summary>
    public void CloseBonus()
    {
        LeanTween.scale(gameObject, Vector3.one / 2, 0.2f).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    public void BuyPackage()
    {
        // Starts the purchase with the shown pack's own sku.
        dailyOfferPackage.BuyPackageId(dailyOfferPackage.sku);
    }

    public void BuySuccessDailyOffer()
    {
        // Does nothing when no pack was shown. Otherwise it grants the pack, closes the panel,
        // refreshes the menu and shows a notice.
        if (dailyOfferPackage != null)
        {
            dailyOfferPackage.ResultDailyOffer();
            CloseBonus();
            MenuEventListener.instance.UpdateText();

            // show a noti if user bought a pack.
            DialogSocial.instance.ShowDialog("Buy successful!");
        }
    }




    private float MathTimeDailyOffer()
    {
        // Uses local time, so the countdown ends at the device's midnight.
        DateTime t1 = DateTime.Now;
        DateTime t2 = new DateTime(t1.Year, t1.Month, t1.Day, 0, 0, 0);
        long ticks = t1.Ticks - t2.Ticks;
        TimeSpan deltaT = new TimeSpan(ticks);
        // Seconds since midnight; at 18:00 that is 64800, so 21600 seconds remain.
        float seconds = (float)deltaT.TotalSeconds;
        // Exactly at midnight this returns the full 86400 seconds.
        return 24 * 3600 - seconds;
    }
    void ShowTimeDailyOffer()
    {
        if (restTime > 0)
        {
            // Example: a restTime of 21903.7 gives 6 hours, then (21903.7 - 21600) / 60 truncated
            // to 5 minutes, then 3 seconds, shown as "6:5:3" without zero padding.
            restTime -= Time.deltaTime;
            int hours = (int)(restTime / 3600);
            int minutes = (int)((restTime - (hours) * 3600) / 60);
            int seconds = (int)(restTime - hours * 3600 - minutes * 60);
            this.txtTime.text = hours.ToString() + ":" + minutes.ToString() + ":" + seconds.ToString();
        }
        else
        {
            // Once time runs out the label is cleared, and no new offer is drawn here.
            this.txtTime.text = string.Empty;
        }
    }
}

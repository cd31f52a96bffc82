/*
 * Shows one day of the login bonus and grants it. DailyBonus.Start calls SetInfo to fill the day
 * label and reward icons from one option of the day's template, keeping that option for later, and
 * then calls SetStatus to set the button and overlays. On a claim, ClaimBonus first loads the
 * saved counts into the shared Constants values, adds and saves each positive reward, and advances
 * the login streak. It then tells the DailyBonus panel, the menu and the reward controller to
 * update or close.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily bonus item.
/// </summary>
public class DailyBonusItem : MonoBehaviour
{
    public Text dayText;
    public Image icon;

    public Text price;
    public Text ok;

    public Button claimButton;
    public GameObject claimGo;
    public GameObject disablePanel;

    public DailyBonusItemStatus status;

    /// <summary>
    /// Reward slots that SetInfo fills from left to right; slots it does not fill are hidden.
    /// </summary>
    public BonusMiniItem[] itemList;

    public GameObject itemListGO;

    /// <summary>
    /// Background that is swapped in only for the day that is ready to claim.
    /// </summary>
    public Sprite currentBonusBg;
    public Sprite aircraftImage;
    
    private Image image;

    private StringBuilder strBuilder;

    /// <summary>
    /// Option saved by SetInfo. ClaimBonus reads every reward amount from it, so SetInfo must run
    /// before a claim.
    /// </summary>
    private BonusOption bonusTemplate;
    
    /// <summary>
    /// Init componenct.
    /// </summary>
    void Awake()
    {
        // Cached once so SetStatus can change this item's own background sprite.
        image = GetComponent<Image>();
    }

    /// <summary>
    /// Init
    /// </summary>
    void OnEnable()
    {
        strBuilder = new StringBuilder();
    }

    /// <summary>
    /// Sets the info.
    /// </summary>
    /// <param name="template">Daily bonus template.</param>
    /// <param name="index">Index.</param>
    public void SetInfo(BonusItemTemplate template,int index)
    {
        // day
        dayText.text = "DAY " + template.day;
        // if aircraft max
        if (template.options[index].aircraft > 0)
        {
            // An aircraft reward replaces the whole slot list with a single icon, and any other
            // amounts in that option are not shown.
            price.text = "aircraft";

            itemListGO.SetActive(false);

            icon.sprite = aircraftImage;
            icon.gameObject.SetActive(true);
        }
        else
        {
            // set info for each sub item

            int index_ = 0;
            // Slots fill in a fixed order (gold, crystal, missle, support, shield, energy, then
            // the four cards), and each positive amount takes the next slot. Example: gold 100 and
            // shield 2 put gold in slot 0 and shield in slot 1. itemList must have at least as
            // many slots as there are positive amounts.
            if (template.options[index].gold > 0)
            {
                itemList[index_].SetInfo(BonusItemType.gold, template.options[index].gold);
                index_++;
            }

            if (template.options[index].crystal > 0)
            {
                itemList[index_].SetInfo(BonusItemType.crystal, template.options[index].crystal);
                index_++;
            }

            if (template.options[index].missle > 0)
            {
                itemList[index_].SetInfo(BonusItemType.missle, template.options[index].missle);
                index_++;
            }

            if (template.options[index].support > 0)
            {
                itemList[index_].SetInfo(BonusItemType.support, template.options[index].support);
                index_++;
            }

            if (template.options[index].shield > 0)
            {
                itemList[index_].SetInfo(BonusItemType.shield, template.options[index].shield);
                index_++;
            }

            if (template.options[index].energy > 0)
            {
                itemList[index_].SetInfo(BonusItemType.energy, template.options[index].energy);
                index_++;
            }

            if (template.options[index].cardYeallow > 0)
            {
                itemList[index_].SetInfo(BonusItemType.cardYeallow, template.options[index].cardYeallow);
                index_++;
            }

            if (template.options[index].cardRed > 0)
            {
                itemList[index_].SetInfo(BonusItemType.cardRed, template.options[index].cardRed);
                index_++;
            }

            if (template.options[index].cardEvil > 0)
            {
                itemList[index_].SetInfo(BonusItemType.cardEvil, template.options[index].cardEvil);
                index_++;
            }

            if (template.options[index].cardStarfall > 0)
            {
                itemList[index_].SetInfo(BonusItemType.cardStarfall, template.options[index].cardStarfall);
                index_++;
            }

            // index_ now counts the filled slots, and every slot from there to the end is hidden.
            // For example, two filled slots out of five hides slots 2 to 4.
            if (index_ < itemList.Length)
            {
                for (int i = index_; i < itemList.Length; i++)
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }
        }

        // Stored on both paths, so ClaimBonus still sees gold or card amounts in an aircraft
        // option.
        bonusTemplate = template.options[index];
    }

    /// <summary>
    /// Sets the status.
    /// </summary>
    /// <param name="newStatus">New status.</param>
    public void SetStatus(DailyBonusItemStatus newStatus)
    {
        switch (newStatus)
        {
            // Claimed days show the check mark, and locked days differ only in hiding it. Both
            // keep the overlay on and the button off.
            case DailyBonusItemStatus.claimed:
                {
                    claimGo.SetActive(false);
                    ok.gameObject.SetActive(true);

                    // disable panel
                    disablePanel.SetActive(true);

                    claimButton.interactable = false;
                }
                break;
            case DailyBonusItemStatus.notClaim:
                {
                    claimGo.SetActive(false);
                    ok.gameObject.SetActive(false);

                    // disable panel
                    disablePanel.SetActive(true);

                    claimButton.interactable = false;
                }
                break;
            // Only this state swaps the background sprite and enables the button. claimGo is left
            // as it was.
            case DailyBonusItemStatus.readyToClaim:
                {
                    image.sprite = currentBonusBg;

                    // disable panel
                    disablePanel.SetActive(false);

                    ok.gameObject.SetActive(false);
                    claimButton.interactable = true;

                }
                break;
            default:
                break;
        }

        // Recorded even for values the switch does not handle.
        status = newStatus ;
    }

    /// <summary>
    /// Claims the bonus.
    /// </summary>
    public void ClaimBonus ()
	{
        // The flag is written before any reward so the day counts as taken, and Constants mirrors
        // the stored value.
        PlayerPrefs.SetInt("isGetBonusToday", 1);

		Constants.isGetBonusToday = PlayerPrefs.GetInt("isGetBonusToday", 0);
		
		// Loads the saved totals into the shared counters first, so the additions below start from
		// what is stored rather than from values in memory.
		Constants.lastCoin.Value = Constants.GetGold();
		Constants.lastCrystal.Value = Constants.GetCrystal();
		Constants.totalRocketClick.Value = Constants.GetRocket();
		Constants.energyToPlay.Value = Constants.GetEnergy();
		Constants.totalShieldClick.Value = Constants.GetShield();
		Constants.totalSupportClick.Value = Constants.GetSupport();
		

        if (bonusTemplate.gold > 0)
        {
		    Constants.AddCoin(bonusTemplate.gold);
            Constants.SaveCoin();
        }

        if (bonusTemplate.crystal > 0)
        {
            Constants.AddCrystal(bonusTemplate.crystal);
            Constants.SaveCrystal();
        }


        if (bonusTemplate.missle > 0)
        {
            // Missile, shield and support each add to their counter and then write the new total
            // back as an int.
            Constants.totalRocketClick.Value  += bonusTemplate.missle;
			Constants.SetRocket ((int)Constants.totalRocketClick);

		}

        if (bonusTemplate.shield > 0)
        {
            Constants.totalShieldClick.Value  += bonusTemplate.shield;
			Constants.SetShield ((int)Constants.totalShieldClick);
        }

        if (bonusTemplate.support > 0)
        {
            Constants.totalSupportClick.Value  += bonusTemplate.support;
			Constants.SetSupport ((int)Constants.totalSupportClick);
        }

        if (bonusTemplate.energy > 0)
        {
            Constants.energyToPlay.Value +=  bonusTemplate.energy;
            Constants.SaveEnergy();
        }

        if (bonusTemplate.cardYeallow > 0)
        {
            // Card counts are kept per plane slot: yellow in slot 0, red in slot 1, evil in
            // EVIL_WINGS_INDEX and starfall in slot 7. Each one reads the current count, adds the
            // reward and writes the sum back.
            var cardCountYeallow = Constants.GetCardCollectPlane(0) + bonusTemplate.cardYeallow;

            
            Constants.SetCardCollectPlane(0, cardCountYeallow);
        }

        if (bonusTemplate.cardRed > 0)
        {
            var cardCountRed = Constants.GetCardCollectPlane(1) + bonusTemplate.cardRed;
            Constants.SetCardCollectPlane(1, cardCountRed);
        }

        if (bonusTemplate.cardEvil > 0)
        {
            var cardCountEvil = Constants.GetCardCollectPlane(DailyBonus.EVIL_WINGS_INDEX) + bonusTemplate.cardEvil;
            Constants.SetCardCollectPlane(DailyBonus.EVIL_WINGS_INDEX, cardCountEvil);
        }

        if (bonusTemplate.cardStarfall > 0)
        {
            var cardCountStarfall = Constants.GetCardCollectPlane(7) + bonusTemplate.cardStarfall;
            Constants.SetCardCollectPlane(7, cardCountStarfall);
        }
        // aircraft
        if (bonusTemplate.aircraft > 0)
        {
            // Any positive aircraft amount sets the lock state of the EVIL_WINGS_INDEX plane to 1;
            // the amount itself is not used.
            Constants.SetLockPlane(DailyBonus.EVIL_WINGS_INDEX, 1);
        }

        Constants.SaveItem();

        PlayerPrefs.SetInt("isGetBonusToday", 1);
        Constants.isGetBonusToday = 1;

        // Needs the DailyBonus singleton in the scene, which hides the day list and schedules the
        // close.
        DailyBonus.instance.ShowConfirmDialog();

        // The streak wraps after seven days: day 6 plus one gives 7 mod 7 = 0, so the next bonus
        // starts again at the first item.
        Constants.loginDayInRow++;
        Constants.loginDayInRow %= 7;
		
        PlayerPrefs.SetInt("loginDayInRow", Constants.loginDayInRow);
		

		// show a noti if user claims bonus.
		DialogSocial.instance.ShowDialog("Receive reward successful!");
        // Refreshes the menu's counters after the new totals have been saved.
        MenuEventListener.instance.UpdateText();
        MenuEventListener.instance.CheckItemContent();

        // close panel
        DailyRewardController.instance.CloseBonusPanel();
    }
}

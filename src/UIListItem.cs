/*
 * Runs a shop screen where crystals buy consumable items, a timed double-gold boost and gold
 * bundles, free rewards are earned by watching ads, and gold unlocks planes. Each paid purchase
 * checks the balance in Constants, takes the cost, grants the goods, saves, and refreshes the menu
 * text. It then clears the 10% discount flag and calls SetCost and CheckEnableButton so prices and
 * button sprites return to full price. Offer pack visibility comes from PopupOfferController and
 * is refreshed each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using ALLATRO.Sdk.Services.Ads;

public class UIListItem : MonoBehaviour {
    /// <summary>
    /// Set in Awake to whichever instance woke last, so other scripts can reach this shop without a
    /// reference.
    /// </summary>
    public static UIListItem instance;

    public Sprite enableBtn;
    public Sprite disableBtn;

    public Image buyShield;
    public Image buySupport;
    public Image buyRocket;
    public Image buyX2Gold;
    public Image buy40;
    public Image buy70;
    public Image buy100;

    public Text totalShield;
    public Text totalSupport;
    public Text totalRocket;

    public GameObject popupSuccess;
    public GameObject popupSuccess10;
    public Text txtSuccessContent;
    public Text txtSuccessContent10;
    public Button okSuccess;
    public Button okSuccess10;
    public Button okNotEnough;

    public GameObject popupNotEnough;
    public Text buyCrystal1;
    public Text buyCrystal2;
    public Text buyCrystal3;
    public Text buyEnergy1;
    public Text buyEnergy2;
    public Text buyEnergy3;
    public Text buyGold1;
    public Text buyGold2;
    public Text buyGold3;

    public Text buyItemRocket;
    public Text buyItemSupport;
    public Text buyItemShield;
    public Text buyItemX2;

    public Text buyOffer1;
    public Text buyOffer2;
    public Text buyOffer3;
    public Text buyOffer6;

    public GameObject[] listPackOffer;

    public RectTransform contentCrystal;
    public GameObject reduce10Percent;
    /// <summary>
    /// Crystal prices, reset to full or discounted values by SetCost; CheckEnableButton and the buy
    /// methods compare the balance against whatever values these hold at the time.
    /// </summary>
    private int costItemRocket = 10;
    private int costItemSupport = 10;
    private int costItemShield = 10;

    private int costGold1 = 40; //5k gold
    private int costGold2 = 70; //10k gold
    private int costGold3 = 100; //15k gold
    /// <summary>
    /// The double-gold boost price, also the upper threshold for the item-button tiers in
    /// CheckEnableButton.
    /// </summary>
    private int costItemX2Coin = 35; 

    /// <summary>
    /// Both success buttons share one handler, which closes both success popups whichever one is
    /// open.
    /// </summary>
    private void Awake() {
        instance = this;

        okNotEnough.onClick.AddListener(() => {
            OkNotEnough();
        });

        okSuccess.onClick.AddListener(() => {
            OkSuccess();
        });
        okSuccess10.onClick.AddListener(() => {
            OkSuccess();
        });
    }
    /// <summary>
    /// A pack is shown only when its active value is at least 2 and its purchased value is not 1;
    /// for example active 2 and purchased 0 shows it, while active 1 or purchased 1 hides it.
    /// </summary>
    private void ActivePackOffer(GameObject packOffer, int indexActive, int indexPurchased) {
        if (indexActive < 2 || indexPurchased == 1) {
            packOffer.SetActive(false);
        }
        else {
            packOffer.SetActive(true);
        }
    }
    /// <summary>
    /// Pairs listPackOffer slots 0 to 5 with offer indices 0 to 5, so the array must hold at least
    /// six objects.
    /// </summary>
    public void CheckWasBuyOffer() {
        ActivePackOffer(listPackOffer[0], PopupOfferController.instance.GetOfferActived(0), PopupOfferController.instance.GetOfferPurchased(0));
        ActivePackOffer(listPackOffer[1], PopupOfferController.instance.GetOfferActived(1), PopupOfferController.instance.GetOfferPurchased(1));
        ActivePackOffer(listPackOffer[2], PopupOfferController.instance.GetOfferActived(2), PopupOfferController.instance.GetOfferPurchased(2));
        ActivePackOffer(listPackOffer[3], PopupOfferController.instance.GetOfferActived(3), PopupOfferController.instance.GetOfferPurchased(3));
        ActivePackOffer(listPackOffer[4], PopupOfferController.instance.GetOfferActived(4), PopupOfferController.instance.GetOfferPurchased(4));
        ActivePackOffer(listPackOffer[5], PopupOfferController.instance.GetOfferActived(5), PopupOfferController.instance.GetOfferPurchased(5));
    }
    /// <summary>
    /// CheckTimeOffer runs before the pack checks, so anything it changes in PopupOfferController
    /// is seen by CheckWasBuyOffer. SetCost is not called here, so the price fields keep whatever
    /// values were last set.
    /// </summary>
    private void OnEnable() {
        PopupOfferController.instance.CheckTimeOffer();
        CheckEnableButton();
        CheckWasBuyOffer();
        SocialController.instance.uiLevelOffer.CheckShowBtnOffer();
    }
    public void ShowReduce10() {
        if (Constants.isReduce10Percent) {
            reduce10Percent.SetActive(true);
        }
        else {
            reduce10Percent.SetActive(false);
        }
    }
    /// <summary>
    /// Chooses sprites by price tier, with later blocks able to override earlier ones. At full
    /// price with 50 crystals, all four item buttons are enabled (50 ≥ 35). For the gold buttons,
    /// 50 ≥ 40 but 50 &lt; 70, so only buy40 is enabled.
    /// </summary>
    public void CheckEnableButton() {
        // All three item tiers test against the rocket price rather than the support or shield
        // price.
        if (Constants.lastCrystal < costItemRocket) {
            buyShield.sprite = disableBtn;
            buyRocket.sprite = disableBtn;
            buySupport.sprite = disableBtn;
            buyX2Gold.sprite = disableBtn;
        }
        if (Constants.lastCrystal >= costItemRocket && Constants.lastCrystal < costItemX2Coin) {
            buyShield.sprite = enableBtn;
            buySupport.sprite = enableBtn;
            buyRocket.sprite = enableBtn;
            buyX2Gold.sprite = disableBtn;
        }
        if (Constants.lastCrystal >= costItemX2Coin) {
            buyShield.sprite = enableBtn;
            buySupport.sprite = enableBtn;
            buyRocket.sprite = enableBtn;
            buyX2Gold.sprite = enableBtn;
        }

        if (Constants.lastCrystal < costGold1) {
            buy40.sprite = disableBtn;
            buy70.sprite = disableBtn;
            buy100.sprite = disableBtn;
        }
        if (Constants.lastCrystal >= costGold1 && Constants.lastCrystal < costGold2) {
            buy40.sprite = enableBtn;
            buy70.sprite = disableBtn;
            buy100.sprite = disableBtn;
        }
        if (Constants.lastCrystal >= costGold2 && Constants.lastCrystal < costGold3) {
            buy40.sprite = enableBtn;
            buy70.sprite = enableBtn;
            buy100.sprite = disableBtn;
        }
        if (Constants.lastCrystal >= costGold3) {
            buy40.sprite = enableBtn;
            buy70.sprite = enableBtn;
            buy100.sprite = enableBtn;
        }

        // Besides the sprites, this also refreshes the owned counts for shields, rockets and
        // support.
        totalShield.text = "Total " + Constants.totalShieldClick;
        totalRocket.text = "Total " + Constants.totalRocketClick;
        totalSupport.text = "Total " + Constants.totalSupportClick;
    }
    /// <summary>
    /// Switches between full and discounted prices and writes them to the price labels. Discounted
    /// values are 9, 36, 63, 90 and 30 against 10, 40, 70, 100 and 35. The discount badge is
    /// toggled here as well as in ShowReduce10.
    /// </summary>
    public void SetCost() {
        if (Constants.isReduce10Percent == false) {
            reduce10Percent.SetActive(false);
            costItemRocket = 10;
            costItemSupport = 10;
            costItemShield = 10;

            costGold1 = 40; //5k gold
            costGold2 = 70; //10k gold
            costGold3 = 100; //15k gold
            costItemX2Coin = 35;
        }
        else {
            reduce10Percent.SetActive(true);
            costItemRocket = 9;
            costItemSupport = 9;
            costItemShield = 9;

            costGold1 = 36; //5k gold
            costGold2 = 63; //10k gold
            costGold3 = 90; //15k gold
            costItemX2Coin = 30;
        }
        buyGold1.text = costGold1.ToString();
        buyGold2.text = costGold2.ToString();
        buyGold3.text = costGold3.ToString();

        buyItemRocket.text = costItemRocket.ToString();
        buyItemSupport.text = costItemSupport.ToString();
        buyItemShield.text = costItemShield.ToString();
        buyItemX2.text = costItemX2Coin.ToString();
    }
    /// <summary>
    /// Ids 1 to 4 buy rockets, support, shields and the double-gold boost; any other id does
    /// nothing. Each of the three consumables grants 3 units.
    /// </summary>
    public void BuyItemClick(int id) {
        switch (id) {
            case 1:
                if (Constants.lastCrystal >= costItemRocket) {
                    // The balance is compared directly with the cost but is changed through its
                    // Value property, and the new count is then stored with SetRocket.
                    Constants.lastCrystal.Value -= costItemRocket;
                    Constants.totalRocketClick.Value += 3;
                    Constants.SetRocket(Constants.totalRocketClick);
                    Constants.SaveCrystal();
                    MenuEventListener.instance.UpdateText();
                    DialogSocial.instance.ShowDialog("3 MISSILES SUCCESSFULLY RECEIVED !");
                    // The discount lasts for a single purchase. Clearing the flag before SetCost
                    // restores full prices, and CheckEnableButton must run after SetCost so the
                    // sprites match the restored prices.
                    Constants.isReduce10Percent = false;
                    SetCost();
                    CheckEnableButton();
                }
                else {
                    popupNotEnough.SetActive(true);
                }
                break;
            case 2:
                if (Constants.lastCrystal >= costItemSupport) {
                    Constants.lastCrystal.Value -= costItemSupport;
                    Constants.totalSupportClick.Value += 3;
                    Constants.SetSupport(Constants.totalSupportClick);
                    Constants.SaveCrystal();
                    MenuEventListener.instance.UpdateText();
                    Constants.isReduce10Percent = false;
                    SetCost();
                    CheckEnableButton();
                    DialogSocial.instance.ShowDialog("3 GALACTIC CREWS SUCCESSFULLY RECEIVED !");
                }
                else {
                    popupNotEnough.SetActive(true);
                }
                break;
            case 3:
                if (Constants.lastCrystal >= costItemShield) {
                    Constants.lastCrystal.Value -= costItemShield;
                    Constants.totalShieldClick.Value += 3;
                    Constants.SetShield(Constants.totalShieldClick);
                    Constants.SaveCrystal();
                    MenuEventListener.instance.UpdateText();
                    Constants.isReduce10Percent = false;
                    SetCost();
                    CheckEnableButton();
                    DialogSocial.instance.ShowDialog("3 SHIELDS SUCCESSFULLY RECEIVED !");
                }
                else {
                    popupNotEnough.SetActive(true);
                }
                break;
            case 4:
                if (Constants.lastCrystal >= costItemX2Coin) {
                    Constants.lastCrystal.Value -= costItemX2Coin;
                    Constants.SaveCrystal();
                    Constants.isX2Coin = true;
                    // Adds time to any boost already running rather than replacing it. The value
                    // 43200 equals 12 × 3600, which matches the 12H message if the timer counts
                    // seconds.
                    Constants.currentTimeX2Coin += 43200;
                    Constants.SetTimeX2Coin(Constants.currentTimeX2Coin);
                    MenuEventListener.instance.UpdateText();
                    Constants.isReduce10Percent = false;
                    SetCost();
                    CheckEnableButton();
                    DialogSocial.instance.ShowDialog("X2 GOLDS IN 12H SUCCESSFULLY RECEIVED !");
                }
                else {
                    popupNotEnough.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// Only the regular success popup is hidden on disable; the ten-unit variant is closed only by
    /// OkSuccess.
    /// </summary>
    private void OnDisable() {
        popupSuccess.SetActive(false);
    }
    private void OkSuccess() {
        popupSuccess.SetActive(false);
        popupSuccess10.SetActive(false);
        // Closing a success popup also closes the online gift panel if it is showing.
        if (MenuEventListener.instance.panelOnlineGift.activeInHierarchy) {
            MenuEventListener.instance.panelOnlineGift.SetActive(false);
        }
    }
    private void OkNotEnough() {
        popupNotEnough.SetActive(false);
    }
    /// <summary>
    /// Only id 4 is handled. It plays a rewarded ad while the free-view counter is above zero.
    /// </summary>
    public void BuyCrystalClick(int id) {
        if (id == 4) {
            if (FIRhelper.Instance.checkCountShowGiftRcvCrystal() > 0) {
                AdManager.Instance.showCircleReward(delegate (int value) {
                    // The view counter is decremented inside the reward callback, so a view is
                    // used up only when the reward callback fires.
                    FIRhelper.Instance.subCountShowGiftRcvCrystal();

                    // Adds 5 crystals through AddCrystal rather than through lastCrystal.Value,
                    // then saves and refreshes the menu text.
                    Constants.AddCrystal(5);
                    Constants.SaveCrystal();
                    MenuEventListener.instance.UpdateText();
                });
            }
            else {
                DialogNoticeControl.show("Free", "You have run out of times watch video");
            }
        }
    }
    /// <summary>
    /// Ids 1 to 3 exchange crystals for 5000, 10000 or 15000 gold. They read the balance through
    /// GetCrystal and deduct with a negative AddCrystal instead of using lastCrystal as
    /// BuyItemClick does.
    /// </summary>
    public void BuyGoldClick(int id) {
        if (id == 1) {
            if (Constants.GetCrystal() >= costGold1) {
                Constants.AddCrystal(-costGold1);
                Constants.SaveCrystal();
                Constants.AddCoin(5000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                // Same single-use discount reset as the item purchases. It is cleared before
                // SetCost, with CheckEnableButton refreshed afterwards.
                Constants.isReduce10Percent = false;
                SetCost();
                CheckEnableButton();
                DialogSocial.instance.ShowDialog("5000 GOLD SUCCESSFULLY RECEIVED !");
            }
            else {
                popupNotEnough.SetActive(true);
            }
        }
        if (id == 2) {
            if (Constants.GetCrystal() >= costGold2) {
                Constants.AddCrystal(-costGold2);
                Constants.SaveCrystal();
                Constants.AddCoin(10000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                Constants.isReduce10Percent = false;
                SetCost();
                CheckEnableButton();
                DialogSocial.instance.ShowDialog("10000 GOLD SUCCESSFULLY RECEIVED !");
            }
            else {
                popupNotEnough.SetActive(true);
            }
        }
        if (id == 3) {
            if (Constants.GetCrystal() >= costGold3) {
                Constants.AddCrystal(-costGold3);
                Constants.SaveCrystal();
                Constants.AddCoin(15000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                Constants.isReduce10Percent = false;
                SetCost();
                CheckEnableButton();
                DialogSocial.instance.ShowDialog("15000 GOLD SUCCESSFULLY RECEIVED !");
            }
            else {
                popupNotEnough.SetActive(true);
            }
        }
        // The gold ad reward uses the same view counter as the crystal ad in BuyCrystalClick.
        // Watching either ad reduces the views left for both.
        if (id == 4) {
            if (FIRhelper.Instance.checkCountShowGiftRcvCrystal() > 0) {
                AdManager.Instance.showCircleReward(delegate (int value) {
                   FIRhelper.Instance.subCountShowGiftRcvCrystal();
                   // The reward for this ad is 400 gold, granted after the counter is decremented.
                   Constants.AddCoin(400);
                   Constants.SaveCoin();
                   MenuEventListener.instance.UpdateText();
                });
            }
            else {
                DialogNoticeControl.show("Free", "You have run out of times watch video");
            }
        }
    }
    /// <summary>
    /// Id 4 spends 300000 gold and id 5 spends 200000 gold to set the lock value of planes 11 and
    /// 10 to 1. Unlike the crystal purchases, nothing is shown when the gold is short, and the
    /// discount flag is left unchanged.
    /// </summary>
    public void BuyOfferClick(int id) {
        if (id == 4) {
            if (Constants.GetGold() >= 300000) {
                Constants.AddCoin(-300000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                Constants.SetLockPlane(11, 1);
                DialogSocial.instance.ShowDialog("UNLOCK HERO SUCCESSFUL!");
            }
        }
        if (id == 5) {
            if (Constants.GetGold() >= 200000) {
                Constants.AddCoin(-200000);
                Constants.SaveCoin();
                MenuEventListener.instance.UpdateText();
                Constants.SetLockPlane(10, 1);
                DialogSocial.instance.ShowDialog("UNLOCK HERO SUCCESSFUL!");
            }
        }
    }
}

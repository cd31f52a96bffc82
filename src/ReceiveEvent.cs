/*
 * Drives an online-gift panel: the gift button opens it, and when the social controller raises
 * giveGift with a slot index, that slot's claim button is shown, its item background switches to
 * the receive sprite and the animator's isGift flag is set. Claiming a slot through btRcveiveGift
 * grants and saves that slot's package, shows the success popup, resets the slot's visuals and
 * counts the claim toward daily missions. The arrays btGift, itemGift and bgReceived are indexed
 * in parallel by slot, 0 to 5. Claiming the sixth package hides all received markers again after a
 * two-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReceiveEvent : MonoBehaviour
{
    public GameObject[] btGift;
    public GameObject[] itemGift;
    public GameObject[] bgReceived;
    public Sprite bgReceive;
    public Sprite bgUnreceive;
    public Button gift;
    private Animator animGift;
    public Button btnClose;
    public GameObject panelOnlineGift;
    /// <summary>
    /// Created once in Start and reused by WaitSwitchUnreceived on every call.
    /// </summary>
    private WaitForSeconds waitReceive;




    void Start()
    {
        waitReceive = new WaitForSeconds(2.0f);

        animGift = gift.GetComponent<Animator>();
        gift.onClick.AddListener(() =>
        {
            OpenGiftClick();
        });

        btnClose.onClick.AddListener(() =>
        {
            ClosePopup();
        });
        // Each giveGift raise passes its slot index to ActiveReceiveGift.
        SocialController.instance.giveGift += ActiveReceiveGift;
        // Restores markers for slots already claimed: with giftNumberOfTime at 3, slots 0, 1 and 2
        // show their received background, so the value must not exceed the length of bgReceived.
        for (int i = 0; i < ParaSocial.giftNumberOfTime; i++)
        {
            bgReceived[i].SetActive(true);
        }
    }
    private void ActiveReceiveGift(int _giftNumberOfTime)
    {
        if (gift != null)
        {
            animGift.SetBool("isGift", true);
        }
        // The null checks skip unassigned entries only; the index itself must still lie within the
        // bounds of btGift and itemGift.
        if (btGift[_giftNumberOfTime] != null)
        {
            btGift[_giftNumberOfTime].SetActive(true);
        }
        if (itemGift[_giftNumberOfTime] != null)
        {
            itemGift[_giftNumberOfTime].GetComponent<Image>().sprite = bgReceive;
        }
    }

    void OpenGiftClick()
    {
        if (!MenuEventListener.instance.isClick)
        {
            panelOnlineGift.SetActive(true);
        }

    }
    void ClosePopup()
    {
        panelOnlineGift.SetActive(false);
    }
    public void btRcveiveGift(int idGift)
    {
        // Set before the switch, so an idGift with no matching package still marks a gift as
        // received.
        ParaSocial.hasReceiveGift = true;
        switch (idGift)
        {
            case 0:
                ReceivePackage1();
                break;
            case 1:
                ReceivePackege2();
                break;
            case 2:
                ReceivePackege3();
                break;
            case 3:
                ReceivePackege4();
                break;
            case 4:
                ReceivePackege5();
                break;
            case 5:
                ReceivePackege6();
                break;
            // Indexes outside 0 to 5 grant nothing, yet the lines below still index btGift and
            // itemGift with idGift, so it must be within their bounds.
            default: break;

        }
        MenuEventListener.instance.UpdateText();
        animGift.SetBool("isGift", false);
        btGift[idGift].SetActive(false);
        itemGift[idGift].GetComponent<Image>().sprite = bgUnreceive;
        // Incremented before the mission controller refreshes, so UpdateMissionProgress sees this
        // claim.
        Constants.onlineGiftOpenedToday.Value += 1;

        // Mission refresh runs only when a DailyMissionController instance exists.
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
        Debug.Log("btRcveiveGift");
        // An interstitial is shown only when isShowadsGift equals 1 and more than one level is
        // completed.
        if (FIRhelper.Instance.isShowadsGift == 1 && Constants.GetLevelCompleted() > 1)
        {
            ALLATRO.Sdk.Services.Ads.AdManager.Instance.showCircleInterstitial(true);
        }

    }
    void ReceivePackage1()
    {
        Constants.AddCrystal(30);
        Constants.SaveCrystal();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "30 CRYSTALS RECEIVED !";
        bgReceived[0].SetActive(true);
        // CheckEnableButton runs only while the item canvas is active in the hierarchy.
        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }

    }
    void ReceivePackege2()
    {
        Constants.AddEnergy(20);
        Constants.SaveEnergy();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "20 ENERGIES RECEIVED !";
        bgReceived[1].SetActive(true);
        // Energy packages (2, 5 and 6) call UpdateTxtCounter(0); the coin and crystal packages do
        // not.
        MenuEventListener.instance.UpdateTxtCounter(0);
        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }
    void ReceivePackege3()
    {
        Constants.AddCoin(5000);
        Constants.SaveCoin();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "5000 GOLD RECEIVED !";
        bgReceived[2].SetActive(true);
        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }
    void ReceivePackege4()
    {
        Constants.AddCoin(5000);
        Constants.AddCrystal(30);
        Constants.SaveCoin();
        Constants.SaveCrystal();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "5000 GOLD, 30 CRYSTALS RECEIVED !";
        bgReceived[3].SetActive(true);
        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }
    /// <summary>
    /// Unlike packages 1 to 4, this one never calls CheckEnableButton.
    /// </summary>
    void ReceivePackege5()
    {
        Constants.AddEnergy(30);
        Constants.SaveEnergy();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "30 ENERGIES RECEIVED !";
        MenuEventListener.instance.UpdateTxtCounter(0);
        bgReceived[4].SetActive(true);
    }
    void ReceivePackege6()
    {
        Constants.AddEnergy(30);
        Constants.SaveEnergy();
        Constants.AddCrystal(50);
        Constants.SaveCrystal();
        bgReceived[5].SetActive(true);
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "30 ENERGIES, 50 CRYSTAL RECEIVED ";
        MenuEventListener.instance.UpdateTxtCounter(0);
        // The last package starts the reset: two seconds later every received marker is hidden, so
        // all six slots show as unclaimed again.
        StartCoroutine(WaitSwitchUnreceived());
    }

    IEnumerator WaitSwitchUnreceived()
    {
        yield return waitReceive;
        // The fixed count of 6 requires bgReceived to hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            bgReceived[i].SetActive(false);
        }
    }

}

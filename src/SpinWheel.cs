/*
 * Runs a lucky-wheel minigame: SpinStart spends one stored spin, SetAngleSelectItem draws a
 * weighted prize and turns it into a rotation target, RunSpinWheel eases the wheel there frame by
 * frame from Update, and CheckReward grants and saves the prize. Spin counts live in
 * Constants.countSpin, where -1 marks a free spin, and are saved after every change; rewarded ads
 * add spins through OnAdReward. MenuEventListener.isClick stays true during a spin, so SpinCancel
 * cannot close the wheel mid-rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ALLATRO.Sdk.Services.Ads;

public class NodeSpinWheel : MonoBehaviour
{
    private AudioSource audioSource;

    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("node"))
        {
        }
    }
}
public class SpinWheel : MonoBehaviour {
    public GameObject spinControl;
    /// <summary>
    /// Transform of spinControl, the part that actually rotates.
    /// </summary>
    Transform trans;
    Animator animCenter;

    public Transform handTrans;
    Vector3 euler;
    /// <summary>
    /// Current rotation step in degrees per frame; it is not scaled by Time.deltaTime.
    /// </summary>
    float speed;

    public bool isRotate;
    bool isBackRotate;
    public Transform[] groupItem;
    float randomItem;
    int indexItem;
    float angle2Item;
    /// <summary>
    /// Degrees still to rotate before the spin stops; counts down until it goes below zero.
    /// </summary>
    float totalAngle;
    float counter;
    int previousItem = 1;

    public static SpinWheel instance;

    /// <summary>
    /// part1 and part2 hold two thirds and one third of the starting totalAngle and split the spin
    /// into speed-up, steady and slow-down phases.
    /// </summary>
    float part1;
    float part2;
    float part3;

    public GameObject Item6;
    public GameObject popupClose;
    public Button btnSpinCenter;
    public GameObject bgHand;
    public GameObject hand;

    public Button closeGetPlanePop;
    public GameObject popupGetPlane;

    public GameObject popupNotiSpin;
    public GameObject popupOkStart;

    public GameObject blackSpin;

    public GameObject successEff;

    void Awake()
    {
        // Whichever instance wakes last becomes the shared instance.
        instance = this;
        closeGetPlanePop.onClick.AddListener(ClosePopupGetPlane);
    }
    // Use this for initialization
    void Start () {
        
        animCenter = btnSpinCenter.gameObject.GetComponent<Animator>();
        trans = spinControl.GetComponent<Transform>();
        UpdateText();
        btnSpinCenter.onClick.AddListener(SpinStart);
        // First launch only: shows the hand hint and stores ShowHand = 1 so it never appears
        // again.
        if(PlayerPrefs.GetInt("ShowHand",0) == 0)
        {
            popupClose.SetActive(true);
            bgHand.SetActive(true);
            hand.SetActive(true);
            PlayerPrefs.SetInt("ShowHand", 1);
        }
        DialogSocial.instance.ShowDialog("GET 1 TIMES SPIN EVERY 10 MINUTES");
    }
    void ClosePopupGetPlane()
    {
        popupGetPlane.SetActive(false);
    }
    void OnEnable()
    {
        // Hides the market button while the wheel is open; OnDisable brings it back.
        MenuEventListener.instance.btnMarket.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        MenuEventListener.instance.btnMarket.gameObject.SetActive(true);
    }
    public void UpdateText()
    {
        // Reloads the stored count before showing it; -1 is displayed as FREE, any other value as
        // a number of turns.
        Constants.countSpin = Constants.GetCountSpin();
        MenuEventListener.instance.UpdateTextSpin();
        if (Constants.countSpin == -1)
        {
            MenuEventListener.instance.txtTurn.text = "FREE";
        }
        else
        {
            MenuEventListener.instance.txtTurn.text = Constants.countSpin.ToString() + " TURN";
        }
    }
    public void ShowVideo()
    {
        float randomValue = Random.value;
        if (randomValue < 0.5)
        {
            CheckIsLoadVideo(4);
        }
        else
        {
            CheckIsLoadVideo(5);
        }
    }
    void CheckIsLoadVideo(int id)
    {
        // showCircleReward reports whether an ad could be shown; the spin itself is granted later
        // in OnAdReward, not here.
        bool isLoadder = AdManager.Instance.showCircleReward(OnAdReward);

        if(isLoadder)
        {

        }
        else
        {
            DialogSocial.instance.ShowDialog("FAILED TO LOAD VIDEO ! COME BACK LATER");
        }
    }
    // Update is called once per frame
    void Update () {
        // Space is an extra trigger for SpinStart; RunSpinWheel advances an active spin once per
        // frame while isRotate is set.
        if (Input.GetKeyDown(KeyCode.Space))
            SpinStart();
            if (isRotate)
            {
                RunSpinWheel();
            }
    }
    void SetAngleSelectItem()
    {
        randomItem = Random.value;

        // Maps a uniform draw to prize numbers: nine prizes get 0.108 each (10.8%), prize 6 gets
        // 0.972 to 0.98 (0.8%), prize 8 gets 1%, and prize 9 the remaining 1%. For example, 0.6
        // falls between 0.54 and 0.648 and yields prize 10.
        if (randomItem < 0.108)
        {
            indexItem = 1;
        }
        else if (randomItem < 0.216)
        {
            indexItem = 2;
        }
        else if (randomItem < 0.324)
        {
            indexItem = 3;
        }
        else if (randomItem < 0.432)
        {
            indexItem = 4;
        }
        else if (randomItem < 0.54)
        {
            indexItem = 5;
        }
        else if (randomItem < 0.648)
        {
            indexItem = 10;
        }
        else if (randomItem < 0.756)
        {
            indexItem = 7;
        }
        else if (randomItem < 0.864)
        {
            indexItem = 12;
        }
        else if (randomItem < 0.972)
        {
            indexItem = 11;
        }
        else if(randomItem < 0.98){
            indexItem = 6;
        }
        else if (randomItem < 0.99)
        {
            indexItem = 8;
        }
        else
        {
            indexItem = 9;
        }
        // Resetting the wheel to zero first means that a rotation of -(8 turns + item angle)
        // brings the chosen item's own z angle back to 0, so every prize lands under the same
        // spot.
        spinControl.transform.localEulerAngles = Vector3.zero;
        // Prize numbers are 1-based, so groupItem needs at least 12 entries ordered by prize
        // number.
        angle2Item = groupItem[indexItem - 1].localEulerAngles.z;
        totalAngle = 8* 360 + angle2Item;
        speed = 0;
        previousItem = indexItem;

        // Example: an item at 45 degrees gives totalAngle 2925, so part1 is 1950 and part2 975;
        // the wheel speeds up for the first 975 degrees, holds its speed for the next 975 and
        // slows for the last 975.
        part1 = totalAngle * 2 / 3;
        part2 = totalAngle / 3;
    }
    public void SpinStart()
    {
        // Ignored while a spin is running; a count of 0 is refused, -1 (free) becomes 0, and any
        // positive count drops by one before it is saved.
        if (!isRotate)
        {
            if (Constants.countSpin != 0)
            {
                hand.SetActive(false);
                bgHand.SetActive(false);
                animCenter.SetBool("isSpinning", true);
                SetAngleSelectItem();
                if (Constants.countSpin == -1)
                {
                    Constants.countSpin = 0;
                }
                else
                {
                    Constants.countSpin--;
                }
                // isClick blocks SpinCancel until RunSpinWheel finishes and clears it.
                MenuEventListener.instance.isClick = true;
                Constants.SetCountSpin(Constants.countSpin);
                UpdateText();

                blackSpin.SetActive(true);
                isRotate = true;
            }
            else
            {
                DialogSocial.instance.ShowDialog("YOU DON'T HAVE ANY SPINS, YET.");
            }
        }
    }
    public void SpinCancel()
    {
        // Closing is allowed only when no spin is in progress.
        if (!MenuEventListener.instance.isClick)
        {
            MenuEventListener.instance.luckyWheel.SetActive(false);
            MenuEventListener.instance.isShowSpin = false;
            gameObject.SetActive(false);
            MenuEventListener.instance.LastCanvas.SetActive(true);
            MenuEventListener.instance.showCanvas.SetActive(true);
            MenuEventListener.instance.panelTurn.SetActive(false);
        }

    }
    void RunSpinWheel()
    {
        if (totalAngle >= 0)
        {
            // Phases: +0.04 per frame while more than two thirds remain, constant speed in the
            // middle third, -0.04 until 100 degrees remain, then -0.015 for a gentler stop.
            if (totalAngle >= part1)
            {
                speed += 0.04f;
            }
            else if(totalAngle < part2 && totalAngle >= 100)
            {
                speed -= 0.04f;
            }
            else if (totalAngle < 100)
            {
                speed -= 0.015f;
            }

            euler.Set(0, 0, speed);
            trans.localEulerAngles -= euler;
            // The last step may push totalAngle below zero, so the wheel can stop past the target
            // by less than one step.
            totalAngle -= speed;
        }
        else
        {
            // Reached on the first frame after the angle runs out: the prize is granted, then the
            // wheel is unlocked and stopped.
            CheckReward();
            MenuEventListener.instance.isClick = false;
            isRotate = false;
        }
    }
    void CheckReward()
    {
        // Prize numbers match SetAngleSelectItem and the groupItem order; only prizes 1, 2 and 12
        // also switch on successEff.
        switch (indexItem)
        {
            case 1:
            //2000 Gold
                Constants.AddCoin(2000);
                Constants.SaveCoin();
                DialogSocial.instance.ShowDialog("2000 GOLD RECEIVED !");
            successEff.SetActive(true);
            break;
            case 2:
            //1h x2
                Constants.isX2Coin = true;
                // Extends the x2 timer by 3600 seconds and saves it.
                Constants.currentTimeX2Coin += 3600;
                Constants.SetTimeX2Coin(Constants.currentTimeX2Coin);
                DialogSocial.instance.ShowDialog("1H X2 GOLD RECEIVED !");
            successEff.SetActive(true);
            break;
            case 3:
            //5 Support
                Constants.totalSupportClick.Value += 5;
                Constants.SetSupport((int)Constants.totalSupportClick);
                DialogSocial.instance.ShowDialog("5 GALACTIC CREWS RECEIVED !");
                break;
            case 4:
            //5 Shield
                Constants.totalShieldClick.Value += 5;
                Constants.SetShield((int)Constants.totalShieldClick);
                DialogSocial.instance.ShowDialog("5 SHIELDS RECEIVED !");
                break;
            case 5:
            //5 Rocket
                Constants.totalRocketClick.Value += 5;
                Constants.SetRocket((int)Constants.totalRocketClick);
                DialogSocial.instance.ShowDialog("5 MISSILES RECEIVED !");
                break;
            case 6:
            //60 card
                int randomCardId = Random.Range(0, 12);
                int countCardCollect = Constants.GetCardCollectPlane(randomCardId) + 60;
                Constants.SetCardCollectPlane(randomCardId, countCardCollect);
                MenuEventListener.instance.CheckItemContent();
                DialogSocial.instance.ShowDialog("60 " + LoadJsonUpgrade.instance.namePlane[randomCardId] + " CARDS RECEIVED !");
                break;
            case 7:
            //5000 Gold
                Constants.AddCoin(5000);
                Constants.SaveCoin();
                DialogSocial.instance.ShowDialog("5000 GOLD RECEIVED !");
                break;
            case 8:
            //15.000 Gold
                Constants.AddCoin(15000);
                Constants.SaveCoin();
                DialogSocial.instance.ShowDialog("15.000 GOLD RECEIVED !");
                break;
            case 9:
            //300 crystal
                Constants.AddCrystal(300);
                Constants.SaveCrystal();
                DialogSocial.instance.ShowDialog("300 CRYSTAL RECEIVED !");
                break;
            case 10:
            //15 energy
                Constants.AddEnergy(15);
                Constants.SaveEnergy();
                DialogSocial.instance.ShowDialog("15 ENERGIES RECEIVED !");
                break;
            case 11:
            //0 Sorry
                DialogSocial.instance.ShowDialog("SORRY ! GOOD LUCK NEXT TIME !");
                break;
            case 12:
            //20 crystal
                Constants.AddCrystal(20);
                Constants.SaveCrystal();
                DialogSocial.instance.ShowDialog("20 CRYSTALS RECEIVED !");
            successEff.SetActive(true);
            break;
        }
        // Runs after every prize to refresh the currency texts and stop the center button's
        // spinning animation.
        MenuEventListener.instance.UpdateText();
        MenuEventListener.instance.UpdateTxtCounter(0);
        animCenter.SetBool("isSpinning", false);
    }

    public void ClickIgnore()
    {
        popupNotiSpin.SetActive(false);
    }
    public void ClickOkStart()
    {
        // Only a positive count is decremented; a count of 0 or -1 is saved unchanged and the spin
        // still starts.
        if(Constants.countSpin > 0)
        {
            Constants.countSpin--;
        }
        
        Constants.SetCountSpin(Constants.countSpin);
        UpdateText();
        SetAngleSelectItem();
        isRotate = true;
        blackSpin.SetActive(true);
        popupOkStart.SetActive(false);
    }

    void OnAdReward(int reward)
    {
        // Called by the ad manager when the reward is earned; it saves the new count, refreshes
        // the labels and shows a notice one second later.
        Debug.Log("OnAdReward " + reward);
        // The free spin (-1) stays with the new one: two turns.
        Constants.countSpin = Constants.countSpin == -1 ? 2 : Constants.countSpin + 1;
        Constants.SetCountSpin(Constants.countSpin);
        UpdateText();
        StartCoroutine(ShowNotice());
    }

    IEnumerator ShowNotice()
    {
        yield return new WaitForSeconds(1);
        DialogSocial.instance.ShowDialog("1 Spin received !");
    }
}

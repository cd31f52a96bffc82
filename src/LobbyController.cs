/*
 * Drives the title lobby. It wires the buttons, preloads interstitial ads, fills the shared tip
 * and slogan tables by device language, and reveals the tap-to-play button after a one-second
 * intro. Tapping play triggers the start animation and, half a second later, loads the loading
 * scene with the menu as its target. The Escape key either dismisses the event reward panel or
 * opens the quit confirmation. The reward panel grants a one-time crystal bonus during a fixed
 * date window.
 */
using ALLATRO.Sdk.Services.Manager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LobbyController : MonoBehaviour {
	/// <summary>
	/// Static handle assigned in Awake; the lobby awakened most recently overwrites it.
	/// </summary>
	public static LobbyController instance;

	public GameObject quitPanel;
	public Button tapToPlay;
	public Button no;
	public Button yes;

	public Button btnReceiveVN;

	public Animator anim;
    public GameObject bgSpine;

	public GameObject happyVietNam;
	public GameObject instructionText;

	/// <summary>
	/// A cached half-second wait, reused by every Wait run instead of allocating a new one per tap.
	/// </summary>
	WaitForSeconds waitStart;

	/// <summary>
	/// Inclusive bounds of the window in which the reward panel can appear. Both are midnight
	/// values, so any time later on the last day already falls outside the window.
	/// </summary>
	private System.DateTime dateTimeMin;
	private System.DateTime dateTimeMax;

	private AudioSource audio;

	private void Awake()
	{
		instance = this;

		audio = GetComponent<AudioSource>();
		waitStart = new WaitForSeconds (.5f);

		// Caps rendering at 60 frames per second for the whole app.
		Application.targetFrameRate = 60;

        yes.onClick.AddListener(() =>
        {
            YesClick();
        });

        no.onClick.AddListener(() =>
        {
            NoClick();
        });

		tapToPlay.onClick.AddListener (() => {
			TapToPlay();
		});

		btnReceiveVN.onClick.AddListener (() => {
			ClickReceiveVietNam();
		});
	}

	private void Start()
	{
		// Requests interstitial slots 1 through 10 up front, passing false as the second argument
		// for each.
		SdkManager.Instance.AdsManager.LoadInterstitial(1, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(2, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(3, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(4, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(5, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(6, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(7, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(8, false);
		SdkManager.Instance.AdsManager.LoadInterstitial(9,false);
		SdkManager.Instance.AdsManager.LoadInterstitial(10, false);

		StartCoroutine (WaitShowStart ());


        SoundController.instance.PlaySound(8);

        // Hidden here and re-enabled by WaitShowStart, so play cannot be tapped before the
        // animator reference that Wait uses has been set.
        tapToPlay.gameObject.SetActive(false);

        dateTimeMin = new System.DateTime (2017, 9, 1);
		dateTimeMax = new System.DateTime (2017, 9, 4);
        // Ten tips and five slogans are stored in shared Constants arrays; Vietnamese devices get
        // localized text and all others get English.
        Constants.listTip = new string[10];
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            Constants.listTip[0] = StringManager.Vn_Tip1;
            Constants.listTip[1] = StringManager.Vn_Tip2;
            Constants.listTip[2] = StringManager.Vn_Tip3;
            Constants.listTip[3] = StringManager.Vn_Tip4;
            Constants.listTip[4] = StringManager.Vn_Tip5;
            Constants.listTip[5] = StringManager.Vn_Tip6;
            Constants.listTip[6] = StringManager.Vn_Tip7;
            Constants.listTip[7] = StringManager.Vn_Tip8;
            Constants.listTip[8] = StringManager.Vn_Tip9;
            Constants.listTip[9] = StringManager.Vn_Tip10;
        }
        else
        {
            Constants.listTip[0] = "USE SAVE ME TO CONTINUE THE ADVENTURE";
            Constants.listTip[1] = "THE SHIELD POWER UP PROTECTS YOU FOR A CERTAIN TIME";
            Constants.listTip[2] = "YOU CAN SWITCH BETWEEN LEFT OR RIGHT HANDED IN CONFIG";
            Constants.listTip[3] = "YOU SHOULD UPGRADE YOUR HERO TO HIGHER LEVELS THROUGHT THE UPGRADE BUTTON";
            Constants.listTip[4] = "FIND MORE POWER UP AND SPEED UP ON MISSIONS";
            Constants.listTip[5] = "PLAY ON EVERYDAY TO CLAIM AMAZING REWARDS";
            Constants.listTip[6] = "DON'T FORGET TO SPIN THE WHEEL EVERY 10 MINUTES";
            Constants.listTip[7] = "MORE FUN WITH SCREENSHOT BUTTON";
            Constants.listTip[8] = "BEST SCORE IS THE TOTAL BEST SCORE OF ALL LEVELS";
            Constants.listTip[9] = "UPGRADE YOUR HERO TO BE STRONGER";
        }
        Constants.listSlogan = new string[5];
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            Constants.listSlogan[0] = "CHINH PHỤC VŨ TRỤ";
            Constants.listSlogan[1] = "KẾT NỐI VỚI TÀU VŨ TRỤ VỆ TINH";
            Constants.listSlogan[2] = "CỨU LẤY THẾ GIỚI";
            Constants.listSlogan[3] = "THẾ LỰC BÓNG TỐI ĐANG TRỖI DẬY";
            Constants.listSlogan[4] = "KHÁM PHÁ THIÊN HÀ";
        }
        else
        {
            Constants.listSlogan[0] = "CONQUER THE UNIVERSE";
            Constants.listSlogan[1] = "JOIN OUR SUPERHERO LEAGUE";
            Constants.listSlogan[2] = "SAVE THIS PLANET";
            Constants.listSlogan[3] = "DARK FORCE RISING";
            Constants.listSlogan[4] = "EXPLORE NEW WAYS";
        }

		// The panel appears only inside the date window and while the reward flag is still 0.
		// ClickReceiveVietNam sets the flag to 1, so the panel does not return on later launches.
		if(System.DateTime.Now >= dateTimeMin && System.DateTime.Now <= dateTimeMax && Constants.GetReceiveVietNam() == 0)
		{
			happyVietNam.SetActive (true);
		}
    }

    IEnumerator WaitShowStart()
    {
        yield return new WaitForSeconds(1f);
        bgSpine.SetActive(true);
        // Caches the Animator that Wait drives; anim is only valid after this line runs.
        anim = bgSpine.GetComponent<Animator>();
		instructionText.SetActive (true);

		tapToPlay.gameObject.SetActive(true);

	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            audio.Play ();
			// If the reward panel is visible, Escape closes it without granting the bonus;
			// otherwise Escape opens the quit dialog.
			if(happyVietNam.activeInHierarchy == true)
			{
				CloseVietNam ();
			}
			else
			{
				quitPanel.SetActive(true);
			}
        }
    }

    IEnumerator Wait()
    {
		anim.SetBool ("isStart", true);
		
		yield return waitStart;

		// SCENE is assigned before the switch so it already holds "Menu" when the loading scene
		// starts.
		LoadingScreen.SCENE = "Menu";
		SceneManager.LoadScene("Loading");
    }

	public void ClickReceiveVietNam()
	{
		audio.Play ();
		// Adds 200 to the stored crystal count (for example, 150 becomes 350), then records the
		// claim so it is granted only once.
		int curCrystal = Constants.GetCrystal() + 200;
		Constants.SetCrystal(curCrystal);
		Constants.SetReceiveVietNam (1);
		happyVietNam.SetActive (false);
	}

	public void CloseVietNam()
	{
		happyVietNam.SetActive (false);
	}

    public void TapToPlay()
    {
		instructionText.SetActive (false);
        StartCoroutine(Wait());
    }

    public void YesClick()
    {
        quitPanel.SetActive(false);
        Application.Quit();
    }

    public void NoClick()
    {
        quitPanel.SetActive(false);
    }
}

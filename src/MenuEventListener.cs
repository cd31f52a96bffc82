/*
 * Runs the main menu: it wires every menu button in Awake, loads persisted currency, energy and
 * plane state into the shared Constants values, and keeps the top bar, plane card and lock
 * controls in step with that state. Most actions end by calling UpdateText, CheckActive or
 * CheckLockPlane, so those three are the refresh points after any change to gold, crystal, energy
 * or plane ownership. A hardware back press goes through Back2Click, which closes only the first
 * open panel in a fixed priority chain. Cloud save, save conflicts, online login and ad rewards
 * arrive as callbacks registered in Start; each writes into Constants and then reruns the same
 * refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Text;
using Facebook.Unity;
using com.miralio.sdkminigame;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.PlayerData;
using ALLATRO.Sdk.Services.Interfaces;

/// <summary>
/// Scene-level menu controller; one live copy is reachable through the static instance, which Awake
/// sets. The current plane id, Constants.currentPlane, is one-based, so every per-plane lookup
/// below indexes with currentPlane - 1.
/// </summary>
public class MenuEventListener : MonoBehaviour
{
    //**** REGION: VARIABLE
    #region VARIABLE
        public static MenuEventListener instance;

        //Prepare button
        public Button fight, buyPlane, back, coinBtn, crystalBtn, energyBtn
                    , btnSetting, btnMoreGame, onlineGift, RankingButton, DailyRankingButton, ShareButton
                        , upgrade
                            , btnLevelOffer, btnRegister, btnMarket;

        /// <summary>
        /// Shown while the leaderboard account is not registered; GetUserRequest switches it from
        /// the cached flag and again from the server reply.
        /// </summary>
        public GameObject registerControl;

        public Button restorePurchase;

        public Button hackGold;
        public Button hackLevel;
        public Button spinWheel;
        public Button btnCloseLeaderboard, btnCloseDailyLeaderboard;

        public GameObject unlockgems;
        public Button unlockgems_f;

        public GameObject[] mainUpdate;
        public ShowPlaneAnim[] mainObject;
        public GameObject[] mainSpaceShip;
        public GameObject[] spSpaceShip1, spSpaceShip2;

        //Text
        public Text txtCoin, txtCrystal, txtEnergy, txtCounter;
        //Sprite
        public Sprite btnEnable, btnDisable;
        public GameObject upgradeExplosion;
        public Text timeCountVip;
        public GameObject NamePlane;
        public Text txtCardRequire, txtTier;
        public Image imgCard;
        public List<GameObject> listRank;
        public List<Sprite> listSpriteCard;
        public GameObject panelUpgradeRank, cardRequire;
        private Text txtNamePlane;

        //Menu control
        public GameObject showCanvas, itemCanvas, archiementPanel
                            , slideCanvas, fx, LastCanvas, LastUpgradeCanvas, posMainSelected
                                , canvasTop, spinWheelObject, panelInfo
                                    , canvasInfo, panelSetting, panelSkipTime;
        public Button btnInfo;
        public DailyMission dailyMissionPanel;
        public GameObject dailyOfferPanel;
        public GameObject dailyRewardPanel;
        public GameObject boxPanel;
        public GameObject marketPanel;
        public GameObject leaderboardPanel;
        public GameObject dailyLeaderboardPanel;
        public GameObject registerPanel;

        Animator animTextName;
        private int count;
        /// <summary>
        /// True while the gold or crystal shop list is slid in; Back2Click uses it, together with
        /// isShopClick, to choose SetDefaultPanelGoldAndCrytal.
        /// </summary>
        public bool isShowPopupItem;
        private AudioSource audioSource;


        //Unlock control
        public GameObject lockPlane, buyBtn;
        public Text costPlane;
        /// <summary>
        /// True while the item canvas was opened through ItemClick; Back2Click uses it to return
        /// from the item canvas to either the home view or the upgrade view.
        /// </summary>
        public bool isShopClick;
        public GameObject popupUnlockPlane;

        public Text txtContentUnlock, txtDetailUnlock;
        public Button btnUnlock;
        private Image imgUnlock;

        public Button btnClockUnlock;

        public GameObject popupNotiLock;
        public Text txtNotiLock;
        public GameObject popupBuyPlane;
        public GameObject popupNotEnoughBuy;
        public GameObject popupSuccess10;
        public Text txtPopupNotBuy;
        public GameObject groupWaitUpgrade;
        private int countNotification;
        public Text indexNotification;

        private bool isUpgradeOpen;
        private CultureInfo cultures;

        public Image imgUpgrade;

        public GameObject rewardPanelDaily;

        public GameObject quitPanel;
        public Button yesQuit, noQuit;

        public GameObject panelOnlineGift;

        public Text txtTimeGift;

        public Text txtTimeSpin;
        public Text txtIndexSpin;
        public GameObject iconTimeSpin;

        public GameObject panelQuestDaily;

        public GameObject panelInviteRandom, popupRecommend, popupConfirmSpin;
        public Text txtContentInvite, txtContentVideo;
        public GameObject iconEnergy;
        public GameObject panelTurn;
        public GameObject luckyWheel;
        public Text txtTurn;
        /// <summary>
        /// isShowSpin is true while the spin wheel is open and blocks ShowRecommend and the shop
        /// list buttons; isWatchVideo is reset to false by Awake and by every CheckActive.
        /// </summary>
        public bool isWatchVideo, isShowSpin;
        StringBuilder strBuilder;
        public GameObject panelUpgradeItem;
        public GameObject popupGetPlane, popupLoadSaved, popUpConflict;
        public Button btnLoadSaved, btnCancelLoad;
        /// <summary>
        /// While true, the settings, daily offer and capture buttons do nothing, and Back2Click
        /// does not close the spin wheel.
        /// </summary>
        public bool isClick;
        /// <summary>
        /// Set by FightClick just before the scene change so that Update stops sending Escape
        /// presses to Back2Click during the transition.
        /// </summary>
        private bool isBackClick;

		/// <summary>
		/// Tints for the upgrade button (fully opaque versus 0.4 alpha when the plane is locked)
		/// and for the unlock result text; all four are filled in Awake.
		/// </summary>
		Color colorUpgrade1, colorUpgrade04, colorNotiLock1, colorNotiLock2;

        public Text costBuyThunder;

        public ScrollSnapRect planeScroller;

        public GameObject bgShop;
        public GameObject listGold, listCrystal;
        private Animator animListGold;
        private Animator animListCrystal;
        public GameObject popupNotEnough;

        public Button btnCloseGold, btnCloseCrytal;
        public Text txtPriceEnergy;
        public Sprite enableBtnEnegry, disableBtnEnegry;
        public Image btnEnegry;

        public GameObject panelKyNiem;
        /// <summary>
        /// Tap counter for ClickKyNiem; it resets to zero each time the panel opens.
        /// </summary>
        private int countKyNiem;

        //UI control item
        public GameObject tabMissile, btnUpgradeItem, btnCloseInfo, btnUpgradeGold, btnBox;
        //UI control box
        public GameObject btnOpenBoxFree, btnOpenBoxFree2, btnAcceptBox, btnCloseBox;
        public GameObject cardRewardBox;

        public GameObject panelGiftCode;
    #endregion

    public MenuEventListener()
    {

    }

    void OnApplicationFocus(bool isFocus)
    {
    }

     void Awake()
    {
        // The shop list animators are cached once here, because GoldClick, CrystalClick and the
        // close handlers replay their states on every tap.
        animListGold = listGold.GetComponent<Animator>();
        animListCrystal = listCrystal.GetComponent<Animator>();

		colorUpgrade1 = new Color(1,1,1,1);
		colorUpgrade04 = new Color(1, 1, 1, 0.4f);

		colorNotiLock1 = new Color(247f,255f,0f,1f);
		colorNotiLock2 = new Color(255f, 0f, 0f, 1f);

        isClick = false;
        btnLoadSaved.onClick.AddListener(() => { LoadSaved(); });
        btnCancelLoad.onClick.AddListener(() => { CancelLoad(); });

        isWatchVideo = false;
        // Unpauses audio only when the stored sound pref is 1; here a missing pref reads as 0,
        // while OnEnable reads a missing pref as 1.
        if (AudioListener.pause && PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
        #region COMPONENT FIND
        imgUnlock = btnUnlock.GetComponent<Image>();
        strBuilder = new StringBuilder();
        cultures = CultureInfo.CreateSpecificCulture("el-GR");
		
        #endregion
        // The slide canvas is forced on before instance is published and before any listener can
        // fire.
        slideCanvas.SetActive(true);
		instance = this;

        #region HOME CONTROL
        // Listeners are attached once per Awake; a click calls the handler named in the lambda,
        // and the handler checks its own guards.
        fight.onClick.AddListener(() => { FightClick(); });
        buyPlane.onClick.AddListener(() => { BuyPlaneClick(); });
        back.onClick.AddListener(() => { Back2Click(); });

        //unlock gems
        unlockgems_f.onClick.AddListener(() => {BuyPlanegemsClick(); });
        btnInfo.onClick.AddListener(() => { ShowInfo(); });

        spinWheel.onClick.AddListener(() => { ShowSpinWheel(); });
        btnMarket.onClick.AddListener(() => { ClickMarket(); });

        btnCloseLeaderboard.onClick.AddListener(() => { CloseLeaderboard(); });
        btnCloseDailyLeaderboard.onClick.AddListener(() => { CloseDailyLeaderboard(); });
        // The energy button opens the recommend popup for energy; ShowRecommend itself skips this
        // while the spin wheel is open.
        energyBtn.onClick.AddListener(() => { ShowRecommend(RewardedAdsType.ENERGY); });
        coinBtn.onClick.AddListener(() => { GoldClick(); });
        crystalBtn.onClick.AddListener(() => { CrystalClick(); });
        btnCloseGold.onClick.AddListener(() => { CloseGoldClick(); });
        btnCloseCrytal.onClick.AddListener(() => { ColseCrystalClick(); });

        btnSetting.onClick.AddListener(() => { ShowSetting(); });

        btnClockUnlock.onClick.AddListener(() => { ClosePopupUnlock(); });
        btnUnlock.onClick.AddListener(() => { UnlockClick(); });
        
        RankingButton.onClick.AddListener(() => { ShowLeaderboards(); });
        DailyRankingButton.onClick.AddListener(()=>{ShowDailyLeaderboards();});

        upgrade.onClick.AddListener(() => { UpgradeClick(); });
        #endregion

        #region QUIT CONTROL
        yesQuit.onClick.AddListener(() => { YesClick(); });
        noQuit.onClick.AddListener(() => { NoClick(); });
        #endregion

        // Copies the persisted values into the shared Constants fields. Everything drawn later
        // reads these fields, so this copy must run before UpdateText and CheckActive.
        Constants.lastCoin.Value = Constants.GetGold();
        Constants.lastCrystal.Value = Constants.GetCrystal();
        Constants.energyToPlay.Value = Constants.GetEnergy();
        Constants.levelMissile.Value = Constants.GetLevelMissile();
        Constants.levelSupport.Value = Constants.GetLevelSupport();
        Constants.levelShield.Value = Constants.GetLevelShield();

        Constants.countSpin = Constants.GetCountSpin();

        Constants.totalRocketClick.Value = Constants.GetRocket();
        Constants.totalSupportClick.Value = Constants.GetSupport();
        Constants.totalShieldClick.Value = Constants.GetShield();

        txtNamePlane = NamePlane.GetComponent<Text>();

        // First draw of the top bar; UpdateTxtCounter(0) shows 00:00 when energy is below 100 and
        // hides the counter otherwise.
        UpdateText();
        UpdateTxtCounter(0);
        UpdateTextSpin();

        // When PlaneFull is set, all twelve plane slots (indices 0 to 11) are marked unlocked
        // before any lock check runs.
        if (Constants.PlaneFull)
        {
            for(int i = 0; i < 12; i++)
            {
                Constants.SetLockPlane(i, 1);
            }
        }

        // The restore purchase button is visible only when the player is running on iPhone.
        restorePurchase.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);

        LoadJson.instance.LoadJsonDataLevelNewTrial();
        // For a logged-in user with typeuser 1, the info button shows their avatar. A cached image
        // file is used when present; otherwise it is fetched through FacebookManager, and the
        // fetched texture is saved so the next Awake finds the cached file.
        if (PlayerDataManager.Instance.mPlayer.userid.Length > 0 && PlayerDataManager.Instance.mPlayer.typeuser == 1)
        {
            bool hasIconUser = FileHandler.isExist(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat");
            if (hasIconUser)
            {
                // The 70x70 size is only a starting size, because LoadImage resizes the texture to
                // the stored image, and the sprite rect is then built from the resulting width and
                // height.
                Texture2D tempIconUser = new Texture2D(70, 70);
                tempIconUser.LoadImage(FileHandler.readBytes(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat"));
                btnInfo.transform.GetComponent<Image>().sprite = Sprite.Create(tempIconUser, new Rect(0, 0, tempIconUser.width, tempIconUser.height), Vector2.zero);
            }
            else
            {
                FacebookManager.instance.LoadAvatar(PlayerDataManager.Instance.mPlayer.userid, (pictrue) => {
                    Debug.Log("online showinfo6");
                    if (pictrue.Texture != null)
                    {
                        Debug.Log("online showinfo7");
                        btnInfo.transform.GetComponent<Image>().sprite = Sprite.Create(pictrue.Texture, new Rect(0, 0, pictrue.Texture.width, pictrue.Texture.height), Vector2.zero);
                        SocialController.instance.SaveTextureInLocal(pictrue.Texture);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Every fifth call opens panelKyNiem and resets the counter. Example: taps 1 to 4 only raise
    /// countKyNiem, tap 5 shows the panel and sets it back to 0.
    /// </summary>
    public void ClickKyNiem()
    {
        countKyNiem++;
        if (countKyNiem >= 5)
        {
            panelKyNiem.SetActive(true);
            countKyNiem = 0;
        }
    }

    public void CloseKyNiem()
    {
        panelKyNiem.SetActive(false);
    }

	public void CloseLeaderboard()
	{
		this.leaderboardPanel.SetActive(false);
	}

	public void CloseDailyLeaderboard()
	{
		this.dailyLeaderboardPanel.SetActive(false);
	}

	public void OpenRegisterPanel()
	{
		this.registerPanel.SetActive(true);
	}

    /// <summary>
    /// Clears the gift flag on SocialController when this menu is destroyed; unlike OnDisable, it
    /// does not check that instance for null first.
    /// </summary>
    void OnDestroy()
    {
        SocialController.instance.checkActiveSceneGift = false;
    }

    //check plane
    public void CheckLockPlane(int id)
    {
        // Sets the buy, unlock, fight and upgrade controls for plane id, which is one-based.
        // Planes below 2 are always drawn as owned, and for higher ids GetLockPlane(id - 1) == 0
        // means locked. Example: id 3 reads slot 2, and the gem price comes from cost_gems[2].
        lockPlane.SetActive(false);

        if (id >= 2)
        {
            if (Constants.GetLockPlane(id - 1) == 0)
            {
                costPlane.text = "UNLOCK";
                // Writes the gem price onto the first child label of the gem unlock button.
                unlockgems_f.transform.GetChild(0).GetComponent<Text>().text = (LoadJsonUpgrade.instance.cost_gems [id - 1])+""; 
                lockPlane.SetActive(true);
                buyPlane.gameObject.SetActive(true);
                buyBtn.SetActive(true);
                unlockgems.SetActive(true);
                unlockgems_f.gameObject.SetActive(true);
                fight.gameObject.SetActive(false);
                imgUpgrade.color = colorUpgrade04;
                cardRequire.SetActive(true);
                // On a locked plane, the card buy button and its frame are moved to one fixed
                // local position.
                buyPlane.transform.localPosition = new Vector3 (105,-209,0);
                buyBtn.transform.localPosition = new Vector3 (105,-209,0);
            }
            else
            {
                // Brings the card requirement box back, because CheckItemContent hides it when a
                // plane is at the top rank.
                if(!cardRequire.activeInHierarchy)
                {
                    cardRequire.SetActive(true);
                }
                lockPlane.SetActive(false);
                buyPlane.gameObject.SetActive(false);
                buyBtn.SetActive(false);
                unlockgems.SetActive(false);
                unlockgems_f.gameObject.SetActive(false);
                fight.gameObject.SetActive(true);
                imgUpgrade.color = colorUpgrade1;
            }
        }
        else if (id < 2)
        {
            if(!cardRequire.activeInHierarchy)
            {
                cardRequire.SetActive(true);
            }
            lockPlane.SetActive(false);
            buyPlane.gameObject.SetActive(false);
            buyBtn.SetActive(false);
            unlockgems.SetActive(false);
            unlockgems_f.gameObject.SetActive(false);
            fight.gameObject.SetActive(true);
            imgUpgrade.color = colorUpgrade1;
        }
    }
    /// <summary>
    /// Flags SocialController so gift handling knows the menu scene is active; OnDisable and
    /// OnDestroy clear the flag again.
    /// </summary>
    void OnEnable()
    {
        if (SocialController.instance != null)
        {
            SocialController.instance.checkActiveSceneGift = true;
        }
        // Both shop lists are turned on so that their animators can play the slide states later.
        listGold.SetActive(true);
        listCrystal.SetActive(true);
        if (AudioListener.pause && PlayerPrefs.GetInt("sound",1) == 1)
		{
			AudioListener.pause = false;
		}
    }

    void OnDisable()
    {
        if (SocialController.instance != null)
        {
            SocialController.instance.checkActiveSceneGift = false;
        }
    }

    /// <summary>
    /// Two seconds after Start, grants free cards once per time window. During hours 7 to 10 it
    /// gives 10 cards, and during hours 17 to 19 it gives 15 cards. Each window has its own claimed
    /// flag, so a window pays out only while its flag is 0.
    /// </summary>
    IEnumerator WaitReceiveCards()
    {
        yield return new WaitForSeconds(2); // delay in seconds
        if (DateTime.Now.Hour >= 7 && DateTime.Now.Hour < 11)
        {
            if (Constants.GetReceiveCard1() == 0)
            {
                // Collects the plane indices 0 to 11 whose drop value is nonzero for the stage row
                // picked from the completed level. Example: with GetLevelCompleted() = 5 it reads
                // stageList[4], and at 1 or lower it reads stageList[1]. The random pick below
                // needs at least one nonzero entry.
                List<int> listChosen = new List<int>();
                for (int i = 0; i < 12; i++)
                {
                    if (Constants.GetLevelCompleted() > 1)
                    {
                        if (LoadJson.instance.dropCard.stageList[Constants.GetLevelCompleted() - 1].dropCard[i] != 0)
                        {
                            listChosen.Add(i);
                        }
                    }
                    else
                    {
                        if (LoadJson.instance.dropCard.stageList[1].dropCard[i] != 0)
                        {
                            listChosen.Add(i);
                        }
                    }
                    
                }
                int planeIndex = listChosen[UnityEngine.Random.Range(0, listChosen.Count)];
                // Adds the cards to the chosen plane, refreshes the plane card, and only then sets
                // the window flag so that the grant is not repeated.
                int result = Constants.GetCardCollectPlane(planeIndex) + 10;
                Constants.SetCardCollectPlane(planeIndex, result);
                DialogSocial.instance.ShowDialog("[7h-10h] Receiced 10 " + LoadJsonUpgrade.instance.namePlane[planeIndex] + " cards successful!");
                CheckItemContent();
                Constants.SetReceiveCard1(1);
            }
        }
        else if (DateTime.Now.Hour >= 17 && DateTime.Now.Hour < 20)
        {
            if (Constants.GetReceiveCard2() == 0)
            {
                List<int> listChosen = new List<int>();
                for (int i = 0; i < 12; i++)
                {
                    if (Constants.GetLevelCompleted() > 1)
                    {
                        if (LoadJson.instance.dropCard.stageList[Constants.GetLevelCompleted() - 1].dropCard[i] != 0)
                        {
                            listChosen.Add(i);
                        }
                    }
                    else
                    {
                        if (LoadJson.instance.dropCard.stageList[1].dropCard[i] != 0)
                        {
                            listChosen.Add(i);
                        }
                    }
                    
                }
                int planeIndex = listChosen[UnityEngine.Random.Range(0, listChosen.Count)];
                int result = Constants.GetCardCollectPlane(planeIndex) + 15;
                Constants.SetCardCollectPlane(planeIndex, result);
                DialogSocial.instance.ShowDialog("[17h-20h] Receiced 15 " + LoadJsonUpgrade.instance.namePlane[planeIndex] + " cards successful!");
                CheckItemContent();
                Constants.SetReceiveCard2(1);
            }
        }
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so it can rely on LoadJson, the tutorial
    /// controllers and SocialController having published their instances.
    /// </summary>
    void Start()
    {
        Constants.loseCount = 0;
        // Registers this menu for cloud data load, save and conflict callbacks, and for more-games
        // panel events and ad rewards; OnAdReward adds coins.
        SdkManager.Instance.PlayerDataManager.RegisterListener(OnLoad, OnSave, OnDataConflict);
        SdkManager.Instance.MoreGamesManager.RegisterListener(null, null, OnMoreGamePanelOpening, OnMoreGamePanelClosed, null, OnAdReward);
        LoadMoreGame();

        StartCoroutine(WaitReceiveCards());
        
        // Stores the larger of the local total high score and the best score reported by
        // SocialController, so neither source can lower the stored value.
        if(Constants.GetTotalHighScore() > SocialController.instance.GetBestScoreReal())
        {
            Constants.SetTotalHighScore(Constants.GetTotalHighScore());
        }
        else
        {
            Constants.SetTotalHighScore(SocialController.instance.GetBestScoreReal());
        }
        StartCoroutine(SocialController.instance.SendGiftStart());
        StartCoroutine(GetUserRequest());

        ShareButton.onClick.AddListener(() => { SocialController.instance.ChoseShare(); });
        count = 0;
		audioSource = GetComponent<AudioSource>();
        isShowPopupItem = false;

        // Draws the current plane's lock state, stats and card before choosing which canvas to
        // show.
        CheckActive();

        // isShowUpgrade is a one-shot request, set outside this file, to open straight into the
        // upgrade canvas; it is cleared here once it has been used.
        if (!Constants.isShowUpgrade)
        {
            showCanvas.SetActive(true);
            itemCanvas.SetActive(false);
        }
        else
        {
            LastUpgradeCanvas.SetActive(true);
            itemCanvas.SetActive(false);
            showCanvas.SetActive(false);
            LastCanvas.SetActive(false);
            UIUpgradeControl.instance.SetAnimationMain();
            IndexPlaneUpdate.instance.SetInfoIndex();
            isUpgradeOpen = true;
            Constants.isShowUpgrade = false;
        }

        if (Constants.GetLevelCompleted() <= 1)
        {
            TutorialController.instance.CheckTutorial();
        }
        UITutorialController.instance.GetObjectTutorial();
        TutorialController.instance.CheckTutorialLevel3();
        TutorialController.instance.CheckTutorialLevel4();
        TutorialController.instance.CheckTutorialOpenBox();
        TutorialController.instance.CheckTutorialFirst();
        // Shows at most one event popup. It requires stateShowEvent 0, a non-empty event list and
        // the pref lan_dau_tien equal to -1. The event type is 1 on a Vietnamese system language
        // and 0 otherwise, and only the first event of that type is tried; stateShowEvent becomes
        // 1 only if MyEventControl.show returns true.
        if (FIRhelper.Instance.stateShowEvent == 0 && FIRhelper.Instance.listEvent.Count > 0 && PlayerPrefs.GetInt("lan_dau_tien") == -1)
        {
            int index;
            if(Application.systemLanguage == SystemLanguage.Vietnamese){
                index = 1;
            }else{
                index = 0;
            }
            
            for (int i = 0; i < FIRhelper.Instance.listEvent.Count; i++)
            {
                if(FIRhelper.Instance.listEvent[i].type == index){
                    if(MyEventControl.show(FIRhelper.Instance.listEvent[i])){
                        FIRhelper.Instance.stateShowEvent = 1;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// First shows or hides the register control from the cached flag. It then asks the leaderboard
    /// server about this token, where HTTP 200 means registered and anything else means not
    /// registered, and redraws the control from the new flag.
    /// </summary>
    IEnumerator GetUserRequest()
    {
        // Send registered status request to server
        if (Constants.GetIsRegistered())
        {
            registerControl.SetActive(false);
        }
        else
        {
            registerControl.SetActive(true);
            btnRegister.onClick.AddListener(()=>{OpenRegisterPanel();});
        }
		string getLeaderboard = "http://leaderboard.example//api/User/user?uuid=" + Constants.GetLeaderboardToken();
		using (UnityWebRequest webRequest = UnityWebRequest.Get(getLeaderboard))
        {
			yield return webRequest.SendWebRequest();
			if (webRequest.responseCode == 200)
			{
				Constants.SetIsRegistered(true);
			}
			else
			{
				Constants.SetIsRegistered(false);
			}

            // Listeners are removed before the button is set up again; otherwise, when the user is
            // still unregistered, the one added above and the one added below would both open the
            // panel.
            btnRegister.onClick.RemoveAllListeners();
            if (Constants.GetIsRegistered())
			{
				registerControl.SetActive(false);
			}
			else
			{
				registerControl.SetActive(true);
                btnRegister.onClick.AddListener(()=>{OpenRegisterPanel();});
			}
		}
    }

    /// <summary>
    /// Raises a per-session menu-visit counter. The first visit never qualifies; after that, only
    /// counts 2, 6, 10 and so on (count % 4 == 2) go on to TryToshowAds.
    /// </summary>
    bool CheckShowInterstitalAds()
    {
        Constants.goToMainMenuSceneTime += 1;
        if (Constants.goToMainMenuSceneTime <= 1)
        {
            return false;
        }

        if (Constants.goToMainMenuSceneTime % 4 == 2)
        {
            // rand runs from 1 to 100. Values 1 to 39 order the choices 1,2,3, values 40 to 69
            // order them 2,1,3, and 70 to 100 order them 3,1,2.
            var rand = UnityEngine.Random.Range(1, 101);
            if (rand < 40)
            {
                return TryToshowAds(1, 2, 3);
            }
            else if (rand < 70)
            {
                return TryToshowAds(2, 1, 3);
            }
            else
            {
                return TryToshowAds(3, 1, 2);
            }
        }
        else
        {
            return false;
        }
    }

    bool TryToshowAds(int firstChoice, int secondChoice, int thirdChoice)
    {
        return true;
    }

    public void CheckNotifiAchievement()
    {
        // Counts achievements 1 to 13 whose progress equals their requirement and whose claim pref
        // is 1. The pref key is one-based while the arrays are zero-based, so achievement index 0
        // reads claim1. The badge shows the count and hides at zero.
        Constants.countNotifiAchievement = 0;
        for (int i = 1; i <= 13; i++)
        {
            if (Constants.GetAchievementProcess(i - 1) == LoadJsonAchievement.instance.archiement.archiement[i - 1].require)
            {
                if(PlayerPrefs.GetInt("claim"+i) == 1)
                    Constants.countNotifiAchievement++;
            }
        }
        if(Constants.countNotifiAchievement >= 1)
        {
            indexNotification.gameObject.SetActive(true);
            indexNotification.text = Constants.countNotifiAchievement.ToString();
        }
        else
        {
            indexNotification.gameObject.SetActive(false);
        }
    }

    void ShowSetting()
    {
        if (!isClick)
        {
            panelSetting.SetActive(true);
        }
    }

    public void ClickMoreGame()
    {
        SdkManager.Instance.MoreGamesManager.ShowMoreGames();
    }

    private void LoadMoreGame()
    {
        SdkManager.Instance.MoreGamesManager.LoadMoreGames(0, 0, false);
    }

    /// <summary>
    /// The info panel opens only while the level offer panel is not showing.
    /// </summary>
    void ShowInfo()
    {
        if (!SocialController.instance.uiLevelOffer.panelLeveOffer.activeInHierarchy)
        {
            panelInfo.SetActive(true);
            TutorialController.instance.CheckTutorialLevel3();
        }
    }

    /// <summary>
    /// The spin button is a toggle. When the wheel is hidden it shows the wheel and hides the home
    /// canvases; when the wheel is already open it asks SpinWheel to cancel instead.
    /// </summary>
    void ShowSpinWheel()
    {
        if (!spinWheelObject.activeInHierarchy)
        {
            isShowSpin = true;
            luckyWheel.SetActive(true);
            panelTurn.SetActive(true);
            showCanvas.SetActive(false);
            LastCanvas.SetActive(false);
            spinWheelObject.SetActive(true);
        }
        else
        {
            SpinWheel.instance.SpinCancel();
        }
    }

    void ClickMarket()
    {
        marketPanel.SetActive(true);
    }

    void ClickDailyOffer()
    {
        if (!isClick)
        {
            PopupOfferController.instance.ShowOffer();
        }
    }

    void ShowAchievement()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    void ShowLeaderboards()
    {
        this.leaderboardPanel.SetActive(true);
    }
    
    void ShowDailyLeaderboards()
    {
        this.dailyLeaderboardPanel.SetActive(true);
    }

    void HackGold()
    {
    }

    void HackLevelFull()
    {
    }

    public void CheckActive()
    {
        isWatchVideo = false;

        CheckLockPlane((int)Constants.currentPlane);
        IndexPlane.instance.SetInfoIndex();

        NamePlane.SetActive(false);
        CheckSpaceShip((int)Constants.currentPlane);
        CheckItemContent();
        NamePlane.SetActive(true);
    }

    private void CheckSpaceShip(int index)
    {
    }

    /// <summary>
    /// Switches to the item canvas with the top tab set to energy. isShopClick tells Back2Click to
    /// restore the home or upgrade view from here.
    /// </summary>
    public void ItemClick()
    {
        isShopClick = true;
        LastCanvas.SetActive(false);
        showCanvas.SetActive(false);
        LastUpgradeCanvas.SetActive(false);
        itemCanvas.SetActive(true);
        Constants.TypeTabTop = RewardedAdsType.ENERGY;
    }

    /// <summary>
    /// Fills the recommend popup for the given reward type. For energy, the crystal price grows
    /// with the stored purchase count: 0 to 1 buys cost 10, 2 to 5 cost 20, 6 to 9 cost 40, and 10
    /// or more cost 60. Example: after 3 purchases it shows 20. CheckStageImageButton uses the same
    /// tiers.
    /// </summary>
    void ShowRecommend(RewardedAdsType type)
    {
        if (!isShowSpin)
        {
            switch (type)
            {
                case RewardedAdsType.GOLD:
                    Constants.TypeTabTop = type;
                    txtContentInvite.text = "Receive 500 gold";
                    txtContentVideo.text = "Receive gold";
                    iconEnergy.SetActive(false);
                    break;
                case RewardedAdsType.CRYSTAL:
                    Constants.TypeTabTop = type;
                    txtContentInvite.text = "Receive 5 crystals";
                    txtContentVideo.text = "Receive crystals";
                    iconEnergy.SetActive(false);
                    break;
                case RewardedAdsType.ENERGY:
                    Constants.TypeTabTop = type;
                    int countBuy = PlayerPrefs.GetInt("NumberBuyEnergy");
                    if (countBuy < 2)
                    {
                        txtPriceEnergy.text = "10";
                    }
                    else if (countBuy < 6)
                    {
                        txtPriceEnergy.text = "20";
                    }
                    else if (countBuy < 10)
                    {
                        txtPriceEnergy.text = "40";
                    }
                    else
                    {
                        txtPriceEnergy.text = "60";
                    }
                    break;
            }
            popupRecommend.SetActive(true);
        }
    }

    /// <summary>
    /// When the box tutorial is active, its step is advanced before the box panel opens.
    /// </summary>
    public void ClickBox()
    {
        if (TutorialController.instance.isTutorialBox)
        {
            TutorialController.instance.CheckTutorialOpenBox();
        }
        boxPanel.SetActive(true);
    }

    /// <summary>
    /// Starts an endless run on a fixed level 10 with the current plane, provided the plane is
    /// owned and no level offer is showing. The plane's attack, defend and energy are read from the
    /// upgrade table at its stored level and published through Constants before the Loading scene
    /// takes over.
    /// </summary>
    void trialClick()
    {
        Constants.isplayonline.Value = 0;
        if (Constants.GetLockPlane((int)Constants.currentPlane - 1) == 1)
        {
            if (!SocialController.instance.uiLevelOffer.panelLeveOffer.activeInHierarchy)
            {

                if ((int)Constants.energyToPlay >= 0)
                {
                    UpdateText();
                    Constants.SaveEnergy();
                    Constants.isEnless.Value = 1;
                    Constants.isplayonline.Value = 0;
                    int levelPlane = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
                    Constants.attackPlane.Value = LoadJsonUpgrade.instance.GetAttackPlaneByLevel(levelPlane);
                    Constants.defendPlane.Value = LoadJsonUpgrade.instance.GetDefendPlaneByLevel(levelPlane);
                    Constants.energyPlane.Value = LoadJsonUpgrade.instance.GetEnergyPlaneByLevel(levelPlane);
                    int level = 10;
                    Constants.currentLevel.Value = level;
                    Constants.levelLose = (int)Constants.currentLevel;
                    LoadJsonQuest.instance.LoadJsonDataQuest("QuestLevel" + level.ToString());
                    LoadingScreen.SCENE = "GamePlay";
                    Application.LoadLevel("Loading");
                }
                else
                {
                    DialogSocial.instance.ShowDialog("Not enough Energy to play!");
                }
            }
        }
        else
        {
            DialogSocial.instance.ShowDialog("Unlock hero to play!");
        }
    }

    /// <summary>
    /// Clears the endless and online mode flags and publishes the current plane's attack, defend
    /// and energy for its level before leaving for level selection. isBackClick is set so that
    /// Update ignores Escape during the transition.
    /// </summary>
    void FightClick()
    {
        Constants.isEnless.Value = 0;
        Constants.isplayonline.Value = 0;
        if (!SocialController.instance.uiLevelOffer.panelLeveOffer.activeInHierarchy)
        {
            if (TutorialController.instance.isTutorialLevel3 || TutorialController.instance.isTutorialLevel4)
            {
                TutorialController.instance.CheckTutorialLevel3();
                TutorialController.instance.CheckTutorialLevel4();
            }
            int levelPlane = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
            Constants.attackPlane.Value = LoadJsonUpgrade.instance.GetAttackPlaneByLevel(levelPlane);
            Constants.defendPlane.Value = LoadJsonUpgrade.instance.GetDefendPlaneByLevel(levelPlane);
            Constants.energyPlane.Value = LoadJsonUpgrade.instance.GetEnergyPlaneByLevel(levelPlane);
            isBackClick = true;
            LoadingScreen.SCENE = "SelectLevel";
            if (SceneFading.Instance != null)
            {
                SceneFading.Instance.LoadLevel("SelectLevel");
            }
            else
            {
                SceneManager.LoadScene("SelectLevel");
            }
            if (SceneFading.Instance != null)
            {
                SceneFading.Instance.LoadLevel("SelectLevel");
            }
            else
            {
                LoadingScreen.SCENE = "SelectLevel";
                SceneManager.LoadScene("Loading");
            }
        }
    }

    #region UNLOCK CLICK BOUGHT PLANE
    /// <summary>
    /// Unlocks the current plane for its crystal price from cost_gems, indexed by currentPlane - 1.
    /// The plane is marked unlocked before the crystals are taken and saved. The redraw follows,
    /// and the rank panel is refreshed if it is open.
    /// </summary>
    public void BuyPlanegemsClick()
    {
        if (Constants.GetCrystal() >= (LoadJsonUpgrade.instance.cost_gems[(int)Constants.currentPlane - 1]))
        {
            Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
            Constants.AddCrystal(-(int)LoadJsonUpgrade.instance.cost_gems[(int)Constants.currentPlane - 1]);
            Constants.SaveCrystal();
            UpdateText();
            CheckActive();
            DialogSocial.instance.ShowDialog("Unlock hero successful!");
            if(panelUpgradeRank.activeInHierarchy)
            {
                UpgradeRankController.instance.SetInfo();
            }
        }
        else
        {
            DialogSocial.instance.ShowDialog("Not enough crystal to unlock!");
        }
    }
    /// <summary>
    /// Unlocks the current plane with cards. The requirement is the card count for its current
    /// rank, and the excess carries over. Example: 25 collected with 20 required unlocks the plane
    /// and leaves 5.
    /// </summary>
    public void BuyPlaneClick()
    {
        if(Constants.GetCardCollectPlane((int)Constants.currentPlane - 1) >= LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1)))
        {
            Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
            var result = Constants.GetCardCollectPlane((int)Constants.currentPlane - 1) - LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1));
            Constants.SetCardCollectPlane((int)Constants.currentPlane - 1, result);
            CheckActive();
            DialogSocial.instance.ShowDialog("Unlock hero successful!");
            if(panelUpgradeRank.activeInHierarchy)
            {
                UpgradeRankController.instance.SetInfo();
            }
        }
        else
        {
            DialogSocial.instance.ShowDialog("Not enough card to unlock!");
        }
    }
    #endregion

    #region CAPTURE SCREEN SHOT
    public void CaptureScreen()
    {
        if (!isClick)
        {
			Constants.isShareFromCaptureScreenShot = true;
        }
    }
    #endregion

    #region CLICK YES NO BUY
    /// <summary>
    /// Confirms a currency purchase. The plane's detail entry picks gold or crystal for the cost,
    /// and any other value unlocks it without charging.
    /// </summary>
    public void YesBuy()
    {
        Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
        popupBuyPlane.SetActive(false);
        Constants.GetStar();
        if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "gold")
        {
            Constants.AddCoin(-(int)LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1]);
            Constants.SaveCoin();
        }
        else if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "crystal")
        {
            Constants.AddCrystal(-(int)LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1]);
            Constants.SaveCrystal();
        }
        UpdateText();
        CheckLockPlane((int)Constants.currentPlane);
        DialogSocial.instance.ShowDialog("UNLOCK HERO SUCCESSFUL !");

        // Moves at most one plane-buying achievement forward, checked in order: progress slot 7 at
        // 0 saves step 8; slot 7 done with slot 8 at 0 saves step 9; slot 8 done with slot 9 at 0
        // saves step 10.
        if (Constants.GetAchievementProcess(7) == 0)
        {
            Constants.SaveAchievement1(8);
        }
        else if (Constants.GetAchievementProcess(7) == 1 &&
            Constants.GetAchievementProcess(8) == 0)
        {
            Constants.SaveAchievement1(9);
        }
        else if (Constants.GetAchievementProcess(8) == 1 &&
            Constants.GetAchievementProcess(9) == 0)
        {
            Constants.SaveAchievement1(10);
        }
    }

    public void NoBuy()
    {
        popupBuyPlane.SetActive(false);
    }

    public void YesGoShop()
    {
        ItemClick();
        popupNotEnoughBuy.SetActive(false);
    }

    public void NoGoShop()
    {
        popupNotEnoughBuy.SetActive(false);
    }
    #endregion

    #region UNLOCK CLICK
    /// <summary>
    /// The unlock button counts as available only while its image shows the btnEnable sprite. Plane
    /// 6 is excluded even then and gets no result popup, and the unlock popup closes in every case.
    /// </summary>
    public void UnlockClick()
    {
        if (imgUnlock.sprite == btnEnable)
        {
            if ((int)Constants.currentPlane != 6)
            {
                Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
                CheckLockPlane((int)Constants.currentPlane);

                popupNotiLock.SetActive(true);
                txtNotiLock.text = "UNLOCK SUCCESSFUL !";
                txtNotiLock.color = colorNotiLock1;
            }
        }
        else
        {
            popupNotiLock.SetActive(true);
            txtNotiLock.text = "UNLOCK UNSUCCESSFUL !";
            txtNotiLock.color = colorNotiLock2;
        }
        popupUnlockPlane.SetActive(false);
    }

    public void CloseNotiLock()
    {
        popupNotiLock.SetActive(false);
    }
    #endregion

    #region BACK CLICK

    /// <summary>
    /// Restores the home layout: show canvas, last canvas and top bar on, item and upgrade canvases
    /// off.
    /// </summary>
    void BackClick()
    {
        showCanvas.SetActive(true);
        itemCanvas.SetActive(false);
        LastCanvas.SetActive(true);
        LastUpgradeCanvas.SetActive(false);
        canvasTop.SetActive(true);
    }

    /// <summary>
    /// Handles the back button and Escape by closing only the first open panel found in this chain,
    /// so the order of the checks sets which overlay counts as topmost. While the tutorial's dark
    /// panel is up, back does nothing unless tutorial step stepTutorialLevel3[2] is visible.
    /// </summary>
    void Back2Click()
    {
        if (UITutorialController.instance.panelDark.activeInHierarchy
            && !UITutorialController.instance.stepTutorialLevel3[2].activeInHierarchy)
        {
            return;
        }
        audioSource.Play();
        if (RateAppControl.instance.popup.activeInHierarchy)
        {
            RateAppControl.instance.popup.SetActive(false);
        } 
        else if (SocialController.instance.uiLevelOffer.panelLeveOffer.activeInHierarchy)
        {
            SocialController.instance.uiLevelOffer.CloseOffer();
        }
        else if (SocialController.instance.panelEnoughRecommend.activeInHierarchy)
        {
            SocialController.instance.panelEnoughRecommend.SetActive(false);
        }
        else if (dailyOfferPanel.activeInHierarchy)
        {
            dailyOfferPanel.SetActive(false);
        }
        else if (marketPanel.activeInHierarchy)
        {
            marketPanel.SetActive(false);
        }
        else if (boxPanel.activeInHierarchy)
        {
            boxPanel.SetActive(false);
        }
        else if(panelUpgradeRank.activeInHierarchy)
        {
            panelUpgradeRank.SetActive(false);
        }
        else if (UIListItem.instance.popupSuccess.activeInHierarchy)
        {
            UIListItem.instance.popupSuccess.SetActive(false);
        }
        else if (UIListItem.instance.popupNotEnough.activeInHierarchy)
        {
            UIListItem.instance.popupNotEnough.SetActive(false);
        }
        else if (popupUnlockPlane.activeInHierarchy)
        {
            popupUnlockPlane.SetActive(false);
        }
        else if (SocialController.instance.popupReward.activeInHierarchy)
        {
            SocialController.instance.popupReward.SetActive(false);
        }
        else if (PopupManager.instance.popup.activeInHierarchy)
        {
            PopupManager.instance.popup.SetActive(false);
        }
        else if (SocialController.instance.panelEnoughRecommend.activeInHierarchy)
        {
            popupUnlockPlane.SetActive(false);
        }
        else if (popupConfirmSpin.activeInHierarchy)
        {
            popupConfirmSpin.SetActive(false);
        }
        else if (panelSkipTime.activeInHierarchy)
        {
            panelSkipTime.SetActive(false);
        }
        else if (popupSuccess10.activeInHierarchy)
        {
            popupSuccess10.SetActive(false);
        }
        else if (popupNotiLock.activeInHierarchy)
        {
            popupNotiLock.SetActive(false);
        }
        else if (popupBuyPlane.activeInHierarchy)
        {
            popupBuyPlane.SetActive(false);
        }
        else if (popupNotEnoughBuy.activeInHierarchy)
        {
            popupNotEnoughBuy.SetActive(false);
        }
        else if (popupGetPlane.activeInHierarchy)
        {
            popupGetPlane.SetActive(false);
        }
        else if (panelUpgradeItem.activeInHierarchy)
        {
            // The upgrade item panel stays open while UIUpgradeItem reports its own click in
            // progress.
            if (UIUpgradeItem.instance != null && !UIUpgradeItem.instance.isClick)
            {
                panelUpgradeItem.SetActive(false);
            }
        }
        else if (!isShopClick && isShowPopupItem)
        {
            SetDefaultPanelGoldAndCrytal();
        }
        else if (archiementPanel.activeInHierarchy)
        {
            archiementPanel.SetActive(false);
        }
        else if (panelQuestDaily.activeInHierarchy)
        {
            // When a mission reward is still showing, it is closed through DailyMission first, so
            // that its after-claim handling runs before the quest panel hides.
            if (DailyMission.instance.missionReward.activeInHierarchy)
            {
                rewardPanelDaily.SetActive(false);
                DailyMission.instance.ClosePanelAfterReceived();
            }
            panelQuestDaily.SetActive(false);
        }
        else if (panelSetting.activeInHierarchy)
        {
            panelSetting.SetActive(false);
        }
        else if (popupRecommend.activeInHierarchy)
        {
            popupRecommend.SetActive(false);
        }
        else if (SocialController.instance.panelInviteFriendsRandom.activeInHierarchy)
        {
            SocialController.instance.InviteRandomClose();
        }
        else if (SocialController.instance.panelLoading.activeInHierarchy)
        {
            SocialController.instance.panelLoading.SetActive(false);
        }
        else if (SocialController.instance.panelChoseShareFeed.activeInHierarchy)
        {
            SocialController.instance.panelChoseShareFeed.SetActive(false);
        }
        else if (SocialController.instance.panelLeaderBoard.activeInHierarchy)
        {
            SocialController.instance.panelLeaderBoard.SetActive(false);
        }
        else if (SocialController.instance.panelShareShootScreen.activeInHierarchy)
        {
			// Clears the share-from-capture flag that CaptureScreen set, so that a later share
			// does not pick it up.
			Constants.isShareFromCaptureScreenShot = false;
            SocialController.instance.panelShareShootScreen.SetActive(false);
        }
        else if (SocialController.instance.panelShareTwitter.activeInHierarchy)
        {
            SocialController.instance.panelShareTwitter.SetActive(false);
        }
        else if (popupBuyPlane.activeInHierarchy)
        {
            popupBuyPlane.SetActive(false);
        }
        else if (popupNotEnoughBuy.activeInHierarchy)
        {
            popupNotEnoughBuy.SetActive(false);
        }
        else if (panelInfo.activeInHierarchy)
        {
            panelInfo.SetActive(false);
        }
        else if (panelOnlineGift.activeInHierarchy)
        {
            panelOnlineGift.SetActive(false);
        }
        else if (LastUpgradeCanvas.activeInHierarchy)
        {
            // Leaving the upgrade view returns to home; isUpgradeOpen is cleared so that a later
            // shop back press returns to home rather than to upgrade.
            TutorialController.instance.CheckTutorialLevel4();
            LastUpgradeCanvas.SetActive(false);
            showCanvas.SetActive(true);
            LastCanvas.SetActive(true);
            isUpgradeOpen = false;
        }
        else if (spinWheelObject.activeInHierarchy && !isClick)
        {
            panelTurn.SetActive(false);
            spinWheelObject.SetActive(false);
            LastCanvas.SetActive(true);
            showCanvas.SetActive(true);
            luckyWheel.SetActive(false);
            isShowSpin = false;
        }
        else if (isShopClick && itemCanvas.activeInHierarchy)
        {
            // A shop that was opened from home goes back to home and redraws the lock controls; a
            // shop opened from the upgrade view goes back to the upgrade view.
            if (!isUpgradeOpen)
            {
                showCanvas.SetActive(true);
                LastCanvas.SetActive(true);
                itemCanvas.SetActive(false);
                isShopClick = false;
                CheckLockPlane((int)Constants.currentPlane);

                // Brings the info canvas back when PopupManager recorded that it hid the upgrade
                // item, and clears that record.
                if (PopupManager.instance.isHideUpgradeItem)
                {
                    canvasInfo.SetActive(true);
                    PopupManager.instance.isHideUpgradeItem = false;
                }
            }
            else
            {
                itemCanvas.SetActive(false);
                isShopClick = false;
                LastUpgradeCanvas.SetActive(true);

                UIUpgradeControl.instance.SetAnimationMain();
            }
        }
        else if(leaderboardPanel.activeInHierarchy)
		{
			leaderboardPanel.SetActive(false);
		}
        else if (dailyLeaderboardPanel.activeInHierarchy)
		{
			dailyLeaderboardPanel.SetActive(false);
		}
    }
    #endregion

    void BackArchiement()
    {
        archiementPanel.SetActive(false);
        fx.SetActive(true);
        LastCanvas.SetActive(true);
    }

    #region UPGRADE
    /// <summary>
    /// The upgrade view opens for an owned plane, and plane 1 always counts as owned. Only one
    /// plane may be upgrading at a time: the stored upgrading name must be empty or match the name
    /// label that CheckItemContent wrote; otherwise a wait message shows instead.
    /// </summary>
    void UpgradeClick()
    {
        if (!SocialController.instance.uiLevelOffer.panelLeveOffer.activeInHierarchy)
        {
            if (Constants.GetLockPlane((int)Constants.currentPlane - 1) == 1 ||
                Constants.currentPlane.Value == 1)
            {
                if (Constants.GetNamePlaneUpgrade() == string.Empty || Constants.GetNamePlaneUpgrade() == txtNamePlane.text)
                {
                    LastUpgradeCanvas.SetActive(true);
                    itemCanvas.SetActive(false);
                    showCanvas.SetActive(false);
                    LastCanvas.SetActive(false);
                    UIUpgradeControl.instance.SetAnimationMain();
                    IndexPlaneUpdate.instance.SetInfoIndex();
                    isUpgradeOpen = true;
                    if (TutorialController.instance.isTutorialLevel4)
                    {
                        TutorialController.instance.CheckTutorialLevel4();
                    }
                }
                else if (Constants.GetNamePlaneUpgrade() != string.Empty && Constants.GetNamePlaneUpgrade() != txtNamePlane.text)
                {
                    DialogSocial.instance.ShowDialog("Please wait while '" + Constants.GetNamePlaneUpgrade() + "' upgrade!");
                }
            }
        }
    }
    #endregion

    #region CHECK ITEM CONTENT
    /// <summary>
    /// Redraws the plane card for currentPlane. A locked plane shows the cards needed for its
    /// current rank, while an owned plane lights its rank badge and shows the cards needed for the
    /// next rank. The collected count is wrapped in rich-text red markup when short; example: 8 of
    /// 20 renders as &lt;color=red&gt;8&lt;/color&gt;/20.
    /// </summary>
    public void CheckItemContent()
    {
        Constants.isShowAnim = true;

        // The label reads "<name> Lv.<level>", for example "X Lv.3" for a plane named X at level
        // 3.
        txtNamePlane.text = string.Format("{0} Lv.{1}", LoadJsonUpgrade.instance.namePlane[Constants.currentPlane.Value - 1], Constants.GetLevelPlane((int)Constants.currentPlane - 1));
        DisableListRank();
        if (Constants.GetLockPlane((int)Constants.currentPlane - 1) == 0)
        {
            txtTier.text = "LOCKED";
            if (Constants.GetCardCollectPlane((int)Constants.currentPlane - 1) >= LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1)))
            {
                txtCardRequire.text = string.Format("{0}/{1}",Constants.GetCardCollectPlane((int)Constants.currentPlane - 1), 
                LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1)));
            }
            else
            {
                txtCardRequire.text = string.Format("<color=red>{0}</color>/{1}",Constants.GetCardCollectPlane((int)Constants.currentPlane - 1), 
                LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1)));
            }
        }
        else
        {
            // listRank is indexed directly by rank, so it needs an entry for every rank value, up
            // to 4.
            listRank[Constants.GetLevelRankPlane((int)Constants.currentPlane - 1)].SetActive(true);
            // Below rank 4 the next rank's requirement is shown; at rank 4 or higher the
            // requirement box is hidden, and CheckLockPlane turns it back on.
            if(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1) < 4)
            {
                txtTier.text = "NEXT RANK";
                if (Constants.GetCardCollectPlane((int)Constants.currentPlane - 1) >= LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1) + 1))
                {
                    txtCardRequire.text = string.Format("{0}/{1}",Constants.GetCardCollectPlane((int)Constants.currentPlane - 1), 
                    LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1) + 1));
                }
                else
                {
                    txtCardRequire.text = string.Format("<color=red>{0}</color>/{1}",Constants.GetCardCollectPlane((int)Constants.currentPlane - 1), 
                    LoadJsonUpgrade.instance.GetCardRequireByPlane(Constants.GetLevelRankPlane((int)Constants.currentPlane - 1) + 1));
                }
            }
            else
            {
                cardRequire.SetActive(false);
            }
        }
        imgCard.sprite = listSpriteCard[(int)Constants.currentPlane - 1];
    }

    /// <summary>
    /// Turns off every rank badge that is currently active, so that only the one CheckItemContent
    /// picks is left on.
    /// </summary>
    void DisableListRank()
    {
        for(int i = 0; i < listRank.Count; i++)
        {
            if(listRank[i].activeInHierarchy)
            {
                listRank[i].SetActive(false);
            }
        }
    }
    #endregion

    void Update()
    {
        // Escape goes to Back2Click only when neither the more-games nor the ads manager handled
        // the back press itself, and no scene change from FightClick is under way.
        if (Input.GetKeyDown(KeyCode.Escape) && !SdkManager.Instance.MoreGamesManager.OnBack() && !SdkManager.Instance.AdsManager.OnBack() && !isBackClick)
        {
            Back2Click();
        }
    }

    /// <summary>
    /// A spin count of 0 hides the spin badge, and -1 is shown as 1.
    /// </summary>
    public void UpdateTextSpin()
    {
        if (Constants.countSpin == 0)
        {
            iconTimeSpin.SetActive(false);
        }
        else
        {
            if (iconTimeSpin != null)
            {
                iconTimeSpin.SetActive(true);
            }
            if (Constants.countSpin == -1)
            {
                txtIndexSpin.text = "1";
            }
            else
            {
                txtIndexSpin.text = Constants.countSpin.ToString();
            }
        }
    }

    /// <summary>
    /// Copies stored gold, crystal and energy into the top bar. At 100 energy or more it also hides
    /// the refill counter; it never shows the counter again, which UpdateTxtCounter does.
    /// </summary>
    public void UpdateText()
    {
        txtCoin.text = Constants.GetGold().ToString();
        txtCrystal.text = Constants.GetCrystal().ToString();
        txtEnergy.text = Constants.GetEnergy().ToString();
        if (Constants.GetEnergy() >= 100)
        {
            txtCounter.gameObject.SetActive(false);
        }
    }

    int minute, second;

    /// <summary>
    /// Formats a refill time given in seconds as mm:ss while energy is below 100. Example: 125
    /// gives minute 2 and second 5, shown as 02:05.
    /// </summary>
    public void UpdateTxtCounter(int time)
    {
        if (Constants.energyToPlay.Value < 100)
        {
            txtCounter.gameObject.SetActive(true);
            minute = time / 60;
            second = time - minute * 60;
            txtCounter.text = minute.ToString("00") + ":" + second.ToString("00");
        }
        else if (Constants.energyToPlay.Value >= 100)
        {
            txtCounter.gameObject.SetActive(false);
        }
    }

    public void ClosePopupUnlock()
    {
        popupUnlockPlane.SetActive(false);
    }

    /// <summary>
    /// Stores the remaining double-coin time and the current tick count before quitting, so that
    /// the elapsed time can be worked out from the saved ticks.
    /// </summary>
    public void YesClick()
    {
        Constants.SetTimeX2Coin(Constants.currentTimeX2Coin);
        PlayerPrefs.SetString("TimeSaveX2Coin", DateTime.Now.Ticks.ToString());

        quitPanel.SetActive(false);
        Application.Quit();
    }

    public void NoClick()
    {
        quitPanel.SetActive(false);
    }

    public void ongiftcodeclick(){
        panelGiftCode.gameObject.SetActive(true);
    }

    #region GOOGLE PLAY SERVICE
    /// <summary>
    /// Closes the prompt, shows the loading panel and asks DataManager to load. Completion is
    /// reported through the registered OnLoad callback, which runs ReadData and SetData.
    /// </summary>
    private void LoadSaved()
    {
        popupLoadSaved.SetActive(false);
        SocialController.instance.OpenPanelLoading();
        Singleton<DataManager>.Instance.LoadData();
    }

    private void CancelLoad()
    {
        popupLoadSaved.SetActive(false);
    }

    /// <summary>
    /// The load prompt appears only when the request succeeded and returned at least one saved
    /// game; a successful but empty list shows nothing.
    /// </summary>
    public void GetAllSaveGameCallback(SavedGameRequestStatus status, List<ISavedGameMetadata> listSaved)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (listSaved != null && listSaved.Count != 0)
            {
                //Show Popup confirm load game
                popupLoadSaved.SetActive(true);
            }
        }
        else
        {
            Debug.Log("No one data saved");
        }
    }

    /// <summary>
    /// Opens the Play Games saved game picker with at most 5 entries, without creating new saves
    /// but with deleting allowed; choosing an entry continues in OnSavedGameSelected.
    /// </summary>
    public void ShowSaveGame()
    {
        uint maxNumToDisplay = 5;
        bool allowCreateNew = false;
        bool allowDelete = true;

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI("Select saved game",
            maxNumToDisplay,
            allowCreateNew,
            allowDelete,
            OnSavedGameSelected);
    }

    public void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
    {
        if (status == SelectUIStatus.SavedGameSelected)
        {
            Singleton<PlayGameServiceManager>.Instance.LoadGame(LoadGameCallback);
        }
    }

    /// <summary>
    /// After a successful load, reloads the click totals and currencies from storage into Constants
    /// and redraws, the same refresh that SetData performs.
    /// </summary>
    private void LoadGameCallback(SavedGameRequestStatus status)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            SocialController.instance.ClosePanelLoading();
            UIListItem.instance.popupSuccess.SetActive(true);
            UIListItem.instance.txtSuccessContent.text = "LOAD DATA GAME SUCCESSFUL !";
            Constants.totalRocketClick.Value = Constants.GetRocket();
            Constants.totalSupportClick.Value = Constants.GetSupport();
            Constants.totalShieldClick.Value = Constants.GetShield();

            Constants.lastCoin.Value = Constants.GetGold();
            Constants.lastCrystal.Value = Constants.GetCrystal();
            Constants.energyToPlay.Value = Constants.GetEnergy();

            UpdateText();
            UpdateTxtCounter(0);
            CheckActive();
        }
    }
    #endregion

    /// <summary>
    /// Meant to be started as a coroutine after an upgrade; it hides the explosion effect three
    /// seconds later.
    /// </summary>
    public IEnumerator WaitHideEff()
    {
        yield return new WaitForSeconds(3);
        upgradeExplosion.SetActive(false);
    }

    public void ClickUpRank()
    {
        panelUpgradeRank.SetActive(true);
    }

    /// <summary>
    /// Slides the gold list in and, if a shop list was already open, plays the idle state on the
    /// crystal list so that only one list shows. The same method is used for crystals, reversed.
    /// </summary>
    void GoldClick()
    {
        if (!isShowSpin)
        {
            animListGold.Play("ListItemShopMove");
            if (isShowPopupItem)
            {
                animListCrystal.Play("ListItemShopIdie");
            }
            Constants.TypeTabTop = RewardedAdsType.GOLD;
            isShowPopupItem = true;
            bgShop.SetActive(true);
            UIListItem.instance.CheckEnableButton();
        }
    }
    public void showInappCrytal(){
        if (!isShowSpin)
        {
            animListCrystal.Play("ListItemShopMove");
            if (isShowPopupItem)
            {
                animListGold.Play("ListItemShopIdie");
            }
            Constants.TypeTabTop = RewardedAdsType.CRYSTAL;
            isShowPopupItem = true;
            bgShop.SetActive(true);

            UIListItem.instance.CheckEnableButton();
        }
    }
    void CrystalClick()
    {
        if (!isShowSpin)
        {
            animListCrystal.Play("ListItemShopMove");
            if (isShowPopupItem)
            {
                animListGold.Play("ListItemShopIdie");
            }
            Constants.TypeTabTop = RewardedAdsType.CRYSTAL;
            isShowPopupItem = true;
            bgShop.SetActive(true);
            UIListItem.instance.CheckEnableButton();
        }
    }

    /// <summary>
    /// During the level 4 tutorial, closing only advances the tutorial step and leaves the shop
    /// open.
    /// </summary>
    void CloseGoldClick()
    {
        if (TutorialController.instance.isTutorialLevel4)
        {
            TutorialController.instance.CheckTutorialLevel4();
            return;
        }
        bgShop.SetActive(false);
        animListGold.Play("ListItemShopIdie");
        isShowPopupItem = false;
    }

    void ColseCrystalClick()
    {
        if (TutorialController.instance.isTutorialLevel4)
        {
            TutorialController.instance.CheckTutorialLevel4();
            return;
        }
        bgShop.SetActive(false);
        animListCrystal.Play("ListItemShopIdie");
        isShowPopupItem = false;
    }

    /// <summary>
    /// Goes online with the current plane if it is owned and no level offer is showing. A user
    /// counts as logged in with a stored user id, or with a saved Facebook id longer than 5
    /// characters, which is then copied into the player record as typeuser 1; otherwise a login
    /// chooser appears.
    /// </summary>
    void onClickOnline()
    {
        if (Constants.GetLockPlane((int)Constants.currentPlane - 1) == 1)
        {
            if (!SocialController.instance.uiLevelOffer.panelLeveOffer.activeInHierarchy)
            {
                bool isLogin = false;
                if (PlayerDataManager.Instance.mPlayer.userid.Length > 0)
                {
                    isLogin = true;
                }
                else
                {
                    string fbid = PlayerPrefs.GetString("fb_id", string.Empty);
                    if (fbid.Length > 5)
                    {
                        isLogin = true;
                        PlayerDataManager.Instance.mPlayer.userid = fbid;
                        PlayerDataManager.Instance.mPlayer.disname = PlayerPrefs.GetString("fb_name", string.Empty);
                        PlayerDataManager.Instance.mPlayer.typeuser = 1;
                        PlayerDataManager.Instance.mPlayer.savedata();
                    }
                }
                if (isLogin)
                {
                    StartCoroutine(logintoplay());
                }
                else
                {
                    DialogNoticeControl.showChooseLogin((int type) =>
                    {
                        logintogetuser(type);
                    });
                }

            }
        }
        else
        {
            DialogSocial.instance.ShowDialog("Unlock hero to Play!");
        }
    }

    /// <summary>
    /// Not an iterator itself; it returns one of the two login enumerators, which StartCoroutine
    /// then runs. islogin 0 means a server login is still needed.
    /// </summary>
    IEnumerator logintoplay()
    {
        if (PlayerDataManager.Instance.mPlayer.islogin == 0)
        {
            return loginmys();
        }

        return logingg();
    }



    /// <summary>
    /// Logs in to the game server. typelogin is 0 for a Facebook user (typeuser 1) and 1 for any
    /// other type, and the display name is URL-escaped. On success the server profile replaces the
    /// local player record, and then the Online scene loads.
    /// </summary>
    IEnumerator loginmys()
    {
        int type;
        if(PlayerDataManager.Instance.mPlayer.typeuser == 1){
            type = 0;
        }else{
            type = 1;
        }
        var uid = PlayerDataManager.Instance.mPlayer.userid;
        var dis = PlayerDataManager.Instance.mPlayer.disname;
        dis = WWW.EscapeURL(dis);
        string url = string.Format("http://game.example:7982/galaxy/login?username={0}&displayname={1}&password=&typelogin={2}", uid, dis, type);

        using (WWW www = new WWW(url))
        {
            yield return www;
            if (www.error == null)
            {
                LoginReModel response = JsonConvert.DeserializeObject<LoginReModel>(www.text);
                PlayerDataManager.Instance.mPlayer.userid = response.username;
                PlayerDataManager.Instance.mPlayer.disname = response.displayname;
                PlayerDataManager.Instance.mPlayer.money = response.money;
                PlayerDataManager.Instance.mPlayer.win = response.win;
                PlayerDataManager.Instance.mPlayer.lose = response.lose;
                PlayerDataManager.Instance.mPlayer.level = response.lelvel;
                PlayerDataManager.Instance.mPlayer.islogin = 1;
                PlayerDataManager.Instance.mPlayer.savedata();
                // Server crystal and coin are added only when the local balance is exactly zero,
                // so an existing local balance is never topped up by the server.
                if(Constants.GetCrystal() == 0){
                    Constants.AddCrystal(response.crystal);
                    Constants.SaveCrystal();
                }
                if(Constants.GetGold() == 0){
                    Constants.AddCoin(response.coin);
                    Constants.SaveCoin();
                }
                StartCoroutine(OnlineManager.getInstance().updatePlayer());
                SceneManager.LoadScene("Online");
            }
            else
            {
                DialogSocial.instance.ShowDialog("Login fail");
            }
        }
    }

    /// <summary>
    /// Used when already logged in: any error-free fetch of a fixed page counts as connectivity,
    /// and then the Online scene loads.
    /// </summary>
    IEnumerator logingg()
    {
        string url = "https://www.google.com";

        using (WWW www = new WWW(url))
        {
            yield return www;
            if (www.error == null)
            {
                StartCoroutine(OnlineManager.getInstance().updatePlayer());
                SceneManager.LoadScene("Online");
            }
            else
            {
                DialogSocial.instance.ShowDialog("Login fail");
            }
        }
    }

    /// <summary>
    /// Chooser type 0 logs in through SocialController.logingame and any other type through
    /// login4online; the type is passed on so that onlogintogetu can store it as typeuser.
    /// </summary>
    void logintogetuser(int type)
    {
        if (type == 0 )
        {
            //login facebook
            SocialController.instance.logingame((int status, string uid, string uname) =>
            {
                onlogintogetu(0, status, uid, uname);
            });
        }
        else
        {
            SocialController.instance.login4online((int status, string uid, string uname) =>
            {
                onlogintogetu(1, status, uid, uname);
            });
        }
    }

    /// <summary>
    /// Status 1 means success: the id, name and type are saved and logintoplay is retried. Any
    /// other status shows a failure dialog.
    /// </summary>
    void onlogintogetu(int type, int status, string uid, string uname)
    {
        if (status == 1)
        {
            PlayerDataManager.Instance.mPlayer.userid = uid;
            PlayerDataManager.Instance.mPlayer.disname = uname;
            PlayerDataManager.Instance.mPlayer.typeuser = type;
            PlayerDataManager.Instance.mPlayer.savedata();
            StartCoroutine(logintoplay());
        }
        else
        {
            DialogSocial.instance.ShowDialog("Login fail");
        }
    }

    void ColsevnClick()
    {
        bgShop.SetActive(false);
        isShowPopupItem = false;
    }

    /// <summary>
    /// Returns both shop lists to idle and hides the shop background, whichever list was open.
    /// </summary>
    void SetDefaultPanelGoldAndCrytal()
    {
        animListGold.Play("ListItemShopIdie");
        animListCrystal.Play("ListItemShopIdie");
        isShowPopupItem = false;
        bgShop.SetActive(false);
    }

    public void ShowDailyBonus()
    {
        dailyRewardPanel.SetActive(true);
    }

    #region BUY ENERGY
    /// <summary>
    /// Buys 100 energy for price crystals, taken from the live crystal value. It raises the stored
    /// purchase count that drives the price tiers and then redraws the popup at the new price.
    /// Example: at 1 purchase and 15 crystals, price 10 leaves 5 crystals and moves the next price
    /// to 20.
    /// </summary>
    void CheckBuyEnergy(int price)
    {
        if (Constants.lastCrystal.Value >= price)
        {
            Constants.lastCrystal.Value -= price;
            Constants.SaveCrystal();
            Constants.AddEnergy(100);
            Constants.SaveEnergy();

            DialogSocial.instance.ShowDialog("100 ENERGY SUCCESSFULLY RECEIVED !");
            var countBuy = PlayerPrefs.GetInt("NumberBuyEnergy");
            countBuy += 1;
            PlayerPrefs.SetInt("NumberBuyEnergy", countBuy);
            UpdateText();
            ShowRecommend(RewardedAdsType.ENERGY);
            CheckStageImageButton();
        }
        else
        {
            popupNotEnough.SetActive(true);
        }
    }
    #endregion

    #region PlayerDataManager

    /// <summary>
    /// Status 0, or any other status with non-null data, is deserialized and applied. In both cases
    /// ReadData runs before SetData, so Constants holds the loaded values before the UI is redrawn.
    /// With no data the LoadSaveGame pref is still set to 1.
    /// </summary>
    private void OnLoad(int statusCode, object data)
    {
        PlayerData playerData = null;
        if (statusCode == 0)
        {
            playerData = JsonConvert.DeserializeObject<PlayerData>(data.ToString());
            ReadData(playerData);
            SetData();
        }
        else if (data != null)
        {
            playerData = JsonConvert.DeserializeObject<PlayerData>(data.ToString());
            ReadData(playerData);
            SetData();
        }

        if (playerData != null)
        {
            Debug.Log("OnLoad: playerData=" + JsonConvert.SerializeObject(playerData));
        }
        else
        {
            PlayerPrefs.SetInt("LoadSaveGame", 1);
        }
    }

    private void OnSave(int statusCode)
    {
        Debug.Log("OnSave: Status Code=" + statusCode);
    }

    /// <summary>
    /// Only shows the conflict popup and logs both copies; the player's choice is applied later by
    /// ResolveConflictDataLocal or ResolveConflictDataRemote.
    /// </summary>
    private void OnDataConflict(object localData, object remoteData)
    {
        Debug.Log("Data conflict");
        popUpConflict.SetActive(true);
        PlayerDataTest localSaveData = JsonConvert.DeserializeObject<PlayerDataTest>(localData.ToString());
        Debug.Log("Local: " + JsonConvert.SerializeObject(localSaveData));
        PlayerDataTest remoteSaveData = JsonConvert.DeserializeObject<PlayerDataTest>(remoteData.ToString());
        Debug.Log("Remote: " + JsonConvert.SerializeObject(remoteSaveData));
    }

    /// <summary>
    /// Writes a loaded save into local storage. It walks the lockPlane array and expects levelPlane
    /// to be at least that long, and it expects levelScore and starLevel to hold at least 60
    /// entries.
    /// </summary>
    private void ReadData(PlayerData saveData)
    {
        PlayerPrefs.SetInt("LoadSaveGame", 1);
        if (saveData == null)
        {
            return;
        }

        Constants.SetRocket(saveData.rocket);
        Constants.SetShield(saveData.shield);
        Constants.SetSupport(saveData.support);
        Constants.lastCoin.Value = saveData.gold;
        Constants.lastCrystal.Value = saveData.crystal;
        Constants.energyToPlay.Value = saveData.energy;

        Constants.SaveCoin();
        Constants.SaveCrystal();
        Constants.SaveEnergy();

        Constants.SetTotalHighScore(saveData.highScore);
        Constants.SetLevelCompleted(saveData.levelCompleted);
        Constants.SetLevelMissile(saveData.levelMissile);
        Constants.SetLevelSupport(saveData.levelSupport);
        Constants.SetLevelShield(saveData.levelShield);

        for (int i = 0; i < saveData.lockPlane.Length; i++)
        {
            Constants.SetLevelPlane(i, saveData.levelPlane[i]);
            // Only nonzero lock values are written, so a loaded 0 never locks a plane that is
            // unlocked locally.
            if (saveData.lockPlane[i] != 0)
            {
                Constants.SetLockPlane(i, saveData.lockPlane[i]);
            }
        }

        for (int i = 0; i < 60; i++)
        {
            Constants.SetHighScore(i, saveData.levelScore[i]);
            Constants.SetLevelStar(i, saveData.starLevel[i]);
        }
    }

    /// <summary>
    /// Redraws everything after ReadData: it closes the loading panel, shows the success popup and
    /// refreshes the live Constants values from storage.
    /// </summary>
    private void SetData()
    {
        SocialController.instance.ClosePanelLoading();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "LOAD DATA GAME SUCCESSFUL !";
        Constants.totalRocketClick.Value = Constants.GetRocket();
        Constants.totalSupportClick.Value = Constants.GetSupport();
        Constants.totalShieldClick.Value = Constants.GetShield();

        Constants.lastCoin.Value = Constants.GetGold();
        Constants.lastCrystal.Value = Constants.GetCrystal();
        Constants.energyToPlay.Value = Constants.GetEnergy();

        UpdateText();
        UpdateTxtCounter(0);
        CheckActive();
    }

    #endregion

    #region MoreGames
    private void OnMoreGamePanelClosed()
    {
    }

    private void OnMoreGamePanelOpening()
    {
    }
    #endregion

    #region AdsManager
    /// <summary>
    /// Adds the rewarded coin amount from an ad, saves it and refreshes the top bar.
    /// </summary>
    private void OnAdReward(int rewards)
    {
        Constants.AddCoin(rewards);
        Constants.SaveCoin();
        UpdateText();
    }
    #endregion

    #region ENERGY
    /// <summary>
    /// Chooses the same price tier as ShowRecommend from the stored purchase count and greys out
    /// the energy button when crystals fall short of that price.
    /// </summary>
    void CheckStageImageButton()
    {
        int countBuy = PlayerPrefs.GetInt("NumberBuyEnergy");
        if (countBuy < 2)
        {
            CheckStageEnergy(10);
        }
        else if (countBuy < 6)
        {
            CheckStageEnergy(20);
        }
        else if (countBuy < 10)
        {
            CheckStageEnergy(40);
        }
        else
        {
            CheckStageEnergy(60);
        }
    }

    void CheckStageEnergy(int price)
    {
        if (Constants.lastCrystal.Value >= price)
        {
            btnEnegry.sprite = enableBtnEnegry;
        }
        else
        {
            btnEnegry.sprite = disableBtnEnegry;
        }
    }
    #endregion

    #region RESOLVE CONFLICT
    /// <summary>
    /// Tells the player data manager to keep the local copy, then reopens the load prompt after
    /// three seconds through OpenLoadGame.
    /// </summary>
    public void ResolveConflictDataLocal()
    {
        SdkManager.Instance.PlayerDataManager.ResolveConflict(DataId.LOCAL);
        SocialController.instance.OpenPanelLoading();
        popUpConflict.SetActive(false);
        StartCoroutine(OpenLoadGame());
    }

    /// <summary>
    /// Same as ResolveConflictDataLocal, but keeps the remote copy.
    /// </summary>
    public void ResolveConflictDataRemote()
    {
        SdkManager.Instance.PlayerDataManager.ResolveConflict(DataId.REMOTE);
        SocialController.instance.OpenPanelLoading();
        popUpConflict.SetActive(false);
        StartCoroutine(OpenLoadGame());
    }

    IEnumerator OpenLoadGame()
    {
        yield return new WaitForSeconds(3);
        popupLoadSaved.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Works only on an Android runtime. It asks the current activity's package manager for the
    /// installed packages and returns true at the first one whose name compares equal to package,
    /// or false after checking them all.
    /// </summary>
    public bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject installedPackages = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int size = installedPackages.Call<int>("size");
        for (int i = 0; i < size; ++i)
        {
            AndroidJavaObject item = installedPackages.Call<AndroidJavaObject>("get", i);
            string packageName = item.Get<string>("packageName");
            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Keeps one social hub object alive across scenes and connects game screens to the SDK's Facebook,
 * Twitter and screenshot managers. Start subscribes handlers to their events. Public button
 * methods then send a request and often open the loading panel, and the matching callbacks close
 * it, bump daily mission counters and grant crystal, gold or energy rewards gated by Constants
 * flags. Update runs three timers each frame: the gift countdown kept in ParaSocial, the free-spin
 * countdown, and the remaining double-coin time that Start restores from PlayerPrefs. Leaderboard
 * results are reordered to show a rank rise and passed to HandlePanelLeaderBoard through listUser,
 * while SetScore packs score, level and plane into one integer before posting it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.miralio.sdkminigame;
using ALLATRO.Sdk.Services.PlayerData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using LitJson;

/// <summary>
/// Used as a singleton. Awake keeps the first instance and destroys any later copy, so the
/// inspector-wired panels and SDK subscriptions belong to the surviving object only.
/// </summary>
public class SocialController : MonoBehaviour {
    /// <summary>
    /// Set in Awake. Other classes reach the live controller through this field.
    /// </summary>
    public static SocialController instance;
    /// <summary>
    /// Subscribers receive the gift slot index taken from ParaSocial.giftNumberOfTime.
    /// </summary>
    public delegate void GiveGift(int numberGift);
    /// <summary>
    /// Created at 80x80 in Start, then overwritten in place by each avatar download in LoadingImg.
    /// The same texture object is reused every time.
    /// </summary>
    public Texture2D avatarFB;
    private bool isGetImage;
    public UIPopupOfferController uiLevelOffer;

    public GameObject panelLeaderBoard;
    public GameObject panelQRcode;
    public GameObject panelShareShootScreen;
    public GameObject panelShareScore;
    public GameObject panelShareImage;
    public Text txtShareScore;
    public Image imageShareFb;
    /// <summary>
    /// Holds the last texture from CallBackScreenshot_done. shareScreenShootFB and
    /// TweetWithImageByAPI post this texture, so a screenshot has to be taken before either is
    /// used.
    /// </summary>
    Texture2D screenShotTexture;
    public InputField textInputShareImg;
    public GameObject panelChoseShareFeed;
    public GameObject panelLoading;
    public GameObject panelEnoughRecommend;
    public Text txtTitleEnough;
    public Text txtContentEnough1;
    public Text txtContentEngouh2;
    public Text txtCostInApp;
    public Image imgEnough;
    public Sprite spriteGold;
    public Sprite spriteEnergy;
    public Sprite spriteCrystal;
    public GameObject btnVideo;
    public GameObject btnInApp;
    public GameObject popupReward;
    public GameObject panelShareTwitter;
    public InputField textInputShareTwitter;
    /// <summary>
    /// Message built by TweetWithImageByAPI. TweetByAPI uses a local variable of the same name
    /// instead of this field.
    /// </summary>
    private string strShareTwiter;
    /// <summary>
    /// Rows that HandlePanelLeaderBoard displays. This list is replaced whenever
    /// CallBackLeaderBoardDone reaches one of its display paths.
    /// </summary>
    public List<UserLeaderBoard> listUser;
    public List<UserLeaderBoard> listUserSpecial;
    /// <summary>
    /// isTwitterFeed and isTwitterImage record which kind of tweet is pending. tweet_done picks its
    /// reward branch from them, checking the feed flag first, and then clears both.
    /// </summary>
    private bool isTwitterFeed;
    private bool isTwitterImage;

    /// <summary>
    /// Invoked by SendGift when a gift timer expires and by SendGiftStart after its one-second
    /// wait.
    /// </summary>
    public GiveGift giveGift;
    /// <summary>
    /// Scratch values for the gift countdown text shown as mm:ss. The spin and upgrade groups below
    /// follow the same pattern.
    /// </summary>
    private int minute;
    private int second;
    private string strMinute;
    private string strSecond;

    private int minuteSpin;
    private int secondSpin;
    private string strMinuteSpin;
    private string strSecondSpin;

    private int minuteUpgrade;
    private int secondUpgrade;
    private string strMinuteUpgrade;
    private string strSecondUpgrade;

    private int startTime;
    /// <summary>
    /// When false, the gift timer keeps counting but the menu countdown text is not refreshed.
    /// </summary>
    public bool checkActiveSceneGift;
    /// <summary>
    /// Set by GetLeaderBoardNormal so that the next leaderboard callback opens the panel. It is
    /// cleared on done, cancel and error.
    /// </summary>
    private bool checkLeaderboardNormal;
    public bool checkLeaderboardSpecial;

    //Invite friends random
    public GameObject panelInviteFriendsRandom;
    public GameObject ScoreScrollListInviteRandom;
    /// <summary>
    /// Fixed pool of row objects for the invite panel. Rows are reused, never created.
    /// </summary>
    public GameObject[] _listObjItemInvite;

    /// <summary>
    /// Ids of the friends currently checked. The toggle listeners add and remove ids through
    /// AddToListInviteRandom.
    /// </summary>
    private List<string> listInviteFriendsRandom = new List<string>();
    /// <summary>
    /// Number of friends sent in the last random invite. invite_random_done uses it to size the
    /// energy reward.
    /// </summary>
    private int countInviteFriendsRandom;
    /// <summary>
    /// Toggles of the rows filled in the last list, so that the select-all and clear-all actions
    /// can reach them.
    /// </summary>
    private List<Toggle> listToggleInviteFriendsRandom = new List<Toggle>();
    private List<ItemInviteRandom> _listItemInvite = new List<ItemInviteRandom>();
    /// <summary>
    /// Appended to every tweet text before the length check and the post.
    /// </summary>
    private string linkShare;
    /// <summary>
    /// One-second wait created once in Awake and reused by every SendGiftStart run, so no new
    /// object is allocated each time.
    /// </summary>
    private WaitForSeconds waitSendGift;
    /// <summary>
    /// Number of leaderboard entries requested from the SDK.
    /// </summary>
    private int limitRank = 10;
    public bool isStartTime = true;
    /// <summary>
    /// goldEnough, energyEnough and crystalEnough hold the shortfall amounts that callers set
    /// before SetInfoEnough picks an offer tier.
    /// </summary>
    public int goldEnough;
    public int energyEnough;
    public int crystalEnough;
    public Image imgavata;

    public SocialController() {
    }
    /// <summary>
    /// A second copy, for example one coming from a reloaded scene, is destroyed before it can
    /// replace instance. Because it is destroyed, its Start never runs, so the SDK events are
    /// subscribed only once.
    /// </summary>
    void Awake() {
        if (instance) {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        // Keeps the controller, its timers and its panel references alive across scene loads.
        DontDestroyOnLoad(gameObject);
        waitSendGift = new WaitForSeconds(1f);
    }
    /// <summary>
    /// Wires every SDK event to its handler, then restores the double-coin timer.
    /// </summary>
    void Start() {
        avatarFB = new Texture2D(80, 80);
        checkActiveSceneGift = true;
        SDKManager.instance.facebookManager.login_done += CallBackLoginDone;
        SDKManager.instance.facebookManager.login_error += CallBackLoginError;
        SDKManager.instance.facebookManager.login_cancel += CallBackLoginCanel;
        SDKManager.instance.facebookManager.feedshare_done += CallBackFeedShareDone;
        SDKManager.instance.facebookManager.feedshare_cancel += CallBackFeedShareCancel;
        SDKManager.instance.facebookManager.feedshare_error += CallBackFeedShareError;
        SDKManager.instance.facebookManager.invite_done += CallBackInviteDone;
        SDKManager.instance.facebookManager.invite_cancel += CallBackInviteCancel;
        SDKManager.instance.facebookManager.invite_error += CallBackInviteError;
        SDKManager.instance.facebookManager.like_done += CallBackLikeDone;
        SDKManager.instance.facebookManager.like_error += CallBackLikeError;
        SDKManager.instance.facebookManager.like_not_done += CallBackLikeNotDone;
        SDKManager.instance.facebookManager.invite_random_done += invite_random_done;
        SDKManager.instance.facebookManager.invite_random_cancel += invite_random_cancel;
        SDKManager.instance.facebookManager.invite_random_error += invite_random_error;
        SDKManager.instance.facebookManager.invite_random_return_list_friends_random += invite_random_return_list_friends_random;
        SDKManager.instance.facebookManager.leaderboard_done += CallBackLeaderBoardDone;
        SDKManager.instance.facebookManager.leaderboard_cancel += CallBackLeaderBoardCancel;
        SDKManager.instance.facebookManager.leaderboard_error += CallBackLeaderBoardError;
        SDKManager.instance.facebookManager.shareScreenshot_done += CallBackshareScreenshot_done;
        SDKManager.instance.facebookManager.shareScreenshot_error += CallBackshareScreenshot_error;
        SDKManager.instance.supportManager.shareScreenshot_Texture += CallBackScreenshot_done;
        SDKManager.instance.facebookManager.getBestScore_return += CallBackGetBestScore_done;
        SDKManager.instance.facebookManager.getBestScore_error += CallBackGetBestScore_error;
        SDKManager.instance.twitterManager.login_done += login_twitter_done;
        SDKManager.instance.twitterManager.login_error += login_twitter_error;
        SDKManager.instance.twitterManager.tweet_done += tweet_done;
        SDKManager.instance.twitterManager.tweet_error += tweet_error;
        // currentTimeX2Coin holds the remaining seconds. The wall-clock time since the DateTime
        // tick count saved under TimeSaveX2Coin is subtracted from it. Example: 300 s left and
        // saved 120 s ago leaves 180 s, and isX2Coin is set to true. Saved 400 s ago gives -100,
        // which is clamped to 0 and stored.
        Constants.currentTimeX2Coin = Constants.GetTimeX2Coin();
        if (Constants.currentTimeX2Coin > 0)
        {
            string strTimeOut = PlayerPrefs.GetString("TimeSaveX2Coin");
            long tickTimeOut = long.Parse(strTimeOut);
            long tickNow = DateTime.Now.Ticks;
            // The tick difference becomes a TimeSpan. At 10,000,000 ticks per second, TotalSeconds
            // turns it into the seconds elapsed.
            TimeSpan checkTimeSpan = new TimeSpan(tickNow - tickTimeOut);
            float second = (float)(checkTimeSpan.TotalSeconds);
            Constants.currentTimeX2Coin -= second;
            if (Constants.currentTimeX2Coin < 0)
            {
                Constants.currentTimeX2Coin = 0;
                Constants.SetTimeX2Coin(Constants.currentTimeX2Coin);
            }
            else
            {
                Constants.isX2Coin = true;
            }
        }
    }
    /// <summary>
    /// Runs every frame: the gift countdown, then the spin countdown, then the double-coin
    /// countdown only while that bonus is active.
    /// </summary>
    void Update() {
        SendGift();
        SendSpin();
        if(Constants.isX2Coin)
        {
            CheckTimeX2Coin();
        }
    }
    /// <summary>
    /// Counts the bonus down by scaled frame time, so it pauses while Time.timeScale is 0. Once the
    /// value reaches zero, the flag is cleared and 0 is saved so that the next Start does not
    /// restore it.
    /// </summary>
    private void CheckTimeX2Coin()
    {
        if(Constants.currentTimeX2Coin > 0)
        {
            Constants.currentTimeX2Coin -= Time.deltaTime;
        }
        else
        {
            Constants.currentTimeX2Coin = 0;
            Constants.isX2Coin = false;
            Constants.SetTimeX2Coin(Constants.currentTimeX2Coin);
        }
    }
    #region Loading

    public void OpenPanelLoading() {
        panelLoading.SetActive(true);
    }

    /// <summary>
    /// Does nothing when the panel is already hidden. The SDK callbacks can therefore call it
    /// without checking whether a request opened the panel.
    /// </summary>
    public void ClosePanelLoading() {
        if(panelLoading.activeInHierarchy) {
            panelLoading.SetActive(false);
            if(LoadingSocial.instance != null) {
                LoadingSocial.instance.StopCoroutine();
            }
        }
    }
    #endregion
    #region RecommendInApp
    /// <summary>
    /// Closes the offer panel. If a gameplay scene is running, detected by its
    /// GamePlayEventListener, it also loads the Menu scene.
    /// </summary>
    public void ClosePanelGetFullEnergy() {
        if(panelEnoughRecommend.activeInHierarchy) {
            panelEnoughRecommend.SetActive(false);
        }
        if(GamePlayEventListener.instance != null) {
            Application.LoadLevel("Menu");
        }
    }
    #endregion
    #region ChoseShare
    /// <summary>
    /// Ignored while the menu is handling another click.
    /// </summary>
    public void ChoseShare() {
        if(!MenuEventListener.instance.isClick) {
            panelChoseShareFeed.SetActive(true);
        }
    }
    public void ClosePanelChoseShare() {
        panelChoseShareFeed.SetActive(false);
    }
    #endregion
    #region Login
    /// <summary>
    /// The result arrives through CallBackGetBestScore_done or CallBackGetBestScore_error.
    /// </summary>
    public void GetBestScoreFB() {
        SDKManager.instance.facebookManager.GetBestScoreOnFacebook();
    }
    /// <summary>
    /// Keeps the higher of the local and remote scores, so a remote result never lowers
    /// ParaSocial.highScore.
    /// </summary>
    void CallBackGetBestScore_done(int score) {
        if(ParaSocial.highScore < score) {
            ParaSocial.highScore = score;
        }
    }
    void CallBackGetBestScore_error(string error) {
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    /// <summary>
    /// After login, fetches the best score and then resolves the player's id and avatar.
    /// </summary>
    void CallBackLoginDone() {
        GetBestScoreFB();
        GetIDSocial();
    }

    /// <summary>
    /// Login error and login cancel are handled the same way: close the loading panel and show an
    /// error dialog.
    /// </summary>
    void CallBackLoginError(string error) {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    void CallBackLoginCanel() {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }
    #endregion
    #region Feed
    /// <summary>
    /// Posts a feed entry using the ParaSocial caption, description and image. The outcome comes
    /// back through the CallBackFeedShare handlers.
    /// </summary>
    public void btShare() {
        SDKManager.instance.FeedShareParameter(ParaSocial.LINK_CAPTION, ParaSocial.LINK_DESCRIPTION, ParaSocial.URLIMAGE);
    }

    /// <summary>
    /// Applies the 10% discount flag, counts the share for daily missions and refreshes the
    /// currency texts. It then grants 50 crystals only when GetShareFb reports 0, and calls
    /// SetShareFb afterwards, so any later share gets the "one time" message until Constants resets
    /// that value.
    /// </summary>
    void CallBackFeedShareDone() {
        Constants.isReduce10Percent = true;
        if(UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }
        Constants.socialShareToday++;
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
              
        if (MenuEventListener.instance != null)
        {
            MenuEventListener.instance.UpdateText();
        }
        if (SelectLevelControl.instance != null)
        {
            SelectLevelControl.instance.UpdateText();
        }
        // The check must come before the SetShareFb call below. Otherwise the first share would
        // already look rewarded.
        if (Constants.GetShareFb() == 0) {
            Constants.AddCrystal(50);
            Constants.SaveCrystal();
            if(MenuEventListener.instance != null) {
                MenuEventListener.instance.UpdateText();
            }
            if (SelectLevelControl.instance != null)
            {
                SelectLevelControl.instance.UpdateText();
            }
            DialogSocial.instance.ShowDialog("Successful ! you've just received 50 crystals");
        } else {
            DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
        }
        // Marked on both branches. The share time is also stored under TimeFb.
        Constants.SetShareFb();
        PlayerPrefs.SetFloat("TimeFb", DateTimeUtil.GetNistTimeInMilliseconds());
        ClosePanelLoading();
        panelChoseShareFeed.SetActive(false);
    }

    void CallBackFeedShareCancel() {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    void CallBackFeedShareError(string error) {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }
    #endregion
    #region Invite
    public void btInviteFB() {
        SDKManager.instance.InviteFriends("Play with me!");
    }

    /// <summary>
    /// Counts the invite toward the daily mission before closing the loading panel.
    /// </summary>
    void CallBackInviteDone() {
        Constants.socialFriendInviteToday++;
        if(DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Invite Successful!");
    }

    void CallBackInviteCancel() {
        DialogSocial.instance.ShowDialog("Connection error!");
        ClosePanelLoading();
    }

    void CallBackInviteError(string error) {
        DialogSocial.instance.ShowDialog("Connection error!");
        ClosePanelLoading();
    }
    #endregion
    #region Invite Friends Random
    /// <summary>
    /// Asks for up to 10 friends. The list comes back through
    /// invite_random_return_list_friends_random, which closes the loading panel and fills the rows.
    /// </summary>
    public void GetListInviteRandom() {
        SDKManager.instance.GetListInviteFriendsRandom(10);
        OpenPanelLoading();
    }
    /// <summary>
    /// Needs at least one checked friend. The count is saved first because unchecking the toggles
    /// below fires their listeners, and those remove each id from listInviteFriendsRandom.
    /// </summary>
    public void InviteRandom() {
        if(listInviteFriendsRandom.Count < 1) {
            DialogSocial.instance.ShowDialog("Please chose friend!");
        } else {
            countInviteFriendsRandom = listInviteFriendsRandom.Count;
            SDKManager.instance.InviteFriendsRandom("play with me", listInviteFriendsRandom);
            panelInviteFriendsRandom.SetActive(false);
            RemoveAllInviteRandom();
        }
    }
    public void InviteRandomClose() {
        panelInviteFriendsRandom.SetActive(false);
        RemoveAllInviteRandom();
    }

    /// <summary>
    /// The reward depends on the tab in Constants.TypeTabTop, and each kind is paid only once,
    /// marked by its own PlayerPrefs key. Energy scales with the friends sent: 3 friends give 15
    /// energy. Gold is a flat 500 and crystals a flat 5.
    /// </summary>
    void invite_random_done() {
        Constants.isReduce10Percent = true;
        if(UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }
        Constants.socialFriendInviteToday++;
        if(Constants.TypeTabTop == RewardedAdsType.ENERGY && Constants.GetInviteEnergy() == 0) {
            int energy = countInviteFriendsRandom * 5;
            Constants.AddEnergy(energy);
            Constants.SaveEnergy();
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog(energy + " energies received !");
            PlayerPrefs.SetInt("InviteEnergy", 1);
        } else if(Constants.TypeTabTop == RewardedAdsType.GOLD && Constants.GetInviteGold() == 0) {
            Constants.AddCoin(500);
            Constants.SaveCoin();
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog("500 gold received !");
            PlayerPrefs.SetInt("InviteGold", 1);
        } else if(Constants.TypeTabTop == RewardedAdsType.CRYSTAL && Constants.GetInviteCrystal() == 0) {
            Constants.AddCrystal(5);
            Constants.SaveCrystal();
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog("5 crystals received !");
            PlayerPrefs.SetInt("InviteCrystal", 1);
        }
    }

    /// <summary>
    /// Cancel shows an error dialog. Error only hides the panel, without a dialog.
    /// </summary>
    void invite_random_cancel() {
        DialogSocial.instance.ShowDialog("Connect Error!");
        ClosePanelLoading();
    }
    void invite_random_error(string s) {
        panelInviteFriendsRandom.SetActive(false);
        ClosePanelLoading();
    }
    /// <summary>
    /// Every row is hidden first, so rows from a longer earlier list do not stay visible. The
    /// previous selection and toggle list are then cleared.
    /// </summary>
    void invite_random_return_list_friends_random(List<UserLeaderBoard> listUser) {
        ClosePanelLoading();
        foreach(Transform child in ScoreScrollListInviteRandom.transform) {
            child.gameObject.SetActive(false);
        }
        panelInviteFriendsRandom.SetActive(true);
        listInviteFriendsRandom.Clear();
        listToggleInviteFriendsRandom.Clear();
        // Rows are reused from a fixed pool, so listUser must not have more entries than
        // _listObjItemInvite. Each fill replaces the toggle's listener.
        for(int i = 0; i < listUser.Count; i++) {
            _listObjItemInvite[i].SetActive(true);
            ItemInviteRandom item = _listObjItemInvite[i].GetComponent<ItemInviteRandom>();
            listToggleInviteFriendsRandom.Add(item.btToggle);
            item.name.text = listUser[i].userName;
            if(listUser[i].avatar != null) {
                item.avatar.sprite = listUser[i].avatar;
            }
            // The id is copied into a local so that each listener captures its own row's id, not
            // the loop index.
            string id = listUser[i].id;
            item.btToggle.onValueChanged.RemoveAllListeners();
            item.btToggle.onValueChanged.AddListener((bool on) => {
                AddToListInviteRandom(id, on);
            });
        }
    }

    /// <summary>
    /// Checking a row adds its id. Toggle events fire only on a change, so a checked id is not
    /// added twice. Unchecking removes every match, walking backwards so that RemoveAt does not
    /// skip the next entry.
    /// </summary>
    public void AddToListInviteRandom(string id, bool status) {
        if(status) {
            listInviteFriendsRandom.Add(id);
        } else {
            for(int i = listInviteFriendsRandom.Count - 1; i >= 0; i--) {
                if(listInviteFriendsRandom[i].Equals(id)) {
                    listInviteFriendsRandom.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Turns every filled row on. Each toggle that actually changes fires its listener and adds its
    /// id, and rows already on fire nothing.
    /// </summary>
    public void AddAllInviteRandom() {
        for(int i = 0; i < listToggleInviteFriendsRandom.Count; i++) {
            listToggleInviteFriendsRandom[i].isOn = true;
        }
    }
    /// <summary>
    /// Turns every row off, which through the listeners empties listInviteFriendsRandom.
    /// </summary>
    public void RemoveAllInviteRandom() {
        for(int i = 0; i < listToggleInviteFriendsRandom.Count; i++) {
            listToggleInviteFriendsRandom[i].isOn = false;
        }
    }
    #endregion

    #region Leader Board Normal
    /// <summary>
    /// Requests limitRank entries along with the player's current high score.
    /// CallBackLeaderBoardDone opens the panel because of the flag set here.
    /// </summary>
    public void GetLeaderBoardNormal() {
        checkLeaderboardNormal = true;
        SDKManager.instance.GetLeaderBoard(limitRank, ParaSocial.highScore);
        OpenPanelLoading();
    }
    public void GetleaderBoardSpecial() {

    }

    public void ClosePanelLeadboard() {
        panelLeaderBoard.SetActive(false);
    }

    /// <summary>
    /// rankNow is the player's index, or -1 when the player is absent. With more than 10 entries,
    /// the last entry overwrites the one before it and the list shrinks by one. The normal path
    /// shows the list and stores rankNow as the baseline rankCurrPlayer. The special path compares
    /// against that baseline.
    /// </summary>
    void CallBackLeaderBoardDone(List<UserLeaderBoard> listUser) {
        int leng = listUser.Count;
        // GetRank also stores the player's name and starts an avatar download as side effects.
        ParaSocial.rankNow = GetRank(listUser);
        // Example: with 11 entries, entry 10 moves into slot 9 and the list keeps slots 0 to 9.
        if(leng > 10) {
            listUser[leng - 2] = listUser[leng - 1];
            listUser.RemoveAt(leng - 1);
        }
        if(checkLeaderboardNormal) {
            checkLeaderboardNormal = false;
            panelLeaderBoard.SetActive(true);
            this.listUser = listUser;
            HandlePanelLeaderBoard.instance.ShowLeaderBoard();
            ClosePanelLoading();
            // Baseline for the next special view. A later rise is measured against this index.
            ParaSocial.rankCurrPlayer = ParaSocial.rankNow;
        }
        // Runs only while the ParaSocial special flag is set. An empty list returns without
        // closing the loading panel.
        if(ParaSocial.checkLeaderBoardSpecial) {
            if(listUser.Count < 1) {
                return;
            }
            ParaSocial.rankTmp = GetRank(listUser);
            // The special path only acts when the player is in the list and their rank rose (a
            // smaller index) since the last normal view, and 99 marks no stored rank. The player's
            // new entry at rankNow is carried down to rankCurrPlayer while the entries in between
            // shift up one.
            if(ParaSocial.rankNow >= 0 && ParaSocial.rankNow < ParaSocial.rankCurrPlayer && ParaSocial.rankCurrPlayer != 99) {
                // Holds the player's entry before the shift overwrites its slot. The assignment after
                // the if puts it back at the old rank so the list shows the position before the rise.
                UserLeaderBoard tmpPlayer = listUser[ParaSocial.rankNow];
                if(ParaSocial.rankCurrPlayer - ParaSocial.rankNow == 1) {
                    listUser[ParaSocial.rankNow] = listUser[ParaSocial.rankNow + 1];
                    listUser[ParaSocial.rankCurrPlayer] = tmpPlayer;
                } else {
                    // Example: rankNow 2 and rankCurrPlayer 5 move entries 3, 4 and 5 into slots
                    // 2, 3 and 4. The saved player entry then goes to slot 5.
                    for(int i = ParaSocial.rankNow; i < ParaSocial.rankCurrPlayer; i++) {
                        listUser[i] = listUser[i + 1];
                    }
                }
                listUser[ParaSocial.rankCurrPlayer] = tmpPlayer;
            } else {
                // No rise, so the flag is cleared and the loading panel closed, and the panel is
                // left as it is.
                ParaSocial.checkLeaderBoardSpecial = false;
                ClosePanelLoading();
                return;
            }
            this.listUser = listUser;
            // Recomputed after the reorder, so rankNow now points at the slot the player entry was
            // moved to.
            ParaSocial.rankNow = GetRank(listUser);
            panelLeaderBoard.SetActive(true);
            HandlePanelLeaderBoard.instance.ShowLeaderBoard();
            ClosePanelLoading();
        }
    }

    /// <summary>
    /// Cancel and error both clear the two flags, so that a late or repeated result does not open
    /// the panel unexpectedly.
    /// </summary>
    void CallBackLeaderBoardCancel() {
        ParaSocial.checkLeaderBoardSpecial = false;
        checkLeaderboardNormal = false;
        if(panelLoading.activeInHierarchy) {
            ClosePanelLoading();
        }
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    void CallBackLeaderBoardError(string error) {
        ParaSocial.checkLeaderBoardSpecial = false;
        checkLeaderboardNormal = false;
        if(panelLoading.activeInHierarchy) {
            ClosePanelLoading();
        }
        DialogSocial.instance.ShowDialog("Connection error!");
    }
    #endregion
    #region ShareScreenShot
    /// <summary>
    /// In gameplay, the score panel is shown with the total high score before the capture, so the
    /// score appears in the screenshot. The capture itself is skipped while the menu is handling
    /// another click.
    /// </summary>
    public void ScreenShot() {
        if(GamePlayEventListener.instance != null) {
           txtShareScore.text = Constants.GetTotalHighScore().ToString();
            panelShareScore.SetActive(true);
        }
        if(!MenuEventListener.instance.isClick) {
            SDKManager.instance.TakeScreenshot();
        }
    }
    /// <summary>
    /// Hides the score panel again and wraps the texture in a sprite pivoted at its lower-left
    /// corner, at 1 pixel per unit. It then opens the share panel.
    /// </summary>
    void CallBackScreenshot_done(Texture2D texture) {
        screenShotTexture = texture;
        panelShareScore.SetActive(false);
        Rect screenRect = new Rect(0, 0, texture.width, texture.height);
        imageShareFb.sprite = Sprite.Create(texture, screenRect, new Vector2(0, 0), 1f);
        panelShareShootScreen.SetActive(true);
    }
    /// <summary>
    /// Posts the typed text with the last captured texture. The loading panel is closed by the
    /// screenshot share callbacks.
    /// </summary>
    public void shareScreenShootFB() {
        SDKManager.instance.ShareScreenshotWithYourImage(textInputShareImg.text, screenShotTexture);
        OpenPanelLoading();
    }
    /// <summary>
    /// Adds the round's coin and crystal totals from Constants a second time, which doubles them,
    /// and does so only while isX2Reward is false. On a win screen it also adds the result cards
    /// again and swaps the ad button for the share button. Later calls only show a plain success
    /// dialog.
    /// </summary>
    private void X2Reward()
    {
        PanelShareImage.instance.UpdateText();
        if(!Constants.isX2Reward){
            Constants.AddCoin(Constants.currentCoin);
            Constants.SaveCoin();
            Constants.AddCrystal(Constants.currentCrystal);
            Constants.SaveCrystal();
            DialogSocial.instance.ShowDialog("Successful! x2 reward");
            Constants.isX2Reward = true;
            if (WinControl.instance != null)
            {
                int cards = Constants.GetCardCollectPlane(WinControl.instance.typeCard) + WinControl.instance.numberCardResult;
                Constants.SetCardCollectPlane(WinControl.instance.typeCard, cards);
                WinControl.instance.btnShare.gameObject.SetActive(true);
                WinControl.instance.btnAdsX2.gameObject.SetActive(false);
            }
        }
        else if (Constants.isX2Reward)
        {
            DialogSocial.instance.ShowDialog("Successful!");
        }
    }
    /// <summary>
    /// In gameplay, the share also doubles the round reward. The share counts as a social share or
    /// as a screenshot taken, depending on isShareFromCaptureScreenShot. The 20-crystal grant is
    /// checked only while a menu is present, but SetShareFbImage is called in every case.
    /// </summary>
    void CallBackshareScreenshot_done() {
        Constants.isReduce10Percent = true;
        if(UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }
        if(GamePlayEventListener.instance != null) {
            X2Reward();
        }
        if(!Constants.isShareFromCaptureScreenShot) {
            Constants.socialShareToday++;
        }
        else
        {
            Constants.screenshotTakenToday++;
        }
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
        ClosePanelLoading();
        //set Time Share
        PlayerPrefs.SetFloat("TimeFbImage", DateTimeUtil.GetNistTimeInMilliseconds());
        if(panelShareShootScreen.activeInHierarchy) {
            panelShareShootScreen.SetActive(false);
        }
        if(MenuEventListener.instance != null) {
            if(Constants.GetShareFbImage() == 0) {
                Constants.AddCrystal(20);
                Constants.SaveCrystal();
                if(MenuEventListener.instance != null) {
                    MenuEventListener.instance.UpdateText();
                }
                if(SelectLevelControl.instance != null)
                {
                    SelectLevelControl.instance.UpdateText();
                }
                DialogSocial.instance.ShowDialog("Successful ! you've just received 20 crystals");
            } else {
                DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
            }
        }
        Constants.SetShareFbImage();
    }

    void CallBackshareScreenshot_error(string error) {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }
    #endregion
    #region Class
    /// <summary>
    /// Resets the capture flag so that the next image share counts as a social share.
    /// </summary>
    public void ClosePanelShareShootScreen() {
        Constants.isShareFromCaptureScreenShot = false;
        panelShareShootScreen.SetActive(false);
    }

    /// <summary>
    /// Level and plane get a leading zero below 10, so level 5 becomes "05" and plane 7 becomes
    /// "07".
    /// </summary>
    public void SetScore(int score, int idPlane, int level) {
        int newHighScore = 0;
        string strIdPlane;
        if(idPlane < 10) {
            strIdPlane = "0" + idPlane.ToString();
        } else {
            strIdPlane = idPlane.ToString();
        }
        string strLevel;
        if(level < 10) {
            strLevel = "0" + level.ToString();
        } else {
            strLevel = level.ToString();
        }
        string strScore = Math.Min(score, 214747).ToString() + strLevel + strIdPlane;
        // Packs score, level and plane into one integer: score 1234, level 5, plane 7 gives "1234"
        // + "05" + "07" = 12340507. The last four digits always hold level and plane, so the
        // leaderboard orders by score first. A score above 214747 would overflow int with some
        // level and plane, so it counts as 214747.
        newHighScore = int.Parse(strScore);
        // The packed score is always stored locally, and posted only when the player is logged in
        // to Facebook.
        DataSocial.instance.SetScoreSocial(newHighScore);
        if(SDKManager.instance.CheckIsLoginFacebook()) {
            SDKManager.instance.UpdateScore(newHighScore);
        }
    }
    #endregion
    #region Twitter
    /// <summary>
    /// Tag 1 means a feed tweet and tag 2 an image tweet. The flag is set before any login so that
    /// login_twitter_done knows what to open. When already logged in, only tag 1 opens the tweet
    /// panel here.
    /// </summary>
    public void TwitterLogin(int tag) {
        if(tag == 1) {
            isTwitterFeed = true;
        }
        if(tag == 2) {
            isTwitterImage = true;
        }
        if(SDKManager.instance.CheckLoginTwitter()) {
            if(tag == 1) {
                panelShareTwitter.SetActive(true);
                if(panelChoseShareFeed.activeInHierarchy) {
                    panelChoseShareFeed.SetActive(false);
                }
            }
        } else {
            SDKManager.instance.LoginTwitter();
        }
    }

    public void TwitterLogout() {
        SDKManager.instance.twitterManager.Logout();
    }

    /// <summary>
    /// After login, a pending feed tweet opens its panel. A pending follow check runs once and its
    /// flag is cleared. A pending image tweet is not posted here, so the user has to tap again.
    /// </summary>
    void login_twitter_done() {
        if(isTwitterFeed) {
            panelChoseShareFeed.SetActive(false);
            panelShareTwitter.SetActive(true);
        }
        if(Constants.isCheckFollow) {
            TwitterManager.instance.CheckFollow();
            Constants.isCheckFollow = false;
        }
    }

    /// <summary>
    /// Clears both pending flags so that a later success does not grant a reward for this failed
    /// attempt.
    /// </summary>
    void login_twitter_error(string s) {
        DialogSocial.instance.ShowDialog("Connection error!");
        isTwitterFeed = false;
        isTwitterImage = false;
    }

    /// <summary>
    /// Requires non-empty text, appends linkShare and rejects the combined text if it exceeds 140
    /// characters. Example: 130 typed characters plus a 15-character link make 145, which is
    /// rejected before anything is posted.
    /// </summary>
    public void TweetByAPI() {
        isTwitterFeed = true;
        string strShareTwiter = null;
        if(textInputShareTwitter.text.ToString().Length > 0) {
            strShareTwiter = textInputShareTwitter.text.ToString() + linkShare;
        } else {
            DialogSocial.instance.ShowDialog("You need enter text !");
            return;
        }
        if(strShareTwiter.Length > 140) {
            DialogSocial.instance.ShowDialog("Your text is too long !");
        } else {
            OpenPanelLoading();
            SDKManager.instance.PostTweet(strShareTwiter);
        }
    }

    /// <summary>
    /// Closes both share panels, applies the discount and counts the share. The feed branch pays 50
    /// crystals on the first share. The image branch doubles the gameplay reward and pays 20
    /// crystals on the first share while a menu is present. Both flags are cleared at the end.
    /// </summary>
    void tweet_done() {
        ClosePanelLoading();
        if (panelShareShootScreen.activeInHierarchy)
        {
            panelShareShootScreen.SetActive(false);
        }
        if (panelShareTwitter.activeInHierarchy) {
            panelShareTwitter.SetActive(false);
        }
        Constants.isReduce10Percent = true;
        if(UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }
        Constants.socialShareToday++;
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
        // The feed branch wins if both flags happen to be set.
        if(isTwitterFeed) {
            PlayerPrefs.SetFloat("TimeTwitter", DateTimeUtil.GetNistTimeInMilliseconds());
            if(Constants.GetShareTwitter() == 0) {
                Constants.AddCrystal(50);
                Constants.SaveCrystal();
                if(MenuEventListener.instance != null) {
                    MenuEventListener.instance.UpdateText();
                }
                if (SelectLevelControl.instance != null)
                {
                    SelectLevelControl.instance.UpdateText();
                }
                DialogSocial.instance.ShowDialog("Successful ! you've just received 50 crystals");
            } else {
                DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
            }
            Constants.SetShareTwitter();
        } else if(isTwitterImage) {
            PlayerPrefs.SetFloat("TimeTwitterImage", DateTimeUtil.GetNistTimeInMilliseconds());
            if(GamePlayEventListener.instance != null) {
                X2Reward();
            }
            if(MenuEventListener.instance != null) {
                if(Constants.GetShareTwitterImage() == 0) {
                    Constants.AddCrystal(20);
                    Constants.SaveCrystal();
                    if(MenuEventListener.instance != null) {
                        MenuEventListener.instance.UpdateText();
                    }
                    if (SelectLevelControl.instance != null)
                    {
                        SelectLevelControl.instance.UpdateText();
                    }
                    DialogSocial.instance.ShowDialog("Successful ! you've just received 20 crystals");
                } else {
                    DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
                }
            }
            Constants.SetShareTwitterImage();
        }
        isTwitterFeed = false;
        isTwitterImage = false;
    }

    void tweet_error(string s) {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
        isTwitterFeed = false;
        isTwitterImage = false;
    }
    public void ClosePanelTwitterShareFedd() {
        panelShareTwitter.SetActive(false);
    }
    /// <summary>
    /// When logged in, posts the typed text plus the link, or the link alone, together with the
    /// last screenshot. Otherwise it logs in with tag 2, and the image is not sent until this is
    /// called again.
    /// </summary>
    public void TweetWithImageByAPI() {
        if(SDKManager.instance.CheckLoginTwitter()) {
            OpenPanelLoading();
            if(textInputShareImg.text.ToString().Length > 0)
            {
                strShareTwiter = textInputShareImg.text.ToString() + linkShare;
            }
            else
            {
                strShareTwiter = linkShare;
            }
            SDKManager.instance.PostTweetWithYourImage(strShareTwiter, screenShotTexture);
            isTwitterImage = true;
        } else {
            TwitterLogin(2);
        }
    }
    #endregion
    #region Count Gift
    /// <summary>
    /// While processCountTime is set, time accumulates until it exceeds TIME_GIFT for the current
    /// slot. Then giveGift fires, counting stops and sendGift stays set until the player claims the
    /// gift.
    /// </summary>
    private void SendGift() {
        if(ParaSocial.processCountTime) {
            if(ParaSocial.timeCountNow > ParaSocial.TIME_GIFT[ParaSocial.giftNumberOfTime]) {
                ParaSocial.timeCountNow = 0f;
                if(giveGift != null && ParaSocial.giftNumberOfTime < ParaSocial.NUMBER_GIFT + 1) {
                    giveGift(ParaSocial.giftNumberOfTime);
                }
                ParaSocial.processCountTime = false;
                ParaSocial.sendGift = true;
            } else {
                ParaSocial.timeCountNow += Time.deltaTime;
                if(checkActiveSceneGift) {
                    // Remaining time is cast to whole seconds before the division. Example: 125.4
                    // s becomes 125, which shows as 02:05.
                    minute = (int)(ParaSocial.TIME_GIFT[ParaSocial.giftNumberOfTime] - ParaSocial.timeCountNow) / 60;
                    second = (int)(ParaSocial.TIME_GIFT[ParaSocial.giftNumberOfTime] - ParaSocial.timeCountNow) % 60;
                    if(MenuEventListener.instance != null) {
                        if(minute < 10) {
                            strMinute = "0" + minute.ToString();
                        } else {
                            strMinute = minute.ToString();
                        }
                        if(second < 10) {
                            strSecond = "0" + second.ToString();
                        } else {
                            strSecond = second.ToString();
                        }
                    }
                    if(MenuEventListener.instance != null && MenuEventListener.instance.txtTimeGift != null) {
                        MenuEventListener.instance.txtTimeGift.text = strMinute + ":" + strSecond;
                    }
                }
            }
        }
        // A claim, signalled through ParaSocial.hasReceiveGift, restarts counting and moves to the
        // next slot. After slot NUMBER_GIFT it wraps back to 0.
        if(ParaSocial.hasReceiveGift) {
            ParaSocial.hasReceiveGift = false;
            ParaSocial.sendGift = false;
            ParaSocial.processCountTime = true;
            if(ParaSocial.giftNumberOfTime == ParaSocial.NUMBER_GIFT) {
                ParaSocial.giftNumberOfTime = 0;
            } else {
                ParaSocial.giftNumberOfTime++;
            }
        }
    }
    /// <summary>
    /// After one second, re-sends the current slot if the gift is still unclaimed, for example so
    /// that a newly opened screen can show it.
    /// </summary>
    public IEnumerator SendGiftStart() {
        yield return waitSendGift;
        if(ParaSocial.sendGift) {
            giveGift(ParaSocial.giftNumberOfTime);
        }
    }
    #endregion
    #region Count Spin
    /// <summary>
    /// A countSpin of -1 hides the timer. The clock only advances while countSpin is 0, so once a
    /// spin is available the countdown stops. When the clock passes TIME_SPIN, one spin is added,
    /// saved and shown.
    /// </summary>
    private void SendSpin() {
        if(Constants.countSpin != -1) {
            if(ParaSocial.timeCountNowSpin > ParaSocial.TIME_SPIN) {
                ParaSocial.timeCountNowSpin = 0f;
                Constants.countSpin++;
                Constants.SetCountSpin(Constants.countSpin);
                if(MenuEventListener.instance != null) {
                    MenuEventListener.instance.UpdateTextSpin();
                }
                if(SpinWheel.instance != null) {
                    SpinWheel.instance.UpdateText();
                }
            }
            if(Constants.countSpin == 0) {
                ParaSocial.timeCountNowSpin += Time.deltaTime;
                // Example: with TIME_SPIN 600 and 10.5 s counted, 589 s remain, which shows as
                // 09:49.
                minuteSpin = (int)(ParaSocial.TIME_SPIN - ParaSocial.timeCountNowSpin) / 60;
                secondSpin = (int)(ParaSocial.TIME_SPIN - ParaSocial.timeCountNowSpin) % 60;
                if(MenuEventListener.instance != null) {
                    if(minuteSpin < 10) {
                        strMinuteSpin = "0" + minuteSpin.ToString();
                    } else {
                        strMinuteSpin = minuteSpin.ToString();
                    }
                    if(secondSpin < 10) {
                        strSecondSpin = "0" + secondSpin.ToString();
                    } else {
                        strSecondSpin = secondSpin.ToString();
                    }
                }
                if(MenuEventListener.instance != null && MenuEventListener.instance.txtTimeSpin != null) {
                    MenuEventListener.instance.txtTimeSpin.text = strMinuteSpin + ":" + strSecondSpin;
                }
            }
        } else {
            if(MenuEventListener.instance != null && MenuEventListener.instance.txtTimeSpin != null) {
                MenuEventListener.instance.txtTimeSpin.text = string.Empty;
            }
        }
    }
    #endregion
    #region CountUpgrade
    private void CountDownUpgrade() {
        if(isStartTime) {
            if(PlayerPrefs.GetInt("TimeUpgrade", 0) == 0) {
                int index = Constants.GetLevelPlane(Constants.GetPlaneUpgrading() - 1) < 8 ? Constants.GetLevelPlane(Constants.GetPlaneUpgrading() - 1) : 7;
                startTime = ParaSocial.TIME_UPGRADE[index];
            } else {
                startTime = PlayerPrefs.GetInt("TimeUpgrade", 0);
            }
            Debug.Log("StartTime:" + startTime);
            isStartTime = false;
        }
        CountUpgrade(Constants.GetPlaneUpgrading(), startTime);
    }
    private void CountUpgrade(int index, int startUpgrade) {
        ParaSocial.timeCountUpgrade += Time.deltaTime;
        minuteUpgrade = (int)(startUpgrade - ParaSocial.timeCountUpgrade) / 60;
        secondUpgrade = (int)(startUpgrade - ParaSocial.timeCountUpgrade) % 60;
        int levelIndex = Constants.GetLevelPlane(Constants.GetPlaneUpgrading() - 1) < 8 ? Constants.GetLevelPlane(Constants.GetPlaneUpgrading() - 1) : 7;
        if(UIUpgradeControl.instance != null) {
            if(minuteUpgrade < 10) {
                strMinuteUpgrade = "0" + minuteUpgrade.ToString();
            } else {
                strMinuteUpgrade = minuteUpgrade.ToString();
            }
            if(secondUpgrade < 10) {
                strSecondUpgrade = "0" + secondUpgrade.ToString();
            } else {
                strSecondUpgrade = secondUpgrade.ToString();
            }
        }
        if(PlayerPrefs.GetInt("TimeUpgrade", 0) != 0 && ParaSocial.timeCountUpgrade >= PlayerPrefs.GetInt("TimeUpgrade", 0)) {
            UpgradeComplete(index);
        } else if(PlayerPrefs.GetInt("TimeUpgrade", 0) == 0 && ParaSocial.timeCountUpgrade >= ParaSocial.TIME_UPGRADE[levelIndex]) {
            UpgradeComplete(index);
        }
        if(MenuEventListener.instance != null && MenuEventListener.instance.groupWaitUpgrade.activeInHierarchy) {
            UIUpgradeControl.instance.txtTimeUpgrade.text = (strMinuteUpgrade + ":" + strSecondUpgrade);
        }
    }
    private void UpgradeComplete(int indexU) {
        ParaSocial.timeCountUpgrade = 0;
        if(MenuEventListener.instance != null && MenuEventListener.instance.groupWaitUpgrade.activeInHierarchy) {
            UIUpgradeControl.instance.StartCoroutine(UIUpgradeControl.instance.ChangeUgrade());
            UIUpgradeControl.instance.groupWaitUpgrade.SetActive(false);
            MenuEventListener.instance.panelSkipTime.SetActive(false);
        } else {
            int levelUpgraded = Constants.GetLevelPlane(indexU - 1) + 1;
            Constants.SetLevelPlane(indexU - 1, levelUpgraded);
            if(MenuEventListener.instance != null) {
                MenuEventListener.instance.groupWaitUpgrade.SetActive(false);
            MenuEventListener.instance.panelSkipTime.SetActive(false);
                MenuEventListener.instance.CheckActive();
            }
            DialogSocial.instance.ShowDialog("'" + Constants.GetNamePlaneUpgrade() + "' upgrade complete!");
                if(GamePlayEventListener.instance != null)
                {
                    MyPlaneController.instance.level = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
                }
        }
        Constants.SetPlaneUpgrading(0);
    }
    #endregion
    #region SetDisplayRank
    /// <summary>
    /// Linear search for the entry whose id matches the SDK's logged-in user id. On a match it
    /// stores the name and starts an avatar download, then returns the index. It returns -1 when
    /// the player is not in the list.
    /// </summary>
    private int GetRank(List<UserLeaderBoard> listuserTmp) {
        for(int i = 0; i < listuserTmp.Count; i++) {
            if(listuserTmp[i].id == SDKManager.instance.facebookManager.idUserAccessToken) {
                ParaSocial.name_player = listuserTmp[i].userName;
                StartCoroutine(LoadingAvatar(listuserTmp[i].id));
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Downloads the large profile picture for the id. LoadImageIntoTexture resizes the 70x70
    /// texture to the image's size. The result is stored in DataSocial and written to disk.
    /// </summary>
    IEnumerator LoadingAvatar(string id) {
        string url1 = "https://graph.facebook.com/";
        string url2 = "/picture?type=large";
        WWW www = new WWW(url1 + id + url2);
        yield return www;
        Texture2D avatar = new Texture2D(70, 70);
        www.LoadImageIntoTexture(avatar);
        DataSocial.instance.avatarPlayer = avatar;
        SaveTextureInLocal(avatar);
    }
    /// <summary>
    /// When the platform user is already authenticated, this answers at once with status 1 without
    /// saving anything. Otherwise it marks the Play Games manager and authenticates. On success the
    /// id and name are saved under gg_id and gg_name before cb gets status 1. On failure cb gets
    /// status 0 with empty strings.
    /// </summary>
    public  void logingame(onLoginFb cb)
    {
        if (Social.localUser.authenticated && Social.localUser.id != null && Social.localUser.id.Length > 0)
        {
            cb(1, Social.localUser.id, Social.localUser.userName);
        }
        else
        {
            Singleton<PlayGameServiceManager>.Instance.isAuthenticate = true;
            Social.localUser.Authenticate((bool isSuccess) => {
                if(isSuccess)
                {
                        PlayerPrefs.SetString("gg_id", Social.localUser.id);
                        PlayerPrefs.SetString("gg_name", Social.localUser.userName);
                    cb(1, Social.localUser.id, Social.localUser.userName);
                }
                else
                {
                    cb(0, string.Empty, string.Empty);
                }
            });
        }
    }
    /// <summary>
    /// Kept across the asynchronous login and graph call so that getinfofb can answer the caller. A
    /// second login4online call before the first one finishes replaces it.
    /// </summary>
    private onLoginFb _cbloginfn;
    /// <summary>
    /// Status 0 from the read-permission login ends the flow at once. Otherwise the id and name are
    /// requested and the answer goes through getinfofb.
    /// </summary>
    public void login4online(onLoginFb cb)
    {
        _cbloginfn = cb;
        Debug.Log("login4online 1");
        SDKManager.instance.facebookManager.FacebookLoginReadPermission((int status) =>
        {
            if(status == 0)
            {
                Debug.Log("login4online 3");
                _cbloginfn(0, string.Empty, string.Empty);
            }
            else
            {
                Debug.Log("login4online 2");
                Facebook.Unity.FB.API("/me?fields=id,name", Facebook.Unity.HttpMethod.GET, getinfofb);
            }
        });
    }
    /// <summary>
    /// Reports status 0 on a graph error, when logged out, or when the JSON cannot be read as a
    /// dictionary. Otherwise it copies the id and name, leaving the previous ParaSocial values when
    /// a key is missing. It then saves them under fb_id and fb_name and reports status 1.
    /// </summary>
    public void getinfofb(Facebook.Unity.IGraphResult result)
    {
        Debug.Log("login4online getinfofb 1");
        if(result.Error != null)
        {
            Debug.Log("login4online getinfofb 2");
            _cbloginfn(0, string.Empty, string.Empty);
        }
        else
        {
            if(Facebook.Unity.FB.IsLoggedIn)
            {
                Debug.Log("login4online getinfofb 4");
                JsonReader reader = new JsonReader(result.RawResult);
                var dict = JsonMapper.ToObject<Dictionary<string, object>>(reader);
                if(dict != null)
                {
                    if(dict.ContainsKey("id"))
                    {
                        ParaSocial.id_fb = (dict["id"] == null) ? string.Empty : dict["id"].ToString();
                    }
                    if(dict.ContainsKey("name"))
                    {
                        ParaSocial.name_player = (dict["name"] == null) ? string.Empty : dict["name"].ToString();
                    }
                    PlayerPrefs.SetString("fb_id", ParaSocial.id_fb);
                    PlayerPrefs.SetString("fb_name", ParaSocial.name_player);
                    _cbloginfn(1, ParaSocial.id_fb, ParaSocial.name_player);
                }
                else
                {
                    _cbloginfn(0, string.Empty, string.Empty);
                }
            }
            else
            {
                Debug.Log("login4online getinfofb 3");
                _cbloginfn(0, string.Empty, string.Empty);
            }
        }
    }
    /// <summary>
    /// An id shorter than 2 characters counts as none. If logged in, the id is queried. If not, a
    /// full-permission login is started, and its done callback comes back here through
    /// CallBackLoginDone. A known id goes straight to the avatar download.
    /// </summary>
    public void GetIDSocial() {
        if(ParaSocial.id_fb.Length < 2) {
            if(Facebook.Unity.FB.IsLoggedIn) {
                Facebook.Unity.FB.API("/me?fields=id,name", Facebook.Unity.HttpMethod.GET, SaveIDFB);
            } else {
                SDKManager.instance.LoginFacebookAllPermission();
            }
        } else {
            GetAvatarSocial(ParaSocial.id_fb);
        }
    }
    /// <summary>
    /// Updates the id and starts the avatar download, then updates the name label. The id and name
    /// are written to PlayerPrefs only when the player data has no user id yet.
    /// </summary>
    public void SaveIDFB(Facebook.Unity.IGraphResult result) {
        if(result.Error != null) {
            DialogSocial.instance.ShowDialog("Error!");
        } else {
            if(Facebook.Unity.FB.IsLoggedIn) {
                JsonReader reader = new JsonReader(result.RawResult);
                var dict = JsonMapper.ToObject<Dictionary<string, object>>(reader);
                if(dict != null) {
                    bool isSaveFb = false;
                    if(dict.ContainsKey("id")) {
                        isSaveFb = true;
                        ParaSocial.id_fb = (dict["id"] == null) ? string.Empty : dict["id"].ToString();
                        GetAvatarSocial(ParaSocial.id_fb);
                    }
                    if(dict.ContainsKey("name")) {
                        ParaSocial.name_player = (dict["name"] == null) ? string.Empty : dict["name"].ToString();
                        PanelInfo.instance.namePlayer.text = ParaSocial.name_player;
                    }
                    if(isSaveFb && PlayerDataManager.Instance.mPlayer.userid.Length == 0) {
                        PlayerPrefs.SetString("fb_id", ParaSocial.id_fb);
                        PlayerPrefs.SetString("fb_name", ParaSocial.name_player);
                    }
                }
            } else {
                DialogSocial.instance.ShowDialog("Error!");
            }
        }
    }

    /// <summary>
    /// The URL is the ParaSocial prefix, then the id, then the suffix.
    /// </summary>
    public void GetAvatarSocial(string id) {
        StartCoroutine(LoadingImg(ParaSocial.URL1FB + id + ParaSocial.URL2FB));
    }
    /// <summary>
    /// Loads into the shared avatarFB texture. The info-panel avatar is replaced only when it
    /// already has a sprite, while imgavata is always updated. The texture is then saved to disk.
    /// </summary>
    IEnumerator LoadingImg(string url) {

        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(avatarFB);
        if(PanelInfo.instance.imgAvatar.sprite != null) {
            PanelInfo.instance.imgAvatar.sprite = Sprite.Create(avatarFB, new Rect(0, 0, avatarFB.width, avatarFB.height), Vector2.zero);
        }
        imgavata.sprite = Sprite.Create(avatarFB, new Rect(0, 0, avatarFB.width, avatarFB.height), Vector2.zero);
        SaveTextureInLocal(avatarFB);
    }

    private bool checkTextureInLocalSocial() {
        return FileHandler.isExist(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat");
    }
    /// <summary>
    /// Goes through GetIDSocial, which downloads the avatar again when an id is known.
    /// </summary>
    public void LoadTextureInLocalSocial() {
            GetIDSocial();
    }
    /// <summary>
    /// Writes the texture as PNG bytes to a .dat file under the persistent data path. Any exception
    /// is swallowed, so a failed save never interrupts the download coroutine that called it.
    /// </summary>
    public void SaveTextureInLocal(Texture2D texture) {
        try {
            FileHandler.writeBytes(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat", texture.EncodeToPNG());
        } catch(Exception) { }
    }
    #endregion
    #region GetBestScore
    /// <summary>
    /// Drops the last four digits that SetScore uses for level and plane: 12340507 becomes 1234.
    /// Any stored score below 999 returns -1.
    /// </summary>
    public int GetBestScoreReal() {
        int highScore = ParaSocial.highScore;
        if(highScore < 999) {
            return -1;
        } else {
            highScore = highScore / 10000;
            return highScore;
        }
    }
    #endregion
    #region GetLiked
    /// <summary>
    /// Only the first like pays 10 crystals. Marking it, refreshing the like check and saving
    /// achievement 14 also happen only in that branch, so a repeated like changes nothing.
    /// </summary>
    void CallBackLikeDone() {
        if(Constants.GetLikedFacebook() == 0) {
            Constants.AddCrystal(10);
            Constants.SaveCrystal();
            // The menu text takes priority, and the level-select text is refreshed only when no
            // menu is present.
            if(MenuEventListener.instance != null) {
                MenuEventListener.instance.UpdateText();
            } else if(SelectLevelControl.instance != null)
            {
                SelectLevelControl.instance.UpdateText();
            }
            DialogSocial.instance.ShowDialog("Like successful ! 10 crystals received");
            Constants.SetLikedFacebook();
            TestLike.instance.CheckLiked();
            Constants.SaveAchievement1(14);
        }
    }
    void CallBackLikeNotDone() {
        DialogSocial.instance.ShowDialog("Like not done ! try again");
    }

    void CallBackLikeError() {
        DialogSocial.instance.ShowDialog("Like error ! try again");
    }
    #endregion

    /// <summary>
    /// Small shortfalls show the video button with the exact amount. Larger ones show the in-app
    /// button with a fixed pack. The energy limit is 15, the gold limits are 3000, 9000 and 20000,
    /// and the crystal limits are 10, 35 and 120. Example: goldEnough 5000 selects the small gold
    /// chest. Any other type leaves the panel unchanged.
    /// </summary>
    public void SetInfoEnough(RewardedAdsType type) {
        switch(type) {
            case RewardedAdsType.ENERGY_ENOUGH:
                imgEnough.sprite = spriteEnergy;
                if(energyEnough >= 15) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH ENERGIES. GET IT NOW?";
                    txtContentEnough1.text = "FULL 100 ENERGIES PACKAGE";
                    txtContentEngouh2.text = "FILL MAX YOUR ENERGIES";
                } else if(energyEnough < 15) {
                    btnVideo.SetActive(true);
                    btnInApp.SetActive(false);
                    txtTitleEnough.text = "YOU NOT ENOUGH ENERGIES. GET IT NOW?";
                    txtContentEnough1.text = energyEnough + " ENERGIES PACKAGE";
                    txtContentEngouh2.text = "GIVE " + energyEnough;
                }
                break;
            case RewardedAdsType.GOLD_ENOUGH:
                imgEnough.sprite = spriteGold;
                if(goldEnough < 3000) {
                    btnVideo.SetActive(true);
                    btnInApp.SetActive(false);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = goldEnough + " GOLD PACKAGE";
                    txtContentEngouh2.text = "GIVE " + goldEnough;
                } else if(goldEnough >= 3000 && goldEnough < 9000) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = "SMALL GOLD CHEST";
                    txtContentEngouh2.text = "GIVE 9000 GOLD";
                } else if(goldEnough >= 9000 && goldEnough < 20000) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = "MEDIUM GOLD CHEST";
                    txtContentEngouh2.text = "GIVE 20000 GOLD";
                } else if(goldEnough >= 20000) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = "ULTIMATE GOLD PACKAGE";
                    txtContentEngouh2.text = "GIVE 100000 GOLD";
                }
                break;
            case RewardedAdsType.CRYSTAL_ENOUGH:
                imgEnough.sprite = spriteCrystal;
                if(crystalEnough < 10) {
                    btnVideo.SetActive(true);
                    btnInApp.SetActive(false);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = crystalEnough + " CRYSTAL PACKAGE";
                    txtContentEngouh2.text = "GIVE " + crystalEnough;
                } else if(crystalEnough >= 10 && crystalEnough < 35) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = "SMALL CRYSTAL CHEST";
                    txtContentEngouh2.text = "GIVE 35 CRYSTALS";
                } else if(crystalEnough >= 35 && crystalEnough < 120) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = "MEDIUM CRYSTAL CHEST";
                    txtContentEngouh2.text = "GIVE 120 CRYSTALS";
                } else if(crystalEnough >= 120) {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = "ULTIMATE CRYSTAL PACKAGE";
                    txtContentEngouh2.text = "GIVE 300 CRYSTALS";
                }
                break;
        }
    }

}

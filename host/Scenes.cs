// What each scene holds: its root scripts, the scripts attached to filled fields, the objects that start
// inactive and the array sizes that are data. Scene objects and fields not named here are filled by the
// engine stand-in (see Engine.Fill).
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Authentication;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.PlayerData;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Lobby", Lobby);
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("SelectLevel", SelectLevel);
        Engine.RegisterScene("SdkTest", SdkTest);
    }

    /// <summary>The managers kept across scenes, built with the first scene.</summary>
    public static void Persistent()
    {
        Engine.Resize(Engine.Add<SoundController>(), "sounds", 10);
        Engine.Add<AdManager>();
        Engine.Add<AuthenticationManager>();
        Engine.Add<PlayerDataManager>();
        Engine.Add<GetData>();
        Engine.Add<TrackingManager>();
        MoreGameManager moreGames = Engine.Add<MoreGameManager>();
        Engine.Resize(moreGames, "listItem", 6);
        Engine.Inactive(moreGames.panelMoreGame);
        foreach (MoreGameItem row in moreGames.listItem)
        {
            row.transform.SetParent(moreGames.panelMoreGame.transform, false);
            row.btPlay.onClick.AddListener(row.OpenGame);
        }
        // After MoreGameManager, whose ImageLoader (kept across scenes) it shares.
        BubbleAdManager bubbleAds = Engine.Add<BubbleAdManager>();
        Engine.Resize(bubbleAds, "listAdItem", 3);
        Engine.Inactive(bubbleAds.bubbleGroup, bubbleAds.panelAd);
        bubbleAds.imagePanelAd.color = new Color(0, 0, 0, 0);
        foreach (BubbleAdItem bubble in bubbleAds.listAdItem)
        {
            bubble.transform.SetParent(bubbleAds.bubbleGroup.transform, false);
            Object.DestroyImmediate(bubble.thisGameObject);
            Object.DestroyImmediate(bubble.thisTransform.gameObject);
            bubble.thisGameObject = bubble.gameObject;
            bubble.thisTransform = bubble.transform;
        }
        Social();
        Engine.Add<FIRhelper>();
        Tutorial();
        Engine.Add<LoadJson>();
        Engine.Add<LoadJsonUpgrade>();
        Engine.Add<LoadJsonAchievement>();
        Engine.Add<LoadJsonQuest>();
    }

    /// <summary>The social manager's canvas: its panels, the message dialog and the level offer popup.</summary>
    private static void Social()
    {
        SocialController social = Engine.Add<SocialController>();
        Engine.Resize(social, "_listObjItemInvite", 10);
        Under(social.panelInviteFriendsRandom, social.ScoreScrollListInviteRandom.transform);
        foreach (GameObject row in social._listObjItemInvite) Under(social.ScoreScrollListInviteRandom, row.transform);
        Under(social.panelShareScore, social.txtShareScore);
        Under(social.panelEnoughRecommend, social.txtTitleEnough, social.txtContentEnough1, social.txtContentEngouh2, social.txtCostInApp,
            social.imgEnough, social.btnVideo.transform, social.btnInApp.transform);
        Engine.Inactive(social.panelLeaderBoard, social.panelQRcode, social.panelShareShootScreen, social.panelShareScore,
            social.panelShareImage, social.panelChoseShareFeed, social.panelLoading, social.panelEnoughRecommend,
            social.popupReward, social.panelShareTwitter, social.panelInviteFriendsRandom, social.uiLevelOffer.panelLeveOffer);
        Engine.Attach<PopupOfferController>(social.uiLevelOffer.gameObject);
        Engine.Resize(Engine.Attach<HandlePanelLeaderBoard>(social.panelLeaderBoard), "rows", 10);
        Engine.Attach<LoadingSocial>(social.panelLoading);
        DialogSocial dialog = Engine.Attach<DialogSocial>(social.gameObject);
        Under(dialog.dialog, dialog.txtContent);
        Engine.Inactive(dialog.dialog);
    }

    /// <summary>The menu tutorials: the controller and its overlay (hint panels closed).</summary>
    private static void Tutorial()
    {
        TutorialController tutorial = Engine.Add<TutorialController>();
        UITutorialController overlay = Engine.Attach<UITutorialController>(tutorial.gameObject);
        Engine.Resize(overlay, "stepTutorialFirst", 3);
        Engine.Resize(overlay, "stepTutorialLevel2", 7);
        Engine.Resize(overlay, "stepTutorialLevel3", 6);
        Engine.Resize(overlay, "txtFirst", 3);
        Engine.Resize(overlay, "txtUpgradeItem", 5);
        Engine.Resize(overlay, "txtUpgradePlane", 5);
        for (int i = 0; i < 5; i++)
        {
            if (i < 3) Under(overlay.stepTutorialFirst[i], overlay.txtFirst[i]);
            Under(overlay.stepTutorialLevel2[i], overlay.txtUpgradeItem[i]);
            Under(overlay.stepTutorialLevel3[i], overlay.txtUpgradePlane[i]);
        }
        Engine.Inactive(overlay.panelDark);
        Engine.Inactive(overlay.stepTutorialFirst);
        Engine.Inactive(overlay.stepTutorialLevel2);
        Engine.Inactive(overlay.stepTutorialLevel3);
    }

    private static void Lobby()
    {
        LobbyController lobby = Engine.Add<LobbyController>();
        Engine.Inactive(lobby.quitPanel, lobby.happyVietNam, lobby.bgSpine, lobby.instructionText);
    }

    private static void Splash()
    {
        Engine.Add<SplashScreen>();
    }

    private static void Loading()
    {
        Engine.Add<LoadingScreen>();
    }

    private static void Menu()
    {
        MenuEventListener menu = Engine.Add<MenuEventListener>();
        Engine.Resize(menu, "listRank", 5);
        Engine.Resize(menu, "listSpriteCard", 12);
        Engine.Resize(menu, "mainUpdate", 12);
        foreach (GameObject plane in menu.mainUpdate) Under(menu.LastUpgradeCanvas, plane.transform);
        Engine.Resize(menu, "mainObject", 12);
        for (int i = 0; i < menu.mainObject.Length; i++)
        {
            menu.mainObject[i].id = i + 1;
        }
        // The gems unlock button's price label is its first child.
        new GameObject("txtPriceGems").transform.SetParent(menu.unlockgems_f.transform, false);
        Engine.Attach<IndexPlane>(menu.showCanvas);
        Engine.Attach<IndexPlaneUpdate>(menu.LastUpgradeCanvas);
        UIUpgradeControl upgrade = Engine.Attach<UIUpgradeControl>(menu.LastUpgradeCanvas);
        Object.DestroyImmediate(upgrade.groupWaitUpgrade);
        upgrade.groupWaitUpgrade = menu.groupWaitUpgrade;
        Engine.Attach<UIUpgradeItem>(menu.panelUpgradeItem);
        OnlineGift(menu);
        Engine.Attach<PanelInfo>(menu.panelInfo);
        SpinWheel wheel = Engine.Attach<SpinWheel>(menu.spinWheelObject);
        Engine.Resize(wheel, "groupItem", 12);
        Engine.Inactive(wheel.popupClose, wheel.bgHand, wheel.hand, wheel.popupGetPlane, wheel.popupNotiSpin, wheel.popupOkStart,
            wheel.blackSpin, wheel.successEff);
        UpgradeRankController rank = Engine.Attach<UpgradeRankController>(menu.panelUpgradeRank);
        Engine.Resize(rank, "listPlane", 12);
        Engine.Resize(rank, "listRank", 5);
        Engine.Resize(rank, "listButtonTab", 4);
        Engine.Resize(rank, "listContentRank", 4);
        Engine.Inactive(rank.listPlane.ToArray());
        Engine.Inactive(rank.listRank.ToArray());
        Engine.Inactive(rank.be, rank.fxUpgradeRank);
        Object.DestroyImmediate(menu.panelQuestDaily);
        menu.panelQuestDaily = menu.dailyMissionPanel.gameObject;
        Engine.Resize(menu.dailyMissionPanel, "missionItemList", 5);
        Engine.Inactive(menu.dailyMissionPanel.missionReward);
        DailyMissionController missions = Engine.Add<DailyMissionController>();
        Under(missions.notificationBG, missions.notiText);
        UIListItem shop = Engine.Add<UIListItem>();
        Engine.Resize(shop, "listPackOffer", 6);
        Under(shop.popupSuccess, shop.txtSuccessContent);
        Under(shop.popupSuccess10, shop.txtSuccessContent10);
        Engine.Add<TestLike>();
        MyEventControl news = Engine.Add<MyEventControl>();
        Under(news.dia, news.txttitle, news.txtmessage);
        DialogNoticeControl notice = Engine.Add<DialogNoticeControl>();
        Under(notice.dia, notice.txttitle, notice.txtmessage);
        Under(menu.popupRecommend, menu.txtPriceEnergy, menu.txtContentInvite, menu.txtContentVideo, menu.iconEnergy.transform);
        Under(menu.popupUnlockPlane, menu.txtContentUnlock, menu.txtDetailUnlock);
        Under(menu.popupNotiLock, menu.txtNotiLock);
        Under(menu.popupNotEnoughBuy, menu.txtPopupNotBuy);
        Under(menu.panelTurn, menu.txtTurn);
        Engine.Inactive(missions.notificationBG, shop.popupSuccess, shop.popupSuccess10, shop.popupNotEnough, shop.reduce10Percent,
            news.dia, notice.diachoose, Engine.Add<RateAppControl>().popup, Engine.Add<PopupManager>().popup);
        Engine.Inactive(menu.itemCanvas, menu.LastUpgradeCanvas, menu.archiementPanel, menu.panelInfo, menu.panelSetting,
            menu.panelSkipTime, menu.dailyOfferPanel, menu.dailyRewardPanel, menu.boxPanel, menu.marketPanel, menu.leaderboardPanel,
            menu.dailyLeaderboardPanel, menu.registerPanel, menu.popupUnlockPlane, menu.popupNotiLock, menu.popupBuyPlane,
            menu.popupNotEnoughBuy, menu.popupSuccess10, menu.groupWaitUpgrade, menu.upgradeExplosion, menu.rewardPanelDaily,
            menu.quitPanel, menu.panelOnlineGift, menu.panelQuestDaily, menu.panelInviteRandom, menu.popupRecommend,
            menu.popupConfirmSpin, menu.panelTurn, menu.luckyWheel, menu.panelUpgradeItem, menu.popupGetPlane,
            menu.popupLoadSaved, menu.popUpConflict, menu.bgShop, menu.popupNotEnough, menu.panelKyNiem, menu.cardRewardBox,
            menu.panelGiftCode, menu.spinWheelObject, menu.panelUpgradeRank);
    }

    /// <summary>The online gift: the menu's gift button opens the menu's gift panel, with its six slots.</summary>
    private static void OnlineGift(MenuEventListener menu)
    {
        ReceiveEvent gifts = Engine.Add<ReceiveEvent>();
        Object.DestroyImmediate(gifts.gift.gameObject);
        Object.DestroyImmediate(gifts.panelOnlineGift);
        gifts.gift = menu.onlineGift;
        gifts.panelOnlineGift = menu.panelOnlineGift;
        foreach (string slots in new[] { "btGift", "itemGift", "bgReceived" })
        {
            Engine.Resize(gifts, slots, 6);
            foreach (GameObject slot in (GameObject[])Engine.Field(gifts, slots)) Under(menu.panelOnlineGift, slot.transform);
        }
        Engine.Inactive(gifts.btGift);
        Engine.Inactive(gifts.bgReceived);
    }

    /// <summary>Puts scene objects under a panel, as the scene nests them: they show and hide with it.</summary>
    private static void Under(GameObject panel, params Component[] children)
    {
        foreach (Component child in children) child.transform.SetParent(panel.transform, false);
    }

    /// <summary>The level select (the fight button's target): a button per stage (btnLevel1 ... btnLevel60) and the chosen level's panel.</summary>
    private static void SelectLevel()
    {
        SelectLevelControl select = Engine.Add<SelectLevelControl>();
        Engine.Resize(select, "btnLevel", 60);
        for (int i = 0; i < select.btnLevel.Length; i++) select.btnLevel[i].name = "btnLevel" + (i + 1);
        Under(select.panelLevel, select.txtLevel, select.btnFight);
        Engine.Inactive(select.panelLevel);
    }

    /// <summary>The SDK's own scene helpers: their public methods are the buttons.</summary>
    private static void SdkTest()
    {
        Engine.Add<AuthenticationTest>();
        Engine.Add<PlayerDataManagerTest>();
        Engine.Add<ALLATRO.Sdk.Services.Tracking.Test>();
    }
}

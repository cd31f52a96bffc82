// What each scene holds: its root scripts, the scripts attached to filled fields, the objects that start
// inactive and the array sizes that are data. Scene objects and fields not named here are filled by the
// engine stand-in (see Engine.Fill).
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Authentication;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.PlayerData;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Lobby", Lobby);
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("SelectLevel", SelectLevel);
        Engine.RegisterScene("GamePlay", GamePlay);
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
        foreach (GameObject row in social._listObjItemInvite)
        {
            Under(social.ScoreScrollListInviteRandom, row.transform);
            // A row is the toggle that chooses its friend.
            ItemInviteRandom item = Engine.Attach<ItemInviteRandom>(row);
            Object.DestroyImmediate(item.btToggle.gameObject);
            item.btToggle = row.GetComponent<Toggle>();
        }
        Under(social.panelShareScore, social.txtShareScore);
        Under(social.panelEnoughRecommend, social.txtTitleEnough, social.txtContentEnough1, social.txtContentEngouh2, social.txtCostInApp,
            social.imgEnough, social.btnVideo.transform, social.btnInApp.transform);
        Engine.Inactive(social.panelLeaderBoard, social.panelQRcode, social.panelShareShootScreen, social.panelShareScore,
            social.panelShareImage, social.panelChoseShareFeed, social.panelLoading, social.panelEnoughRecommend,
            social.popupReward, social.panelShareTwitter, social.panelInviteFriendsRandom, social.uiLevelOffer.panelLeveOffer);
        Engine.Attach<PopupOfferController>(social.uiLevelOffer.gameObject);
        Engine.Resize(Engine.Attach<HandlePanelLeaderBoard>(social.panelLeaderBoard), "rows", 10);
        Engine.Attach<LoadingSocial>(social.panelLoading);
        Engine.Attach<DataSocial>(social.gameObject);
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
        Under(lobby.quitPanel, lobby.yes, lobby.no);
        Under(lobby.happyVietNam, lobby.btnReceiveVN);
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
        // The info panel's name and avatar, held by a script of the menu (awake while the panel is closed).
        PanelInfo info = Engine.Attach<PanelInfo>(menu.gameObject);
        Under(menu.panelInfo, info.namePlayer, info.imgAvatar);
        WebLeaderboard(menu);
        SpinWheel wheel = Engine.Attach<SpinWheel>(menu.spinWheelObject);
        Engine.Resize(wheel, "groupItem", 12);
        for (int i = 0; i < wheel.groupItem.Length; i++) wheel.groupItem[i].localEulerAngles = new Vector3(0, 0, 30 * i);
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
        Button claimMissions = Engine.Attach<Button>(menu.dailyMissionPanel.claimButton);
        claimMissions.onClick.AddListener(menu.dailyMissionPanel.ClaimReward);
        Engine.Attach<DailyMissionReward>(menu.dailyMissionPanel.missionReward);
        Object.DestroyImmediate(menu.rewardPanelDaily);
        menu.rewardPanelDaily = menu.dailyMissionPanel.missionReward;
        Opener(menu, "btnDailyMission", menu.panelQuestDaily);
        Engine.Add<PlayerPrefController>();
        DailyMissionController missions = Engine.Add<DailyMissionController>();
        Under(missions.notificationBG, missions.notiText);
        DailyBonus(menu);
        DailyOffer(menu);
        UIListItem shop = Engine.Add<UIListItem>();
        Engine.Resize(shop, "listPackOffer", 6);
        Under(shop.popupSuccess, shop.txtSuccessContent);
        Under(shop.popupSuccess10, shop.txtSuccessContent10);
        Engine.Add<TestLike>();
        MyEventControl news = Engine.Add<MyEventControl>();
        Under(news.dia, news.txttitle, news.txtmessage);
        DialogNoticeControl notice = Engine.Add<DialogNoticeControl>();
        Under(notice.dia, notice.txttitle, notice.txtmessage);
        CrossPromotion();
        Engine.Add<GameCenterManager>();
        Under(menu.popupRecommend, menu.txtPriceEnergy, menu.txtContentInvite, menu.txtContentVideo, menu.iconEnergy.transform);
        Under(menu.popupUnlockPlane, menu.txtContentUnlock, menu.txtDetailUnlock);
        Under(menu.popupNotiLock, menu.txtNotiLock);
        Under(menu.popupNotEnoughBuy, menu.txtPopupNotBuy);
        Under(menu.panelTurn, menu.txtTurn);
        Under(menu.quitPanel, menu.yesQuit, menu.noQuit);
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
        for (int i = 0; i < gifts.btGift.Length; i++)
        {
            int slot = i;
            gifts.btGift[i].GetComponent<Button>().onClick.AddListener(() => gifts.btRcveiveGift(slot));
        }
        Engine.Inactive(gifts.btGift);
        Engine.Inactive(gifts.bgReceived);
    }

    /// <summary>The daily reward panel holds the 7-day calendar; each day's claim button claims it.</summary>
    private static void DailyBonus(MenuEventListener menu)
    {
        DailyBonus bonus = Engine.Attach<DailyRewardController>(menu.dailyRewardPanel).dailyBonus;
        Engine.Resize(bonus, "dailyBonusList", 7);
        for (int i = 0; i < bonus.dailyBonusList.Length; i++)
        {
            DailyBonusItem day = bonus.dailyBonusList[i];
            Under(bonus.panel, day.transform);
            day.claimButton.gameObject.name = "claimButton[" + i + "]";
            day.claimButton.onClick.AddListener(day.ClaimBonus);
            Under(day.itemListGO, day.itemList);
            Engine.Inactive(day.icon.gameObject);
        }
    }

    /// <summary>The daily offer: three rotating packs and the unlock-all pack, each with its picture (listObjDisplay, by id).</summary>
    private static void DailyOffer(MenuEventListener menu)
    {
        DailyBonusOffer offer = Engine.Attach<DailyBonusOffer>(menu.dailyOfferPanel);
        Engine.Resize(offer, "listObjDisplay", 4);
        Engine.Inactive(offer.listObjDisplay.ToArray());
        Pack(offer.listPackDailyOffer[0], 1, "GOLD PACK", "50000 gold", "daily_offer_1", 50000, 0);
        Pack(offer.listPackDailyOffer[1], 2, "CRYSTAL PACK", "300 crystals", "daily_offer_2", 0, 300);
        Pack(offer.listPackDailyOffer[2], 3, "STARTER PACK", "20000 gold and 100 crystals", "daily_offer_3", 20000, 100);
        Pack(offer.PackUnlockAllPlan, 4, "ALL PLANES", "Unlock every plane", "daily_offer_unlock_all", 0, 0).unlockAllPlanes = true;
        Opener(menu, "btnDailyOffer", menu.dailyOfferPanel);
    }

    private static DailyOffer Pack(DailyOffer pack, int id, string name, string info, string sku, int gold, int crystal)
    {
        pack.id = id;
        pack.namePackage = name;
        pack.infoPackage = info;
        pack.sku = sku;
        pack.gold = gold;
        pack.crystal = crystal;
        return pack;
    }

    /// <summary>A menu button that the scene wires to open a panel (no script opens it).</summary>
    private static void Opener(MenuEventListener menu, string name, GameObject panel)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(() => panel.SetActive(true));
        Under(menu.LastCanvas, button);
    }

    /// <summary>
    /// The web leaderboards (the daily one tagged "Daily"), whose row prefab is kept off the screen, and the register
    /// form, whose sign-up button is the menu's register button.
    /// </summary>
    private static void WebLeaderboard(MenuEventListener menu)
    {
        GameObject prefabs = new GameObject("prefabs");
        Engine.Inactive(prefabs);
        GameObject row = new GameObject("ListItemPrefab");
        row.transform.SetParent(prefabs.transform, false);
        Engine.Attach<UserLeaderboardItemController>(row);
        Engine.Attach<UnityEngine.UI.Image>(row).enabled = false;
        menu.dailyLeaderboardPanel.tag = "Daily";
        foreach (GameObject panel in new[] { menu.leaderboardPanel, menu.dailyLeaderboardPanel })
        {
            LeaderboardController board = Engine.Attach<LeaderboardController>(panel);
            Object.DestroyImmediate(board.ListItemPrefab);
            board.ListItemPrefab = row;
        }
        GiftCodeControl register = Engine.Attach<GiftCodeControl>(menu.registerPanel);
        Object.DestroyImmediate(register.signUpButton);
        register.signUpButton = menu.registerControl;
    }

    /// <summary>The cross-promotion strip: its items are copies of the item prefab (icon, then title), kept out of view.</summary>
    private static void CrossPromotion()
    {
        ScrMail strip = Engine.Add<ScrMail>();
        strip.container.SetParent(strip.panel, false);
        GameObject prefabs = new GameObject("prefabs");
        Engine.Inactive(prefabs);
        strip.prefabItem.SetParent(prefabs.transform, false);
        strip.prefabItem.gameObject.AddComponent<ItemOtherGameControl>();
        new GameObject("icon").AddComponent<Image>().transform.SetParent(strip.prefabItem, false);
        new GameObject("title").AddComponent<Text>().transform.SetParent(strip.prefabItem, false);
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

    /// <summary>
    /// A run: the camera (with its shake), the plane (with its skeleton), the screen, the rank skill, the effect pools,
    /// the bullet patterns, the wave spawner's enemies (inactive: each wave copies them), the map with its sceneries
    /// and wave managers, level 1's tutorial, the win screen, the quests, the support AI, the bullet boundary and the
    /// helpers.
    /// </summary>
    private static void GamePlay()
    {
        Camera camera = Engine.Add<Camera>();
        camera.tag = "MainCamera";
        camera.orthographicSize = 4f;
        Engine.Attach<CamiAni>(camera.gameObject);
        MyPlaneController plane = Engine.Add<MyPlaneController>();
        Engine.Attach<SpineCharacter>(plane.gameObject);
        GamePlayEventListener screen = Engine.Add<GamePlayEventListener>();
        Engine.Resize(screen, "supportPlane", 12);
        Engine.Inactive(screen.supportPlane);
        SkillRank(Engine.Add<SkillRankController>());
        GameManager pools = Engine.Add<GameManager>();
        Engine.Inactive(pools.explosionE01.gameObject, pools.explosionFix1.gameObject, pools.explosionFix2.gameObject,
            pools.explosionBoss.gameObject, pools.gold.gameObject, pools.item.gameObject, pools.scoreAdded.gameObject);
        ObjectPoolerManager rockets = Engine.Add<ObjectPoolerManager>();
        rockets.rocket.tag = ListTag.TAG_DAN5;
        Engine.Inactive(rockets.rocket);
        UbhShowcaseCtrl patterns = Engine.Add<UbhShowcaseCtrl>();
        Engine.Resize(patterns, "_GoShotCtrlList", 20);
        Engine.Inactive(patterns._GoShotCtrlList);
        Enemies(Engine.Add<WaveControl>());
        MapControll map = Engine.Add<MapControll>();
        Engine.Attach<WaveManager>(map.waveManager);
        Engine.Attach<WaveManager>(map.waveManagerNew);
        Under(map.meadow, map.meadowSup1.transform, map.meadowSup2.transform);
        Engine.Inactive(map.machine, map.darkSky, map.jungle, map.volcano, map.meadow, map.desert, map.galaxy, map.sea, map.rainEffect,
            map.rainEffect2, map.waveManager, map.waveManagerNew, map.pathList, map.pathListNew);
        // The tutorial target's path, across the top of the screen.
        iTweenPath path = new GameObject("tutorialPath").AddComponent<iTweenPath>();
        path.pathName = "tutorial";
        path.nodes.AddRange(new[] { new Vector3(-2f, 3.5f, 0), new Vector3(0, 2.5f, 0), new Vector3(2f, 3.5f, 0) });
        path.transform.SetParent(map.pathListNew.transform, false);
        // After the map, so that the wave manager moves on from a wave before the tutorial looks at it.
        LevelTutorial(screen);
        WinControl win = Engine.Add<WinControl>();
        PanelShareImage share = Engine.Add<PanelShareImage>();
        Under(share.gameObject, share.txtCoin, share.txtCrystal);
        Under(win.popupWin.gameObject, win.btnShare.transform, win.btnAdsX2.transform, share.transform);
        foreach (GameObject fx in win.popupWin.fxStar)
        {
            StarCollect pulse = Engine.Attach<StarCollect>(fx);
            Object.DestroyImmediate(pulse.cameraObject);
            pulse.cameraObject = camera.gameObject;
        }
        Engine.Inactive(win.popupWin.gameObject, win.btnShare.gameObject);
        Engine.Inactive(win.popupWin.star);
        Engine.Inactive(win.popupWin.fxStar);
        Engine.Add<QuestController>();
        Engine.Add<AISupportController>();
        Engine.Add<Boundary3Control>();
        Engine.Add<TrapLaserAnim>();
        Engine.Add<TestRotate>();
        // The sky dome, seen from inside: a quad facing away from the camera until ReverseNormals turns it.
        Mesh sky = new Mesh();
        sky.normals = new[] { new Vector3(0, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 0, 1) };
        sky.SetTriangles(new[] { 0, 1, 2, 2, 1, 3 }, 0);
        Engine.Attach<MeshFilter>(Engine.Add<ReverseNormals>().gameObject).mesh = sky;
    }

    /// <summary>
    /// Level 1's tutorial (shown by GamePlayEventListener) and its skip button: the hands and the step popups (dark
    /// panels, each with its OK button and its text, translated by MultiLanguageTutorial) in their groups, the right
    /// panel's skill buttons; hidden until a step shows them. bgBlack[5] is the closing backdrop.
    /// </summary>
    private static void LevelTutorial(GamePlayEventListener screen)
    {
        TutorialManager tutorial = Engine.Add<TutorialManager>();
        Object.DestroyImmediate(screen.tutorial);
        screen.tutorial = tutorial.gameObject;
        Under(tutorial.gameObject, screen.btnSkipTutorial);
        Label(screen.btnSkipTutorial.gameObject, "txtSkip", "Skip", 13);
        Engine.Resize(tutorial, "hand", 2);
        Engine.Resize(tutorial, "effGood", 5);
        Engine.Resize(tutorial, "bgBlack", 6);
        foreach (GameObject hand in tutorial.hand) Under(tutorial.groupHand, hand.transform);
        string[] texts =
        {
            "Hello General!\nMove your finger to control the spaceship.",
            "General! Upgrade your spaceship for more power! Kill all the enemies! Protect the galaxy and the Earth.",
            "Very good!\nNow use the rockets of your spaceship!\nClick here to use them.",
            "General, you can call the support crew! Click here to see the crew.",
            "DANGER! A boss is attacking with many weapons. Use all your weapons to fight!"
        };
        int[] ids = { 2, 7, 5, 4, 6 };
        for (int i = 0; i < texts.Length; i++)
        {
            GameObject popup = tutorial.bgBlack[i];
            Under(tutorial.groupPopup, popup.transform);
            PopupTutorial ok = Engine.Attach<PopupTutorial>(popup);
            Object.DestroyImmediate(ok.hand);
            ok.hand = i == 0 ? tutorial.hand[0] : i == 2 ? tutorial.hand[1] : null;
            Button button = new GameObject("btnOk").AddComponent<Button>();
            button.onClick.AddListener(ok.ClickOK);
            Under(popup, button);
            Label(popup, "txtTutorial[" + i + "]", texts[i], ids[i]);
        }
        Under(tutorial.panelRight, tutorial.buttonRocket.transform, tutorial.buttonSupport.transform, tutorial.buttonShield.transform);
        Engine.Inactive(tutorial.gameObject, tutorial.goldWave, tutorial.panelRight);
        Engine.Inactive(tutorial.hand);
        Engine.Inactive(tutorial.effGood);
        Engine.Inactive(tutorial.bgBlack);
    }

    /// <summary>A text of the scene (English) under the object, which MultiLanguageTutorial translates by its id.</summary>
    private static void Label(GameObject owner, string name, string english, int id)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        text.text = english;
        text.gameObject.AddComponent<MultiLanguageTutorial>().idClass = id;
        Under(owner, text);
    }

    /// <summary>The rank skills' buttons (7, by skill type) with their cooldown images; the rocket, destroy and shield skills fire on a click.</summary>
    private static void SkillRank(SkillRankController skill)
    {
        Engine.Resize(skill, "listSkill", 7);
        Engine.Resize(skill, "imgCd", 7);
        for (int i = 0; i < 7; i++) Under(skill.listSkill[i], skill.imgCd[i]);
        Engine.Attach<UnityEngine.UI.Button>(skill.listSkill[4]).onClick.AddListener(skill.ActiveRocket);
        Engine.Attach<UnityEngine.UI.Button>(skill.listSkill[5]).onClick.AddListener(skill.ActiveSkillDestroy);
        Engine.Attach<UnityEngine.UI.Button>(skill.listSkill[6]).onClick.AddListener(skill.ActiveNoDmg);
        Engine.Inactive(skill.listSkill.ToArray());
        Engine.Inactive(skill.imgCd.ConvertAll(image => image.gameObject).ToArray());
        Engine.Inactive(skill.shieldNoDmg, skill.destroySkill);
    }

    /// <summary>
    /// The enemies the waves copy, above the screen: the mini-boss (its speed down into place), bosses 2 and 3 with their
    /// wings (left id 1, right id 2) and their animations' names, boss 4 with its wings and the tutorial's target; the
    /// parts each shows later start hidden. Boss 4's collider is its own.
    /// </summary>
    private static void Enemies(WaveControl wave)
    {
        wave.subBoss.speed = 1f;
        Boss2Control boss2 = wave.boss2;
        boss2.changeAnim = "change";
        boss2.shot1Anim = "shot1";
        boss2.shot2Anim = "shot2";
        Engine.Attach<Boss2Wing>(boss2.wing1).id = 1;
        Engine.Attach<Boss2Wing>(boss2.wing2).id = 2;
        Sides(boss2.wing1, boss2.wing2, 1f);
        Sides(boss2.tongggle1, boss2.tongggle2, 2f);
        Engine.Inactive(boss2.spineBoss, boss2.laser, boss2.warningBanner);
        Boss3Control boss3 = wave.boss3;
        boss3.buildAnim = "build";
        boss3.Shot1 = "shot1";
        boss3.Shot3 = "shot3";
        Engine.Attach<Boss3Wing>(boss3.wingSmall1).id = 1;
        Engine.Attach<Boss3Wing>(boss3.wingSmall2).id = 2;
        Sides(boss3.wingSmall1, boss3.wingSmall2, 1f);
        Engine.Inactive(boss3.spineBoss, boss3.wingSmall1, boss3.wingSmall2, boss3.laser1, boss3.laser2, boss3.warningBanner);
        Boss4Control boss4 = wave.boss4;
        boss4.buildAnim = "build";
        Engine.Attach<Boss4Wing>(boss4.leftWing);
        Engine.Attach<Boss4Wing>(boss4.rightWing);
        Object.DestroyImmediate(boss4.boxCollis.gameObject);
        boss4.boxCollis = boss4.gameObject.AddComponent<BoxCollider2D>();
        Engine.Inactive(boss4.leftWing, boss4.rightWing, boss4.main, boss4.heathBar, boss4.warningBanner);
        // The tutorial's target: its path ("tutorial") starts where it waits, and takes 20 s; its marker shows in a pause.
        EnemyTutorial target = wave.enemyTutorial;
        target.pathName = "tutorial";
        target.typeMove = 2;
        target.timeRun = 20f;
        target.transform.position = new Vector3(-2f, 3.5f, 0);
        Engine.Inactive(target.gameObject, target.target);
        foreach (MonoBehaviour enemy in new MonoBehaviour[] { wave.subBoss, boss2, boss3, boss4 })
        {
            enemy.transform.position = new Vector3(0, 5f, 0);
            Engine.Inactive(enemy.gameObject);
        }
    }

    /// <summary>Places a left and a right part at x units either side of their boss.</summary>
    private static void Sides(GameObject left, GameObject right, float x)
    {
        left.transform.localPosition = new Vector3(-x, 0, 0);
        right.transform.localPosition = new Vector3(x, 0, 0);
    }

    /// <summary>The SDK's own scene helpers: their public methods are the buttons.</summary>
    private static void SdkTest()
    {
        Engine.Add<AuthenticationTest>();
        Engine.Add<PlayerDataManagerTest>();
        Engine.Add<ALLATRO.Sdk.Services.Tracking.Test>();
    }
}

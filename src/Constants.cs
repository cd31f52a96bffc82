using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's shared state: values stored in PlayerPrefs (GetX / SetX) and the session's live values.
/// </summary>
public static class Constants
{
    public static string[] listTip;
    public static string[] listSlogan;

    public static int GetCrystal()
    {
        return PlayerPrefs.GetInt("crystal", 0);
    }

    public static void SetCrystal(int value)
    {
        PlayerPrefs.SetInt("crystal", value);
    }

    /// <summary>1 once the limited-time crystal bonus was claimed.</summary>
    public static int GetReceiveVietNam()
    {
        return PlayerPrefs.GetInt("receive_viet_nam", 0);
    }

    public static void SetReceiveVietNam(int value)
    {
        PlayerPrefs.SetInt("receive_viet_nam", value);
    }

    /// <summary>Level numbers the game code names (currentLevel is 1-based; 0 is no level chosen).</summary>
    public enum Level
    {
        Normal = 0,
        Level1 = 1
    }

    /// <summary>Plane numbers the game code names (currentPlane is 1-based).</summary>
    public enum PlaneName
    {
        Plane9 = 9
    }

    // ---- live copies of stored values: GetX reads the store, AddX changes the copy, SaveX stores it ----

    public static IntValue lastCoin = new IntValue(0);
    public static IntValue lastCrystal = new IntValue(0);
    public static IntValue energyToPlay = new IntValue(0);
    public static IntValue totalRocketClick = new IntValue(0);
    public static IntValue totalShieldClick = new IntValue(0);
    public static IntValue totalSupportClick = new IntValue(0);
    public static IntValue levelMissile = new IntValue(0);
    public static IntValue levelSupport = new IntValue(0);
    public static IntValue levelShield = new IntValue(0);

    public static int GetGold()
    {
        return PlayerPrefs.GetInt("gold", 0);
    }

    public static void AddCoin(int value)
    {
        lastCoin.Value += value;
    }

    public static void SaveCoin()
    {
        PlayerPrefs.SetInt("gold", lastCoin.Value);
    }

    public static void AddCrystal(int value)
    {
        lastCrystal.Value += value;
    }

    public static void SaveCrystal()
    {
        SetCrystal(lastCrystal.Value);
    }

    /// <summary>A new player starts with full energy (100).</summary>
    public static int GetEnergy()
    {
        return PlayerPrefs.GetInt("energy", 100);
    }

    public static void AddEnergy(int value)
    {
        energyToPlay.Value += value;
    }

    public static void SaveEnergy()
    {
        PlayerPrefs.SetInt("energy", energyToPlay.Value);
    }

    public static int GetRocket()
    {
        return PlayerPrefs.GetInt("rocket", 0);
    }

    public static void SetRocket(int value)
    {
        PlayerPrefs.SetInt("rocket", value);
    }

    public static int GetShield()
    {
        return PlayerPrefs.GetInt("shield", 0);
    }

    public static void SetShield(int value)
    {
        PlayerPrefs.SetInt("shield", value);
    }

    public static int GetSupport()
    {
        return PlayerPrefs.GetInt("support", 0);
    }

    public static void SetSupport(int value)
    {
        PlayerPrefs.SetInt("support", value);
    }

    /// <summary>Stores the live item counts (missiles, shields, crew).</summary>
    public static void SaveItem()
    {
        SetRocket(totalRocketClick.Value);
        SetShield(totalShieldClick.Value);
        SetSupport(totalSupportClick.Value);
    }

    public static int GetLevelMissile()
    {
        return PlayerPrefs.GetInt("level_missile", 1);
    }

    public static void SetLevelMissile(int value)
    {
        PlayerPrefs.SetInt("level_missile", value);
    }

    public static int GetLevelSupport()
    {
        return PlayerPrefs.GetInt("level_support", 1);
    }

    public static void SetLevelSupport(int value)
    {
        PlayerPrefs.SetInt("level_support", value);
    }

    public static int GetLevelShield()
    {
        return PlayerPrefs.GetInt("level_shield", 1);
    }

    public static void SetLevelShield(int value)
    {
        PlayerPrefs.SetInt("level_shield", value);
    }

    // ---- planes, by index 0-11 (plane number - 1) ----

    /// <summary>1 when the plane is unlocked; plane index 0 is always playable.</summary>
    public static int GetLockPlane(int plane)
    {
        return PlayerPrefs.GetInt("lock_plane_" + plane, plane == 0 ? 1 : 0);
    }

    public static void SetLockPlane(int plane, int value)
    {
        PlayerPrefs.SetInt("lock_plane_" + plane, value);
    }

    public static int GetLevelPlane(int plane)
    {
        return PlayerPrefs.GetInt("level_plane_" + plane, 1);
    }

    public static void SetLevelPlane(int plane, int level)
    {
        PlayerPrefs.SetInt("level_plane_" + plane, level);
    }

    /// <summary>The plane's rank, 0 to 4.</summary>
    public static int GetLevelRankPlane(int plane)
    {
        return PlayerPrefs.GetInt("rank_plane_" + plane, 0);
    }

    public static void SetLevelRankPlane(int plane, int rank)
    {
        PlayerPrefs.SetInt("rank_plane_" + plane, rank);
    }

    public static int GetCardCollectPlane(int plane)
    {
        return PlayerPrefs.GetInt("cards_plane_" + plane, 0);
    }

    public static void SetCardCollectPlane(int plane, int cards)
    {
        PlayerPrefs.SetInt("cards_plane_" + plane, cards);
    }

    /// <summary>The plane being upgraded, 1-12; 0 when none is.</summary>
    public static int GetPlaneUpgrading()
    {
        return PlayerPrefs.GetInt("plane_upgrading", 0);
    }

    /// <summary>0 ends the upgrade, which also clears the upgrading plane's name.</summary>
    public static void SetPlaneUpgrading(int plane)
    {
        PlayerPrefs.SetInt("plane_upgrading", plane);
    }

    /// <summary>The name shown for the plane being upgraded; empty when none is.</summary>
    public static string GetNamePlaneUpgrade()
    {
        return PlayerPrefs.GetString("name_plane_upgrade", string.Empty);
    }

    // ---- levels (index 0-59) and scores ----

    /// <summary>The highest level number completed; 0 before the first win.</summary>
    public static int GetLevelCompleted()
    {
        return PlayerPrefs.GetInt("level_completed", 0);
    }

    public static void SetLevelCompleted(int level)
    {
        PlayerPrefs.SetInt("level_completed", level);
    }

    public static void SetHighScore(int level, int score)
    {
        PlayerPrefs.SetInt("high_score_" + level, score);
    }

    public static void SetLevelStar(int level, int stars)
    {
        PlayerPrefs.SetInt("level_star_" + level, stars);
    }

    /// <summary>Stars of all levels together.</summary>
    public static int GetStar()
    {
        int stars = 0;
        for (int i = 0; i < 60; i++)
        {
            stars += PlayerPrefs.GetInt("level_star_" + i, 0);
        }
        return stars;
    }

    /// <summary>
    /// The current level is won with the given stars: its best stars and the highest completed level are kept.
    /// </summary>
    public static void SaveLevelComplete(int stars)
    {
        int level = currentLevel.Value;
        if (stars > PlayerPrefs.GetInt("level_star_" + (level - 1), 0))
        {
            SetLevelStar(level - 1, stars);
        }
        if (level > GetLevelCompleted())
        {
            SetLevelCompleted(level);
        }
    }

    public static int GetTotalHighScore()
    {
        return PlayerPrefs.GetInt("total_high_score", 0);
    }

    public static void SetTotalHighScore(int score)
    {
        PlayerPrefs.SetInt("total_high_score", score);
    }

    /// <summary>Every point scored, added up (the score the daily leaderboard counts).</summary>
    public static int GetIncremental()
    {
        return PlayerPrefs.GetInt("incremental_score", 0);
    }

    public static void AddScore(int score)
    {
        PlayerPrefs.SetInt("incremental_score", GetIncremental() + score);
    }

    // ---- achievements, by id 1-15 ----

    /// <summary>Progress of the achievement at index (id - 1).</summary>
    public static int GetAchievementProcess(int index)
    {
        return PlayerPrefs.GetInt("achievement_" + (index + 1), 0);
    }

    /// <summary>Adds one step to the achievement with this id.</summary>
    public static void SaveAchievement1(int id)
    {
        PlayerPrefs.SetInt("achievement_" + id, GetAchievementProcess(id - 1) + 1);
    }

    // ---- lucky wheel and x2 gold ----

    /// <summary>Spins left: -1 is the one free spin a new player has, 0 none.</summary>
    public static int GetCountSpin()
    {
        return PlayerPrefs.GetInt("spin_count", -1);
    }

    public static void SetCountSpin(int count)
    {
        PlayerPrefs.SetInt("spin_count", count);
    }

    /// <summary>Seconds of x2 gold left when they were last stored.</summary>
    public static float GetTimeX2Coin()
    {
        return PlayerPrefs.GetFloat("x2_coin_time", 0f);
    }

    /// <summary>
    /// Stores the seconds left with the time of storing ("TimeSaveX2Coin", ticks), from which SocialController
    /// takes off the time the game was closed.
    /// </summary>
    public static void SetTimeX2Coin(float seconds)
    {
        PlayerPrefs.SetFloat("x2_coin_time", seconds);
        PlayerPrefs.SetString("TimeSaveX2Coin", DateTime.Now.Ticks.ToString());
    }

    // ---- social rewards: once ever, or once per day (a flag of an earlier date reads 0) ----

    public static int GetLikedFacebook()
    {
        return PlayerPrefs.GetInt("liked_facebook", 0);
    }

    public static void SetLikedFacebook()
    {
        PlayerPrefs.SetInt("liked_facebook", 1);
    }

    public static int GetFollowedTwitter()
    {
        return PlayerPrefs.GetInt("followed_twitter", 0);
    }

    /// <summary>Set to 1 by SocialController once the invite reward of energy was paid.</summary>
    public static int GetInviteEnergy()
    {
        return PlayerPrefs.GetInt("InviteEnergy", 0);
    }

    public static int GetInviteGold()
    {
        return PlayerPrefs.GetInt("InviteGold", 0);
    }

    public static int GetInviteCrystal()
    {
        return PlayerPrefs.GetInt("InviteCrystal", 0);
    }

    public static int GetShareFb()
    {
        return GetDailyFlag("share_fb");
    }

    public static void SetShareFb()
    {
        SetDailyFlag("share_fb", 1);
    }

    public static int GetShareFbImage()
    {
        return GetDailyFlag("share_fb_image");
    }

    public static void SetShareFbImage()
    {
        SetDailyFlag("share_fb_image", 1);
    }

    public static int GetShareTwitter()
    {
        return GetDailyFlag("share_twitter");
    }

    public static void SetShareTwitter()
    {
        SetDailyFlag("share_twitter", 1);
    }

    public static int GetShareTwitterImage()
    {
        return GetDailyFlag("share_twitter_image");
    }

    public static void SetShareTwitterImage()
    {
        SetDailyFlag("share_twitter_image", 1);
    }

    /// <summary>1 once today's morning free cards were received.</summary>
    public static int GetReceiveCard1()
    {
        return GetDailyFlag("receive_card_1");
    }

    public static void SetReceiveCard1(int value)
    {
        SetDailyFlag("receive_card_1", value);
    }

    /// <summary>1 once today's evening free cards were received.</summary>
    public static int GetReceiveCard2()
    {
        return GetDailyFlag("receive_card_2");
    }

    public static void SetReceiveCard2(int value)
    {
        SetDailyFlag("receive_card_2", value);
    }

    /// <summary>1 once today's daily bonus was claimed (DailyBonusItem also writes the key itself).</summary>
    public static int isGetBonusToday
    {
        get { return GetDailyFlag("isGetBonusToday"); }
        set { SetDailyFlag("isGetBonusToday", value); }
    }

    /// <summary>The daily bonus day to claim next, 0-6, in the key DailyBonusItem writes.</summary>
    public static int loginDayInRow
    {
        get { return PlayerPrefs.GetInt("loginDayInRow", 0); }
        set { PlayerPrefs.SetInt("loginDayInRow", value); }
    }

    /// <summary>A per-day flag: its value counts only on the local date stored with it.</summary>
    private static int GetDailyFlag(string key)
    {
        return PlayerPrefs.GetString(key + "_date", string.Empty) == Today() ? PlayerPrefs.GetInt(key, 0) : 0;
    }

    private static void SetDailyFlag(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + "_date", Today());
    }

    /// <summary>The local date, as the daily values store it.</summary>
    public static string Today()
    {
        return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    // ---- web leaderboard ----

    public static bool GetIsRegistered()
    {
        return PlayerPrefs.GetInt("registered", 0) == 1;
    }

    public static void SetIsRegistered(bool registered)
    {
        PlayerPrefs.SetInt("registered", registered ? 1 : 0);
    }

    public static string GetLeaderboardToken()
    {
        return PlayerPrefs.GetString("leaderboard_token", string.Empty);
    }

    public static void SetLeaderboardToken(string token)
    {
        PlayerPrefs.SetString("leaderboard_token", token);
    }

    // ---- session: menu and shop ----

    /// <summary>The chosen plane, 1-12.</summary>
    public static IntValue currentPlane = new IntValue(1);
    /// <summary>The level being played, 1-60 (10 for the trial run).</summary>
    public static IntValue currentLevel = new IntValue((int)Level.Normal);
    public static IntValue isEnless = new IntValue(0);
    public static IntValue isplayonline = new IntValue(0);
    public static IntValue attackPlane = new IntValue(0);
    public static IntValue defendPlane = new IntValue(0);
    public static IntValue energyPlane = new IntValue(0);
    public static int countSpin = -1;
    public static float currentTimeX2Coin;
    public static bool isX2Coin;
    public static bool isReduce10Percent;
    public static RewardedAdsType TypeTabTop;
    public static bool PlaneFull;
    public static bool isShowUpgrade;
    public static bool isShowAnim;
    public static int goToMainMenuSceneTime;
    public static int countNotifiAchievement;
    public static int loseCount;
    public static int levelLose;
    public static bool isShareFromCaptureScreenShot;
    public static bool isCheckLike;
    public static bool isCheckFollow;
    public static string[] LIST_ID_PACK_DAILY_OFFER = { "daily_offer_pack_1", "daily_offer_pack_2" };
    public static bool isRandomPackDailyOffer;

    // ---- today's missions (session) and the day's counters and claimed reward (kept for the day, as the daily flags) ----

    public static DailyMissionInfo[] todayMissions = new DailyMissionInfo[0];
    public static bool isMissionLoaded;
    public static int isDropEngineToZeroToday;
    public static int achievementRewardGetToday;
    public static int upgradeShipToday;
    public static int energyUsedToday;
    public static IntValue onlineGiftOpenedToday = new DailyCount("onlineGiftOpenedToday");

    public static int getTodayMissionReward
    {
        get { return GetDailyFlag("getTodayMissionReward"); }
        set { SetDailyFlag("getTodayMissionReward", value); }
    }

    public static int enemyDestroyedToday
    {
        get { return GetDailyFlag("enemyDestroyedToday"); }
        set { SetDailyFlag("enemyDestroyedToday", value); }
    }

    public static int socialFriendInviteToday
    {
        get { return GetDailyFlag("socialFriendInviteToday"); }
        set { SetDailyFlag("socialFriendInviteToday", value); }
    }

    public static int levelCompleteToday
    {
        get { return GetDailyFlag("levelCompleteToday"); }
        set { SetDailyFlag("levelCompleteToday", value); }
    }

    public static int screenshotTakenToday
    {
        get { return GetDailyFlag("screenshotTakenToday"); }
        set { SetDailyFlag("screenshotTakenToday", value); }
    }

    public static int socialShareToday
    {
        get { return GetDailyFlag("socialShareToday"); }
        set { SetDailyFlag("socialShareToday", value); }
    }

    /// <summary>A count of the day read and written through Value, kept as the daily flags are.</summary>
    private class DailyCount : IntValue
    {
        private readonly string key;

        public DailyCount(string key) : base(0)
        {
            this.key = key;
        }

        public override int Value
        {
            get { return GetDailyFlag(key); }
            set { SetDailyFlag(key, value); }
        }
    }

    /// <summary>The missions a day can draw from; type is a DailyMissionType, number the target.</summary>
    public static DailyMissionTemplate[] dailyMissionTempList =
    {
        Mission(DailyMissionType.DestroyEnemy, 100, "Destroy 100 enemies"),
        Mission(DailyMissionType.GetDailyOffer, 1, "Claim the daily bonus"),
        Mission(DailyMissionType.InviteFriend, 1, "Invite a friend"),
        Mission(DailyMissionType.OpenOnlineGift, 2, "Open 2 online gifts"),
        Mission(DailyMissionType.PlayAMission, 3, "Complete 3 levels"),
        Mission(DailyMissionType.TakeSpaceshipScreenshot, 1, "Share a screenshot of your spaceship"),
        Mission(DailyMissionType.ShareSocial, 1, "Share the game")
    };

    /// <summary>The reward for completing all of today's missions, for 2, 3, 4 and 5 missions.</summary>
    public static DailyMissionRewardTempalte[] dailyMissionRewardTempList =
    {
        Reward(2, 2000, 5),
        Reward(3, 3000, 10),
        Reward(4, 4000, 15),
        Reward(5, 5000, 20)
    };

    private static DailyMissionTemplate Mission(DailyMissionType type, int number, string description)
    {
        DailyMissionTemplate mission = new DailyMissionTemplate();
        mission.type = (int)type;
        mission.number = number;
        mission.description = description;
        return mission;
    }

    private static DailyMissionRewardTempalte Reward(int missionNum, int gold, int crystal)
    {
        DailyMissionRewardTempalte reward = new DailyMissionRewardTempalte();
        reward.missionNum = missionNum;
        reward.gold = gold;
        reward.crystal = crystal;
        return reward;
    }

    // ---- session: a run ----

    public static bool isFire;
    /// <summary>The map scrolls unless a boss's entry stops it.</summary>
    public static bool isMoveMap = true;
    public static bool isGamePaused;
    public static bool isRestartFire;
    public static bool isTutorialPause;
    public static bool won;
    public static bool lose;
    public static int dmgRocket;
    public static int dmgSupport;
    public static IntValue totalHit = new IntValue(0);
    public static int countSaveMe;
    public static IntValue countStar = new IntValue(0);
    public static IntValue countStar4Level = new IntValue(0);
    public static int currentCoin;
    public static int currentCrystal;
    public static bool isX2Reward;
    public static int countBoss;
    public static int countMiniBoss;
    public static int delayBossAtt;
    /// <summary>Boss 3 starts at 1; each wing's death adds one, and 3 opens the next phase.</summary>
    public static int boss3State = 1;
    public static int boss4State;
}

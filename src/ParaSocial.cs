/// <summary>
/// Social settings and timers shared by SocialController and the menu: share texts, avatar paths,
/// leaderboard ranks, the online gift and spin timers and the plane upgrade times.
/// </summary>
public static class ParaSocial
{
    public static string LINK_CAPTION = "Join the space battle!";
    public static string LINK_DESCRIPTION = "Fight the alien bosses and beat my score.";
    public static string URLIMAGE = "http://game.example/share.png";
    /// <summary>The avatar file under persistentDataPath (without its extension).</summary>
    public static string URL_SAVE_IMG = "/avatar";
    public static string URL1FB = "https://graph.facebook.com/";
    public static string URL2FB = "/picture?type=large";

    public static string id_fb = string.Empty;
    public static string name_player = string.Empty;
    public static int highScore;

    /// <summary>Leaderboard places; 99 is "not on the board".</summary>
    public static int rankNow;
    public static int rankCurrPlayer = 99;
    public static int rankTmp;
    public static bool checkLeaderBoardSpecial;

    /// <summary>The online gifts: slot giftNumberOfTime (0 to NUMBER_GIFT) opens after TIME_GIFT of its seconds.</summary>
    public static int NUMBER_GIFT = 5;
    public static float[] TIME_GIFT = { 60f, 300f, 600f, 1200f, 1800f, 3600f };
    public static int giftNumberOfTime;
    public static float timeCountNow;
    public static bool processCountTime = true;
    public static bool sendGift;
    public static bool hasReceiveGift;

    /// <summary>Seconds until the next spin is earned.</summary>
    public static float TIME_SPIN = 1800f;
    public static float timeCountNowSpin;

    /// <summary>Seconds a plane upgrade takes, by the plane's level (levels 7 and up use the last).</summary>
    public static int[] TIME_UPGRADE = { 60, 120, 300, 600, 1200, 1800, 3600, 7200 };
    public static float timeCountUpgrade;
}

/// <summary>
/// Tags of the player's shots that enemies tell apart: the main gun (danta), the support planes (danta2),
/// rockets (dan5), and the beams that hurt while they touch (dan3, bullet9, danta26).
/// </summary>
public static class ListTag
{
    public const string TAG_DANTA = "danta";
    public const string TAG_DANTA2 = "danta2";
    public const string TAG_DAN5 = "dan5";
    public const string TAG_DAN3 = "dan3";
    public const string TAG_BULLET9 = "bullet9";
    public const string TAG_DANTA26 = "danta26";
}

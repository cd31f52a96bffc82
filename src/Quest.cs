/// <summary>
/// One quest of a level: detail is what it asks, the enemies to destroy in the level; rewardInfo is what
/// doing it gives ("star": a star more for the level).
/// </summary>
public class Quest
{
    public int detail;
    public string rewardInfo;
}

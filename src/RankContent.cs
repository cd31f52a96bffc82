/// <summary>
/// The text of one rank (LoadJsonUpgrade.GetRankContent, index = rank).
/// </summary>
public class RankContent
{
    public string content;
}

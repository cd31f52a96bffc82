using System.Collections.Generic;

/// <summary>
/// A plane's rank skill: its values at each rank (index = rank; rank 0 has no skill).
/// </summary>
public class PlaneRankSkill
{
    public List<RankSkill> rank;
}

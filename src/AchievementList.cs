using System.Collections.Generic;

/// <summary>
/// The achievements, by id - 1 (the index Constants.GetAchievementProcess takes).
/// </summary>
public class AchievementList
{
    public List<Achievement> archiement;
}

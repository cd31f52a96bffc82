using System.Collections.Generic;

/// <summary>
/// One recorded play of an online match: the plane (index, level, rank), the map, the levels and gold,
/// and the score at each step of the play.
/// </summary>
public class DataPlayModel
{
    public int idxPlane;
    public int levelPlane;
    public int rankPlane;
    public int mapid;
    public int levelPlay;
    public int levelPlayer;
    public int gold;
    public int maptype;
    public List<int> scores = new List<int>();

    /// <summary>The scores as the database keeps them: one comma-separated string.</summary>
    public object todatapost()
    {
        return string.Join(",", scores);
    }
}

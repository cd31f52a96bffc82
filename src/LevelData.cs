using System.Collections.Generic;

/// <summary>
/// A level (LoadJson.level): its waves in order, each the names of the enemies it brings (SubBoss1,
/// SubBoss2, Boss2, Boss3, Boss4).
/// </summary>
public class LevelData
{
    public List<List<string>> waves;
}

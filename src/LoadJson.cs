using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the game's level data from Resources/Json and keeps it across scenes. The menu reads the stage
/// table: which planes' cards each stage drops. A run reads the enemy table (stats by enemy index: 10 and
/// 11 the mini-boss's two kinds, 13 to 15 bosses 2 to 4) and the level being played: its waves.
/// </summary>
public class LoadJson : MonoBehaviour
{
    public static LoadJson instance;

    public DropCardTable dropCard;
    public List<int> healthList, scoreList, attackList, defendList;
    public LevelData level;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Loads the stage table of the levels (Json/LevelNewTrial): per stage, the cards dropped per plane.</summary>
    public void LoadJsonDataLevelNewTrial()
    {
        dropCard = JsonConvert.DeserializeObject<DropCardTable>(Resources.Load<TextAsset>("Json/LevelNewTrial").text);
    }

    /// <summary>Loads the enemy table (Json/Enemy).</summary>
    public void LoadJsonDataEnemy()
    {
        JsonSerializerSettings replace = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
        JsonConvert.PopulateObject(Resources.Load<TextAsset>("Json/Enemy").text, this, replace);
    }

    /// <summary>Loads a level of Json/LevelData by its name there: LevelData18 to LevelData60, or endless.</summary>
    public void LoadJsonDataLevel(string name)
    {
        level = JsonConvert.DeserializeObject<Dictionary<string, LevelData>>(Resources.Load<TextAsset>("Json/LevelData").text)[name];
    }

    /// <summary>Loads one of the levels 1 to 17 (Json/LevelNew).</summary>
    public void LoadJsonDataLevelNew(int number)
    {
        level = JsonConvert.DeserializeObject<List<LevelData>>(Resources.Load<TextAsset>("Json/LevelNew").text)[number - 1];
    }

    /// <summary>Loads an online match's map: of type 1, one of the levels 1 to 17; else one of LevelData.</summary>
    public void LoadJsonDataLevelOnline(int maptype, int mapId)
    {
        if (maptype == 1)
        {
            LoadJsonDataLevelNew(mapId);
        }
        else
        {
            LoadJsonDataLevel("LevelData" + mapId);
        }
    }
}

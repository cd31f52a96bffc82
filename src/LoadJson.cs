using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the game's level data from Resources/Json and keeps it across scenes. The menu reads the stage
/// table: which planes' cards each stage drops.
/// </summary>
public class LoadJson : MonoBehaviour
{
    public static LoadJson instance;

    public DropCardTable dropCard;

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
}

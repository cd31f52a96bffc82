using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads a level's quests (Json/QuestLevelN) before the level starts; kept across scenes.
/// </summary>
public class LoadJsonQuest : MonoBehaviour
{
    public static LoadJsonQuest instance;

    public QuestList quest;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadJsonDataQuest(string name)
    {
        quest = JsonConvert.DeserializeObject<QuestList>(Resources.Load<TextAsset>("Json/" + name).text);
    }
}

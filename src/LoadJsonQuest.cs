using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads a level's quests (QuestLevelN of Json/Quest) before the level starts; kept across scenes.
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
        quest = JsonConvert.DeserializeObject<Dictionary<string, QuestList>>(Resources.Load<TextAsset>("Json/Quest").text)[name];
    }
}

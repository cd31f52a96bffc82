using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the achievements (Json/Achievement: what each needs) and keeps them across scenes.
/// </summary>
public class LoadJsonAchievement : MonoBehaviour
{
    public static LoadJsonAchievement instance;

    public AchievementList archiement;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        archiement = JsonConvert.DeserializeObject<AchievementList>(Resources.Load<TextAsset>("Json/Achievement").text);
    }
}

using UnityEngine;

/// <summary>
/// Stores today's daily missions in PlayerPrefs, under the keys DailyMissionController reads back.
/// </summary>
public class PlayerPrefController : Singleton<PlayerPrefController>
{
    /// <summary>Stores a new set of missions: how many, each one's template and its progress.</summary>
    public void SaveMissionData()
    {
        PlayerPrefs.SetInt("dailymissionNo", Constants.todayMissions.Length);
        for (int i = 0; i < Constants.todayMissions.Length; i++)
        {
            PlayerPrefs.SetInt("dailymissionList" + i + "TemplateIndex", Constants.todayMissions[i].templateIndex);
        }
        SaveMissionToPlayerPrefs();
    }

    /// <summary>Stores the progress of today's missions.</summary>
    public void SaveMissionToPlayerPrefs()
    {
        for (int i = 0; i < Constants.todayMissions.Length; i++)
        {
            PlayerPrefs.SetInt("dailymissionList" + i + "DoneCount", Constants.todayMissions[i].doneCount);
        }
        PlayerPrefs.Save();
    }
}

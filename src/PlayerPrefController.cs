using UnityEngine;

/// <summary>
/// Stores today's daily missions in PlayerPrefs, under the keys DailyMissionController reads back.
/// </summary>
public class PlayerPrefController : Singleton<PlayerPrefController>
{
    /// <summary>
    /// Missions stored on an earlier day are not today's: DailyMissionController then makes new ones.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetString("dailymissionDay", string.Empty) != Constants.Today())
        {
            PlayerPrefs.SetInt("hasTodayMission", 0);
        }
    }

    /// <summary>Stores a new set of missions: the day, how many, each one's template and its progress.</summary>
    public void SaveMissionData()
    {
        PlayerPrefs.SetString("dailymissionDay", Constants.Today());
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

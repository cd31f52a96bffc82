/*
 * Creates or restores today's daily missions and keeps the completed-mission badge in step. Awake
 * runs the setup once per app session: with no stored missions it draws a level-based number of
 * missions of distinct types and saves them; otherwise it rebuilds them from PlayerPrefs. Start
 * then pulls each mission's progress from the day counters and shows how many are complete, and
 * UpdateNotification repeats that count later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase.Analytics;

/// <summary>
/// Daily mission controller.
/// This gonna generate new or update today missions
/// </summary>
public class DailyMissionController : MonoBehaviour
{
    public static DailyMissionController instance;

    public GameObject notificationBG;

    public Text notiText;

    [HideInInspector]
    public int completedMissionNo;

    /// <summary>
    /// Init singleton.
    /// </summary>
    private void Awake()
    {
		instance = this;

        // The flag lives in Constants for the whole session, so loading the scene again does not
        // rebuild the missions.
        if (!Constants.isMissionLoaded)
        {
            int hasMission = PlayerPrefs.GetInt("hasTodayMission", 0);
            int missionNum = GetMissionNumber();


            // A stored 0, or no key at all, means there are no missions for today yet.
            if (hasMission == 0)
            {
                // this is first time or diffrent day
                GenerateNewMissions(missionNum);

                PlayerPrefs.SetInt("hasTodayMission", 1);

                // save this new mission data into playerpref
                Singleton<PlayerPrefController>.Instance.SaveMissionData();
            }
            else
            {
                // load mission data from player pref
                LoadMissionFromPlayerPrefs();
            }

            Constants.isMissionLoaded = true;
        }
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {

        // Progress must be refreshed before counting, or the badge would use stale doneCount
        // values.
        UpdateMissionProgress();

        completedMissionNo = GetCompletedMissionToday();
        ShowNotification(completedMissionNo);
    }


    public void UpdateMissionProgress()
    {
        for (int i = 0; i < Constants.todayMissions.Length; i++)
        {
            Constants.todayMissions[i].UpdateProgress();
        }
    }

    public void UpdateNotification()
    {
        completedMissionNo = GetCompletedMissionToday();
        ShowNotification(completedMissionNo);
    }

    /// <summary>
    /// Show mission notification.
    /// </summary>
    /// <param name="completedMissionNum">Completed mission number.</param>
    public void ShowNotification (int completedMissionNum)
    {
        // Zero hides the badge, and any positive count is shown as its text.
        if (completedMissionNum > 0)
        {
            notificationBG.SetActive(true);
            notiText.text = completedMissionNum.ToString();
        }
        else
        {
            notificationBG.SetActive(false);
        }
    }

    /// <summary>
    /// Completes the mission today.
    /// </summary>
    /// <returns>The mission today.</returns>
    int GetCompletedMissionToday()
    {
        int result = 0;

        // Returns 0 when the missions have not been created.
        if (Constants.todayMissions == null)
        {
            return result;
        }

        for (int i = 0; i < Constants.todayMissions.Length; i++)
        {
            if (Constants.todayMissions[i].isCompleted())
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// 计算等级 来创建每日獠牙 2-5个
    /// </summary>
    /// <returns></returns>
    int GetMissionNumber()
    {
        int result = 0;
        // Example: 40 completed levels is above 38 and at most 53, which gives four missions.
        if (Constants.GetLevelCompleted() <= 8)
        {
            // 2 mission
            result = 2;
        }
        else if (Constants.GetLevelCompleted() <= 38)
        {
            // 3 mission
            result = 3;
        }
        else if (Constants.GetLevelCompleted() <= 53)
        {
            // 4 mission
            result = 4;
        }
        else
        {
            // 5 mission
            result = 5;
        }


        return result;
    }

    /// <summary>
    /// Generates the new missions.
    /// </summary>
    public void GenerateNewMissions (int missionNum)
	{
		Constants.todayMissions = new DailyMissionInfo[missionNum];
		int count = 0;

        List<int> selectedIndex = new List<int>();

		while (count < missionNum)
		{
            // Draws template indices at random until missionNum are accepted, rejecting a pick
            // whose index or type is already used. The loop only ends if the template list has at
            // least missionNum distinct types.
            int newIndex = UnityEngine.Random.Range(0, Constants.dailyMissionTempList.Length);

            // only one mission for 1 type
            if (!selectedIndex.Contains(newIndex) && !CheckMissionTypeDuplicate (Constants.dailyMissionTempList[newIndex], selectedIndex))
            {
                selectedIndex.Add(newIndex);
				// The mission keeps a reference to the shared template and its index, and the
				// index is what gets saved.
				Constants.todayMissions[count] = new DailyMissionInfo(Constants.dailyMissionTempList[newIndex], newIndex);
				count++;
			}
		}
	}
    /// <summary>
    /// 模板不能相同
    /// </summary>
    /// <param name="mission"></param>
    /// <param name="currentList"></param>
    /// <returns></returns>
	bool CheckMissionTypeDuplicate (DailyMissionTemplate mission, List<int> currentList)
	{
		bool result = false;

		// loop
		for (int i = 0; i < currentList.Count; i++)
		{
			// Scans the indices chosen so far in order and stops at the first type match.
			if (mission.type == Constants.dailyMissionTempList [currentList[i]].type)
			{
				result = true;

				break;
			}
		}

		return result;
	}

    /// <summary>
    /// Load missions template from player pref
    /// </summary>
    public void LoadMissionFromPlayerPrefs()
    {
        // total mission
        int missionNum = PlayerPrefs.GetInt("dailymissionNo", 0);

        // No stored count gives an empty array.
        Constants.todayMissions = new DailyMissionInfo[missionNum];
        DailyMissionInfo mission;
        for (int i = 0; i < Constants.todayMissions.Length; i++)
        {
            // template index.
            mission = new DailyMissionInfo();

            // Keys are built per position, e.g. dailymissionList2TemplateIndex for the third
            // mission. A missing key reads as 0, which falls back to the first template.
            int index = PlayerPrefs.GetInt("dailymissionList" + i + "TemplateIndex");
            mission.templateIndex = index;
            mission.missionTemplate = Constants.dailyMissionTempList[index];

            mission.doneCount = PlayerPrefs.GetInt("dailymissionList" + i + "DoneCount");

            Constants.todayMissions[i] = mission;
        }

    }
}

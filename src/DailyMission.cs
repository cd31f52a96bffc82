using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Daily mission template
/// 
/// Each mission has different requirments (completed and reward).
/// Eveyday a random set of mission ( in list of 2 -5 missions) is generated.
/// Complete all of them to get reward.
/// </summary>
public class DailyMission : MonoBehaviour
{
	public static DailyMission instance;
	
	public DailyMissionItem [] missionItemList;

	public GameObject missionReward;

	public GameObject claimButton;

	DailyMissionRewardTempalte template;

	int hasTodayMission;

	/// <summary>
	/// 当前脚本 唯一实例
	/// </summary>
	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Update this panel.
	/// </summary>
	private void OnEnable()
	{
		// The panel is redrawn on enable only when MenuEventListener's isClick is false.
		if (!MenuEventListener.instance.isClick)
		{
			ShowMissionToPanel();
		}
	}
	
	/// <summary>
	/// 初始化奖励模板 根据礼包的为个数来提供
	/// </summary>
	void Start()
	{
		// Chooses the reward tier from today's mission count: 2 or fewer use tier 0, up to 5 use
		// tier 3. More than 5 leaves template null.
		if (Constants.todayMissions.Length <= 2)
		{
			// 2
			template = Constants.dailyMissionRewardTempList[0];
		}
		else if (Constants.todayMissions.Length <= 3)
		{
			// 3
			template = Constants.dailyMissionRewardTempList[1];
		}
		else if (Constants.todayMissions.Length <= 4)
		{
			// 4
			template = Constants.dailyMissionRewardTempList[2];
		}
		else if (Constants.todayMissions.Length <= 5)
		{
			// 5
			template = Constants.dailyMissionRewardTempList[3];
		}
	}

	/// <summary>
	/// Shows the mission to panel.
	/// </summary>
	public void ShowMissionToPanel ()
	{
		bool isAllComplete = true;
		// loop.
		for (int i = 0 ; i < Constants.todayMissions.Length ; i++)
		{
			// missionItemList must have at least as many slots as today's missions.
			missionItemList[i].SetInfo(Constants.todayMissions[i]);

			if (!Constants.todayMissions[i].isCompleted())
			{	
				isAllComplete = false;
			}
		}

		if (Constants.todayMissions.Length < missionItemList.Length)
		{
			for (int i = Constants.todayMissions.Length;i < missionItemList.Length; i++)
			{
				missionItemList[i].gameObject.SetActive(false);
			}
		}

		// The claim button is shown only when every mission is done and the reward has not been
		// taken today.
		claimButton.SetActive(isAllComplete && Constants.getTodayMissionReward == 0);
	}

	/// <summary>
	/// Claims the reward.
	/// </summary>
	public void ClaimReward ()
	{
		// Marked taken at once: one claim a day, even if the panel is never closed.
		claimButton.SetActive(false);
		Constants.getTodayMissionReward = 1;
		Constants.AddCoin(template.gold);
		Constants.AddCrystal(template.crystal);

		Constants.SaveCoin();
		Constants.SaveCrystal();

        MenuEventListener.instance.UpdateText();

        // show reward panel
        missionReward.SetActive(true);

	}

    /// <summary>
    /// Close the panel and mark today's reward as received.
    /// </summary>
    public void ClosePanelAfterReceived ()
    {
        gameObject.SetActive(false);
        Constants.getTodayMissionReward = 1;
    }

    /// <summary>
    /// 退出app
    /// </summary>
    private void OnApplicationQuit()
    {
        // save PlayerPrefs
        Singleton<PlayerPrefController>.Instance.SaveMissionToPlayerPrefs();
    }

    /// <summary>
    /// 是否暂定app
    /// </summary>
    /// <param name="pauseStatus"></param>
    private void OnApplicationPause(bool pauseStatus)
    {
        // save PlayerPrefs
        Singleton<PlayerPrefController>.Instance.SaveMissionToPlayerPrefs();
    }
}

public class DailyMissionReward : MonoBehaviour
{
    DailyMissionRewardTempalte template;

    public Text goldText;

    public Text crystalText;

	void Start()
	{
		// Must pick the same tier as DailyMission.Start so the displayed amounts match what is
		// granted.
		if (Constants.todayMissions.Length <= 2)
		{
			// 2
			template = Constants.dailyMissionRewardTempList[0];
		}
		else if (Constants.todayMissions.Length <= 3)
		{
			// 3
			template = Constants.dailyMissionRewardTempList[1];
		}
		else if (Constants.todayMissions.Length <= 4)
		{
			// 4
			template = Constants.dailyMissionRewardTempList[2];
		}
		else if (Constants.todayMissions.Length <= 5)
		{
			// 5
			template = Constants.dailyMissionRewardTempList[3];
		}

        goldText.text = template.gold.ToString();

        crystalText.text = template.crystal.ToString();
	}
}

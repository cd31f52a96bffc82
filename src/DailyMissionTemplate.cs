/*
 * Data types for daily missions. A template gives a mission type code, a target count and a
 * description. DailyMissionInfo pairs one template with its index and today's progress, works out
 * completion, and refreshes progress by copying the day counter that matches the type. The reward
 * template holds the gold and crystal for a mission set of a given size.
 */
using UnityEngine;

/// <summary>
/// Daily mission template.
/// </summary>
public class DailyMissionTemplate
{
	/// <summary>
	/// Cast to DailyMissionType in UpdateProgress to choose which day counter to read.
	/// </summary>
	public int type;
	
	/// <summary>
	/// Target count: progress at or above it completes the mission.
	/// </summary>
	public int number;

	// describe what to do
	public string description;

    public DailyMissionTemplate ()
    {
        type = 0;
        number = 0;
        description = string.Empty;
    }

	/// <summary>
	/// Copies each field into the new template.
	/// </summary>
	public DailyMissionTemplate (DailyMissionTemplate other)
	{
        type = other.type;
        number = other.number;
        description = other.description;
    }
}

/// <summary>
/// Mission info will contains saved progress of specific mission and template index.
/// </summary>
public class DailyMissionInfo
{
    /// <summary>
    /// Position in the template list, used when saving; -1 marks a mission made with the default
    /// constructor.
    /// </summary>
    public int templateIndex;

    public DailyMissionTemplate missionTemplate;

    public int doneCount;

    public DailyMissionInfo ()
    {
        templateIndex = -1;
        missionTemplate = new DailyMissionTemplate();
        doneCount = 0;
    }

    public DailyMissionInfo (DailyMissionTemplate template, int index)
    {
        templateIndex = index;
        missionTemplate = template;
        doneCount = 0;
    }

    /// <summary>
    /// Checks the completed status
    /// </summary>
    /// <returns><c>true</c>, if mission is completed, <c>false</c> otherwise.</returns>
    public bool isCompleted ()
    {
        // Example: 3 done against a target of 5 is not complete, while a target of 0, as in the
        // default template, is complete at once.
        return doneCount >= missionTemplate.number;
    }

    /// <summary>
    /// Updates the progress by checking type
    /// </summary>
    public void UpdateProgress ()
    {

        // Progress is overwritten with the day's counter rather than added to, so calling this
        // again gives the same result. An unknown type leaves doneCount unchanged.
        switch ((DailyMissionType)missionTemplate.type)
        {
            case DailyMissionType.DestroyEnemy:
                {
                    doneCount = Constants.enemyDestroyedToday;
                }
                break;
            case DailyMissionType.DropEnergy:
                {
                    doneCount = Constants.isDropEngineToZeroToday;
                }
                break;
            case DailyMissionType.GetAchievementReward:
                {
                    doneCount = Constants.achievementRewardGetToday;
                }
                break;
            case DailyMissionType.GetDailyOffer:
                {
                    // DailyBonusItem.ClaimBonus sets Constants.isGetBonusToday to 1, so this
                    // progress reaches 1 after a bonus claim.
                    doneCount = Constants.isGetBonusToday;
                }
                break;
            case DailyMissionType.InviteFriend:
                {
                    doneCount = Constants.socialFriendInviteToday;
                }
                break;
            case DailyMissionType.OpenOnlineGift:
                {
                    doneCount = (int)Constants.onlineGiftOpenedToday;
                }
                break;
            case DailyMissionType.PlayAMission:
                {
                    doneCount = Constants.levelCompleteToday;
                }
                break;
            case DailyMissionType.TakeSpaceshipScreenshot:
                {
                    doneCount = Constants.screenshotTakenToday;
                }
                break;
            case DailyMissionType.ShareSocial:
                {
                    doneCount = Constants.socialShareToday;
                }
                break;
            case DailyMissionType.UpgradeSpaceship:
                {
                    doneCount = Constants.upgradeShipToday;
                }
                break;
            case DailyMissionType.UseEnergy:
                {
                    doneCount = Constants.energyUsedToday;
                }
                break;
            default:
                break;

        }
    }
}

/// <summary>
/// Reward template will base on how many mission to generate
/// </summary>
public class DailyMissionRewardTempalte
{
	public int missionNum;

	public int gold;

	public int crystal;

	public DailyMissionRewardTempalte()
	{
		this.missionNum = 0;
		this.gold = 0;
		this.crystal = 0;
	}
}

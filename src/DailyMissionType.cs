/// <summary>
/// What a daily mission counts (DailyMissionTemplate.type); each maps to one of Constants' today counters.
/// </summary>
public enum DailyMissionType
{
    DestroyEnemy,
    DropEnergy,
    GetAchievementReward,
    GetDailyOffer,
    InviteFriend,
    OpenOnlineGift,
    PlayAMission,
    TakeSpaceshipScreenshot,
    ShareSocial,
    UpgradeSpaceship,
    UseEnergy
}

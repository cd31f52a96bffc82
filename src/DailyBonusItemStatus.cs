/// <summary>
/// A daily bonus day's state in the calendar: claimed before, the day to claim now, or still to come.
/// </summary>
public enum DailyBonusItemStatus
{
    claimed,
    notClaim,
    readyToClaim
}

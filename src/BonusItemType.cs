/// <summary>
/// The kinds of reward a daily bonus day holds (the fields of BonusOption, same names), as RewardItem shows them.
/// </summary>
public enum BonusItemType
{
    gold,
    crystal,
    missle,
    support,
    shield,
    energy,
    cardYeallow,
    cardRed,
    cardEvil,
    cardStarfall,
    aircraft
}

/// <summary>
/// The kind of a reward shown in a bonus or reward slot (RewardItem, the daily bonus items).
/// </summary>
public enum BonusItemType
{
    gold,
    crystal,
    missle,
    shield,
    support,
    energy,
    aircraft,
    cardYeallow,
    cardRed,
    cardEvil,
    cardStarfall
}

/// <summary>
/// The currency a shop tab or reward is about; the _ENOUGH values are the "you have enough" offers.
/// </summary>
public enum RewardedAdsType
{
    GOLD,
    CRYSTAL,
    ENERGY,
    GOLD_ENOUGH,
    CRYSTAL_ENOUGH,
    ENERGY_ENOUGH
}

/// <summary>
/// The rewards of one daily bonus day (Json/DailyBonus); a count of 0 gives none of that kind.
/// </summary>
public class BonusOption
{
    public int gold;
    public int crystal;
    public int missle;
    public int support;
    public int shield;
    public int energy;
    public int cardYeallow;
    public int cardRed;
    public int cardEvil;
    public int cardStarfall;
    public int aircraft;
}

using System.Collections.Generic;

/// <summary>
/// One day of the daily bonus calendar (Json/DailyBonus): its number and its reward options.
/// </summary>
public class BonusItemTemplate
{
    public int day;
    public List<BonusOption> options;
}

/// <summary>
/// A rank skill's values at one rank: its strength (what value means depends on the plane's skill), the
/// seconds between uses and the seconds one use lasts.
/// </summary>
public class RankSkill
{
    public float value;
    public float cooldown;
    public float time;
}

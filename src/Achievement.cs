/// <summary>
/// One achievement: the progress (Constants.GetAchievementProcess) that completes it.
/// </summary>
public class Achievement
{
    public int require;
}

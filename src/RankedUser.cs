using System;

/// <summary>
/// One user of the web leaderboard: name, score and uuid (the leaderboard token), and the position the
/// player's own entry holds.
/// </summary>
[Serializable]
public class RankedUser
{
    public string uuid;
    public string name;
    public int score;
    public int position;
}

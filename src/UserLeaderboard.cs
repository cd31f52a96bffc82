using System;
using System.Collections.Generic;

/// <summary>
/// A page of the web leaderboard: the player's own entry (position 0 when not ranked) and the ranked
/// users of the page, highest score first.
/// </summary>
[Serializable]
public class UserLeaderboard
{
    public RankedUser user;
    public List<RankedUser> leaderboard;
}

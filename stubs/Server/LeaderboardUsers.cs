// Stand-in server (see Server.cs): the web leaderboard's registered users, by uuid (the game's leaderboard
// token). The sign-up route registers them; api/User/user asks about them.
using System.Collections.Generic;

namespace Standin
{
    public static class LeaderboardUsers
    {
        private static readonly HashSet<string> registered = new HashSet<string>();

        public static void Register(string uuid)
        {
            lock (registered) registered.Add(uuid);
        }

        public static bool IsRegistered(string uuid)
        {
            lock (registered) return uuid != null && registered.Contains(uuid);
        }
    }
}

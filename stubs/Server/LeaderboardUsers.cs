// Stand-in server (see Server.cs): the web leaderboard's registered users, by uuid (the game's leaderboard
// token), with their name, e-mail and scores. The sign-up route registers them, api/User/user asks about
// them, api/Leaderboard posts a user's score and the incremental score of the day it is posted (UTC), and
// the leaderboard routes rank them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Standin
{
    public static class LeaderboardUsers
    {
        /// <summary>A ranked user as the leaderboard answers it.</summary>
        public class Entry
        {
            public string uuid;
            public string name;
            public int score;
        }

        private class User
        {
            public string uuid;
            public string name;
            public string email;
            public int? score;
            public readonly Dictionary<DateTime, int> incremental = new Dictionary<DateTime, int>();
        }

        /// <summary>In the order of registration, which equal scores keep.</summary>
        private static readonly List<User> users = new List<User>();

        public static void Register(string uuid, string name = null, string email = null)
        {
            lock (users) users.Add(new User { uuid = uuid, name = name, email = email });
        }

        public static bool IsRegistered(string uuid)
        {
            lock (users) return Find(uuid) != null;
        }

        /// <summary>Whether a user already has this name or this e-mail.</summary>
        public static bool IsTaken(string name, string email)
        {
            lock (users) return users.Any(u => (name != null && u.name == name) || (email != null && u.email == email));
        }

        /// <summary>Keeps a registered user's score and today's incremental score; false for an unknown uuid.</summary>
        public static bool PostScore(string uuid, int score, int incremental)
        {
            lock (users)
            {
                User user = Find(uuid);
                if (user == null) return false;
                user.score = score;
                user.incremental[DateTime.UtcNow.Date] = incremental;
                return true;
            }
        }

        /// <summary>The users with a posted score (all time when day is null, else that day's incremental score), highest first.</summary>
        public static List<Entry> Ranking(DateTime? day)
        {
            lock (users)
            {
                IEnumerable<Entry> ranked = day == null
                    ? users.Where(u => u.score != null).Select(u => new Entry { uuid = u.uuid, name = u.name, score = u.score.Value })
                    : users.Where(u => u.incremental.ContainsKey(day.Value)).Select(u => new Entry { uuid = u.uuid, name = u.name, score = u.incremental[day.Value] });
                return ranked.OrderByDescending(e => e.score).ToList();
            }
        }

        private static User Find(string uuid)
        {
            return uuid == null ? null : users.FirstOrDefault(u => u.uuid == uuid);
        }
    }
}

// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (the platform's sign-in, achievements and
// leaderboards): sign-in succeeds for the local player (settings PLAYER_ID and PLAYER_NAME); reported
// achievement progress and scores are kept per device, for tests to read. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private sealed class LocalUser : ILocalUser
        {
            public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
            public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

            public bool authenticated { get; private set; }

            public string userName
            {
                get { return authenticated ? StandinDevice.PlayerName : string.Empty; }
            }

            public string id
            {
                get { return authenticated ? StandinDevice.PlayerId : string.Empty; }
            }

            public void Authenticate(Action<bool> callback)
            {
                Engine.RunOnMainThread(() =>
                {
                    authenticated = true;
                    callback(true);
                });
            }
        }

        private static LocalUser User
        {
            get { return StandinDevice.State<LocalUser>(); }
        }

        public static ILocalUser localUser
        {
            get { return User; }
        }

        /// <summary>Stand-in only: the progress reported per achievement id (the highest).</summary>
        public static IReadOnlyDictionary<string, double> ReportedProgress
        {
            get { return User.progress; }
        }

        /// <summary>Stand-in only: the best score reported per leaderboard id.</summary>
        public static IReadOnlyDictionary<string, long> ReportedScores
        {
            get { return User.scores; }
        }

        /// <summary>Kept while signed in; the callback gets false when not signed in.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report(User.progress, achievementID, progress, callback);
        }

        /// <summary>Kept while signed in; the callback gets false when not signed in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Report(User.scores, board, score, callback);
        }

        /// <summary>Keeps the higher of the value and the one kept for the id.</summary>
        private static void Report<T>(Dictionary<string, T> kept, string id, T value, Action<bool> callback) where T : IComparable<T>
        {
            bool accepted = User.authenticated;
            T old;
            if (accepted) kept[id] = kept.TryGetValue(id, out old) && old.CompareTo(value) > 0 ? old : value;
            Engine.RunOnMainThread(() => callback(accepted));
        }

        /// <summary>The platform's achievements screen: prints the progress of each achievement.</summary>
        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements:");
            foreach (KeyValuePair<string, double> a in User.progress) Debug.Log("  " + a.Key + ": " + a.Value + "%");
        }
    }
}

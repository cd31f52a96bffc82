// Stand-in for the social SDK's FacebookManager (com.miralio.sdkminigame): the local player's Facebook
// (login shared with Facebook.Unity's FB) with a small friends list. Shares and invites open no dialog and
// succeed; calls through the Graph API (friends, leaderboard, scores, photos, a like of the page) need a
// login and otherwise report an error. Posts, invites and scores are kept for tests; the events come on the
// next frame.
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class FacebookManager
    {
        private const string NotLoggedIn = "Not logged in to Facebook";

        public class Post
        {
            public string text;
            public string picture;
            public Texture2D image;
        }

        public class Invite
        {
            public string message;
            public List<string> to;
        }

        /// <summary>The player's friends (id, name, score); a score packs score, level and plane as the game does.</summary>
        private readonly List<string[]> friends = new List<string[]>
        {
            new[] { "100002", "Anna", "12000101" },
            new[] { "100003", "Binh", "8000201" },
            new[] { "100004", "Chris", "4500102" }
        };

        /// <summary>Stand-in only: the feed posts and shared screenshots, for tests.</summary>
        public readonly List<Post> Posts = new List<Post>();

        /// <summary>Stand-in only: the invites sent, for tests.</summary>
        public readonly List<Invite> Invites = new List<Invite>();

        /// <summary>Stand-in only: the score kept per user id (the friends' and the player's posted one).</summary>
        public readonly Dictionary<string, int> Scores = new Dictionary<string, int>();

        public event Action login_done;
        public event Action feedshare_done;
        public event Action invite_done;
        public event Action invite_random_done;
        public event Action<string> invite_random_error;
        public event Action<List<UserLeaderBoard>> invite_random_return_list_friends_random;
        public event Action<List<UserLeaderBoard>> leaderboard_done;
        public event Action<string> leaderboard_error;
        public event Action shareScreenshot_done;
        public event Action<string> shareScreenshot_error;
        public event Action<int> getBestScore_return;
        public event Action<string> getBestScore_error;
#pragma warning disable CS0067 // the local player neither fails to log in nor cancels a dialog
        public event Action<string> login_error;
        public event Action login_cancel;
        public event Action feedshare_cancel;
        public event Action<string> feedshare_error;
        public event Action invite_cancel;
        public event Action<string> invite_error;
        public event Action invite_random_cancel;
        public event Action leaderboard_cancel;
        public event Action like_not_done;
#pragma warning restore CS0067
        public event Action like_done;
        public event Action like_error;

        public FacebookManager()
        {
            foreach (string[] friend in friends) Scores[friend[0]] = int.Parse(friend[2]);
        }

        public static FacebookManager instance
        {
            get { return SDKManager.instance.facebookManager; }
        }

        internal bool LoggedIn
        {
            get { return FB.IsLoggedIn; }
        }

        /// <summary>The user id of the login's access token; null when logged out.</summary>
        public string idUserAccessToken
        {
            get { return LoggedIn ? StandinDevice.PlayerId : null; }
        }

        internal void Login()
        {
            FB.SignIn();
            Engine.RunOnMainThread(() => login_done?.Invoke());
        }

        /// <summary>Logs in with read permissions; the callback gets 1 when logged in.</summary>
        public void FacebookLoginReadPermission(Action<int> callback)
        {
            FB.SignIn();
            Engine.RunOnMainThread(() => callback(1));
        }

        /// <summary>The user's profile picture through the Graph API (result.Texture).</summary>
        public void LoadAvatar(string userId, FacebookDelegate<IGraphResult> callback)
        {
            FB.API("/" + userId + "/picture?type=large", HttpMethod.GET, callback);
        }

        internal void FeedShare(string caption, string description, string picture)
        {
            Posts.Add(new Post { text = caption + "\n" + description, picture = picture });
            Engine.RunOnMainThread(() => feedshare_done?.Invoke());
        }

        /// <summary>The invite dialog: the player invites all friends.</summary>
        internal void InviteFriends(string message)
        {
            List<string> ids = new List<string>();
            foreach (string[] friend in friends) ids.Add(friend[0]);
            Invites.Add(new Invite { message = message, to = ids });
            Engine.RunOnMainThread(() => invite_done?.Invoke());
        }

        internal void ListFriendsToInvite(int count)
        {
            if (!LoggedIn)
            {
                Engine.RunOnMainThread(() => invite_random_error?.Invoke(NotLoggedIn));
                return;
            }
            List<UserLeaderBoard> list = new List<UserLeaderBoard>();
            foreach (string[] friend in friends)
                if (list.Count < count) list.Add(User(friend[0], friend[1]));
            Engine.RunOnMainThread(() => invite_random_return_list_friends_random?.Invoke(list));
        }

        internal void InviteChosen(string message, List<string> friendIds)
        {
            string error = null;
            if (friendIds == null || friendIds.Count == 0) error = "No friend chosen";
            else if (!friendIds.TrueForAll(id => friends.Exists(f => f[0] == id))) error = "Not a friend of the player";
            else Invites.Add(new Invite { message = message, to = new List<string>(friendIds) });
            Engine.RunOnMainThread(() =>
            {
                if (error == null) invite_random_done?.Invoke();
                else invite_random_error?.Invoke(error);
            });
        }

        /// <summary>
        /// The player (with the better of the kept and the given score) and the friends, best first: the best
        /// `limit` of them, then the player when not among them.
        /// </summary>
        internal void LeaderBoard(int limit, int score)
        {
            if (!LoggedIn)
            {
                Engine.RunOnMainThread(() => leaderboard_error?.Invoke(NotLoggedIn));
                return;
            }
            int kept;
            List<UserLeaderBoard> list = new List<UserLeaderBoard>();
            UserLeaderBoard player = User(StandinDevice.PlayerId, StandinDevice.PlayerName);
            player.score = Scores.TryGetValue(player.id, out kept) ? Math.Max(kept, score) : score;
            list.Add(player);
            foreach (string[] friend in friends) list.Add(User(friend[0], friend[1]));
            list.Sort((a, b) => b.score.CompareTo(a.score));
            int place = list.IndexOf(player);
            if (list.Count > limit) list.RemoveRange(limit, list.Count - limit);
            if (place >= limit) list.Add(player);
            Engine.RunOnMainThread(() => leaderboard_done?.Invoke(list));
        }

        /// <summary>Posts the player's score (it replaces the kept one); ignored while logged out.</summary>
        internal void PostScore(int score)
        {
            if (LoggedIn) Scores[StandinDevice.PlayerId] = score;
        }

        public void GetBestScoreOnFacebook()
        {
            int kept;
            bool loggedIn = LoggedIn;
            Scores.TryGetValue(StandinDevice.PlayerId, out kept);
            Engine.RunOnMainThread(() =>
            {
                if (!loggedIn) getBestScore_error?.Invoke(NotLoggedIn);
                else getBestScore_return?.Invoke(kept);
            });
        }

        internal void SharePhoto(string message, Texture2D image)
        {
            string error = null;
            if (!LoggedIn) error = NotLoggedIn;
            else if (image == null) error = "No picture to share";
            else Posts.Add(new Post { text = message, image = image });
            Engine.RunOnMainThread(() =>
            {
                if (error == null) shareScreenshot_done?.Invoke();
                else shareScreenshot_error?.Invoke(error);
            });
        }

        private UserLeaderBoard User(string id, string name)
        {
            int score;
            Scores.TryGetValue(id, out score);
            return new UserLeaderBoard { id = id, userName = name, score = score };
        }

        /// <summary>Stand-in only: one more friend of the player, with their score.</summary>
        public void AddFriend(string id, string name, int score)
        {
            friends.Add(new[] { id, name, score.ToString() });
            Scores[id] = score;
        }

        /// <summary>The player likes the game's page in the SDK's like box (needs a login); like_done or like_error on the next frame.</summary>
        internal void LikePage()
        {
            bool loggedIn = LoggedIn;
            Engine.RunOnMainThread(() =>
            {
                if (loggedIn) like_done?.Invoke();
                else like_error?.Invoke();
            });
        }
    }
}

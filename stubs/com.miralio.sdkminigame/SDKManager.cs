// Stand-in for the mini-game social SDK's manager (com.miralio.sdkminigame): Facebook and Twitter for the
// local player (settings PLAYER_ID and PLAYER_NAME). Each call completes at once in memory and raises, on
// the next frame, the event the SDK raises after it: done on success, error where that is the call's
// outcome (e.g. a call needing a login while logged out). The SDK's object is made on first use and lives
// for one run of the game; what was posted, tweeted, invited and scored is kept in its managers for tests.
using System.Collections.Generic;
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class SDKManager : MonoBehaviour
    {
        private static SDKManager current;

        public FacebookManager facebookManager = new FacebookManager();
        public TwitterManager twitterManager = new TwitterManager();
        public SupportManager supportManager = new SupportManager();

        public static SDKManager instance
        {
            get
            {
                if (current == null)
                {
                    GameObject go = new GameObject("SDKManager");
                    DontDestroyOnLoad(go);
                    current = go.AddComponent<SDKManager>();
                }
                return current;
            }
        }

        public bool CheckIsLoginFacebook()
        {
            return facebookManager.LoggedIn;
        }

        public void LoginFacebookAllPermission()
        {
            facebookManager.Login();
        }

        public void FeedShareParameter(string caption, string description, string picture)
        {
            facebookManager.FeedShare(caption, description, picture);
        }

        public void InviteFriends(string message)
        {
            facebookManager.InviteFriends(message);
        }

        public void GetListInviteFriendsRandom(int count)
        {
            facebookManager.ListFriendsToInvite(count);
        }

        public void InviteFriendsRandom(string message, List<string> friendIds)
        {
            facebookManager.InviteChosen(message, friendIds);
        }

        public void GetLeaderBoard(int limit, int score)
        {
            facebookManager.LeaderBoard(limit, score);
        }

        public void UpdateScore(int score)
        {
            facebookManager.PostScore(score);
        }

        public void TakeScreenshot()
        {
            supportManager.Screenshot();
        }

        public void ShareScreenshotWithYourImage(string message, Texture2D image)
        {
            facebookManager.SharePhoto(message, image);
        }

        public bool CheckLoginTwitter()
        {
            return twitterManager.loggedIn;
        }

        public void LoginTwitter()
        {
            twitterManager.Login();
        }

        public void PostTweet(string text)
        {
            twitterManager.PostTweet(text, null);
        }

        public void PostTweetWithYourImage(string text, Texture2D image)
        {
            twitterManager.PostTweet(text, image);
        }

        /// <summary>Stand-in only: the player taps the like button of the game's page that the SDK shows.</summary>
        public void LikePage()
        {
            facebookManager.LikePage();
        }
    }
}

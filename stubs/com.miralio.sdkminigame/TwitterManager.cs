// Stand-in for the social SDK's TwitterManager (com.miralio.sdkminigame): login for the local player and
// tweets of at most 140 characters (an image tweet may have no text), kept in Tweets; the events come on
// the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class TwitterManager
    {
        public const int MaxTweetLength = 140;

        public class Tweet
        {
            public string text;
            public Texture2D image;
        }

        internal bool loggedIn;

        /// <summary>Stand-in only: the tweets posted, for tests.</summary>
        public readonly List<Tweet> Tweets = new List<Tweet>();

        public event Action login_done;
        public event Action tweet_done;
        public event Action<string> tweet_error;
#pragma warning disable CS0067 // the local player's login does not fail
        public event Action<string> login_error;
#pragma warning restore CS0067

        public static TwitterManager instance
        {
            get { return SDKManager.instance.twitterManager; }
        }

        internal void Login()
        {
            loggedIn = true;
            Engine.RunOnMainThread(() => login_done?.Invoke());
        }

        public void Logout()
        {
            loggedIn = false;
        }

        /// <summary>Checks whether the player follows the game's account: the stand-in reports nothing back.</summary>
        public void CheckFollow()
        {
        }

        internal void PostTweet(string text, Texture2D image)
        {
            string error = null;
            if (!loggedIn) error = "Not logged in to Twitter";
            else if (string.IsNullOrEmpty(text) && image == null) error = "The tweet is empty";
            else if (text != null && text.Length > MaxTweetLength) error = "The tweet is over " + MaxTweetLength + " characters";
            else Tweets.Add(new Tweet { text = text, image = image });
            Engine.RunOnMainThread(() =>
            {
                if (error == null) tweet_done?.Invoke();
                else tweet_error?.Invoke(error);
            });
        }
    }
}

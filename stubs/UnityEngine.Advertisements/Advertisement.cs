// Stand-in for the ad network (UnityEngine.Advertisements): nothing is fetched; a placement that was
// asked to load is ready at once. Showing uses the loaded ad up: an interstitial stays on screen until
// the player closes it; a rewarded video plays at once and ends (finished) on the next frame. What is shown
// and closed is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();
        private static string showing;

        /// <summary>True while an ad is on screen.</summary>
        public static bool isShowing
        {
            get { return showing != null; }
        }

        public static void Load(string placementId)
        {
            loaded.Add(placementId);
        }

        public static bool IsReady(string placementId)
        {
            return loaded.Contains(placementId);
        }

        /// <summary>Shows a loaded interstitial until Close; false when it is not loaded or an ad is on screen.</summary>
        public static bool Show(string placementId)
        {
            if (showing != null || !loaded.Remove(placementId)) return false;
            showing = placementId;
            Debug.Log("Ad shown: " + placementId);
            return true;
        }

        /// <summary>Plays a loaded rewarded video; onFinished runs when it ends, on the next frame.</summary>
        public static bool ShowRewardedVideo(string placementId, Action onFinished)
        {
            if (!Show(placementId)) return false;
            Engine.RunOnMainThread(() =>
            {
                Close();
                if (onFinished != null) onFinished();
            });
            return true;
        }

        /// <summary>The player closes the ad on screen (its close button or the back key).</summary>
        public static void Close()
        {
            if (showing != null) Debug.Log("Ad closed: " + showing);
            showing = null;
        }

        /// <summary>Stand-in only: a fresh start of the player (Engine.Reset).</summary>
        internal static void Reset()
        {
            loaded.Clear();
            showing = null;
        }
    }
}

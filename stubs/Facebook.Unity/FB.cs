// Stand-in for the Facebook SDK's FB: a plain sign-in stand-in. Init succeeds at once for the local player,
// ActivateApp prints the app activation, and the app was not opened from a link (GetAppLink answers no URL).
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            if (callback != null) callback(new AppLinkResult(string.Empty));
        }

        /// <summary>Stand-in only: a fresh start of the player (Engine.Reset).</summary>
        internal static void Reset()
        {
            IsInitialized = false;
        }
    }
}

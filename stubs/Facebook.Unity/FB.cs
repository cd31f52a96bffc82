// Stand-in for the Facebook SDK's FB: a plain sign-in stand-in. Init succeeds at once for the local player,
// ActivateApp prints the app activation, and the app was not opened from a link (GetAppLink answers no URL).
// The login is the social SDK's (com.miralio.sdkminigame); the Graph API answers /me with the local player
// (settings PLAYER_ID and PLAYER_NAME) and a user's picture from the stand-in server, on the next frame.
using System.Net.Http;
using Newtonsoft.Json.Linq;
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
            IsLoggedIn = false;
        }

        private const string GraphHost = "https://graph.facebook.com";

        public static bool IsLoggedIn { get; private set; }

        /// <summary>Stand-in only: the local player has logged in (through the social SDK).</summary>
        internal static void SignIn()
        {
            IsLoggedIn = true;
        }

        /// <summary>A Graph API GET of /me (needs a login) or of /USER_ID/picture (a picture from the stand-in server).</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            string path = query.Split('?')[0].Trim('/');
            if (path == "me")
            {
                JObject me = new JObject { ["id"] = StandinDevice.PlayerId, ["name"] = StandinDevice.PlayerName };
                GraphResult answer = IsLoggedIn ? new GraphResult(me.ToString(), null, null)
                    : new GraphResult(null, "An active access token must be used to query information about the current user.", null);
                Engine.RunOnMainThread(() => callback(answer));
            }
            else if (path.EndsWith("/picture"))
            {
                StandinNetwork.Send(new HttpRequestMessage(System.Net.Http.HttpMethod.Get, GraphHost + "/" + query.TrimStart('/')), response =>
                {
                    Texture2D picture = new Texture2D(2, 2);
                    bool loaded = response != null && response.IsSuccessStatusCode && picture.LoadImage(response.Content.ReadAsByteArrayAsync().Result);
                    callback(loaded ? new GraphResult(string.Empty, null, picture) : new GraphResult(null, "The picture could not be loaded", null));
                });
            }
            else
            {
                Engine.RunOnMainThread(() => callback(new GraphResult(null, "The stand-in answers /me and /USER_ID/picture only", null)));
            }
        }
    }
}

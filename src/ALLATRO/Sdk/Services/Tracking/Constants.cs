/*
 * Gathers the tracking service's server addresses and routes, the PlayerPrefs keys that cache
 * account, referrer and first-launch state, HTTP header names, and the extend type tagged on
 * payment events.
 */
namespace ALLATRO.Sdk.Services.Tracking
{
    public class Constants
    {
        /// <summary>
        /// RequestHelper picks one base by the sandbox flag and appends routes directly, so each
        /// base ends with a slash.
        /// </summary>
        public const string SERVER_SANDBOX_URL = "http://sandbox-tracking.example/";
        public const string SERVER_RELEASE_URL = "https://tracking.example/";
        public const string GET_UTM_SANDBOX_API_URL_IOS = "http://sandbox-tracking.example:8200/test.html";
        public const string GET_UTM_RELEASE_API_URL_IOS = "https://deeplink.example/index.html";
        public const string TRACKING_EVENT_ROUTE = "sdk/app/activity";
        public const string TRACKING_FIRST_INSTALL_ROUTE = "sdk/app/firstinstall";
        /// <summary>
        /// Changing any of these keys orphans values already stored on devices. For example, a new
        /// first-open key makes every device send first-launch events again.
        /// </summary>
        public const string CACHE_ACCOUNT_NAME_KEY = "ALLATRO.Sdk.Tracking_AccountName";
        public const string CACHE_ACCOUNT_ID_KEY = "ALLATRO.Sdk.Tracking_AccountId";
        public const string CACHE_INSTALL_REFERRER_KEY = "ALLATRO.Sdk.Tracking_Utm";
        public const string FIRST_OPEN_KEY = "ALLATRO.Sdk.Tracking_FirstOpen";

        public const string CLIENT_ID_HEADER = "client_id";
        public const string CONTENT_TYPE_HEADER = "Content-Type";
        public const string USER_AGENT_HEADER = "USER-AGENT";
        public const string ACCEPT_LANGUAGE_HEADER = "ACCEPT-LANGUAGE";
        public const string CONTENT_LENGTH_HEADER = "Content-Length";

        public const string PAYMENT_TYPE_EXTEND = "GAME_PAYMENT_UPDATE";
        public const string ios_app_id = "YOUR_IOS_APP_ID";
    }
}

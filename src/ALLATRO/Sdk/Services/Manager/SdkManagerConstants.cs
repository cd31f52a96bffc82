/*
 * Holds the two SDK server base addresses, one for sandbox and one for production, and the custom
 * HTTP header names that SDK requests send.
 */
namespace ALLATRO.Sdk.Services.Manager
{
    public class SdkManagerConstants
    {
        public const string SERVER_SANDBOX_URL = "http://203.0.113.10:8080/";
        public const string SERVER_REAL_URL = "https://api.gamesdk.example/";

        public const string HEADER_CLIENT_KEY = "X-Client-Key";
        public const string HEADER_SECRET_KEY = "X-Secret-Key";
        public const string HEADER_DEVICE_ID = "X-Device-Id";
        public const string HEADER_DEVICE_OS = "X-Device-Os";
        public const string HEADER_AUTH_TOKEN = "X-Auth-Token";
    }
}

// Stand-in for Firebase.Analytics: each logged event is printed.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPurchaseRefund = "purchase_refund";

        /// <summary>
        /// Only writes the event to the Unity log; the real Firebase Analytics records it for
        /// upload.
        /// </summary>
        public static void LogEvent(string name)
        {
            Debug.Log("Firebase Analytics: " + name);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Debug.Log("Firebase Analytics: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}

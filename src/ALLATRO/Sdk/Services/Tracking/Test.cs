/*
 * Scene component whose public methods drive the tracking manager by hand, using the account
 * values set in the inspector.
 */
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class Test : MonoBehaviour
    {
        public string accountName;
        public long accountId;

        public void Init()
        {
            SdkManager.Instance.TrackingManager.Init(accountName, accountId, OnInitCompleted);
        }

        public void LogOpen()
        {
            SdkManager.Instance.TrackingManager.LogOpenAppEvent();
        }

        public void LogLogin()
        {
            SdkManager.Instance.TrackingManager.LogLoginEvent();
        }

        public void LogActivity()
        {
            // Passes activity type 0 with the extend text; the amount defaults to 0.
            SdkManager.Instance.TrackingManager.LogEvent(0, "Play game");
        }

        private void OnInitCompleted(bool isInitSuccess)
        {
        }
    }
}

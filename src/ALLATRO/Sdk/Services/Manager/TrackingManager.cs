/*
 * Unity component that exposes tracking to the rest of the SDK. It forwards every call to a
 * G2Tracker, which it builds in Start. The first instance becomes the persistent singleton and
 * registers itself with SdkManager under TRACKING, and later copies destroy their own GameObject.
 * Init saves the account and starts device setup. Stop runs on application quit to end the
 * analytics session and send a close event.
 */
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Tracking;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Manager
{
    public class TrackingManager : MonoBehaviour, ITrackingManager, IG2Service
    {
        private static TrackingManager instance;
        public string sandBoxKey;
        public string productionKey;
        public string oneSignalAppId;
        public string gameVersion;
        private G2Tracker g2Tracker;

        private void Start()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(this.gameObject);
                SdkManager.Instance.RegisterService(ServiceType.TRACKING, this);
                string key = string.Empty;
                // The sandbox flag decides which inspector key becomes the tracker's client id,
                // and the same flag also picks the tracking server.
                if (SdkManager.IsSandbox())
                {
                    key = sandBoxKey;
                }
                else
                {
                    key = productionKey;
                }

                g2Tracker = new G2Tracker(key, oneSignalAppId, gameVersion, SdkManager.IsSandbox());
            }
            else if (this != instance)
            {
                Destroy(this.gameObject);
            }
        }

        private void OnApplicationQuit()
        {
            Stop();
        }

        public void Init(string accountName, long accountId, System.Action<bool> onInitCompleted)
        {
            g2Tracker.Init(accountName, accountId, onInitCompleted);
        }

        public void Stop()
        {
            g2Tracker.OnQuit();
        }

        public void LogOpenAppEvent()
        {
            g2Tracker.LogOpenAppEvent();
        }
        
        public void LogLoginEvent()
        {
            g2Tracker.LogLoginEvent();
        }

        public void LogPaymentEvent(int amount)
        {
            // Payments go out as an OTHER activity, tagged with the payment extend type and
            // carrying the amount.
            g2Tracker.LogEvent(ActivityType.OTHER, Tracking.Constants.PAYMENT_TYPE_EXTEND, amount);
        }

        public void LogEvent(int actionType, string typeExtend = "", int amount = 0)
        {
            // The int is cast directly to ActivityType, so callers pass the enum's numeric value.
            g2Tracker.LogEvent((ActivityType) actionType, typeExtend, amount);
        }

        //Native call from Plugin
        private void OnReceiveUtmFromiOSNative(string urlReceived)
        {
            // DeviceInfo.SetUtm keeps the text after the last cookie= marker as the referrer. It
            // stores that text only when no referrer is held yet and the text is not undefined.
            g2Tracker.OnReceiveUtmFromiOSNative(urlReceived);
        }
    }
}

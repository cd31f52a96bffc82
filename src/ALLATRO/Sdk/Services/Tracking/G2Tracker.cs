/*
 * Builds and sends tracking events. Each event merges the caller's activity with cached account
 * details and device properties into one JSON object posted to the tracking route. The activity is
 * then forwarded to the analytics helpers. The constructor creates the request sender, device and
 * account info, and the analytics fan-out. Init saves the account and starts device setup, which
 * reports completion through the supplied callback.
 */
using System.Collections.Generic;
using Facebook.Unity;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Utils;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class G2Tracker
    {
        /// <summary>
        /// The key picked by TrackingManager, sent both as a request header and in every event
        /// body.
        /// </summary>
        private string clientId;
        private string gameVersion;
        private RequestHelper requestHelper;
        private DeviceInfo deviceInfo;
        private AccountInfo accountInfo;
        private IAnalyticsHelper analyticsController;
        /// <summary>
        /// Replaced by any trackingModel passed to LogEvent, but serialized only into the event
        /// that supplied it.
        /// </summary>
        private GATrackingModel gaTrackingModel;
        private bool isSandbox;

        public G2Tracker(string clientId, string oneSignalAppId, string version, bool isSandbox)
        {
            this.clientId = clientId;
            this.gameVersion = version;
            this.requestHelper = new RequestHelper(isSandbox);
            this.deviceInfo = new DeviceInfo(oneSignalAppId);
            this.accountInfo = new AccountInfo();
            this.analyticsController = new AnalyticsController();
            this.gaTrackingModel = new GATrackingModel();
            this.isSandbox = isSandbox;
        }

        public void Init(string accountName, long accountId, System.Action<bool> onInitCompleted)
        {
            // The account is saved before device setup, so events logged while setup is pending
            // already carry the new name and id.
            accountInfo.SaveAccount(accountName, accountId);
            deviceInfo.Init(onInitCompleted, isSandbox);
        }

        public void LogLoginEvent()
        {
            LogEvent(ActivityType.LOGIN_MIRALIO);
        }
        
        public void LogOpenAppEvent()
        {
            // The session starts on every open, before the first-launch check.
            analyticsController.StartSession();
            // FIRST_OPEN and INSTALLED are sent once, on the first launch; the stored key marks it.
            if (PlayerPrefs.GetInt(Constants.FIRST_OPEN_KEY, 0) == 0)
            {
                // The flag is saved before the events go out, so the pair is not repeated on a
                // later launch even if these sends fail.
                PlayerPrefs.SetInt(Constants.FIRST_OPEN_KEY, 1);
                PlayerPrefs.Save();
                LogEvent(ActivityType.FIRST_OPEN);
                LogEvent(ActivityType.INSTALLED);
            }
        }

        public void OnQuit()
        {
            analyticsController.StopSession();
            // The session stops before CLOSE_APP is logged, and that event still reaches every
            // helper through LogEvent.
            LogEvent(ActivityType.CLOSE_APP);
        }

        public void OnReceiveUtmFromiOSNative(string urlReceived)
        {
            deviceInfo.SetUtm(urlReceived);
        }

        public void LogEvent(ActivityType actionType, string typeExtend = "",
            int amount = 0, GATrackingModel trackingModel = null)
        {
            Dictionary<string, object> trackingData = new Dictionary<string, object>();
            trackingData.Add("activityType", (int) actionType);
            trackingData.Add("activityTypeExtend", typeExtend);
            trackingData.Add("amount", amount);
            // INSTALLED events omit accountName and accountId. Other types include them, with the
            // id written as text, so 42 becomes "42".
            if (actionType != ActivityType.INSTALLED)
            {
                trackingData.Add("accountName", accountInfo.accountName);
                trackingData.Add("accountId", accountInfo.accountId.ToString());
            }

            // Device fields are read from DeviceInfo at call time, so updates that arrive later
            // through its callbacks, such as adsId or utm, appear only in later events.
            trackingData.Add("clientId", clientId);
            trackingData.Add("deviceType", (int) deviceInfo.deviceType);
            trackingData.Add("deviceToken", deviceInfo.deviceToken);
            trackingData.Add("manufacture", deviceInfo.manufacturer);
            trackingData.Add("modelName", deviceInfo.deviceModel);
            trackingData.Add("adsId", deviceInfo.adsId);
            trackingData.Add("operatingSystem", deviceInfo.operatingSystem);
            trackingData.Add("operatingSystemVersion", deviceInfo.operatingSystemVersion);
            trackingData.Add("utm", deviceInfo.utm);
            if (trackingModel != null)
            {
                gaTrackingModel = trackingModel;
                trackingData.Add("trackingModel", gaTrackingModel);
            }

            trackingData.Add("version", this.gameVersion);
            trackingData.Add("screenResolution", deviceInfo.screenResolution);

            string data = JsonConvert.SerializeObject(trackingData);
            // The request is sent without waiting for a reply, and the analytics helpers are
            // notified right after it is queued.
            requestHelper.MakeApiCall(Constants.TRACKING_EVENT_ROUTE, clientId, data);

            analyticsController.LogActivity(actionType, typeExtend, amount);
        }
    }
}

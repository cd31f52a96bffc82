using System;
using Facebook.Unity;
using ALLATRO.Sdk.Utils;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class DeviceInfo
    {
        public DeviceType deviceType { get; private set; }

        public string deviceModel { get; private set; }

        public string manufacturer { get; private set; }

        public string utm { get; private set; }

        public string deviceToken { get; private set; }

        public string adsId { get; private set; }

        public string operatingSystem { get; private set; }

        public string operatingSystemVersion { get; private set; }

        public string screenResolution { get; private set; }

        public bool isInitialized { get; private set; }

        private Action<bool> onInit;

        public DeviceInfo(string oneSignalAppId)
        {
            this.deviceModel = SystemInfo.deviceModel;
            this.manufacturer = DeviceInfoUtils.GetDeviceManufacturer();
            this.utm = string.Empty;
            this.deviceToken = SystemInfo.deviceUniqueIdentifier;
            this.adsId = DeviceInfoUtils.GetDeviceId();
            // read install referrer from the native Android plugin
#if UNITY_ANDROID
            this.deviceType = DeviceType.ANDROID;
            try
            {
                using (AndroidJavaClass SdkDataUnity = new AndroidJavaClass("com.g2.miralio.sdk.G2SdkData"))
                {
                    utm = SdkDataUnity.GetStatic<string>("referrer");
                    SaveOrLoadUtm();
                }
            }
            catch (Exception)
            {
            }
#elif UNITY_IOS
            this.deviceType = DeviceType.IOS;
            // read install referrer saved on an earlier launch
            SaveOrLoadUtm();
#endif

            this.operatingSystem = DeviceInfoUtils.GetOperatingSystem();
            this.operatingSystemVersion = DeviceInfoUtils.GetOperatingSystemVersion();
            this.screenResolution = Screen.height + "x" + Screen.width;

            this.isInitialized = false;

            DeviceInfoUtils.StartGetAdsId(OnGetAdsId);
        }

        public void Init(Action<bool> callback, bool isSandbox)
        {
            onInit = callback;
            if (!FB.IsInitialized)
            {
                Debug.Log("devices");
                // Initialize the Facebook SDK
                FB.Init(() => { OnInitFacebook(); });
            }
            else
            {
                OnInitFacebook();
            }
        }

        // called from iOSSdk plugin
        public void SetUtm(string urlReceived)
        {
            // parse url + set referrer
            if (!string.IsNullOrEmpty(urlReceived))
            {
                var parts = urlReceived.Split(new string[] {"cookie="}, StringSplitOptions.None);
                if (parts.Length > 0)
                {
                    var result = parts[parts.Length - 1];
                    if (string.IsNullOrEmpty(utm))
                    {
                        if (result == "undefined")
                        {
                            return;
                        }

                        utm = result;
                        SaveOrLoadUtm();
                    }
                }
            }
        }

        private void SaveOrLoadUtm()
        {
            if (string.IsNullOrEmpty(utm))
            {
                utm = PlayerPrefs.GetString(Constants.CACHE_INSTALL_REFERRER_KEY, string.Empty);
            }
            else
            {
                PlayerPrefs.SetString(Constants.CACHE_INSTALL_REFERRER_KEY, utm);
            }

            PlayerPrefs.Save();
        }

        private void OnGetAdsId(string id)
        {
            adsId = id;
        }

        private void OnInitFacebook()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();

                // get deeplink from Facebook
                FB.GetAppLink(OnGetFacebookDeepLink);
            }
            else
            {
                if (onInit != null)
                {
                    onInit(false);
                }
            }
        }

        private void OnGetFacebookDeepLink(IAppLinkResult result)
        {
            if (!string.IsNullOrEmpty(result.Url) && string.IsNullOrEmpty(utm))
            {
                utm = result.Url;
                SaveOrLoadUtm();
            }

            isInitialized = true;
            if (onInit != null)
            {
                onInit(true);
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace ALLATRO.Sdk.Utils
{
    /// <summary>
    /// What the tracking events tell of the device: its maker, id, operating system and
    /// advertising id.
    /// </summary>
    public static class DeviceInfoUtils
    {
        /// <summary>The first word of SystemInfo.deviceModel, which is "maker model" on Android.</summary>
        public static string GetDeviceManufacturer()
        {
            string model = SystemInfo.deviceModel;
            int space = model.IndexOf(' ');
            return space > 0 ? model.Substring(0, space) : model;
        }

        public static string GetDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>The operating system's name, e.g. "Linux".</summary>
        public static string GetOperatingSystem()
        {
            return RuntimeInformation.OSDescription.Split(' ')[0];
        }

        public static string GetOperatingSystemVersion()
        {
            return Environment.OSVersion.Version.ToString();
        }

        /// <summary>Asks the device for its advertising id; onGetAdsId gets it when it arrives.</summary>
        public static void StartGetAdsId(Action<string> onGetAdsId)
        {
            Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) =>
            {
                if (string.IsNullOrEmpty(error))
                {
                    onGetAdsId(advertisingId);
                }
            });
        }
    }
}

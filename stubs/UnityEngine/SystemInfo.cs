// Stand-in for UnityEngine.SystemInfo: the device's id, one per data folder (each folder is a device), and its
// name and model from the machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath))).ToLowerInvariant(); }
        }

        /// <summary>The name the owner gave the device: the machine's name.</summary>
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>The device's model, "maker model" as on Android: the machine's name and processor.</summary>
        public static string deviceModel
        {
            get { return Environment.MachineName + " " + System.Runtime.InteropServices.RuntimeInformation.OSArchitecture; }
        }
    }
}

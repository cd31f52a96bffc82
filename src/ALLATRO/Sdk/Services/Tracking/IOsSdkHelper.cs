/*
 * Static wrappers over two native functions linked into the iOS build through the __Internal
 * import. Init passes a client id plus a GameObject and method name, and StartGetDeepLink passes a
 * URL string to the native side.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class IOsSdkHelper
    {
        [DllImport("__Internal", EntryPoint = "_G2Sdk_init")]
        extern static private void _G2Sdk_init(string clientId, string _gameObjectName, string _methodName);

        [DllImport("__Internal", EntryPoint = "_G2Sdk_getDeepLink")]
        extern static private void _G2Sdk_getDeepLink(string utmApiUrl);
        
        public static void Init(string clientId, string gameObjectName, string methodName)
        {
            _G2Sdk_init(clientId, gameObjectName, methodName);
        }

        public static void StartGetDeepLink(string utmApiUrl)
        {
            _G2Sdk_getDeepLink(utmApiUrl);
        }
    }
}

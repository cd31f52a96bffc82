using System;
using System.Collections.Generic;
using ALLATRO.Sdk.Services.Interfaces;
using BestHTTP;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Manager
{
    /// <summary>
    /// Entry point of the SDK: each service registers itself here, and callers reach it through the
    /// manager properties.
    /// </summary>
    public class SdkManager
    {
        private static SdkManager instance;
        private readonly Dictionary<ServiceType, IG2Service> services = new Dictionary<ServiceType, IG2Service>();

        /// <summary>
        /// Sandbox server instead of the real one (and the tracker's sandbox key).
        /// </summary>
        public static bool sandbox = false;

        /// <summary>
        /// The game's keys at the SDK server, sent with every request. Requests are not prepared
        /// while either is empty.
        /// </summary>
        public string clientKey = "YOUR_CLIENT_KEY";
        public string secretKey = "YOUR_SECRET_KEY";

        public static SdkManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SdkManager();
                }
                return instance;
            }
        }

        public static bool IsSandbox()
        {
            return sandbox;
        }

        public void RegisterService(ServiceType type, IG2Service service)
        {
            services[type] = service;
        }

        /// <summary>
        /// Removes the service only if it is the one registered, so a destroyed duplicate leaves the
        /// first one in place.
        /// </summary>
        public void UnregisterService(ServiceType type, IG2Service service)
        {
            IG2Service registered;
            if (services.TryGetValue(type, out registered) && ReferenceEquals(registered, service))
            {
                services.Remove(type);
            }
        }

        /// <summary>
        /// Builds a request to path (query included) on the SDK server with the game's headers; false
        /// when the keys are not set.
        /// </summary>
        public bool PrepareRequest(string path, HTTPMethods method, OnRequestFinishedDelegate callback, out HTTPRequest request)
        {
            request = null;
            if (string.IsNullOrEmpty(clientKey) || string.IsNullOrEmpty(secretKey))
            {
                return false;
            }
            string baseUrl = IsSandbox() ? SdkManagerConstants.SERVER_SANDBOX_URL : SdkManagerConstants.SERVER_REAL_URL;
            request = new HTTPRequest(new Uri(baseUrl + path), method, callback);
            request.AddHeader(SdkManagerConstants.HEADER_CLIENT_KEY, clientKey);
            request.AddHeader(SdkManagerConstants.HEADER_SECRET_KEY, secretKey);
            request.AddHeader(SdkManagerConstants.HEADER_DEVICE_ID, SystemInfo.deviceUniqueIdentifier);
            // 0 as in the device_os the login sends.
            request.AddHeader(SdkManagerConstants.HEADER_DEVICE_OS, "0");
            return true;
        }

        public IAuthenticationManager AuthenticationManager
        {
            get { return GetService<IAuthenticationManager>(ServiceType.AUTHENTICATION); }
        }

        public IPlayerDataManager PlayerDataManager
        {
            get { return GetService<IPlayerDataManager>(ServiceType.PLAYER_DATA); }
        }

        public ITrackingManager TrackingManager
        {
            get { return GetService<ITrackingManager>(ServiceType.TRACKING); }
        }

        public IAdsManager AdsManager
        {
            get { return GetService<IAdsManager>(ServiceType.ADVERTISEMENT); }
        }

        public IMoreGamesManager MoreGamesManager
        {
            get { return GetService<IMoreGamesManager>(ServiceType.MORE_GAMES); }
        }

        private T GetService<T>(ServiceType type) where T : class, IG2Service
        {
            IG2Service service;
            services.TryGetValue(type, out service);
            return service as T;
        }
    }
}

using System.Collections.Generic;
using ALLATRO.Sdk.Services.Interfaces;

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

        public void RegisterService(ServiceType type, IG2Service service)
        {
            services[type] = service;
        }

        public IAdsManager AdsManager
        {
            get { return GetService<IAdsManager>(ServiceType.ADVERTISEMENT); }
        }

        private T GetService<T>(ServiceType type) where T : class, IG2Service
        {
            IG2Service service;
            services.TryGetValue(type, out service);
            return service as T;
        }
    }
}

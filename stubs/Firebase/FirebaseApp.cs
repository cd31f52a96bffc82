// Stand-in for Firebase's app and dependency check (Firebase): the device starts with its dependencies
// needing an update (as when Google Play services are out of date); FixDependenciesAsync repairs them for
// this device, after which CheckDependencies reports them available.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableUpdaterequired
    }

    public sealed class FirebaseApp
    {
        private class Device
        {
            public bool repaired;
        }

        private const int ContinuationTime = 50;
        private static readonly FirebaseApp defaultInstance = new FirebaseApp();

        internal string databaseUrl;

        public static FirebaseApp DefaultInstance
        {
            get { return defaultInstance; }
        }

        public static DependencyStatus CheckDependencies()
        {
            Device device = StandinDevice.State<Device>();
            lock (device)
            {
                return device.repaired ? DependencyStatus.Available : DependencyStatus.UnavailableUpdaterequired;
            }
        }

        /// <summary>
        /// Repairs the dependencies off the main thread. The app's continuation of the task also runs off the
        /// main thread and cannot be waited for, so the next frame waits for the repair and a short while after it.
        /// </summary>
        public static Task<DependencyStatus> FixDependenciesAsync()
        {
            Device device = StandinDevice.State<Device>();
            Task<DependencyStatus> fix = Task.Run(() =>
            {
                lock (device)
                {
                    device.repaired = true;
                }
                return DependencyStatus.Available;
            });
            Engine.AddPending(fix.ContinueWith(_ => Task.Delay(ContinuationTime)).Unwrap());
            return fix;
        }
    }
}

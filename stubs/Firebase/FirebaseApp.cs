// Stand-in for Firebase's app and dependency check (Firebase): the dependencies are available.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableUpdaterequired
    }

    public sealed class FirebaseApp
    {
        private static readonly FirebaseApp defaultInstance = new FirebaseApp();

        internal string databaseUrl;

        public static FirebaseApp DefaultInstance
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Always Available in this stub; the real check can report that Google Play services are
        /// missing or outdated.
        /// </summary>
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        public static Task<DependencyStatus> FixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

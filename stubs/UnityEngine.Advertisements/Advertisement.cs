// Stand-in for the ad network (UnityEngine.Advertisements): nothing is fetched; a placement that was
// asked to load is ready at once.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Load(string placementId)
        {
            loaded.Add(placementId);
        }

        public static bool IsReady(string placementId)
        {
            return loaded.Contains(placementId);
        }
    }
}

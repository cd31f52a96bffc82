// Stand-in only (not a Unity API): what the outside-service stand-ins share. The local player signed in to
// the social services (settings PLAYER_ID and PLAYER_NAME), and the state a service keeps per device, that
// is per data folder (GAME_DATA_DIR): a store's purchases, a sign-in, a repaired dependency. Device state is
// kept in memory for the process, so a fresh data folder (each test) is a new device, while a restart of
// the game on the same folder finds it again.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class StandinDevice
    {
        private static readonly Dictionary<string, object> states = new Dictionary<string, object>();

        public static string PlayerId
        {
            get { return Setting("PLAYER_ID", "100001"); }
        }

        public static string PlayerName
        {
            get { return Setting("PLAYER_NAME", "Local Player"); }
        }

        /// <summary>This device's state of type T (made on first use); callable from any thread.</summary>
        internal static T State<T>() where T : class, new()
        {
            string key = Application.persistentDataPath + "|" + typeof(T).FullName;
            lock (states)
            {
                object state;
                if (!states.TryGetValue(key, out state))
                {
                    state = new T();
                    states[key] = state;
                }
                return (T)state;
            }
        }

        private static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}

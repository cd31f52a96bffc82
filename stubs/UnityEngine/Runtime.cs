// Stand-in for Unity's runtime statics: Time (advanced by Engine frames), Input (keys the host pressed
// this frame), Debug (to stdout), Application (language from GAME_LANGUAGE, platform Android, Quit ends the
// host, OpenURL prints the URL, an advertising id per data folder) and the SerializeField, HideInInspector
// and RequireComponent attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        private static double scaledTime;

        public static float time
        {
            get { return (float)scaledTime; }
        }

        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            scaledTime += (double)dt * timeScale;
        }

        internal static void Reset()
        {
            scaledTime = 0;
            deltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }

        /// <summary>FixedUpdate runs once a frame in the stand-in, so its step is the frame's.</summary>
        public static float fixedDeltaTime = Engine.FrameTime;
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>Stand-in only: the key is down for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        /// <summary>The host has no pointer: the screen's origin.</summary>
        public static Vector3 mousePosition
        {
            get { return new Vector3(0, 0, 0); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        Indonesian,
        Japanese,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                string setting = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
                if (string.IsNullOrEmpty(setting)) return SystemLanguage.English;
                return Enum.TryParse(setting, true, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
                System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>Sends OnApplicationQuit, writes PlayerPrefs and ends the host.</summary>
        public static void Quit()
        {
            if (Engine.QuitRequested) return;
            Engine.QuitRequested = true;
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        /// <summary>The old scene API: loads the scene as SceneManager.LoadScene does.</summary>
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>Opens a URL in the device's browser or store: the stand-in prints it.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>The device's advertising id (one per data folder, tracking enabled), handed over on the next frame.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes("ads:" + persistentDataPath));
            string id = new Guid(hash).ToString();
            Engine.RunOnMainThread(() => delegateMethod(id, true, string.Empty));
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Keeps a public field out of the inspector (an editor hint; nothing reads it at run time).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Names a component the script needs on its object (Unity adds it with the script; a scene object here
    /// gives any component asked of it, so nothing reads this at run time).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

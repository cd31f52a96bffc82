// Stand-in for UnityEngine.Resources and TextAsset: a text asset is a file of src/Resources, copied beside
// the program as Resources/ (e.g. Load<TextAsset>("Json/DailyBonus") reads Resources/Json/DailyBonus.json);
// a missing asset loads as null.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        internal TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder)) return null;
            string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
            if (files.Length == 0) return null;
            return (T)(Object)new TextAsset(File.ReadAllText(files[0])) { name = Path.GetFileName(path) };
        }
    }
}

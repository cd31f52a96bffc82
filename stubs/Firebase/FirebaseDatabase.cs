// Stand-in for Firebase.Database: each device sees a JSON tree loaded from stubs/Firebase/database.json
// (copied beside the program; the setting FIREBASE_DB names another file) and kept in memory. A ValueChanged
// listener gets the current value on the next frame, and again after each write at, above or below its
// path; a file that cannot be read is reported through DatabaseError.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        private class Device
        {
            public readonly FirebaseDatabase database = new FirebaseDatabase();
        }

        private readonly List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>> listeners = new List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>>();
        private readonly JObject root;
        private readonly string loadError;

        private FirebaseDatabase()
        {
            string file = Environment.GetEnvironmentVariable("FIREBASE_DB");
            if (string.IsNullOrEmpty(file)) file = Path.Combine(AppContext.BaseDirectory, "Firebase", "database.json");
            try
            {
                root = JObject.Parse(File.ReadAllText(file));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is Newtonsoft.Json.JsonReaderException)
            {
                root = new JObject();
                loadError = "Database " + file + " could not be read: " + e.Message;
            }
        }

        public static FirebaseDatabase DefaultInstance
        {
            get { return StandinDevice.State<Device>().database; }
        }

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(this, path.Trim('/'));
        }

        internal void Listen(DatabaseReference reference, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (listeners) listeners.Add(new KeyValuePair<string, EventHandler<ValueChangedEventArgs>>(reference.path, handler));
            Fire(reference, handler);
        }

        internal void Unlisten(DatabaseReference reference, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (listeners) listeners.Remove(new KeyValuePair<string, EventHandler<ValueChangedEventArgs>>(reference.path, handler));
        }

        internal void Write(string path, object value)
        {
            List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>> related = new List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>>();
            lock (listeners)
            {
                string[] names = path.Split('/');
                JObject parent = root;
                for (int i = 0; i < names.Length - 1; i++)
                {
                    if (!(parent[names[i]] is JObject child)) parent[names[i]] = child = new JObject();
                    parent = child;
                }
                if (value == null) parent.Remove(names[names.Length - 1]);
                else parent[names[names.Length - 1]] = JToken.FromObject(value);
                foreach (KeyValuePair<string, EventHandler<ValueChangedEventArgs>> l in listeners)
                    if (l.Key == path || l.Key.Length == 0 || l.Key.StartsWith(path + "/") || path.StartsWith(l.Key + "/")) related.Add(l);
            }
            foreach (KeyValuePair<string, EventHandler<ValueChangedEventArgs>> l in related) Fire(new DatabaseReference(this, l.Key), l.Value);
        }

        private void Fire(DatabaseReference reference, EventHandler<ValueChangedEventArgs> handler)
        {
            Engine.RunOnMainThread(() =>
            {
                ValueChangedEventArgs args = new ValueChangedEventArgs();
                if (loadError != null) args.DatabaseError = new DatabaseError(loadError);
                else lock (listeners) args.Snapshot = new DataSnapshot(DataSnapshot.At(root, reference.path)?.DeepClone());
                handler(reference, args);
            });
        }
    }

    public sealed class DatabaseReference
    {
        private readonly FirebaseDatabase database;
        internal readonly string path;

        internal DatabaseReference(FirebaseDatabase database, string path)
        {
            this.database = database;
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(database, path.Length == 0 ? pathString.Trim('/') : path + "/" + pathString.Trim('/'));
        }

        /// <summary>
        /// Writes to the in-memory tree and hands back an already completed task. The real
        /// SetValueAsync's task completes only once the server commits the write, so a failed write
        /// never surfaces here.
        /// </summary>
        public Task SetValueAsync(object value)
        {
            database.Write(path, value);
            return Task.CompletedTask;
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { database.Listen(this, value); }
            remove { database.Unlisten(this, value); }
        }
    }

    public sealed class ValueChangedEventArgs : EventArgs
    {
        public DatabaseError DatabaseError { get; internal set; }
        public DataSnapshot Snapshot { get; internal set; }
    }

    public sealed class DatabaseError
    {
        public string Message { get; private set; }

        internal DatabaseError(string message)
        {
            Message = message;
        }
    }

    /// <summary>A copy of the value at a path; a missing child is a snapshot whose Value is null.</summary>
    public sealed class DataSnapshot
    {
        private readonly JToken token;

        internal DataSnapshot(JToken token)
        {
            this.token = token;
        }

        public long ChildrenCount
        {
            get { return token is JContainer container ? container.Count : 0; }
        }

        public object Value
        {
            get { return Plain(token); }
        }

        public DataSnapshot Child(string path)
        {
            return new DataSnapshot(At(token, path));
        }

        public bool HasChild(string path)
        {
            return Child(path).token != null;
        }

        internal static JToken At(JToken token, string path)
        {
            foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                token = (token as JObject)?[name];
            return token;
        }

        private static object Plain(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return null;
            if (t is JValue v) return v.Value;
            if (t is JArray array)
            {
                List<object> items = new List<object>();
                foreach (JToken item in array) items.Add(Plain(item));
                return items;
            }
            Dictionary<string, object> children = new Dictionary<string, object>();
            foreach (JProperty p in ((JObject)t).Properties()) children[p.Name] = Plain(p.Value);
            return children;
        }
    }
}

// Stand-in for the phone's System.IO.IsolatedStorage.IsolatedStorageSettings: the application's
// settings as keys and values, kept for the life of the process.
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        public static readonly IsolatedStorageSettings ApplicationSettings = new IsolatedStorageSettings();

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            set { values[key] = value; }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            bool found = values.TryGetValue(key, out stored);
            value = found ? (T)stored : default(T);
            return found;
        }

        // The values live in memory for the process, so there is nothing more to write.
        public void Save()
        {
        }
    }
}

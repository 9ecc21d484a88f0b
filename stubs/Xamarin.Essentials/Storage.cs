// Stand-in for Xamarin.Essentials (its served build works only on a device): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // FENBETO_APPDATA when set, else <LocalApplicationData>/FenbeTo; created on first use.
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("FENBETO_APPDATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenbeTo");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    // String values kept in a JSON object in a file of FileSystem.AppDataDirectory, read and written on each call.
    class JsonFileStore
    {
        readonly string fileName;
        readonly object gate = new object();

        public JsonFileStore(string fileName)
        {
            this.fileName = fileName;
        }

        string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

        Dictionary<string, string> Load() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        void Save(Dictionary<string, string> values)
        {
            var temp = FilePath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(values));
            File.Move(temp, FilePath, true);
        }

        public string Get(string key)
        {
            lock (gate)
                return Load().TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }
        }

        public bool Remove(string key)
        {
            lock (gate)
            {
                var values = Load();
                bool removed = values.Remove(key);
                Save(values);
                return removed;
            }
        }

        public void Clear()
        {
            lock (gate)
                Save(new Dictionary<string, string>());
        }
    }

    // Kept in preferences.json.
    public static class Preferences
    {
        static readonly JsonFileStore store = new JsonFileStore("preferences.json");

        public static string Get(string key, string defaultValue) => store.Get(key) ?? defaultValue;

        /// <summary>
        /// Unlike Xamarin.Essentials, which keeps typed values in the platform store, this stub
        /// keeps every value as text. A string such as "yes", or a number set under the same key,
        /// makes bool.Parse throw here instead of returning a bool.
        /// </summary>
        public static bool Get(string key, bool defaultValue) => store.Get(key) is string s ? bool.Parse(s) : defaultValue;

        public static int Get(string key, int defaultValue) =>
            store.Get(key) is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;

        public static void Set(string key, string value) => store.Set(key, value);

        public static void Set(string key, bool value) => store.Set(key, value.ToString());

        public static void Set(string key, int value) => store.Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Remove(string key) => store.Remove(key);

        public static void Clear() => store.Clear();
    }

    // Kept in securestorage.json (this machine has no key store, so the file is plain text).
    public static class SecureStorage
    {
        static readonly JsonFileStore store = new JsonFileStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            store.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => store.Remove(key);

        public static void RemoveAll() => store.Clear();
    }
}

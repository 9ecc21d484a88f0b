// Stand-in for MonkeyCache.LiteDB (not served here): written from the app's calls.
using System;
using System.IO;
using Json = System.Text.Json.JsonSerializer;
using LiteDB;

namespace MonkeyCache.LiteDB
{
    // A key/value cache with expiry, kept in a LiteDB file (encrypted with EncryptionKey when set) at
    // <FENBETO_APPDATA or LocalApplicationData>/<ApplicationId>/Barrel.db. Values are stored as JSON.
    public class Barrel
    {
        public static string ApplicationId { get; set; } = "";
        public static string EncryptionKey { get; set; }
        public static Barrel Current { get; } = new Barrel();

        class Entry
        {
            public string Id { get; set; }
            public string Contents { get; set; }
            public DateTime ExpirationDate { get; set; }
        }

        readonly object gate = new object();

        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            // Serializes with System.Text.Json; MonkeyCache uses Json.NET, so that library's
            // settings and attributes have no effect here.
            var entry = new Entry { Id = key, Contents = Json.Serialize(data), ExpirationDate = DateTime.UtcNow.Add(expireIn) };
            Use(entries => entries.Upsert(entry));
        }

        public T Get<T>(string key)
        {
            var entry = Use(entries => entries.FindById(key));
            return entry == null ? default : Json.Deserialize<T>(entry.Contents);
        }

        // A key that was never added counts as expired.
        public bool IsExpired(string key)
        {
            var entry = Use(entries => entries.FindById(key));
            return entry == null || DateTime.UtcNow > entry.ExpirationDate;
        }

        public void EmptyAll() => Use(entries => entries.DeleteAll());

        TResult Use<TResult>(Func<ILiteCollection<Entry>, TResult> action)
        {
            var root = Environment.GetEnvironmentVariable("FENBETO_APPDATA");
            if (string.IsNullOrEmpty(root))
                root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var folder = Path.Combine(root, ApplicationId ?? "");
            Directory.CreateDirectory(folder);
            var connection = new ConnectionString
            {
                Filename = Path.Combine(folder, "Barrel.db"),
                Password = string.IsNullOrEmpty(EncryptionKey) ? null : EncryptionKey,
                Connection = ConnectionType.Shared
            };
            lock (gate)
                using (var db = new LiteDatabase(connection))
                    return action(db.GetCollection<Entry>("barrel"));
        }
    }
}

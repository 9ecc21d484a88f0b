// Stand-in for Mono.Android's Android.Content, Android.OS, Android.Net and Android.Util: written from the app's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        public Resources Resources => Resources.Shared;
        public Resources.Theme Theme { get; } = new Resources.Theme();

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Any name other than the notification service gives null in this stub, unlike Android,
        /// which returns its other system services too.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name)
            => name == NotificationService ? Android.App.NotificationManager.Instance : null;

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual void StartActivity(Intent intent) => Android.App.Activity.Launch(intent);
    }

    public class ContextWrapper : Context
    {
        protected ContextWrapper() { }
        public ContextWrapper(Context @base) { BaseContext = @base; }
        public Context BaseContext { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type) { Context = packageContext; Component = type; }
        public Context Context { get; }
        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000 }

    public class ClipDescription : Java.Lang.Object
    {
        public ClipDescription(string label, string[] mimeTypes) { Label = label; MimeTypes = mimeTypes; }
        public string Label { get; }
        public string[] MimeTypes { get; }
        public bool HasMimeType(string mimeType) => MimeTypes.Contains(mimeType);
    }
}

namespace Android.Content.Res
{
    // String resources: the app's generated Resource.String gives the name of an id, and
    // Resources/values/strings.xml beside the app's assembly gives the value, as aapt would pack them.
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();
        readonly Dictionary<int, string> strings = new Dictionary<int, string>();

        public string GetString(int id)
        {
            lock (strings)
            {
                if (!strings.TryGetValue(id, out var value))
                    strings[id] = value = Find(id);
                return value;
            }
        }

        /// <summary>
        /// Only the default values folder is read, so no locale-specific string is chosen, unlike
        /// Android, which picks one by device configuration.
        /// </summary>
        static string Find(int id)
        {
            foreach (var type in Android.Host.AppTypes.All().Where(t => t.Name == "String" && t.DeclaringType?.Name == "Resource"))
            {
                var field = type.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id);
                if (field == null) continue;
                var file = Path.Combine(Path.GetDirectoryName(type.Assembly.Location), "Resources", "values", "strings.xml");
                var value = File.Exists(file)
                    ? XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == field.Name)?.Value
                    : null;
                return value ?? throw new NotFoundException($"String resource ID #0x{id:x} ({field.Name}) has no value in {file}");
            }
            throw new NotFoundException($"String resource ID #0x{id:x}");
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            /// <summary>
            /// The requested attributes are ignored and an empty array comes back, unlike Android,
            /// which resolves them from the theme.
            /// </summary>
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        public void Recycle() { }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public enum BuildVersionCodes { NMr1 = 25, O = 26, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always API 29 in this stub, unlike Android, where it is the running device's level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly System.Uri uri;
        public Uri(string uriString) { uri = new System.Uri(uriString); }
        public string Path => System.Uri.UnescapeDataString(uri.AbsolutePath);
    }
}

namespace Android.Provider
{
    static class Settings { }
}

namespace Android.Util
{
    // Logcat lines go to the console.
    public static class Log
    {
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Verbose(string tag, string msg) => Write('V', tag, msg);

        static int Write(char level, string tag, string msg)
        {
            Console.WriteLine($"{level}/{tag}: {msg}");
            return msg?.Length ?? 0;
        }
    }
}

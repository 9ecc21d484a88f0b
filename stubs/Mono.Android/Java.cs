// Stand-in for Mono.Android's Java bridge (Java.Lang, Android.Runtime): written from the app's calls.
using System;

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject, IDisposable
    {
        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing) { }
    }

    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }
        public Type Type { get; }
        public static Class FromType(Type type) => new Class(type);
    }
}

namespace Android.Runtime
{
    public interface IJavaObject { }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
            => instance == null ? null : instance as TResult ?? throw new InvalidCastException($"{instance.GetType().FullName} is not a {typeof(TResult).FullName}");
    }

    public static class ResourceIdManager
    {
        // The generated ids are final here; nothing to rewrite.
        public static void UpdateIdValues() { }
    }
}

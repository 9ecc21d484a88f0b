// Launcher: loads the app's Android assembly, starts its MainLauncher activity on the main loop and keeps the loop
// running until the process is stopped (or for --exit-after-seconds N).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using Android.Host;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: Launcher <path of FenbeTo.Mobile.Droid.dll | assembly name> [--exit-after-seconds N]");
    return 2;
}

var app = Load(args[0]);
var exitAfter = Array.IndexOf(args, "--exit-after-seconds");
if (exitAfter > 0)
    MainLoop.PostDelayed(TimeSpan.FromSeconds(double.Parse(args[exitAfter + 1])), MainLoop.Stop);
Console.CancelKeyPress += (s, e) => { e.Cancel = true; MainLoop.Stop(); };

var activity = Activities.StartMainLauncher(app);
Console.WriteLine($"LAUNCH: {activity.FullName}");
MainLoop.Run();
return MainLoop.Errors.Length == 0 ? 0 : 1;

// By path: the assembly's dependencies (and native libraries) come from its folder and its .deps.json.
static Assembly Load(string nameOrPath)
{
    if (!File.Exists(nameOrPath))
        return Assembly.Load(nameOrPath);
    var path = Path.GetFullPath(nameOrPath);
    var resolver = new AssemblyDependencyResolver(path);
    var folder = Path.GetDirectoryName(path);
    AssemblyLoadContext.Default.Resolving += (context, name) =>
    {
        var file = resolver.ResolveAssemblyToPath(name) ?? Path.Combine(folder, name.Name + ".dll");
        return File.Exists(file) ? context.LoadFromAssemblyPath(file) : null;
    };
    AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) =>
    {
        var file = resolver.ResolveUnmanagedDllToPath(name);
        return file != null ? NativeLibrary.Load(file) : IntPtr.Zero;
    };
    return AssemblyLoadContext.Default.LoadFromAssemblyPath(path);
}

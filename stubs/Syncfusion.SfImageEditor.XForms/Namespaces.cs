// Stand-in for a namespace the app names only in a `using` line (not served here).
namespace Syncfusion.XForms.Graphics { internal static class NamespaceMarker { } }

// Stand-in for namespaces the app names only in `using` lines (not served here).
namespace Syncfusion.Data { internal static class NamespaceMarker { } }
namespace Syncfusion.GridCommon.ScrollAxis { internal static class NamespaceMarker { } }

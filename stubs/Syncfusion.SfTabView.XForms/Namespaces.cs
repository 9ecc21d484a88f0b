// Stand-in for namespaces the app names only in `using` lines (not served here).
namespace Syncfusion.XForms.Buttons { internal static class NamespaceMarker { } }
namespace Syncfusion.XForms.TextInputLayout { internal static class NamespaceMarker { } }

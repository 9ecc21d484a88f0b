// Stand-in for Prism.Forms (not served here): written from the app's calls.
using System.Runtime.CompilerServices;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]
[assembly: InternalsVisibleTo("Prism.Plugin.Popups")]

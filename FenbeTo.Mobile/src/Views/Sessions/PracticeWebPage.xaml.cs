/*
 * Shows an HTML page embedded in the app assembly in the XAML-declared web view, resolving its
 * relative paths against a base URL from the dependency container.
 */
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Controls;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PracticeWebPage : ContentPage
    {
        public PracticeWebPage()
        {
            InitializeComponent();

            var source = new HtmlWebViewSource();

            var assembly = typeof(CarouselLayout).GetTypeInfo().Assembly;
            // If no resource has this exact name, the stream is null and construction throws.
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("FenbeTo.Mobile.index.html")))
            {
                source.Html = reader.ReadToEnd();
            }
            var item = Prism.PrismApplicationBase.Current.Container.Resolve(typeof(IBaseURL)) as IBaseURL;

            // Relative links in the HTML load from here.
            source.BaseUrl = item.Get();
            webview.Source = source;
            Content = webview;
        }
    }
}

/*
 * Builds the app's main tabbed page and trims its tabs as it is constructed. The XAML tabs are
 * created first, then white-label settings and an access-check service come from the Prism
 * container. Each tab the configuration hides is removed, and the sessions tab is also removed for
 * parent users.
 */
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.ViewModels;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabbedPage : Xamarin.Forms.TabbedPage
    {
        public MainTabbedPage()
        {
            // This must run first so that the tab fields, such as homeTab, exist before
            // CleanTabItems removes them.
            InitializeComponent();

            CleanTabItems();
        }

        private void CleanTabItems()
        {
            // Both services are looked up in the application's Prism container, not passed in
            // through the constructor.
            var whitelabelservice = (IWhitelabelService)PrismApplicationBase.Current.Container.Resolve(typeof(IWhitelabelService));
            var accessCheckService = (IAccessCheckService)PrismApplicationBase.Current.Container.Resolve(typeof(IAccessCheckService));
            

            // A tab stays visible unless its flag is false.
            if (whitelabelservice.WhiteLabel.ShowHome == false)
            {
                this.Children.Remove(homeTab);
            }
            if (whitelabelservice.WhiteLabel.ShowEvents == false)
            {
                this.Children.Remove(eventsTab);
            }
            if (whitelabelservice.WhiteLabel.ShowMore == false)
            {
                this.Children.Remove(moreTab);
            }
            if (whitelabelservice.WhiteLabel.ShowSessions == false)
            {
                this.Children.Remove(sessionTab);
            }
            if (whitelabelservice.WhiteLabel.ShowPractices == false)
            {
                this.Children.Remove(practicesTab);
            }

            // For parents the sessions tab is removed even when ShowSessions is true. If the
            // white-label check already removed it, removing it again leaves the tabs unchanged.
            if (accessCheckService.IsParent())
            {
                this.Children.Remove(sessionTab);
            }
        }
    }
}

// Stand-in for Prism.Forms' application base (not served here): written from the app's calls.
using Prism.AppModel;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    // Builds the container, lets the platform and the app register, then hands over to OnInitialized.
    public abstract class PrismApplicationBase : Application
    {
        /// <summary>
        /// The container is fixed here, whereas Prism.Forms gets it from the abstract
        /// CreateContainerExtension, which each container package overrides.
        /// </summary>
        internal readonly Container ContainerInternal = new Container();

        protected PrismApplicationBase(IPlatformInitializer initializer)
        {
            var container = ContainerInternal;
            container.RegisterInstance(typeof(IContainerProvider), container);
            container.RegisterInstance(typeof(IContainerRegistry), container);
            container.Register(typeof(INavigationService), typeof(PageNavigationService));
            container.RegisterSingleton(typeof(IEventAggregator), typeof(EventAggregator));
            container.RegisterSingleton(typeof(IPageDialogService), typeof(PageDialogService));
            container.RegisterSingleton(typeof(IDeviceService), typeof(DeviceService));
            ViewModelLocationProvider.Factory = container.CreateViewModel;
            ModalPopped += (s, e) => PageNavigationService.OnSystemPop(e.Modal, PageUtilities.TopPage());
            initializer?.RegisterTypes(container);
            RegisterTypes(container);
            NavigationService = container.CreateNavigationService(null);
            OnInitialized();
        }

        public static new PrismApplicationBase Current => Application.Current as PrismApplicationBase;

        public IContainerProvider Container => ContainerInternal;

        protected INavigationService NavigationService { get; set; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        protected override void OnResume()
        {
            base.OnResume();
            PageUtilities.Invoke<IApplicationLifecycleAware>(PageUtilities.TopPage(), x => x.OnResume());
        }

        protected override void OnSleep()
        {
            base.OnSleep();
            PageUtilities.Invoke<IApplicationLifecycleAware>(PageUtilities.TopPage(), x => x.OnSleep());
        }
    }
}

namespace Prism.AppModel
{
    public interface IApplicationLifecycleAware
    {
        void OnResume();
        void OnSleep();
    }
}

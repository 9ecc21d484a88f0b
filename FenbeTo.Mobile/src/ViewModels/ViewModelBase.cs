using Prism.AppModel;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms.StateSquid;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Base of the page view models: navigation, title, loading and view state, and the
    /// navigation and app lifecycle calls, which do nothing unless a view model overrides them.
    /// </summary>
    public class ViewModelBase : BindableBase, IInitialize, INavigationAware, IApplicationLifecycleAware
    {
        protected INavigationService NavigationService { get; private set; }

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        private State _currentState;
        public State CurrentState
        {
            get => _currentState;
            set => SetProperty(ref _currentState, value);
        }

        protected ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnSleep()
        {
        }
    }
}

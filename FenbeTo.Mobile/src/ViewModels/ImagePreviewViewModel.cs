/*
 * Shows a single image whose path arrives as the imagepath navigation parameter, and closes itself
 * with a modal GoBack when ClosePageCommand runs.
 */
using Prism.Commands;
using Prism.Navigation;
using System;
using Microcharts;
using Prism.Services;

namespace FenbeTo.Mobile.ViewModels
{
    public class ImagePreviewViewModel : ViewModelBase
    {
        public ImagePreviewViewModel(INavigationService navigationService) : base(navigationService)
        {
            ClosePageCommand = new DelegateCommand(ClosePageAction);
        }

        public DelegateCommand ClosePageCommand { get; }

        private string _imagePath;
        public string ImagePath
        {
            get => _imagePath;
            set
            {
                if (string.Equals(_imagePath, value))
                    return;
                _ = SetProperty(ref _imagePath, value);
            }
        }

        private void ClosePageAction()
        {
            _ = NavigationService.GoBackAsync(useModalNavigation: true);
        }

        /// <summary>
        /// If the parameter is missing, ImagePath stays null; if it is present, ToString is applied
        /// to whatever object was passed.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("imagepath"))
            {
                ImagePath = parameters["imagepath"].ToString();
            }
        }
    }
}

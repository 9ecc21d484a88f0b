/*
 * Backs the More screen. Role checks from the access service are combined with white-label
 * switches to decide which menu entries are visible. The constructor stores its services, creates
 * the commands and renders the user's unique reference as a QR code image. The commands open the
 * terms or privacy link in the browser, or log the user out and return to the login page.
 */
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Extensions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Services.Chat;
using FenbeTo.DTO.Shared;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using QRCoder;
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeTo.Mobile.ViewModels
{
    public class MoreLandingPageViewModel : ViewModelBase
    {
        private readonly IAccessCheckService accessCheckService;

        private readonly IWhitelabelService whitelabelService;

        private readonly IAuthService authService;

        public MoreLandingPageViewModel(
            INavigationService navigationService,
            IAuthService authService,
            IAccessCheckService accessCheckService,
            IWhitelabelService whitelabelService)
            : base(navigationService)
        {
            this.accessCheckService = accessCheckService;
            this.whitelabelService = whitelabelService;
            this.authService = authService;

            LogOutCommand = new DelegateCommand(LogOutAction);
            TermsPrivacyCommand = new DelegateCommand<string>(TermsPrivacyAction);

            GenerateQrCode();
        }

        /// <summary>
        /// These flags are computed on every read and raise no change notification. A binding
        /// therefore shows the role and white-label state as it was when the flag was read.
        /// ShowPlayers depends only on the parent role.
        /// </summary>
        public bool ShowParents => 
            accessCheckService.IsPlayer() && whitelabelService.WhiteLabel.ShowMoreParents;

        public bool ShowPayments =>
            (accessCheckService.IsPlayer() || accessCheckService.IsParent()) && whitelabelService.WhiteLabel.ShowMorePayments;

        public bool ShowInvoice => 
            (accessCheckService.IsAcademyDirector() || accessCheckService.IsCoach()) && whitelabelService.WhiteLabel.ShowMoreInvoice;

        public bool ShowLocation =>
            (accessCheckService.IsAcademyDirector() || accessCheckService.IsCoach()) && whitelabelService.WhiteLabel.ShowMoreLocation;

        public bool ShowSquad =>
            (accessCheckService.IsAcademyDirector() || accessCheckService.IsCoach()) && whitelabelService.WhiteLabel.ShowMoreSquad;

        public bool ShowPlayers => accessCheckService.IsParent();

        public DelegateCommand LogOutCommand { get; }

        public DelegateCommand<string> TermsPrivacyCommand { get; }

        private ImageSource _qrCode;
        public ImageSource QrCode { 
            get => _qrCode; 
            set
            {
                if (_qrCode != value)
                {
                    _qrCode = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Returns the number as text only when it is positive; 0 or a negative value gives "". For
        /// example, 1234 gives "1234".
        /// </summary>
        public string UniqueReference
        {
            get
            {
                if (Settings.UniqueReference > 0)
                {
                    return Settings.UniqueReference.ToString();
                }

                return "";
            }
        }

        /// <summary>
        /// Encodes UniqueReference at error-correction level L into PNG bytes, using 20 pixels per
        /// module. The image source's factory opens a new MemoryStream over the same byte array
        /// each time it is read. The code is built only from the constructor, so later changes to
        /// Settings.UniqueReference do not redraw it.
        /// </summary>
        private void GenerateQrCode()
        {
            var qrcode = new QRCodeGenerator();
            QRCodeData qrCodeData = qrcode.CreateQrCode(UniqueReference, QRCodeGenerator.ECCLevel.L);
            PngByteQRCode qrCode = new PngByteQRCode(qrCodeData);
            byte[] qrCodeBytes = qrCode.GetGraphic(20);
            QrCode = ImageSource.FromStream(() => new MemoryStream(qrCodeBytes));
        }

        /// <summary>
        /// Only the exact string "terms" opens the terms link; any other value, null included,
        /// opens the privacy link.
        /// </summary>
        private void TermsPrivacyAction(string link)
        {
            if(link == "terms")
            {
                Browser.OpenAsync(whitelabelService.WhiteLabel.TermsAndConditionsLink);
            }
            else
            {
                Browser.OpenAsync(whitelabelService.WhiteLabel.PrivacyLink);
            }
        }

        /// <summary>
        /// Navigation happens only when LogOutUser returns true. The leading slash makes it an
        /// absolute Prism navigation, which replaces the navigation stack with the login page.
        /// </summary>
        public async void LogOutAction()
        {
            if (await authService.LogOutUser())
            {
                await NavigationService.NavigateAsync("/LoginPage");
            }
        }
    }
}

/*
 * Shows one practice in a preview with three mutually exclusive panels (detail, equipment and
 * video), opens its video or animation in the browser, and can add it to a session. Initialize
 * takes the practice object from the navigation parameters. If a session ID is also passed, it
 * turns on the add button and stores the ID. AddPracticeToSessionCommand sends that ID with the
 * practice's ActivityID to the session service and goes back to the previous page on success.
 */
using System;
using Prism.Commands;
using Prism.Navigation;

using Xamarin.Essentials;

using Acr.UserDialogs;

using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
    public class PracticePreviewPageViewModel : ViewModelBase
    {

        private ISessionService sessionService;


        public PracticePreviewPageViewModel(INavigationService navigationService, ISessionService sessionService): base(navigationService)
        {
            this.sessionService = sessionService;

            this.SwitchViewCommand = new DelegateCommand<string>(this.SwitchViewAction);
            this.OpenVideoCommand = new DelegateCommand(this.OpenVideoLink);
            this.OpenAnimationCommand = new DelegateCommand(this.OpenAnimationLink);
            this.AddPracticeToSessionCommand = new DelegateCommand(this.AddPracticeToSessionAction);
        }



        private int sessionID;
        /// <summary>
        /// Received only through the sessionid parameter and stays 0 otherwise.
        /// </summary>
        private int SessionID
        {
            get { return this.sessionID; }
            set
            {
                if (this.sessionID == value)
                {
                    return;
                }

                this.sessionID = value;
                this.RaisePropertyChanged();
            }
        }



        private bool showAddButton;
        /// <summary>
        /// Set true once a sessionid parameter arrives; nothing here sets it back to false.
        /// </summary>
        public bool ShowAddButton
        {
            get { return this.showAddButton; }
            set
            {
                if (this.showAddButton == value)
                {
                    return;
                }

                this.showAddButton = value;
                this.RaisePropertyChanged();
            }
        }


        private ActivityPlan_TDTO practice;
        /// <summary>
        /// Set from the practice navigation parameter; the link and add commands read its fields.
        /// </summary>
        public ActivityPlan_TDTO Practice
        {
            get { return practice; }
            set
            {
                if (Equals(this.practice, value))
                {
                    return;
                }

                practice = value;
                this.RaisePropertyChanged();
            }
        }


        private bool showEquipmentNeeds = false;
        public bool ShowEquipmentNeeds
        {
            get { return showEquipmentNeeds; }
            set
            {
                if (Equals(this.showEquipmentNeeds, value))
                {
                    return;
                }

                showEquipmentNeeds = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The detail panel is the initial one, while equipment and video start hidden.
        /// </summary>
        private bool showDetail = true;
        public bool ShowDetail
        {
            get { return showDetail; }
            set
            {
                if (Equals(this.showDetail, value))
                {
                    return;
                }

                showDetail = value;
                this.RaisePropertyChanged();
            }
        }


        private bool showVideo = false;
        public bool ShowVideo
        {
            get { return showVideo; }
            set
            {
                if (Equals(this.showVideo, value))
                {
                    return;
                }

                showVideo = value;
                this.RaisePropertyChanged();
            }
        }



        /// <summary>
        /// Each known button name sets its own flag true and the other two false, so one panel
        /// stays visible. For example, ShowVideo leaves ShowVideo true and ShowDetail and
        /// ShowEquipmentNeeds false. Unknown names change nothing.
        /// </summary>
        private void SwitchViewAction(string button)
        {
            switch (button)
            {
                case "ShowEquipment":
                    this.ShowEquipmentNeeds = true;
                    this.ShowDetail = false;
                    this.ShowVideo = false;
                    break;
                case "ShowDetail":
                    this.ShowDetail = true;
                    this.ShowEquipmentNeeds = false;
                    this.ShowVideo = false;
                    break;
                case "ShowVideo":
                    this.ShowVideo = true;
                    this.ShowDetail = false;
                    this.ShowEquipmentNeeds = false;
                    break;
            }

        }



        private async void OpenVideoLink()
        {
            // A blank or whitespace link is ignored; otherwise the stored URL is opened as it is.
            if (string.IsNullOrWhiteSpace(Practice.ActivityVideoLink))
            {
                return;
            }

            await Browser.OpenAsync(Practice.ActivityVideoLink);
        }
        private async void OpenAnimationLink()
        {
            if (string.IsNullOrWhiteSpace(Practice.ActivityAnimationUrl))
            {
                return;
            }

            // Unlike the video link, the animation URL is not opened directly; it is passed as the
            // url query value of a fixed player address.
            await Browser.OpenAsync($@"https://vidplayer.example/?url={Practice.ActivityAnimationUrl}");
        }


        private async void AddPracticeToSessionAction()
        {
            // The loading dialog stays up until the using block ends, which covers the service
            // call and, on success, the back navigation.
            using (UserDialogs.Instance.Loading(AppResources.PleaseWait))
            {
                var saveSessionSub = await this.sessionService.AddPracticeToSession(this.SessionID, this.Practice.ActivityID);

                // The service signals success with a null or blank string; any other text counts
                // as failure, and the page stays open.
                if (string.IsNullOrWhiteSpace(saveSessionSub))
                {
                    UserDialogs.Instance.Toast(AppResources.Saved);

                    await NavigationService.GoBackAsync();
                }
                else
                {
                    UserDialogs.Instance.Toast(AppResources.Failed);
                }
            }
        }


        public DelegateCommand<string> SwitchViewCommand { get; }
        public DelegateCommand OpenVideoCommand { get; }
        public DelegateCommand OpenAnimationCommand { get; }
        public DelegateCommand AddPracticeToSessionCommand { get; }


        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("practice"))
            {
                // An absent practice key leaves Practice unchanged; a value of another type
                // becomes null through the as cast.
                Practice = parameters["practice"] as ActivityPlan_TDTO;
            }

            // The key's presence alone shows the add button, even if its value converts to 0.
            if (parameters.ContainsKey("sessionid"))
            {
                this.ShowAddButton = true;

                this.SessionID = Convert.ToInt32(parameters["sessionid"]);
            }
        }
    }
}

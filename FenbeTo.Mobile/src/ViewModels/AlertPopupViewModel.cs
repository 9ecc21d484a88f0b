/*
 * Shows the alerts passed in as JSON under "alerts" and handles the actions on each row. Friend
 * requests are accepted or declined through the friend service, and the alert leaves the list only
 * when the service answers "true". Accepting a request also refreshes the chat friends list.
 * Payment and running-session alerts open other pages with the alert's RecordID, and tapping a row
 * resolves the alert on the server.
 */
using System;
using Prism.Navigation;
using FenbeTo.DTO.Shared;
using System.Collections.ObjectModel;
using Prism.Commands;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Friends;
using Newtonsoft.Json;
using System.Collections.Generic;
using FenbeTo.Mobile.Services.Chat;
using Xamarin.Forms;
using Acr.UserDialogs;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
    public class AlertPopupViewModel : ViewModelBase
    {
        IFriendService friendService;
        IChatService chatService;
        IAlertService alertService;
        public AlertPopupViewModel(INavigationService navigationService, IFriendService friendService, IChatService chatService, IAlertService alertService) : base(navigationService)
        {
            this.friendService = friendService;
            this.chatService = chatService;
            this.alertService = alertService;

            OpenRunningSessionCommand = new DelegateCommand<object>(OpenRunningSession);
            AcceptFriendCommand = new DelegateCommand<object>(AcceptFriendAction);
            DeclineFriendCommand = new DelegateCommand<object>(DeclineFriendAction);
            PayNowCommand = new DelegateCommand<object>(PayNowAction);
            FillQuestionnaireCommand = new DelegateCommand<object>(FillQuestionnaireAction);
            AlertTapCommand = new DelegateCommand<object>(AlertTapAction);
        }

        ObservableCollection<AlertDTO> alerts = new ObservableCollection<AlertDTO>();
        public ObservableCollection<AlertDTO> Alerts
        {
            get { return alerts; }
            set { SetProperty(ref alerts, value); }
        }

        public DelegateCommand<object> OpenRunningSessionCommand { get; }
        public DelegateCommand<object> AcceptFriendCommand { get; }
        public DelegateCommand<object> DeclineFriendCommand { get; }
        public DelegateCommand<object> PayNowCommand { get; }
        public DelegateCommand<object> FillQuestionnaireCommand { get; }
        public DelegateCommand<object> AlertTapCommand { get; }

        // A tapped row's alert is resolved on the server and leaves the list.
        async void AlertTapAction(object itemTapped)
        {
            // Only Syncfusion tap arguments whose item is an AlertDTO are handled, and the row is
            // removed only when ResolveAlert returns non-null.
            if (itemTapped is Syncfusion.ListView.XForms.ItemTappedEventArgs args && args.ItemData is AlertDTO dt && await alertService.ResolveAlert(dt.ID) != null)
                this.Alerts.Remove(dt);
        }

        async void AcceptFriendAction(object alert)
        {
            // The command parameter is cast to AlertDTO. Its RecordID, not its ID, is sent along
            // with "Accept".
            var dt = alert as AlertDTO;
            var acceptResult = await friendService.PostAcceptDeclineFriends(dt.RecordID, "Accept");
            // The service answers with a string, and only the exact text "true" counts as success.
            // Otherwise the alert stays in the list.
            if (acceptResult == "true")
            {
                this.Alerts.Remove(dt);
                // Only accepting refreshes the chat friends list; declining does not.
                chatService.RefreshFriendsList();
            }
        }

        async void DeclineFriendAction(object alert)
        {
            var dt = alert as AlertDTO;
            var acceptResult = await friendService.PostAcceptDeclineFriends(dt.RecordID, "Decline");
            if (acceptResult == "true")
            {
                this.Alerts.Remove(dt);
            }
        }

        async void PayNowAction(object alert)
        {
            var dt = alert as AlertDTO;
            var parameters = new NavigationParameters { { "invoiceid", dt.RecordID } };
            // The "../" prefix makes Prism navigate relative to this page, removing it before
            // pushing PaymentDetailPage.
            await NavigationService.NavigateAsync("../PaymentDetailPage", parameters);
        }

        async void FillQuestionnaireAction(object alert)
        {
        }

        async void OpenRunningSession(object alert)
        {
            var dt = alert as AlertDTO;
            // The RecordID is passed as the delivered session ID. Navigation errors are written to
            // the console and otherwise ignored.
            var parameters = new NavigationParameters { { "deliveredsessionid", dt.RecordID } };
            try
            {
                await NavigationService.NavigateAsync("../SessionDeliveryPage", parameters);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("alerts"))
            {
                // The parameter is turned into a string and read as a JSON list of alerts. Without
                // the key, Alerts stays empty.
                Alerts = new ObservableCollection<AlertDTO>(JsonConvert.DeserializeObject<List<AlertDTO>>(parameters["alerts"].ToString()));
            }
        }

    }
}

/*
 * Lists invoice recipient records, either for one player when "playerid" is passed, or from the
 * invoice service's general list otherwise. Tapping a row opens PaymentDetailPage with that
 * record. The add command opens InvoiceAddPage and passes the player ID when one is set. When back
 * navigation carries an "invoice", OnNavigatedTo attaches the current player as that invoice's
 * single recipient and reloads the player's payments. IsListEmpty starts true and is set to false
 * whenever a load returns rows.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Services.Invoice;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using Device = Xamarin.Forms.Device;

namespace FenbeTo.Mobile.ViewModels
{
    public class PaymentListPageViewModel : ViewModelBase
    {
        private IInvoiceService invoiceService;
        private IAccessCheckService accessCheckService;
        private IPlayerService playerService;
        public PaymentListPageViewModel(INavigationService navigationService, IInvoiceService invoiceService, IPlayerService playerService, IAccessCheckService accessCheckService) :
            base(navigationService)
        {
            this.invoiceService = invoiceService;
            this.playerService = playerService;
            this.accessCheckService = accessCheckService;
            PaymentTapCommand = new DelegateCommand<object>(PaymentTapAction);
            InvoiceAddCommand = new DelegateCommand(InvoiceAddAction);
        }

        /// <summary>
        /// This value is only ever set to false in this class, so once rows have loaded it stays
        /// false.
        /// </summary>
        private bool isListEmpty = true;

        public bool IsListEmpty
        {
            get => isListEmpty;
            set
            {
                if (isListEmpty == value) return;
                isListEmpty = value;
                RaisePropertyChanged(nameof(this.IsListEmpty));
            }
        }

        /// <summary>
        /// The access check runs again on each read, and no change notification is raised for this
        /// property.
        /// </summary>
        public bool CanAddInvoice => accessCheckService.CanCreateInvoice();

        private string playerID;

        public string PlayerID
        {
            get => playerID;
            set
            {
                if (string.Equals(playerID, value, StringComparison.Ordinal)) return;
                playerID = value;
                RaisePropertyChanged(nameof(this.PlayerID));
            }
        }

        /// <summary>
        /// The default title is replaced by the player's name when the page opens for one player.
        /// </summary>
        private string paymentPageTitle = AppResources.Payments;

        public string PaymentPageTitle
        {
            get => paymentPageTitle;
            set
            {
                if (string.Equals(paymentPageTitle, value, StringComparison.Ordinal)) return;
                paymentPageTitle = value;
                RaisePropertyChanged(nameof(this.PaymentPageTitle));
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<InvoiceRecipientDTO> payments =
            new System.Collections.ObjectModel.ObservableCollection<InvoiceRecipientDTO>();

        public System.Collections.ObjectModel.ObservableCollection<InvoiceRecipientDTO> Payments
        {
            get => payments;
            set
            {
                if (Equals(Payments, value)) return;
                payments = value;
                RaisePropertyChanged(nameof(this.Payments));
            }
        }

        public DelegateCommand<object> PaymentTapCommand { get; }

        public DelegateCommand InvoiceAddCommand { get; }

        void InvoiceAddAction()
        {
            // The settings flag stops the flow with an alert before any navigation.
            if (!Settings.SupportsInvoice)
            {
                UserDialogs.Instance.Alert("Invoice not supported, Contact your Academy Admin");
                return;
            }

            var navigationParameters = new Prism.Navigation.NavigationParameters();
            // The "playerid" key is left out when PlayerID is blank, so the add page receives no
            // player.
            if (!string.IsNullOrWhiteSpace(PlayerID))
            {
                navigationParameters.Add("playerid", PlayerID);
            }           
            NavigationService.NavigateAsync("InvoiceAddPage", navigationParameters);
        }

        void PaymentTapAction(object tappedItem)
        {
            if (tappedItem != null)
            {
                // Only Syncfusion ItemTappedEventArgs lead to navigation; any other argument type
                // is ignored.
                var tappedEventArgs = tappedItem as ItemTappedEventArgs;
                if (tappedEventArgs != null)
                {
                    var item = tappedEventArgs.ItemData;
                    // The row object itself is passed under "invoice", and
                    // PaymentDetailPageViewModel reads it back as an InvoiceRecipientDTO.
                    var navigationParameters = new Prism.Navigation.NavigationParameters {{"invoice", item}};
                    NavigationService.NavigateAsync("PaymentDetailPage", navigationParameters);
                }
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("playerid"))
            {
                // "playername" is read whenever "playerid" is present, so the two are expected
                // together.
                PaymentPageTitle = parameters["playername"].ToString();
                PlayerID = parameters["playerid"].ToString();
                // The boolean argument (a fresh read, not the cache) is true here and after an invoice is created below.
                var data = await playerService.GetPlayerPayments(PlayerID,true);
                if (data != null && data.Any())
                {
                    IsListEmpty = false;
                    Payments = new System.Collections.ObjectModel.ObservableCollection<InvoiceRecipientDTO>(data);
                }
            }
            else
            {
                // The overload with no arguments loads the general payment list, not one player's.
                var data = await invoiceService.GetPayment();
                if (data != null && data.Any())
                {
                    IsListEmpty = false;
                    Payments = new System.Collections.ObjectModel.ObservableCollection<InvoiceRecipientDTO>(data);
                }
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // This runs only when returning by back navigation, and only if the returning page
            // passed an "invoice".
            if (parameters.GetNavigationMode() == Prism.Navigation.NavigationMode.Back && parameters.ContainsKey("invoice"))
            {
                var invoice = parameters["invoice"] as InvoiceDTO;
                // The using block closes the loading dialog when the block ends, whether the calls
                // succeed or fail.
                using (UserDialogs.Instance.Loading("Creating"))
                {
                    var recList = new System.Collections.Generic.List<InvoiceRecipientDTO>();
                    // The new invoice is given one recipient, the current player, starting in
                    // Pending with the full invoice amount.
                    recList.Add(new InvoiceRecipientDTO()
                        {Amount = invoice.Amount, RecipientID = PlayerID, InvoiceID = invoice.ID, Status = InvoiceState.Pending});
                    try
                    {
                        // The recipients are saved first and then the player's payments are read
                        // again, so the new row is included in the reload.
                        await invoiceService.UpdateInvoiceRecipients(invoice.ID, recList);
                        var newData = await playerService.GetPlayerPayments(PlayerID, true);
                        if (newData != null && newData.Any())
                        {
                            // IsListEmpty is cleared whenever the loaded list has payments.
                            IsListEmpty = false;
                            Payments = new System.Collections.ObjectModel.ObservableCollection<InvoiceRecipientDTO>(newData);
                        }
                    }
                    catch
                    {

                        // An exception from either call ends up here. The toast is shown and the
                        // existing list is left unchanged.
                        UserDialogs.Instance.Toast("Could not Create");
                    }
                }
            }
        }
    }
}

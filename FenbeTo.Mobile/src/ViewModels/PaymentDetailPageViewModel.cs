/*
 * Shows one invoice recipient record and lets the user pay it online, mark it paid, or save it
 * through ToggledCommand. The record either arrives as an object under "invoice" or is fetched by
 * "invoiceid", and both paths run ModifyView to decide whether the pay button shows. The mark-paid
 * control is shown to academy directors and coaches. Both save actions count only the service's
 * string reply "true" as success.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Services.Invoice;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.ViewModels
{
    public class PaymentDetailPageViewModel : ViewModelBase
    {
        private IAccessCheckService accessCheckService;
        private IInvoiceService invoiceService;


        public PaymentDetailPageViewModel(INavigationService navigationService, IAccessCheckService accessCheckService, IInvoiceService invoiceService) : base(navigationService)
        {
            this.accessCheckService = accessCheckService;
            this.invoiceService = invoiceService;

            //Command
            PayButtonCommand = new DelegateCommand(PayButtonAction);
            MarkPaidCommand = new DelegateCommand(MarkPaidAction);
            ToggledCommand = new DelegateCommand(UpdatePayment);

            // ShowMarkPaid starts false, so the result is simply the role check. It is computed
            // once, at construction.
            ShowMarkPaid = ShowMarkPaid || accessCheckService.IsAcademyDirector() ||
                           accessCheckService.IsCoach();
        }

        public DelegateCommand ToggledCommand { get; }

        public DelegateCommand MarkPaidCommand { get; }

        public DelegateCommand PayButtonCommand { get; }


        async void MarkPaidAction()
        {
            if (Invoice == null) return;
            var result = await invoiceService.MarkPaymentAsComplete(Invoice.ID);
            // Only the exact string "true" counts as success. Any other reply, including null,
            // shows the Failed toast.
            if (result == "true")
                UserDialogs.Instance.Toast(AppResources.Saved);
            else
                UserDialogs.Instance.Toast(AppResources.Failed);
        }

        async void UpdatePayment()
        {
            if (Invoice == null) return;
            // The whole current Invoice object is sent, so whatever its bound fields hold at that
            // moment is what gets saved.
            var result = await invoiceService.UpdateAutoChargeCard(Invoice.ID, Invoice);
            if (result == "true")
                UserDialogs.Instance.Toast(AppResources.Saved);
            else
                UserDialogs.Instance.Toast(AppResources.Failed);
        }

        void PayButtonAction()
        {
            // The browser opens the invoice's Stripe URL. ModifyView shows the button only when
            // that URL is non-blank and the status is neither Charged nor Paid.
            Browser.OpenAsync(Invoice.StripeInvoiceURL);
        }

        private bool showMarkPaid;

        public bool ShowMarkPaid
        {
            get => showMarkPaid;
            set
            {
                if (showMarkPaid == value) return;
                showMarkPaid = value;
                RaisePropertyChanged(nameof(this.ShowMarkPaid));
            }
        }

        private bool showPayButton;

        public bool ShowPayButton
        {
            get => showPayButton;
            set
            {
                if (showPayButton == value) return;
                showPayButton = value;
                RaisePropertyChanged(nameof(this.ShowPayButton));
            }
        }

        private InvoiceRecipientDTO invoice;

        public InvoiceRecipientDTO Invoice
        {
            get => invoice;
            set
            {
                if (Equals(invoice, value)) return;
                invoice = value;
                RaisePropertyChanged(nameof(this.Invoice));
            }
        }


        async Task LoadPayment(int paymentID)
        {
           // A null reply leaves the current Invoice and the button state unchanged.
           var res = await invoiceService.GetPayment(paymentID);
           if (res != null)
           {
               Invoice = res;
               if (Invoice != null)
               {
                   ModifyView();
               }
           }
        }

        void ModifyView()
        {
            // Charged or Paid always hides the button. Any other status shows it only when a
            // Stripe URL exists. That branch never hides the button, so a value set to true
            // earlier stays true.
            if (Invoice.Status == InvoiceState.Charged || Invoice.Status == InvoiceState.Paid)
            {
                ShowPayButton = false;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(Invoice.StripeInvoiceURL))
                {
                    ShowPayButton = true;
                }
            }
        }


        public override async void Initialize(INavigationParameters parameters)
        {
           
            if (parameters.ContainsKey("invoice"))
            {
                // PaymentListPageViewModel passes the tapped row object under this key.
                Invoice = parameters["invoice"] as InvoiceRecipientDTO;
                ModifyView();
            }

            // When both keys are present, the fetched record replaces the passed one, as long as
            // the fetch returns non-null.
            if (parameters.ContainsKey("invoiceid"))
            {
                var invoiceId = Convert.ToInt32(parameters["invoiceid"]);
                await LoadPayment(invoiceId);
            }
        }

      
    }
}

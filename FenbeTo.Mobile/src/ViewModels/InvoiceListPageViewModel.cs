/*
 * Lists the current invoices and routes to InvoiceAddPage for adding or editing. Invoices are
 * loaded once in Initialize. After that, the list is kept in step locally, not by reloading: on
 * Back navigation the view model merges in the invoice that InvoiceAddPage hands back under the
 * invoice key.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.StateSquid;
using FenbeTo.Mobile.Services.Invoice;
using FenbeTo.DTO.Shared;
using Syncfusion.ListView.XForms;
using Acr.UserDialogs;
using FenbeTo.Mobile.Helpers;

namespace FenbeTo.Mobile.ViewModels
{
    public class InvoiceListPageViewModel : ViewModelBase
    {
        private readonly IInvoiceService _invoiceService;

        public InvoiceListPageViewModel(INavigationService navigationService, IInvoiceService invoiceService) : base(navigationService)
        {
            _invoiceService = invoiceService;
            EditInvoiceCommand = new DelegateCommand<object>(EditInvoiceAction);
            InvoiceAddCommand = new DelegateCommand(InvoiceAddAction);
        }

        public DelegateCommand<object> EditInvoiceCommand { get; }

        private ObservableCollection<InvoiceDTO> _invoices = new ObservableCollection<InvoiceDTO>();
        public ObservableCollection<InvoiceDTO> Invoices
        {
            get => _invoices;
            set
            {
                if (Equals(_invoices, value))
                    return;
                SetProperty(ref _invoices, value);
            }
        }

        public DelegateCommand InvoiceAddCommand { get; }

        /// <summary>
        /// When Settings.SupportsInvoice is false, an alert is shown instead. Otherwise an empty
        /// form opens, and InvoiceAddPageViewModel allows squad targeting because no playerid is
        /// passed.
        /// </summary>
        private void InvoiceAddAction()
        {
            if(!Settings.SupportsInvoice)
            {
                UserDialogs.Instance.Alert("Invoice not supported, Contact your Academy Admin");
                return;
            }
            _ = NavigationService.NavigateAsync(@"InvoiceAddPage");
        }

        /// <summary>
        /// A null or empty result leaves the current list untouched; a non-empty one replaces the
        /// contents item by item within the same collection instance.
        /// </summary>
        async Task LoadInvoices()
        {
            List<InvoiceDTO> invoices = await _invoiceService.GetInvoices();
            if (invoices != null && invoices.Any())
            {
                Invoices.Clear();
                foreach (InvoiceDTO item in invoices)
                {
                    Invoices.Add(item);
                }
            }
        }

        /// <summary>
        /// Expects the list view's ItemTappedEventArgs and ignores a tapped item that is not an
        /// InvoiceDTO. The invoice goes under the invoice key, which the add page's OnNavigatedTo
        /// reads on New navigation.
        /// </summary>
        void EditInvoiceAction(object tappedObject)
        {
            if (tappedObject == null)
                return;
            ItemTappedEventArgs args = tappedObject as ItemTappedEventArgs;

            var invoice = args.ItemData as InvoiceDTO;
            if (invoice == null)
                return;
            var param = new NavigationParameters()
            {
                { "invoice", invoice }
            };
            _ = NavigationService.NavigateAsync(@"InvoiceAddPage", param);
        }

        /// <summary>
        /// A returned invoice with an ID above zero is matched by ID. An existing entry gets only
        /// its name, notes, days due and short description updated, while an unknown ID, such as a
        /// newly created invoice, is appended. An invoice with an ID of zero or less is ignored.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("invoice"))
                {
                    InvoiceDTO returnedInvoice = parameters["invoice"] as InvoiceDTO;
                    if (returnedInvoice.ID > 0)
                    {
                        InvoiceDTO dbInvoice = Invoices.FirstOrDefault(x => x.ID == returnedInvoice.ID);
                        if (dbInvoice != null)
                        {
                            dbInvoice.Name = returnedInvoice.Name;
                            dbInvoice.Notes = returnedInvoice.Notes;
                            dbInvoice.NumberOfDaysDue = returnedInvoice.NumberOfDaysDue;
                            dbInvoice.ShortDescription = returnedInvoice.ShortDescription;
                        }
                        else
                        {
                            Invoices.Add(returnedInvoice);
                        }
                    }
                }
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadInvoices();
        }
    }
}

/*
 * Backs the form for creating or editing an invoice. Initialize decides whether the form is for a
 * single player or may target an entire squad. OnNavigatedTo loads an invoice passed in for
 * editing, or a squad picked on a page the user returns from. SaveInvoice chooses between create
 * and update by the invoice's ID, replaces Invoice with the service's result and, by default, goes
 * back carrying it under the invoice key, which InvoiceListPageViewModel merges into its list.
 * RecipientAction calls SaveInvoice without closing, so that a saved invoice ID exists before the
 * recipient page opens.
 */
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using FenbeTo.Mobile.Services.Invoice;
using FenbeTo.DTO.Shared;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Helpers;

namespace FenbeTo.Mobile.ViewModels
{
    public class InvoiceAddPageViewModel : ViewModelBase
    {
        private readonly IInvoiceService _invoiceService;

        public InvoiceAddPageViewModel(INavigationService navigationService, IInvoiceService invoiceService) : base(navigationService)
        {
            _invoiceService = invoiceService;
            SaveCommand = new DelegateCommand(SaveAction);
            RecipientCommand = new DelegateCommand(RecipientAction);
        }

        bool _forAPlayer;
        public bool ForAPlayer
        {
            get => _forAPlayer;
            set
            {
                if (_forAPlayer == value)
                    return;
                SetProperty(ref _forAPlayer, value);
            }
        }

        bool _showEntireSquad;
        public bool ShowEntireSquad
        {
            get => _showEntireSquad;
            set
            {
                if (_showEntireSquad == value)
                    return;
                SetProperty(ref _showEntireSquad, value);
            }
        }

        private SquadDTO _squad = null;
        public SquadDTO Squad
        {
            get => _squad;
            set
            {
                if (Equals(_squad, value))
                    return;
                SetProperty(ref _squad, value);
            }
        }

        public DelegateCommand SaveCommand { get; }
        public DelegateCommand RecipientCommand { get; }

        private InvoiceDTO _invoice = new InvoiceDTO();
        public InvoiceDTO Invoice
        {
            get => _invoice;
            set
            {
                if (Equals(_invoice, value))
                    return;
                SetProperty(ref _invoice, value);
            }
        }

        private async void SaveAction()
        {
            await SaveInvoice();
        }

        /// <summary>
        /// A blank name makes the save a silent no-op. forRecipients lets a completed invoice pass
        /// through the update branch, which is how RecipientAction reaches the recipient page for a
        /// completed invoice; setting forceClose to false keeps this page open.
        /// </summary>
        async Task SaveInvoice(bool forceClose = true, bool forRecipients = false)
        {
            if (string.IsNullOrWhiteSpace(Invoice.Name))
                return;
            // An ID above zero means the invoice already exists, and zero or less means it is new.
            if (Invoice.ID > 0)
            {
                if (Invoice.Completed && !forRecipients)
                {
                    UserDialogs.Instance.Alert(AppResources.InvoiceNotModified);
                    return;
                }
                // When editing with no squad set, the previous SquadID is kept; creating an
                // entire-squad invoice with no squad is refused below with a toast.
                if (Invoice.EntireSquad && Squad != null)
                    Invoice.SquadID = Squad.ID;
                // The Loading dialog is disposed when the using block ends, which hides it once
                // the call completes or throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    Invoice = await _invoiceService.UpdateInvoice(Invoice.ID, Invoice);
                }
            }
            else
            {
                if (Invoice.EntireSquad)
                {
                    if (Squad is null)
                    {
                        UserDialogs.Instance.Toast(AppResources.SquadMissing);
                        return;
                    }
                    Invoice.SquadID = Squad.ID;
                }
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    Invoice = await _invoiceService.CreateInvoice(Invoice);
                }
            }

            if (forceClose)
            {
                NavigationParameters param = new NavigationParameters
                {
                    { "invoice", Invoice}
                };

                // The list page uses the ID on this returned object to tell an update from a new
                // entry.
                await NavigationService.GoBackAsync(param);
            }
        }

        /// <summary>
        /// A player invoice simply saves and closes, as SaveCommand does. Otherwise the invoice is
        /// saved without closing, and if Invoice.ID is still zero or less (for example, because the
        /// name was blank) the method stops. The ../ prefix makes Prism remove this page from the
        /// stack as the recipient page opens; the page receives the ID and, for a completed
        /// invoice, a completed flag.
        /// </summary>
        async void RecipientAction()
        {
            if (ForAPlayer)
            {
                await SaveInvoice();
            }
            else
            {
                await SaveInvoice(false, true);
                if (Invoice.ID <= 0)
                    return;
                NavigationParameters param = new NavigationParameters
                {
                    { "invoiceid", Invoice.ID}
                };
                if (Invoice.Completed)
                    param.Add("completed", true);
                await NavigationService.NavigateAsync("../InvoiceRecipientPage", param);
            }
        }

        /// <summary>
        /// Only a fresh navigation sets the mode. A playerid parameter means a single-player
        /// invoice with the squad option hidden; otherwise the squad option is shown and ForAPlayer
        /// keeps its default of false.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                if (parameters.ContainsKey("playerid"))
                {
                    ShowEntireSquad = false;
                    ForAPlayer = true;
                }
                else
                {
                    ShowEntireSquad = true;
                }
            }
        }

        /// <summary>
        /// Back navigation carries a squad chosen elsewhere, and New navigation carries the invoice
        /// from the list page's edit action. For an edited invoice that has a SquadID, a SquadDTO
        /// holding only that ID and the squad name is rebuilt, so the form shows the saved squad
        /// and SaveInvoice can reuse its ID.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            switch (parameters.GetNavigationMode())
            {
                case NavigationMode.Back:
                    if (parameters.ContainsKey("squad"))
                        Squad = parameters["squad"] as SquadDTO;
                    break;
                case NavigationMode.New:
                    if (parameters.ContainsKey("invoice"))
                    {
                        InvoiceDTO invoice = parameters["invoice"] as InvoiceDTO;
                        Invoice = invoice;
                        if (Invoice.SquadID.HasValue)
                        {
                            Squad = new SquadDTO()
                            {
                                ID = Invoice.SquadID.Value,
                                Name = Invoice.SquadName
                            };
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Loads an invoice and its recipients in Initialize. ManageListCommand opens the player selector
 * with the currently billed players ticked. On return, OnNavigatedTo turns the ticked players into
 * change rows and sends them in one UpdateInvoiceRecipients call. The server's reply then replaces
 * InvoiceRecipients as a whole, sorted by first name. UpdateRecipients reads invoice.Amount and
 * invoice.SquadID, so it relies on the selector having been opened by ManageListAction, which only
 * runs once the invoice has loaded.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services.Invoice;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Who an invoice ("invoiceid") is billed to. Manage list picks the players on the player
    /// selector; players added get a pending payment of the invoice amount, players taken off a squad
    /// invoice are exempted (payments are never deleted). A completed invoice ("completed", or the invoice's
    /// own flag) is read-only.
    /// </summary>
    public class InvoiceRecipientPageViewModel : ViewModelBase
    {
        private readonly IInvoiceService invoiceService;
        /// <summary>
        /// Taken from the "invoiceid" parameter and written into every change row.
        /// </summary>
        private int invoiceID;
        /// <summary>
        /// Stays null until GetInvoice succeeds, and while it is null ManageListAction does
        /// nothing.
        /// </summary>
        private InvoiceDTO invoice;

        public InvoiceRecipientPageViewModel(INavigationService navigationService, IInvoiceService invoiceService) : base(navigationService)
        {
            this.invoiceService = invoiceService;
            ManageListCommand = new DelegateCommand(ManageListAction);
        }

        private ObservableCollection<InvoiceRecipientDTO> _invoiceRecipients = new ObservableCollection<InvoiceRecipientDTO>();
        public ObservableCollection<InvoiceRecipientDTO> InvoiceRecipients
        {
            get { return _invoiceRecipients; }
            // The collection is replaced rather than edited in place, both after loading and after
            // each save. SetProperty raises the change so the bound list picks up the new
            // instance.
            set { SetProperty(ref _invoiceRecipients, value); }
        }

        private bool _completed;
        public bool Completed
        {
            get { return _completed; }
            set { SetProperty(ref _completed, value); }
        }

        public DelegateCommand ManageListCommand { get; }

        void ManageListAction()
        {
            if (Completed || invoice == null)
                return;
            // Exempted rows are left out, so the selector ticks only players still billed. For
            // example, A Pending and C Exempted give ["A"].
            List<string> billed = InvoiceRecipients.Where(x => x.Status != InvoiceState.Exempted).Select(x => x.RecipientID).ToList();
            NavigationParameters parameters = new NavigationParameters
            {
                { "pageTitle", invoice.Name },
                { "selectedplayers", JsonConvert.SerializeObject(billed) }
            };
            // The selector gets squadid only for a squad invoice.
            if (invoice.SquadID.HasValue)
                parameters.Add("squadid", invoice.SquadID.Value);
            // Navigation is not awaited; the ticked players come back through OnNavigatedTo.
            _ = NavigationService.NavigateAsync("SelectPlayerPage", parameters);
        }

        async Task UpdateRecipients(List<ApplicationUserDTO> players)
        {
            List<string> chosen = players.Select(x => x.Id).ToList();
            List<InvoiceRecipientDTO> changes = new List<InvoiceRecipientDTO>();
            foreach (string playerID in chosen)
            {
                InvoiceRecipientDTO current = InvoiceRecipients.FirstOrDefault(x => x.RecipientID == playerID);
                // A player with no row is added at invoice.Amount. An exempted player is made
                // Pending again at their earlier amount. For example, with an invoice of 50, new
                // player Y gets 50 and exempted X at 40 gets 40. Rows in any other status are left
                // as they are.
                if (current == null || current.Status == InvoiceState.Exempted)
                    changes.Add(new InvoiceRecipientDTO { InvoiceID = invoiceID, RecipientID = playerID, Amount = current?.Amount ?? invoice.Amount, Status = InvoiceState.Pending });
            }
            // Only a squad invoice shows its whole roster on the selector, so only there does an
            // unticked player mean "take off"; otherwise the players of other squads were not shown.
            IEnumerable<InvoiceRecipientDTO> takenOff = invoice.SquadID.HasValue
                ? InvoiceRecipients.Where(x => !chosen.Contains(x.RecipientID) && x.Status == InvoiceState.Pending)
                : Enumerable.Empty<InvoiceRecipientDTO>();
            // Only Pending rows are exempted. For example, on a squad invoice where A and B are
            // Pending and only A is ticked, one Exempted row for B is sent.
            foreach (InvoiceRecipientDTO current in takenOff)
                changes.Add(new InvoiceRecipientDTO { InvoiceID = invoiceID, RecipientID = current.RecipientID, Amount = current.Amount, Status = InvoiceState.Exempted });
            // With nothing changed, no request is made and no toast is shown.
            if (!changes.Any())
                return;

            List<InvoiceRecipientDTO> updated;
            // The loading dialog closes when the using block ends, after the reply arrives.
            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                updated = await invoiceService.UpdateInvoiceRecipients(invoiceID, changes);
            }
            // A null reply means the call failed, and the shown list stays as it was.
            if (updated == null)
            {
                UserDialogs.Instance.Toast(AppResources.Failed);
                return;
            }
            InvoiceRecipients = new ObservableCollection<InvoiceRecipientDTO>(updated.OrderBy(x => x.RecipientFirstName));
            UserDialogs.Instance.Toast(AppResources.Saved);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if (!parameters.ContainsKey("invoiceid"))
                return;
            invoiceID = System.Convert.ToInt32(parameters["invoiceid"]);
            // The presence of "completed" is enough, whatever its value.
            Completed = parameters.ContainsKey("completed");

            invoice = await invoiceService.GetInvoice(invoiceID);
            if (invoice != null)
            {
                Title = invoice.Name;
                // Either the parameter or the invoice's own flag makes the page read-only.
                Completed = Completed || invoice.Completed;
            }
            // Recipients load even when the invoice fetch failed; a null reply keeps the current
            // list.
            List<InvoiceRecipientDTO> recipients = await invoiceService.GetInvoiceRecipients(invoiceID);
            if (recipients != null)
                InvoiceRecipients = new ObservableCollection<InvoiceRecipientDTO>(recipients);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // The player selector returns the ticked players as JSON.
            if (parameters.GetNavigationMode() == NavigationMode.Back && parameters.ContainsKey("players"))
            {
                // A null result (for example, a JSON null) skips the update.
                List<ApplicationUserDTO> players = JsonConvert.DeserializeObject<List<ApplicationUserDTO>>(parameters["players"].ToString());
                if (players != null)
                    await UpdateRecipients(players);
            }
        }
    }
}

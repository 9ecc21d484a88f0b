/*
 * Wraps the invoice and payment endpoints. Each method builds a relative path and hands it, with
 * any body, to IApiService. It returns the deserialized reply unchanged. Payments are read and
 * written as InvoiceRecipientDTO, the same type used for an invoice's recipients.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Invoice
{
    /// <summary>
    /// Thin wrapper over the invoice and payment endpoints; failures come back as null.
    /// </summary>
    public class InvoiceService : IInvoiceService
    {
        /// <summary>
        /// Set once in the constructor and shared by every call.
        /// </summary>
        IApiService apiService;

        public InvoiceService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// The path carries no query, so no filter or paging is asked for.
        /// </summary>
        public async Task<List<InvoiceDTO>> GetInvoices()
        {
            return await apiService.GetAsync<List<InvoiceDTO>>("api/invoices");
        }

        public async Task<InvoiceDTO> GetInvoice(int invoiceID)
        {
            return await apiService.GetAsync<InvoiceDTO>($"api/invoices/{invoiceID}");
        }

        public async Task<InvoiceDTO> CreateInvoice(InvoiceDTO invoiceDTO)
        {
            return await apiService.PostAsync<InvoiceDTO>("api/invoices", invoiceDTO);
        }

        /// <summary>
        /// The id travels in the path; whether it matches invoiceDTO's own id is not checked here.
        /// </summary>
        public async Task<InvoiceDTO> UpdateInvoice(int invoiceID, InvoiceDTO invoiceDTO)
        {
            return await apiService.PutAsync<InvoiceDTO>($"api/invoices/{invoiceID}", invoiceDTO);
        }

        public async Task<List<InvoiceRecipientDTO>> GetInvoiceRecipients(int invoiceID)
        {
            return await apiService.GetAsync<List<InvoiceRecipientDTO>>($"api/invoices/{invoiceID}/recipients");
        }

        /// <summary>
        /// Recipients are matched by RecipientID; the reply is the invoice's list after the change.
        /// </summary>
        public async Task<List<InvoiceRecipientDTO>> UpdateInvoiceRecipients(int invoiceID, List<InvoiceRecipientDTO> invoiceRecipients)
        {
            // Only changed rows need to be sent: InvoiceRecipientPageViewModel sends just its
            // additions and exemptions.
            return await apiService.PostAsync<List<InvoiceRecipientDTO>>($"api/invoices/{invoiceID}/recipients", invoiceRecipients);
        }

        /// <summary>
        /// With no argument this lists payments; the overload below fetches one by id.
        /// </summary>
        public async Task<List<InvoiceRecipientDTO>> GetPayment()
        {
            return await apiService.GetAsync<List<InvoiceRecipientDTO>>("api/payments");
        }

        public async Task<InvoiceRecipientDTO> GetPayment(int paymentID)
        {
            return await apiService.GetAsync<InvoiceRecipientDTO>($"api/payments/{paymentID}");
        }

        /// <summary>
        /// "true" means the payment is now marked paid.
        /// </summary>
        public async Task<string> MarkPaymentAsComplete(int paymentID)
        {
            // No body is sent, so the path alone names the action.
            return await apiService.PostAsync<string>($"api/payments/{paymentID}/complete");
        }

        /// <summary>
        /// "true" means the setting was stored.
        /// </summary>
        public async Task<string> UpdateAutoChargeCard(int paymentID, InvoiceRecipientDTO payment)
        {
            // Sends payment as the body and reads the reply as a string.
            return await apiService.PutAsync<InvoiceRecipientDTO, string>($"api/payments/{paymentID}/autocharge", payment);
        }
    }
}

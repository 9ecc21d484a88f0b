/*
 * Declares invoice and payment calls: reading, creating and updating invoices, reading and
 * updating their recipients, and reading or completing payments.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Invoice
{
    public interface IInvoiceService
    {
        Task<List<InvoiceDTO>> GetInvoices();

        Task<InvoiceDTO> GetInvoice(int invoiceID);

        Task<InvoiceDTO> CreateInvoice(InvoiceDTO invoiceDTO);

        Task<InvoiceDTO> UpdateInvoice(int invoiceID, InvoiceDTO invoiceDTO);

        Task<List<InvoiceRecipientDTO>> GetInvoiceRecipients(int invoiceID);

        Task<List<InvoiceRecipientDTO>> UpdateInvoiceRecipients(int invoiceID, List<InvoiceRecipientDTO> invoiceRecipients);

        /// <summary>
        /// GetPayment is overloaded: with no argument it returns a list of InvoiceRecipientDTO, and
        /// with a payment ID it returns a single one.
        /// </summary>
        Task<List<InvoiceRecipientDTO>> GetPayment();

        Task<InvoiceRecipientDTO> GetPayment(int paymentID);

        Task<string> MarkPaymentAsComplete(int paymentID);

        /// <summary>
        /// Takes a payment ID and an InvoiceRecipientDTO and answers with a string.
        /// </summary>
        Task<string> UpdateAutoChargeCard(int paymentID, InvoiceRecipientDTO payment);
    }
}

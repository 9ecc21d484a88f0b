/*
 * Queue payload naming an invoice, its RecipientID and the WhitelabellerID.
 */
namespace FenbeTo.DTO.Core
{
    public class InvoiceQueueDTO : IQueueDataDTO
    {
        public string RecipientID { get; set; }

        public int InvoiceID { get; set; }

        public int WhitelabellerID { get; set; }
    }
}

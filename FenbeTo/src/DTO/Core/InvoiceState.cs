/*
 * Invoice states, implicitly numbered from Pending as 0 through Charged as 5.
 */
namespace FenbeTo.DTO.Core
{
    public enum InvoiceState
    {
        Pending,
        Paid,
        Exempted,
        Rejected,
        Refunded,
        Charged,
    }
}

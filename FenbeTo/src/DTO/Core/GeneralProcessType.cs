/*
 * General process kinds, implicitly numbered from QuestionnaireGeneration 0 to InvoiceSending 2.
 */
namespace FenbeTo.DTO.Core
{
    public enum GeneralProcessType
    {
        QuestionnaireGeneration,
        AlertSending,
        InvoiceSending,
    }
}

/*
 * Log kinds, implicitly numbered with Other as 0 and EventTicketSales as 4.
 */
namespace FenbeTo.DTO.Core
{
    public enum SendgridLogType
    {
        Other,
        UserWelcome,
        PlayerRegistration,
        SeasonTicketPass,
        EventTicketSales,
    }
}

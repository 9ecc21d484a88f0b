/*
 * Communication channels, implicitly numbered Text 0, Email 1 and Notification 2.
 */
namespace FenbeTo.DTO.Core
{
    public enum CommunicationType
    {
        Text,
        Email,
        Notification,
    }
}

/*
 * Lists message delivery states with fixed integer values; Pending, zero, is the default.
 */
namespace FenbeTo.DTO.Shared
{
    public enum MessageState
    {
        Pending = 0,
        Sent = 1,
        Delivered = 2,
        Read = 3,
        Failed = 4,
    }
}

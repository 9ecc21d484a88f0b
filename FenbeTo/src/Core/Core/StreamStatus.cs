/*
 * Stream states, settled and transitional, implicitly numbered from Started 0 to Resetting 4.
 */
namespace FenbeTo.Core.Core
{
    public enum StreamStatus
    {
        Started,
        Stopped,
        Starting,
        Stopping,
        Resetting,
    }
}

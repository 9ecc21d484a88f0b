/*
 * Event kinds are pinned at values 1 to 4, so a zero value matches no member.
 */
namespace FenbeTo.Core.Extensions
{
    public enum EventType
    {
        Matches = 1,
        Events = 2,
        Training = 3,
        Sessions = 4,
    }
}

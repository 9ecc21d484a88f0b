/*
 * Declares a stat-action data type that has no members.
 */
namespace FenbeTo.DTO.Stats
{
    public class StatActionDTO
    {
    }
}

/*
 * Declares a player-result data type that has no members.
 */
namespace FenbeTo.DTO.Stats
{
    public class PlayerResultDTO
    {
    }
}

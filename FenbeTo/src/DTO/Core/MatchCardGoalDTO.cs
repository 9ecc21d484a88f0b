/*
 * Carries a single integer, TimeOfCard, with no other data or behaviour.
 */
namespace FenbeTo.DTO.Core
{
    public class MatchCardGoalDTO
    {
        public int TimeOfCard { get; set; }
    }
}

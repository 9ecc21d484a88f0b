namespace FenbeTo.DTO.Core
{
    /// <summary>Values are the ids of the gamification categories.</summary>
    public enum GamificationCategory
    {
        Technical = 1,
        Physical = 2,
        Psychological = 3,
        Social = 4,
    }
}

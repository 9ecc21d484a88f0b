namespace FenbeTo.DTO.Core
{
    /// <summary>The grade a player's score reaches.</summary>
    public class GamificationAwardDTO
    {
        public string GradeName { get; set; }
        public string GradeIcon { get; set; }
    }
}

namespace FenbeTo.DTO.Core
{
    /// <summary>The academy that a sign-up code belongs to.</summary>
    public class AcademyDetailsDTO
    {
        public int AcaademyID { get; set; }
        public string AcademyName { get; set; }
    }
}

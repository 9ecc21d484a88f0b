namespace FenbeTo.Models
{
    public class DivisionTeamMap
    {
    }
}

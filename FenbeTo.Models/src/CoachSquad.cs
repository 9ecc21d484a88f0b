namespace FenbeTo.Models
{
    public class CoachSquad
    {
    }
}

namespace FenbeTo.Models
{
    public class GamificationCategory
    {
    }
}

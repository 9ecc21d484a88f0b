namespace FenbeTo.Models
{
    public class GamificationCategory_T
    {
    }
}

namespace FenbeTo.Models
{
    public class DeliveredSessionPractice
    {
    }
}

namespace FenbeTo.Models
{
    public class Event
    {
    }
}

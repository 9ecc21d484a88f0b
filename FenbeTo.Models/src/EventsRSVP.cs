namespace FenbeTo.Models
{
    public class EventsRSVP
    {
    }
}

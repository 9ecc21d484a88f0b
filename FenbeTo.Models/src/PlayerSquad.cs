namespace FenbeTo.Models
{
    public class PlayerSquad
    {
    }
}

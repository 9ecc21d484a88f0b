namespace FenbeTo.Models
{
    public class GameStatRecord
    {
    }
}

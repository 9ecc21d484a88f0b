namespace FenbeTo.Models
{
    public class ButtonRole
    {
    }
}

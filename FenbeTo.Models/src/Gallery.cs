namespace FenbeTo.Models
{
    public class Gallery
    {
    }
}

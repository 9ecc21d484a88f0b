namespace FenbeTo.Models
{
    public class BlockList
    {
    }
}

/*
 * An empty model class, with no data and no behaviour.
 */
namespace FenbeTo.Models
{
    public class SharedSession
    {
    }
}

/*
 * An empty model class: it has no members, so its instances carry no data.
 */
namespace FenbeTo.Models
{
    public class ProfileAttribute
    {
    }
}

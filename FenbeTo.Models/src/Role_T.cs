/*
 * An empty model class that declares no members.
 */
namespace FenbeTo.Models
{
    public class Role_T
    {
    }
}

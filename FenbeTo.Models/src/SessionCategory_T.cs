/*
 * An empty model class with no properties or methods.
 */
namespace FenbeTo.Models
{
    public class SessionCategory_T
    {
    }
}

/*
 * Declares an empty model class, so nothing is stored on it.
 */
namespace FenbeTo.Models
{
    public class SessionSubCategory_T
    {
    }
}

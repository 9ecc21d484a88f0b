/*
 * Declares a model class with no members, so it holds no state.
 */
namespace FenbeTo.Models
{
    public class Profile_T
    {
    }
}

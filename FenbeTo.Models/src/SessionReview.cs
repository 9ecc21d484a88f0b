/*
 * A model class that declares no members and carries no data.
 */
namespace FenbeTo.Models
{
    public class SessionReview
    {
    }
}

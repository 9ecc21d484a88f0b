/*
 * Declares an empty model class that carries no data or behaviour.
 */
namespace FenbeTo.Models
{
    public class PreparedSessionPractice
    {
    }
}

/*
 * An empty model class that declares no properties or methods.
 */
namespace FenbeTo.Models
{
    public class QuestionResults
    {
    }
}

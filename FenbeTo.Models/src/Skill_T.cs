/*
 * A model class with no members, so its instances carry nothing.
 */
namespace FenbeTo.Models
{
    public class Skill_T
    {
    }
}

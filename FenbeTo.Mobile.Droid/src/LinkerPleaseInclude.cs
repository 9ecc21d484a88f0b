/*
 * An empty public class with no members, fields or behavior.
 */
namespace FenbeTo.Mobile.Droid
{
    public class LinkerPleaseInclude
    {
    }
}

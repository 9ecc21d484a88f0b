namespace FenbeTo.Models
{
    public class FieldZones
    {
    }
}

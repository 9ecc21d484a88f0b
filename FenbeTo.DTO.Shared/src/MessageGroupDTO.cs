/*
 * Identifies a chat group by number, with its display name and icon address.
 */
namespace FenbeTo.DTO.Shared
{
    /// <summary>A chat group.</summary>
    public class MessageGroupDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string IconURL { get; set; }
    }
}

/*
 * Holds a named web link for a player, with the player's string id and the kind of link.
 */
using FenbeTo.Core.Core;

namespace FenbeTo.DTO.Shared
{
    public class PlayerExternalLinkDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public string PlayerID { get; set; }
        public LinkType LinkType { get; set; }
    }
}

/*
 * PlayerExternalLink stores a named URL of a given LinkType for one player.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenbeTo.Core.Core;

namespace FenbeTo.Models
{
    public class PlayerExternalLink
    {
        /// <summary>
        /// There is no Key attribute, so ID is the key by EF convention.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public LinkType LinkType { get; set; }

        /// <summary>
        /// The player key is capped at 128 characters, and the attribute names the Player
        /// navigation.
        /// </summary>
        [ForeignKey("Player")]
        [MaxLength(128)]
        public string PlayerID { get; set; }

        public ApplicationUser Player { get; set; }
    }
}

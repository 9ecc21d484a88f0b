/*
 * MatchPlayer joins one player to one match with an attendance flag; nothing here stops the same
 * player appearing twice for a match.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MatchPlayer
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Match")]
        public int MatchID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        /// <summary>
        /// Non-nullable, so a row always states either attending or not.
        /// </summary>
        public bool IsAttending { get; set; }
        public Match Match { get; set; }
        public ApplicationUser Player { get; set; }
    }
}

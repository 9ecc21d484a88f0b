/*
 * MatchScorer records one goal in a match and links three separate users: the scorer, an optional
 * assisting player and the author who entered it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MatchScorer
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Match")]
        public int MatchID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        /// <summary>
        /// Stored as a whole number, while TimeInserted separately records when the row was
        /// written.
        /// </summary>
        public int GoalTime { get; set; }
        public DateTime TimeInserted { get; set; }

        [ForeignKey("Author")]
        public string AuthorID { get; set; }

        /// <summary>
        /// Only this user key carries a 128-character limit; PlayerID and AuthorID have none here.
        /// </summary>
        [ForeignKey("GoalAssist")]
        [MaxLength(128)]
        public string GoalAssistID { get; set; }
        public ApplicationUser Author { get; set; }
        public Match Match { get; set; }
        public ApplicationUser Player { get; set; }
        public ApplicationUser GoalAssist { get; set; }
    }
}

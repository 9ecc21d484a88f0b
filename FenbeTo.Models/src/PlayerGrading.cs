/*
 * PlayerGrading records that a player achieved a Grading within a squad on a given date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class PlayerGrading
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// GradingID and SquadID are required ints, while PlayerID is a string that nothing here
        /// requires.
        /// </summary>
        [ForeignKey("Grading")]
        public int GradingID { get; set; }

        [ForeignKey("Player")]
        public string PlayerID { get; set; }

        [ForeignKey("Squad")]
        public int SquadID { get; set; }
        public DateTime DateAchieved { get; set; }
        public Squad Squad { get; set; }
        public Grading Grading { get; set; }
        public ApplicationUser Player { get; set; }
    }
}

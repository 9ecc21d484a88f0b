/*
 * Maps one named speed range belonging to a pod player, with its distance and percentage. The
 * Column attributes store the camel-case properties in the ID, PodPlayerID, Name, Distance and
 * Percentage columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SpeedRange
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Column("ID")]
        public int recordID { get; set; }

        [ForeignKey("podPlayer")]
        [Column("PodPlayerID")]
        public int podPlayerID { get; set; }

        [Column("Name")]
        public string rangeName { get; set; }

        [Column("Distance")]
        public double? distance { get; set; }

        [Column("Percentage")]
        public double? rangePercentage { get; set; }

        public WearablePodsPlayers podPlayer { get; set; }
    }
}

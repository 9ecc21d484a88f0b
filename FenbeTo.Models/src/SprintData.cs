/*
 * Records one named sprint for a pod player, with an optional start time and distance. PodPlayerID
 * is a non-nullable int, so each row needs a pod player.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SprintData
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        [ForeignKey("PodPlayer")]
        public int PodPlayerID { get; set; }
        public string Name { get; set; }
        public TimeSpan? StartTime { get; set; }
        public double? Distance { get; set; }
        public WearablePodsPlayers PodPlayer { get; set; }
    }
}

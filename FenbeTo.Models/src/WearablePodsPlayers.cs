/*
 * Maps one table row that ties a pod number within a wearable upload to a player, with that
 * player's distance, speed, heart-rate, sprint and period figures. Column attributes rename each
 * property to its table column, and the foreign keys link the row to its upload and player.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class WearablePodsPlayers
    {
        /// <summary>
        /// The database assigns the identity value on insert, so new rows leave it at zero.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column("ID")]
        public int podPlayerID { get; set; }
        /// <summary>
        /// The attribute names the upload property below, so this id and that navigation describe
        /// one relationship.
        /// </summary>
        [ForeignKey("upload")]
        [Column("WearableUploadID")]
        public int uploadID { get; set; }
        [Column("PodNumber")]
        public int podNumber { get; set; }
        [ForeignKey("player")]
        [Column("PlayerID")]
        public string playerID { get; set; }
        [Column("PlayerShirt")]
        public int? playerShirt { get; set; }
        /// <summary>
        /// The nullable metrics let a row record a missing reading as null rather than as zero.
        /// </summary>
        [Column("DistanceKM")]
        public double? distanceKm { get; set; }
        [Column("Acceleration")]
        public int? accel { get; set; }
        [Column("Deceleration")]
        public int? decel { get; set; }
        [Column("Sprints")]
        public int? sprints { get; set; }
        /// <summary>
        /// The column string must match the table exactly, because Entity Framework reads the
        /// column by this name.
        /// </summary>
        [Column("MaximumSpped")]
        public double? maxSpeed { get; set; }
        [Column("AverageSpeed")]
        public double? avgSpeed { get; set; }
        [Column("MinimumHeartRate")]
        public double? minHR { get; set; }
        [Column("AverageHeartRate")]
        public double? avgHR { get; set; }
        [Column("MaximumHeartRate")]
        public double? maxHR { get; set; }
        [Column("Period")]
        public int? period { get; set; }

        public ApplicationUser player { get; set; }
        public WearableUpload upload { get; set; }
        /// <summary>
        /// These child rows point back to this pod-player row.
        /// </summary>
        public ICollection<FieldZones> FieldZones { get; set; }
        public ICollection<SpeedRange> SpeedRange { get; set; }
        public ICollection<SprintData> SprintData { get; set; }
    }
}

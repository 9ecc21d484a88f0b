/*
 * Maps one wearable upload of a game or session, with its time span, uploader, file location and
 * API status. It also holds an optional squad and location, and the per-pod player rows that point
 * back to it through their upload id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class WearableUpload
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column("ID")]
        public int uploadID { get; set; }
        [Column("Name")]
        public string gameName { get; set; }
        [Column("GameStartDateTime")]
        public DateTime gameStartDateTime { get; set; }
        [Column("GameEndDateTime")]
        public DateTime gameEndDateTime { get; set; }
        [Column("DateUploaded")]
        public DateTime dateUploaded { get; set; }
        /// <summary>
        /// The attribute names the uploadedByNavigation property, which pairs this string id with
        /// the uploading user.
        /// </summary>
        [ForeignKey("uploadedByNavigation")]
        [Column("UploadedByID")]
        public string uploadedBy { get; set; }
        [Column("GameFileURL")]
        public string gameFileUrl { get; set; }
        [Column("ApiReturned")]
        public bool apiReturned { get; set; }
        [Column("ApiID")]
        public string apiID { get; set; }
        /// <summary>
        /// A nullable id makes the squad link optional, so an upload can exist without a squad. The
        /// location id below works the same way.
        /// </summary>
        [ForeignKey("squad")]
        [Column("SquadID")]
        public int? squadID { get; set; }
        [Column("UploadType")]
        public string uploadType { get; set; }
        [Column("NumberOfPlayers")]
        public int numberOfPlayers { get; set; }
        [ForeignKey("location")]
        [Column("LocationID")]
        public int? locationID { get; set; }

        public Location location { get; set; }
        public Squad squad { get; set; }
        public ApplicationUser uploadedByNavigation { get; set; }
        /// <summary>
        /// This is the inverse of WearablePodsPlayers.upload, filled from rows whose upload id
        /// matches this one.
        /// </summary>
        public ICollection<WearablePodsPlayers> WearablePodsPlayers { get; set; }
    }
}

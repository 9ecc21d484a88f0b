/*
 * Maps one row of a queue of wearable files awaiting processing. Each row holds who uploaded it
 * and when, the device serial, the file location and what the processing service returned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class WearableQueue
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column("ID")]
        public int queueID { get; set; }
        [Column("DateUploaded")]
        public DateTime uploadDate { get; set; }
        [Column("UploadedByID")]
        public string uploadedBy { get; set; }
        /// <summary>
        /// The id is not nullable, so each queued row must belong to an academy through the
        /// navigation below.
        /// </summary>
        [ForeignKey("academy")]
        [Column("AcademyID")]
        public int academyID { get; set; }
        [Column("ApiID")]
        public string apiID { get; set; }
        [Column("DeviceSerial")]
        public string deviceSerial { get; set; }
        [Column("FileURL")]
        public string fileUrl { get; set; }
        [Column("FWReturnedObject")]
        public string fwReturnedObject { get; set; }
        /// <summary>
        /// This is nullable here, while the same figure on an upload is required.
        /// </summary>
        [Column("NumberOfPlayers")]
        public int? numberOfPlayers { get; set; }

        public Academy academy { get; set; }
    }
}

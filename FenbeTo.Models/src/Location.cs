/*
 * Location is a stored place that belongs to an academy. Its outline is kept as separate
 * LocationPicthPoints rows, and delivered sessions and wearable uploads link back to it through
 * the collections.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Location
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The attribute names the Academy navigation below; AcademyID is a non-nullable int, so
        /// every location must reference an academy.
        /// </summary>
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Coordinates here are one string, unlike the double Latitude and Longitude pair on each
        /// LocationPicthPoints row.
        /// </summary>
        public string LongitudeLatitude { get; set; }
        /// <summary>
        /// Nullable, so null is a third state apart from true and false; IsDeleted is a separate
        /// non-nullable flag.
        /// </summary>
        public bool? IsActive { get; set; }
        public bool IsDeleted { get; set; }
        
        public Academy Academy { get; set; }
        public ICollection<DeliveredSession> DaySession { get; set; }
        public ICollection<LocationPicthPoints> LocationPicthPoints { get; set; }
        public ICollection<WearableUpload> WearableUpload { get; set; }
    }
}

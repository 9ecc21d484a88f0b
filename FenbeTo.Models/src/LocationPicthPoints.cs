/*
 * LocationPicthPoints holds one coordinate pair of a location's outline and is tied to its
 * Location by the required LocationID key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LocationPicthPoints
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Location")]
        public int LocationID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Nullable, so a point may carry no position in the sequence.
        /// </summary>
        public int? PointOrder { get; set; }
        public Location Location { get; set; }
    }
}

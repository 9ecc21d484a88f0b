/*
 * Links one user to one academy and records when the link was made. The row has its own generated
 * ID rather than a key on the user and academy pair.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class UserAcademy
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        /// <summary>
        /// The attribute names the User navigation property.
        /// </summary>
        [ForeignKey("User")]
        [MaxLength(128)]
        public string UserID { get; set; }
        public ApplicationUser User { get; set; }
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }
        public DateTime DateLinked { get; set; }
    }
}

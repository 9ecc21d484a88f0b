/*
 * ParentPlayers links a parent user to a player user, both of them ApplicationUser, and stores a
 * numeric verification code with an expiry.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class ParentPlayers
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Parent")]
        public string ParentID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        public DateTime DateAdded { get; set; }
        /// <summary>
        /// Nullable, so null is a third state alongside active and inactive.
        /// </summary>
        public bool? IsActive { get; set; }
        /// <summary>
        /// The code and ExpiryDate are both nullable, so a link can exist without either.
        /// </summary>
        public int? VerificationCode { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public ApplicationUser Parent { get; set; }
        public ApplicationUser Player { get; set; }
    }
}

/*
 * Membership row that ties one user to one MessageGroup.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GroupMembers
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// GroupID does not follow the navigation's name, so the ForeignKey attribute is what binds
        /// it to MessageGroup.
        /// </summary>
        [ForeignKey("MessageGroup")]
        public int GroupID { get; set; }

        [ForeignKey("User")]
        public string UserID { get; set; }

        /// <summary>
        /// No default is set, so DateJoined is DateTime.MinValue until the caller assigns it.
        /// </summary>
        public DateTime DateJoined { get; set; }

        public MessageGroup MessageGroup { get; set; }

        public ApplicationUser User { get; set; }
    }
}

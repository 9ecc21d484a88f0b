/*
 * MessageGroup is a named messaging group with an admin user and an optional squad. Its members
 * are listed as GroupMembers rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MessageGroup
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }

        [ForeignKey("Admin")]
        public string AdminID { get; set; }

        /// <summary>
        /// Nullable, so a group need not belong to a squad.
        /// </summary>
        [ForeignKey("Squad")]
        public int? SquadID { get; set; }
        public System.DateTime DateCreated { get; set; }
        /// <summary>
        /// IsActive, IsDeleted and IsDeletable are stored separately, and the entity enforces no
        /// combination of them.
        /// </summary>
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsDeletable { get; set; }
        public string IconURL { get; set; }
        public ApplicationUser Admin { get; set; }
        public Squad Squad { get; set; }
        public ICollection<GroupMembers> GroupMembers { get; set; }
    }
}

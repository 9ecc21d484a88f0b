/*
 * Assigns one user to one role group; ForeignKey names the User and RoleGroup navigations that
 * UserID and RoleGroupID load.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class UserRoleGroup
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("User")]
        public string UserID { get; set; }
        [ForeignKey("RoleGroup")]
        public int RoleGroupID { get; set; }

        public ApplicationUser User { get; set; }
        public RoleGroup RoleGroup { get; set; }
    }
}

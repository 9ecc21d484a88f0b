/*
 * Extends the ASP.NET Core Identity role with a string key and a required academy, so each role
 * belongs to one academy, and adds its ButtonRole and Role_T collections.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Identity;
namespace FenbeTo.Models
{
public class ApplicationRole : IdentityRole<string>
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override string Id { get; set; }
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }
        public  ICollection<ButtonRole> ButtonRole { get; set; }
        public ICollection<Role_T> Roles_T { get; set; }
    }
}

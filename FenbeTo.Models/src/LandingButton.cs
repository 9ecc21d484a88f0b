/*
 * Button entry with a name and URL; ButtonRole rows and per-language LandingButton_T rows refer to
 * it, and both collections stay null until they are loaded.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LandingButton
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        public string ButtonURL { get; set; }

        public ICollection<ButtonRole> ButtonRole { get; set; }

        public ICollection<LandingButton_T> LandingButton_T { get; set; }
    }
}

/*
 * A system claim identified by a required SystemName, whose per-language names and descriptions
 * are held as SystemClaim_T rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SystemClaim
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [Required]
        public string SystemName { get; set; }

        public ICollection<SystemClaim_T> SystemClaims_Ts { get; set; }
    }
}

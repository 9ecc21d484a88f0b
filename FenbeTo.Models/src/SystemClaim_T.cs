/*
 * Holds the translated name and description of one SystemClaim in one Language. Both foreign keys
 * are non-nullable ints, so every row needs a claim and a language.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SystemClaim_T
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("SystemClaim")]
        public int SystemClaimID { get; set; }
        public SystemClaim SystemClaim { get; set; }

        [ForeignKey("Language")]
        public int LanguageID { get; set; }
        public Language Language { get; set; }

        [Required]
        public string Name { get; set; }

        public string Description { get; set; }
    }
}

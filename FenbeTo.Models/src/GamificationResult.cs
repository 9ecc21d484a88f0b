/*
 * Stores one integer result for a PlayerGamification against a GamificationSubCategory. Both
 * foreign keys are non-nullable ints, so each row must point at existing rows of both kinds.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{

    public class GamificationResult
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("PlayerGamification")]
        public int PlayerGamificationID { get; set; }

        [ForeignKey("GamificationSubCategory")]
        public int GamificationSubCategoryID { get; set; }

        /// <summary>
        /// Plain int with no range attribute, so zero or negative values are accepted.
        /// </summary>
        public int ResultValue { get; set; }

        public PlayerGamification PlayerGamification { get; set; }

        public GamificationSubCategory GamificationSubCategory { get; set; }
    }
}

/*
 * Sub-category under a GamificationCategory, with a name, an icon and collection navigations that
 * EF fills with the rows that reference it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GamificationSubCategory
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Required link to the parent category through the GamificationCategory navigation.
        /// </summary>
        [ForeignKey("GamificationCategory")]
        public int GamificationCategoryID { get; set; }

        public string IconURL { get; set; }

        public GamificationCategory GamificationCategory { get; set; }

        /// <summary>
        /// The collection navigations have no initializer, so each stays null until it is loaded or
        /// assigned.
        /// </summary>
        public ICollection<AwardsAttributes> AwardsAttributes { get; set; }

        public ICollection<GamificationResult> GamificationResults { get; set; }

        /// <summary>
        /// Per-language names are kept in GamificationSubCategory_T rows, each with its own
        /// LanguageID and Name, apart from the Name field above.
        /// </summary>
        public ICollection<GamificationSubCategory_T> GamificationSubCategory_T { get; set; }

        public ICollection<PositionAttributes> PositionAttributes { get; set; }

        public ICollection<ProfileAttribute> ProfileAttributes { get; set; }
    }
}

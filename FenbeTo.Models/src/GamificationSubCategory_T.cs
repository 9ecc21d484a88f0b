/*
 * Translation row that gives a GamificationSubCategory a Name in one Language; both foreign keys
 * are required, and GamificationSubCategory.GamificationSubCategory_T and
 * Language.GamificationSubCategory_T are the collections on the other side.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GamificationSubCategory_T
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("GamificationSubCategory")]
        public int GamificationSubCategoryID { get; set; }

        [ForeignKey("Language")]
        public int LanguageID { get; set; }

        public string Name { get; set; }

        public Language Language { get; set; }

        public GamificationSubCategory GamificationSubCategory { get; set; }
    }
}

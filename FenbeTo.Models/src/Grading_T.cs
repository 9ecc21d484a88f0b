/*
 * Translation row that holds a Grading's Name in one Language; GradingID and LanguageID are both
 * required and match the Grading.Grading_T and Language.Grading_T collections.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Grading_T
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Grading")]
        public int GradingID { get; set; }

        public string Name { get; set; }

        [ForeignKey("Language")]
        public int LanguageID { get; set; }

        public Grading Grading { get; set; }

        public Language Language { get; set; }
    }
}

/*
 * Links a Grading to an AgeGroup through a base range. MinimumBase is required, while MaximumBase
 * can be null, which leaves the top of the range open.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GradingGroup
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("AgeGroup")]
        public int AgeGroupID { get; set; }

        [ForeignKey("Grading")]
        public int GradingID { get; set; }

        public int MinimumBase { get; set; }

        public int? MaximumBase { get; set; }

        public AgeGroup AgeGroup { get; set; }

        public Grading Grading { get; set; }
    }
}

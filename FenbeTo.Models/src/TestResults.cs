/*
 * Stores one player test's results for one testing category: up to three takes, an average and a
 * rating.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TestResults
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        [ForeignKey("PlayerTest")]
        public int PlayerTestID { get; set; }
        [ForeignKey("TestingCategory")]
        public int TestingCategoryID { get; set; }
        public double? Result1 { get; set; }
        public double? Result2 { get; set; }
        public double? Result3 { get; set; }
        /// <summary>
        /// Stored as its own column; nothing here computes it from the three results.
        /// </summary>
        public double? AverageResult { get; set; }
        public decimal? Rating { get; set; }

        public PlayerTest PlayerTest { get; set; }
        public TestingCategory TestingCategory { get; set; }
    }
}

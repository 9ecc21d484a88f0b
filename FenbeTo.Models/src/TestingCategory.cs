/*
 * Defines a physical test category with its image, number of takes, timer requirement, reverse
 * flag and allowed result bounds. TestResults holds the results recorded under it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TestingCategory
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public int NumberOfTakes { get; set; }
        public bool RequireTimer { get; set; }
        public bool IsReverse { get; set; }
        /// <summary>
        /// Both bounds are plain doubles, and nothing here checks that the minimum is below the
        /// maximum.
        /// </summary>
        public double AllowedMinimum { get; set; }
        public double AllowedMaximum { get; set; }

        // Nav
        public TestCalculation TestCalculation { get; set; }
        public ICollection<TestResults> TestResults { get; set; }
    }
}

/*
 * Describes one sport with its display data and its active and default flags, plus flags for
 * whether it allows the default physical test, gamification and questionnaire.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Sport
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public string IconURL { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefaultSport { get; set; }
        public bool IsCalculatedGrade { get; set; }
        public bool CanDoDefaultPhysicalTest { get; set; }
        public bool CanDoDefaultGamification { get; set; }
        public bool CanDoDefaultQuestionnaire { get; set; }

        /// <summary>
        /// Nullable, so a sport may exist with no SportType; the attribute ties this ID to the
        /// SportType navigation below.
        /// </summary>
        [ForeignKey("SportType")]
        public int? SportTypeID { get; set; }
        public SportType SportType { get; set; }
    }
}

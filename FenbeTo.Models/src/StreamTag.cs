/*
 * A named tag that an academy uses on streams, with flags for highlight inclusion, for own or
 * opponent goals, for whether a player is selected, and for whether the tag is active.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class StreamTag
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsPartOfHighlight { get; set; }
        public bool IsAGoal { get; set; }
        public bool IsOpponentGoal { get; set; }
        public bool SelectPlayer { get; set; }
        public bool IsActive { get; set; }

        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }
    }
}

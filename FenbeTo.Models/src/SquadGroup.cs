/*
 * A named group of squads tied to one sport. The Academy property collects the Squad rows that
 * reference this group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SquadGroup
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public bool UseIconV1 { get; set; }
        /// <summary>
        /// DefaultValue(1) is metadata only; a new instance still starts with SportID 0 unless it
        /// is set.
        /// </summary>
        [ForeignKey("Sport")]
        [DefaultValue(1)]
        public int SportID { get; set; }
        public Sport Sport { get; set; }

        public ICollection<Squad> Academy { get; set; }
    }
}

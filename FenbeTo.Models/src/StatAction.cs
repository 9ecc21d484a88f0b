/*
 * Defines a stat action for an academy, with a display icon and colour, flags for what may be
 * attached to it, and a nullable DateDeleted. AllowedResults lists the StatActionResult rows whose
 * StatAction is this action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class StatAction
    {
        public StatAction() { }

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public string Colour { get; set; }

        /// <summary>
        /// Matches the bool default and sets nothing by itself.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditable { get; set; }

        public bool VideoAllowed { get; set; }

        public bool ActionAllowed { get; set; }

        public bool ResultAllowed { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Takes the current UTC time when the object is constructed; when EF loads a row it
        /// overwrites this value.
        /// </summary>
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow;

        public Nullable<DateTime> DateDeleted { get; set; }

        [InverseProperty("StatAction")]
        public ICollection<StatActionResult> AllowedResults { get; set; }
    }
}

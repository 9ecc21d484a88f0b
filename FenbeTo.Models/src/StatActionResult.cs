/*
 * Links a stat action to another stat action that is allowed as its result, so both StatActionID
 * and ResultID point at StatAction rows. Only the StatAction side has an inverse collection.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class StatActionResult
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("StatAction")]
        public int StatActionID { get; set; }
        public StatAction StatAction { get; set; }

        [ForeignKey("Result")]
        public int ResultID { get; set; }
        public StatAction Result { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Unlike StatAction, no initializer is set here, so it is DateTime.MinValue unless
        /// assigned.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        public Nullable<DateTime> DateDeleted { get; set; }
    }
}

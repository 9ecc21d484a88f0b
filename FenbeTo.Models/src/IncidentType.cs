/*
 * Category for incidents with an optional document flag; its names and information links per
 * language are kept in IncidentType_T rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class IncidentType
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// A nullable bool can hold three states: true, false or unset.
        /// </summary>
        public bool? DocumentAvailable { get; set; }

        public ICollection<IncidentType_T> IncidentType_T { get; set; }

        public ICollection<Incident> Incidents { get; set; }
    }
}

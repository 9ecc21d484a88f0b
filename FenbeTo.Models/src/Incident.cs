/*
 * Records an incident of a given IncidentType against a player during a DeliveredSession, with its
 * date, a description, the user who reported it and an optional Academy.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Incident
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("IncidentType")]
        public int IncidentTypeID { get; set; }

        public DateTime IncidentDate { get; set; }

        public string Description { get; set; }

        [ForeignKey("Academy")]
        public int? AcademyID { get; set; }

        /// <summary>
        /// Player and Reporter are both ApplicationUser, so each string key needs its ForeignKey
        /// attribute to bind to the right navigation; ReportedByID would not match Reporter by
        /// name.
        /// </summary>
        [ForeignKey("Reporter")]
        public string ReportedByID { get; set; }

        [ForeignKey("Player")]
        public string PlayerID { get; set; }

        /// <summary>
        /// SessionID is a required int, so every incident belongs to a session, while AcademyID is
        /// nullable and can be left unset.
        /// </summary>
        [ForeignKey("DeliveredSession")]
        public int SessionID { get; set; }

        public IncidentType IncidentType { get; set; }

        public ApplicationUser Player { get; set; }

        public ApplicationUser Reporter { get; set; }

        public DeliveredSession DeliveredSession { get; set; }

        public Academy Academy { get; set; }
    }
}

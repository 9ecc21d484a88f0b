/*
 * Records one player's move between squads within a transfer window, with the user who added it,
 * the date it was added, and whether the move is marked as done.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TransferRecord
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        [ForeignKey("TransferWindow")]
        public int TransferWindowID { get; set; }
        /// <summary>
        /// Squad's TransferRecordnewAcademy and TransferRecordoldAcademy use InverseProperty to
        /// pair with NewSquad and OldSquad, because both of them point at Squad.
        /// </summary>
        [ForeignKey("NewSquad")]
        public int NewSquadID { get; set; }
        [ForeignKey("OldSquad")]
        public int OldSquadID { get; set; }
        public bool IsMoved { get; set; }
        [ForeignKey("Author")]
        public string AuthorID { get; set; }
        public DateTime DateAdded { get; set; }

        public ApplicationUser Author { get; set; }
        public Squad NewSquad { get; set; }
        public Squad OldSquad { get; set; }
        public ApplicationUser Player { get; set; }
        public TransferWindow TransferWindow { get; set; }

    }
}

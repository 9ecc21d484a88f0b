/*
 * A transfer period in one academy, with a start date, a nullable DateEnded, the user who authored
 * it, and the TransferRecords made within it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TransferWindow
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime? DateEnded { get; set; }
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        [ForeignKey("Author")]
        public string AuthorID { get; set; }

        public ApplicationUser Author { get; set; }
        public Academy Academy { get; set; }
        public ICollection<TransferRecord> TransferRecords { get; set; }
    }
}

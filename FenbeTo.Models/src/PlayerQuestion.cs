using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    /// <summary>
    /// A questionnaire a player has filled in, holding that player's answers.
    /// </summary>
    public class PlayerQuestion
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        public DateTime DateFilled { get; set; }

        /// <summary>
        /// The attribute names the QuestionnaireHistory navigation exactly as spelled; renaming one
        /// without the other breaks the mapping.
        /// </summary>
        [ForeignKey("QuestionnaireHistory")]
        public int? HistoryID { get; set; }
        public QuestionnaireHistory QuestionnaireHistory { get; set; }
        public ApplicationUser Player { get; set; }
        public ICollection<QuestionResults> QuestionResults { get; set; }
    }
}

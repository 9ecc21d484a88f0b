/*
 * A questionnaire run for one squad, with its PlayerQuestion items, its author and its start time;
 * DateEnded is nullable, so a run can be stored without an end.
 */
using System;
using System.Collections.Generic;

namespace FenbeTo.Models
{
    public class QuestionnaireHistory
    {
        public ICollection<PlayerQuestion> PlayerQuestion { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int SquadID { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime? DateEnded { get; set; }
        public string AuthorID { get; set; }
        public string EndedByID { get; set; }
    }
}

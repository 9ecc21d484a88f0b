/*
 * Holds one Name text for a pair of question id and language id, along with a Question reference.
 */
using System;

namespace FenbeTo.Models
{
    public class Question_T
    {
        public int ID { get; set; }
        public int QuestionID { get; set; }
        public int LanguageID { get; set; }
        public string Name { get; set; }
        public Question Question { get; set; }
    }
}

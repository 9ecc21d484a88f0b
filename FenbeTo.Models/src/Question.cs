/*
 * Holds a question's skill id and a ScoreDirect flag, and nothing more.
 */
using System;

namespace FenbeTo.Models
{
    public class Question
    {
        public int SkillID { get; set; }
        public bool ScoreDirect { get; set; }
    }
}

/*
 * Projects a translated question (Question_T) into QuestionDTO, adding the parent question's skill
 * and scoring flag, and writes the translation's own four fields back.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class QuestionDTO 
    {
        public QuestionDTO()
        {
           
        }

        /// <summary>
        /// Starts at -1 both from this initializer and from SelectorExpression, which assigns it
        /// explicitly.
        /// </summary>
        public int OptionSelected { get; set; } = -1;
        public int ID { get; set; }

        public int QuestionID { get; set; }

        public int LanguageID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Becomes 0, and QuestionScoreDirect false, when the entity has no Question; neither value
        /// is written back by MapToModel.
        /// </summary>
        public int QuestionSkillID { get; set; }

        public bool QuestionScoreDirect { get; set; }
    }

    public class QuestionMapper :
        MapperBase<Question_T, QuestionDTO>
    {
        public override Expression<Func<Question_T, QuestionDTO>> SelectorExpression => p => new QuestionDTO
        {
            OptionSelected = -1,
            ID = p.ID,
            QuestionID = p.QuestionID,
            LanguageID = p.LanguageID,
            Name = p.Name,
            QuestionSkillID = p.Question == null ? 0 : p.Question.SkillID,
            QuestionScoreDirect = p.Question == null ? false : p.Question.ScoreDirect
        };

        public override void MapToModel(QuestionDTO dto, Question_T model)
        {
            model.ID = dto.ID;
            model.QuestionID = dto.QuestionID;
            model.LanguageID = dto.LanguageID;
            model.Name = dto.Name;
        }
    }
}

/*
 * Exposes a questionnaire history as a DTO that raises change notifications, and maps it to and
 * from the QuestionnaireHistory entity. Each setter returns early when the new value equals the
 * stored one, so BaseDTO's NotifyPropertyChanged fires only on real changes. SelectorExpression
 * also counts the history's PlayerQuestion entries into PlayerQuestionCount, which MapToModel does
 * not write back.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class QuestionnaireHistoryDTO : BaseDTO
    {
        private int _PlayerQuestionCount;
        /// <summary>
        /// Derived from the number of linked PlayerQuestion rows; setting it on the DTO has no
        /// effect on the entity.
        /// </summary>
        public int PlayerQuestionCount { get { return _PlayerQuestionCount; } set { if (_PlayerQuestionCount == value) return; _PlayerQuestionCount = value; NotifyPropertyChanged(nameof(PlayerQuestionCount)); } }

        private int _ID;
        public int ID { get { return _ID; } set { if (_ID == value) return; _ID = value; NotifyPropertyChanged(nameof(ID)); } }

        private string _Name;
        /// <summary>
        /// String equality here compares contents, so assigning an equal string raises no
        /// notification.
        /// </summary>
        public string Name { get { return _Name; } set { if (_Name == value) return; _Name = value; NotifyPropertyChanged(nameof(Name)); } }

        private int _SquadID;
        public int SquadID { get { return _SquadID; } set { if (_SquadID == value) return; _SquadID = value; NotifyPropertyChanged(nameof(SquadID)); } }

        private DateTime _DateStarted;

        public DateTime DateStarted { get { return _DateStarted; } set { if (_DateStarted == value) return; _DateStarted = value; NotifyPropertyChanged(nameof(DateStarted)); } }

        private DateTime? _DateEnded;
        /// <summary>
        /// Lifted equality on the nullable date treats null and null as equal, so clearing an
        /// already empty end date is silent.
        /// </summary>
        public DateTime? DateEnded { get { return _DateEnded; } set { if (_DateEnded == value) return; _DateEnded = value; NotifyPropertyChanged(nameof(DateEnded)); } }

        private string _AuthorID;
        public string AuthorID { get { return _AuthorID; } set { if (_AuthorID == value) return; _AuthorID = value; NotifyPropertyChanged(nameof(AuthorID)); } }

        private string _EndedByID;
        public string EndedByID { get { return _EndedByID; } set { if (_EndedByID == value) return; _EndedByID = value; NotifyPropertyChanged(nameof(EndedByID)); } }
    }

    public class QuestionnaireHistoryMapper :
        MapperBase<QuestionnaireHistory, QuestionnaireHistoryDTO>
    {
        /// <summary>
        /// Example: a history with three PlayerQuestion entries and DateEnded null sets
        /// PlayerQuestionCount from 0 to 3, raising a notification, while DateEnded null equals the
        /// default and raises none.
        /// </summary>
        public override Expression<Func<QuestionnaireHistory, QuestionnaireHistoryDTO>> SelectorExpression => p => new QuestionnaireHistoryDTO
        {
            PlayerQuestionCount = p.PlayerQuestion.AsQueryable().Count(),


            ID = p.ID,

            Name = p.Name,

            SquadID = p.SquadID,

            DateStarted = p. DateStarted,

            DateEnded = p.DateEnded,

            AuthorID = p.AuthorID,

            EndedByID = p.EndedByID
        };

        public override void MapToModel(QuestionnaireHistoryDTO dto, QuestionnaireHistory model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.SquadID = dto.SquadID;
            model.DateStarted = dto.DateStarted;
            model.DateEnded = dto.DateEnded;
            model.AuthorID = dto.AuthorID;
            model.EndedByID = dto.EndedByID;
        }
    }
}

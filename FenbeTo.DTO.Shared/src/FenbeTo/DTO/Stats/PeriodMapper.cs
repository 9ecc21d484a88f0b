/*
 * Defines PeriodDTO and PeriodMapper, which converts between that DTO and the Period model in both
 * directions. MapToModel writes a DTO's values onto an existing model, and SelectorExpression
 * projects a model into a new DTO. Both directions cover the same five fields: MatchID, StartDate,
 * EndDateTime, VideoStart and VideoEnd. CreatedDate and IsActive cross in neither direction.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Stats
{
    public class PeriodDTO : BaseDTO
    {
        private int _MatchID;
        public int MatchID
        {
            get { return _MatchID; }
            set { SetProperty(ref _MatchID, value); }
        }

        private DateTime? _StartDate;
        public DateTime? StartDate
        {
            get { return _StartDate; }
            set { SetProperty(ref _StartDate, value); }
        }

        private DateTime? _EndDateTime;
        public DateTime? EndDateTime
        {
            get { return _EndDateTime; }
            set { SetProperty(ref _EndDateTime, value); }
        }

        /// <summary>
        /// VideoStart and VideoEnd are plain strings and the mapper copies them unchanged, with no
        /// parsing or format check.
        /// </summary>
        private string _VideoStart;
        public string VideoStart
        {
            get { return _VideoStart; }
            set { SetProperty(ref _VideoStart, value); }
        }

        
        private string _VideoEnd;
        public string VideoEnd
        {
            get { return _VideoEnd; }
            set { SetProperty(ref _VideoEnd, value); }
        }

        private DateTime _CreatedDate = DateTime.UtcNow;
        public DateTime CreatedDate
        {
            get { return _CreatedDate; }
            set { SetProperty(ref _CreatedDate, value); }
        }

        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { SetProperty(ref _IsActive, value); }
        }
    }

    public class PeriodMapper : MapperBase<Period, PeriodDTO>
    {
        /// <summary>
        /// Overwrites only the five mapped fields of the model passed in and returns nothing, so
        /// every other model field keeps its earlier value.
        /// </summary>
        public override void MapToModel(PeriodDTO dto, Period model)
        {
            model.MatchID = dto.MatchID;        
            model.StartDate = dto.StartDate;
            model.EndDateTime = dto.EndDateTime;
            model.VideoStart = dto.VideoStart;
            model.VideoEnd = dto.VideoEnd;     
        }

        /// <summary>
        /// Kept as an expression tree so a LINQ query provider can translate it inside a query. The
        /// =&gt; body builds a new tree on each read, and each projected DTO gets its
        /// construction-time CreatedDate and IsActive false.
        /// </summary>
        public override Expression<Func<Period, PeriodDTO>> SelectorExpression => p => new PeriodDTO
        {
            MatchID = p.MatchID,        
            StartDate = p.StartDate,
            EndDateTime = p.EndDateTime,
            VideoStart = p.VideoStart,
            VideoEnd = p.VideoEnd,         
        };
    }
}

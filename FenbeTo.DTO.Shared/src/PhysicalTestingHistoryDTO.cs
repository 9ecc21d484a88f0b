/*
 * Presents a PhysicalTestingHistory record as a change-notifying DTO that also carries a count of
 * its player tests. Each setter stores the value and calls the inherited OnPropertyChanged only
 * when the value actually differs, so assigning the same value again raises nothing. The mapper's
 * selector fills every property, including the computed PlayerTestCount, and MapToModel writes the
 * other seven back onto a record.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class PhysicalTestingHistoryDTO : BaseDTO
    {
        /// <summary>
        /// The selector derives this from the PlayerTest collection, and MapToModel never writes it
        /// back.
        /// </summary>
        private int _PlayerTestCount;
        public int PlayerTestCount
        {
            get
            {
                return this._PlayerTestCount;
            }
            set
            {
                // This early return stops OnPropertyChanged from firing when the value is
                // unchanged. For example, setting 3 twice raises one notification, not two.
                if ((this._PlayerTestCount == value))
                {
                    return;
                }
                this._PlayerTestCount = value;
                // Using nameof keeps the raised property name in step with the property if it is
                // renamed.
                this.OnPropertyChanged(nameof(this.PlayerTestCount));
            }
        }
        private int _ID;
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID == value))
                {
                    return;
                }
                this._ID = value;
                this.OnPropertyChanged(nameof(this.ID));
            }
        }
        private string _Name;
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // The comparison is ordinal, so "Squad" and "squad" count as different and raise a
                // notification. Two nulls count as equal and raise nothing.
                if (string.Equals(this._Name, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._Name = value;
                this.OnPropertyChanged(nameof(this.Name));
            }
        }
        private int _SquadID;
        public int SquadID
        {
            get
            {
                return this._SquadID;
            }
            set
            {
                if ((this._SquadID == value))
                {
                    return;
                }
                this._SquadID = value;
                this.OnPropertyChanged(nameof(this.SquadID));
            }
        }
        private DateTime _DateStarted;
        public DateTime DateStarted
        {
            get
            {
                return this._DateStarted;
            }
            set
            {
                // DateTime equality compares ticks only, so two values with the same ticks but a
                // different Kind are treated as unchanged.
                if (DateTime.Equals(this._DateStarted, value))
                {
                    return;
                }
                this._DateStarted = value;
                this.OnPropertyChanged(nameof(this.DateStarted));
            }
        }
        private DateTime? _DateEnded;
        public DateTime? DateEnded
        {
            get
            {
                return this._DateEnded;
            }
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus any date as different,
                // so clearing an end date to null does raise a notification.
                if (System.Nullable.Equals(this.DateEnded, value))
                {
                    return;
                }
                this._DateEnded = value;
                this.OnPropertyChanged(nameof(this.DateEnded));
            }
        }
        private string _AuthorID;
        public string AuthorID
        {
            get
            {
                return this._AuthorID;
            }
            set
            {
                if (string.Equals(this._AuthorID, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._AuthorID = value;
                this.OnPropertyChanged(nameof(this.AuthorID));
            }
        }
        private string _EndedByID;
        public string EndedByID
        {
            get
            {
                return this._EndedByID;
            }
            set
            {
                if (string.Equals(this._EndedByID, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._EndedByID = value;
                this.OnPropertyChanged(nameof(this.EndedByID));
            }
        }
    }

    public class PhysicalTestingHistoryMapper : MapperBase<PhysicalTestingHistory, PhysicalTestingHistoryDTO>
    {
        public override Expression<System.Func<PhysicalTestingHistory, PhysicalTestingHistoryDTO>> SelectorExpression
        {
            get
            {
                // The PlayerTest collection is counted per record through AsQueryable().Count(),
                // so the call stays a Queryable node that a query provider can translate. The
                // other seven properties are copied as they are.
                return p => new PhysicalTestingHistoryDTO
                {
                    PlayerTestCount = p.PlayerTest.AsQueryable().Count(),
                    ID = p.ID,
                    Name = p.Name,
                    SquadID = p.SquadID,
                    DateStarted = p.DateStarted,
                    DateEnded = p.DateEnded,
                    AuthorID = p.AuthorID,
                    EndedByID = p.EndedByID,
                };
            }
        }

        /// <summary>
        /// Skips PlayerTestCount because it is derived, not stored. Every other DTO property is
        /// assigned, including a null DateEnded or EndedByID.
        /// </summary>
        public override void MapToModel(PhysicalTestingHistoryDTO dto, PhysicalTestingHistory model)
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

/*
 * Holds a record with a match key, a GKActionResponse key, success and failure counts, a play mode
 * string and a timestamp as a change-tracked object. It also maps that record to and from the
 * GKActionResponseData model. Setters store a value and call PropertyModified only when it differs
 * from the current one. GKActionResponseDataMapper supplies a projection expression that builds
 * the DTO from a model. Its MapToModel method writes all seven properties back onto an existing
 * model instance.
 */
using System;

using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.DTO.Shared
{
    #region GKActionResponseDataDTO

    public partial class GKActionResponseDataDTO : BaseDTO
    {
        #region Properties
        private int m_ID;
        public int ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                if (m_ID == value)
                {
                    return;
                }
                m_ID = value;
                // The field key passed here must match this property, because it names what
                // changed.
                PropertyModified(GKActionResponseDataDTO.Fields.ID);
            }
        }

        private int m_MatchID;
        public int MatchID
        {
            get
            {
                return m_MatchID;
            }
            set
            {
                if (m_MatchID == value)
                {
                    return;
                }
                m_MatchID = value;
                PropertyModified(GKActionResponseDataDTO.Fields.MatchID);
            }
        }

        private int m_GKActionResponseID;
        public int GKActionResponseID
        {
            get
            {
                return m_GKActionResponseID;
            }
            set
            {
                if (m_GKActionResponseID == value)
                {
                    return;
                }
                m_GKActionResponseID = value;
                PropertyModified(GKActionResponseDataDTO.Fields.GKActionResponseID);
            }
        }

        /// <summary>
        /// The counts are plain ints with no lower bound. Assigning -1 is stored and reported as
        /// is.
        /// </summary>
        private int m_SuccessCount;
        public int SuccessCount
        {
            get
            {
                return m_SuccessCount;
            }
            set
            {
                if (m_SuccessCount == value)
                {
                    return;
                }
                m_SuccessCount = value;
                PropertyModified(GKActionResponseDataDTO.Fields.SuccessCount);
            }
        }

        /// <summary>
        /// Same rule as SuccessCount: no relationship to SuccessCount is enforced, and each count
        /// changes independently.
        /// </summary>
        private int m_FailedCount;
        public int FailedCount
        {
            get
            {
                return m_FailedCount;
            }
            set
            {
                if (m_FailedCount == value)
                {
                    return;
                }
                m_FailedCount = value;
                PropertyModified(GKActionResponseDataDTO.Fields.FailedCount);
            }
        }

        private string m_PlayMode;
        public string PlayMode
        {
            get
            {
                return m_PlayMode;
            }
            set
            {
                // Play mode is compared ordinally, so a casing-only change is reported.
                if (StringComparer.Ordinal.Equals(m_PlayMode, value) == true)
                {
                    return;
                }
                m_PlayMode = value;
                PropertyModified(GKActionResponseDataDTO.Fields.PlayMode);
            }
        }

        private DateTime m_DateAction;
        public DateTime DateAction
        {
            get
            {
                return m_DateAction;
            }
            set
            {
                // DateTime.Equals compares only ticks and ignores Kind. A value with equal ticks
                // but a different Kind returns early and does not replace the stored Kind.
                if (DateTime.Equals(m_DateAction, value) == true)
                {
                    return;
                }
                m_DateAction = value;
                PropertyModified(GKActionResponseDataDTO.Fields.DateAction);
            }
        }

        #endregion
    }

    public class GKActionResponseDataMapper : MapperBase<GKActionResponseData, GKActionResponseDataDTO>
    {
        public override Expression<Func<GKActionResponseData, GKActionResponseDataDTO>> SelectorExpression
        {
            get
            {
                // This is an expression tree rather than a delegate, so a LINQ provider can
                // translate the projection instead of running it in memory.
                return p => new GKActionResponseDataDTO()
                {
                    ID = p.ID,
                    MatchID = p.MatchID,
                    GKActionResponseID = p.GKActionResponseID,
                    SuccessCount = p.SuccessCount,
                    FailedCount = p.FailedCount,
                    PlayMode = p.PlayMode,
                    DateAction = p.DateAction
                };
            }
        }

        /// <summary>
        /// The passed model is modified in place and nothing is returned, so the caller must supply
        /// an existing non-null instance.
        /// </summary>
        public override void MapToModel(GKActionResponseDataDTO dto, GKActionResponseData model)
        {
            // ID is overwritten too. Mapping a DTO onto a model loaded under another key therefore
            // changes that model's key.
            model.ID = dto.ID;
            model.MatchID = dto.MatchID;
            model.GKActionResponseID = dto.GKActionResponseID;
            model.SuccessCount = dto.SuccessCount;
            model.FailedCount = dto.FailedCount;
            model.PlayMode = dto.PlayMode;
            model.DateAction = dto.DateAction;
        }
    }

    #endregion
}

/*
 * Carries a GKAction's ID and Name as a change-tracked object and maps it to and from the GKAction
 * model. Each setter returns early when the new value equals the stored one, so PropertyModified
 * is called only for a real change. GKActionMapper builds DTOs through a projection expression and
 * copies them back onto the model field by field.
 */
using System;

using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.DTO.Shared
{
    #region GKActionDTO

    public partial class GKActionDTO : BaseDTO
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
                // This is an integer comparison. On a fresh instance m_ID is 0, so setting ID = 0
                // reports nothing.
                if (m_ID == value)
                {
                    return;
                }
                m_ID = value;
                PropertyModified(GKActionDTO.Fields.ID);
            }
        }

        private string m_Name;
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                // The ordinal match is case-sensitive. Null equals null, but null and an empty
                // string differ, so setting "" over null is reported.
                if (StringComparer.Ordinal.Equals(m_Name, value) == true)
                {
                    return;
                }
                m_Name = value;
                PropertyModified(GKActionDTO.Fields.Name);
            }
        }

        #endregion
    }

    public class GKActionMapper : MapperBase<GKAction, GKActionDTO>
    {
        public override Expression<Func<GKAction, GKActionDTO>> SelectorExpression
        {
            get
            {
                return p => new GKActionDTO()
                {
                    ID = p.ID,
                    Name = p.Name
                };
            }
        }

        public override void MapToModel(GKActionDTO dto, GKAction model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
        }
    }

    #endregion
}

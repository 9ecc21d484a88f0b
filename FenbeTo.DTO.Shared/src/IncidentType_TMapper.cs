/*
 * Projects IncidentType_T rows into IncidentType_TDTO and writes DTO values back onto a model. The
 * projection also reads DocumentAvailable from the parent incident type.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
  public class IncidentType_TMapper : MapperBase<IncidentType_T, IncidentType_TDTO>
  {
    public override Expression<Func<IncidentType_T, IncidentType_TDTO>> SelectorExpression
    {
      get
      {
        return p => new IncidentType_TDTO()
        {
        ID = p.ID,
        IncidentTypeID = p.IncidentTypeID,
        LanguageID = p.LanguageID,
        Name = p.Name,
        InformationURL = p.InformationURL,
        IncidentTypeDocumentAvailable = p.IncidentType != null ? p.IncidentType.DocumentAvailable : (Boolean?)null
        };
      }
    }

    /// <summary>
    /// IncidentTypeDocumentAvailable is not copied back, since it belongs to the related
    /// IncidentType, not to this row.
    /// </summary>
    public override void MapToModel(IncidentType_TDTO dto, IncidentType_T model)
    {
        model.ID = dto.ID;
        model.IncidentTypeID = dto.IncidentTypeID;
        model.LanguageID = dto.LanguageID;
        model.Name = dto.Name;
        model.InformationURL = dto.InformationURL;
    }
  }
  }

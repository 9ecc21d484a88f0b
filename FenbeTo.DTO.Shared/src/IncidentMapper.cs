/*
 * Maps incidents to IncidentDTO for reads and copies DTO edits back onto an Incident model. The
 * read side flattens the incident type, player and reporter into the DTO. The write side copies
 * only the incident's own columns, so names, image URLs and document availability set on a DTO
 * never reach the model.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
namespace FenbeTo.DTO.Shared
{
  public class IncidentMapper : MapperBase<Incident, IncidentDTO>
  {
    public override Expression<Func<Incident, IncidentDTO>> SelectorExpression
    {
      get
      {
        // Each navigation property is null-checked, so a missing type, player or reporter yields
        // null fields instead of a NullReferenceException when the expression is compiled and run
        // in memory.
        return p => new IncidentDTO()
        {
        ID = p.ID,
        IncidentTypeID = p.IncidentTypeID,
        IncidentDate = p.IncidentDate,
        Description = p.Description,
        AcademyID = p.AcademyID,
        ReportedByID = p.ReportedByID,
        PlayerID = p.PlayerID,
        SessionID = p.SessionID,
        IncidentTypeDocumentAvailable = p.IncidentType != null ? p.IncidentType.DocumentAvailable : (Boolean?)null,
        PlayerFirstName = p.Player != null ? p.Player.FirstName : null,
        PlayerLastName = p.Player != null ? p.Player.LastName : null,
        PlayerImageURL = p.Player != null ? p.Player.ImageURL : null,
        ReporterFirstName = p.Reporter != null ? p.Reporter.FirstName : null,
        ReporterLastName = p.Reporter != null ? p.Reporter.LastName : null,
        ReporterImageURL = p.Reporter != null ? p.Reporter.ImageURL : null
        };
      }
    }

    public override void MapToModel(IncidentDTO dto, Incident model)
    {
        model.ID = dto.ID;
        model.IncidentTypeID = dto.IncidentTypeID;
        model.IncidentDate = dto.IncidentDate;
        model.Description = dto.Description;
        model.AcademyID = dto.AcademyID;
        model.ReportedByID = dto.ReportedByID;
        model.PlayerID = dto.PlayerID;
        model.SessionID = dto.SessionID;
    }
  }
  }

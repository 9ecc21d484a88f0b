/*
 * Flat, untracked data object for an incident. It carries the incident's key fields plus the
 * incident type, player and reporter details that IncidentMapper's projection copies from related
 * entities.
 */
using System;

namespace FenbeTo.DTO.Shared
{
  public class IncidentDTO
  {
    public String IncidentTypeName { get; set; }
    public String IncidentTypeDocumentURL { get; set; }
    public int ID { get; set; }
    public int IncidentTypeID { get; set; }
    public DateTime IncidentDate { get; set; }
    public String Description { get; set; }
    public Nullable<int> AcademyID { get; set; }
    public String ReportedByID { get; set; }
    public String PlayerID { get; set; }
    public int SessionID { get; set; }
    /// <summary>
    /// Null when the incident has no incident type, because the projection yields null in that
    /// case.
    /// </summary>
    public Nullable<Boolean> IncidentTypeDocumentAvailable { get; set; }
    public String PlayerFirstName { get; set; }
    public String PlayerLastName { get; set; }
    public String PlayerImageURL { get; set; }
    public String ReporterFirstName { get; set; }
    public String ReporterLastName { get; set; }
    public String ReporterImageURL { get; set; }
    
    }
  }

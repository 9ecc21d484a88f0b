/*
 * Data object for a per-language incident type row. It also carries the parent type's document
 * flag, which is null when that type is missing.
 */
using System;

namespace FenbeTo.DTO.Shared
{
  public class IncidentType_TDTO
  {
    public int ID { get; set; }
    public int IncidentTypeID { get; set; }
    public int LanguageID { get; set; }
    public String Name { get; set; }
    public String InformationURL { get; set; }
    public Nullable<Boolean> IncidentTypeDocumentAvailable { get; set; }

    
    }
  }

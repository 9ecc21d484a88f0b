/*
 * Change-tracking data object for a GK response: each setter skips an unchanged value; otherwise
 * it stores the value, sets HasChanges and clears that property's error.
 */
using System;

namespace FenbeTo.DTO.Shared
{
  public class GKResponseDTO : BaseDTO
  {
    private Int32 _id;
    public Int32 ID
    {
        get { return _id; }
        set { if (_id == value) return; _id = value; HasChanges = true; ClearPropertyError(nameof(ID)); }
    }

    private String _name;
    public String Name
    {
        get { return _name; }
        set { if (String.Equals(_name, value, StringComparison.Ordinal)) return; _name = value; HasChanges = true; ClearPropertyError(nameof(Name)); }
    }

    
    }
  }

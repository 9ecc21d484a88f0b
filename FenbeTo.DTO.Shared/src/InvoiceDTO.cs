/*
 * Change-tracking data object for an invoice, built on BaseDTO. Every property setter follows one
 * pattern: if the new value equals the stored one, it returns at once and leaves HasChanges and
 * any property error untouched; otherwise it stores the value, sets HasChanges to true and calls
 * ClearPropertyError with that property's name. No setter ever sets HasChanges back to false, so
 * re-entering the original value still leaves the object marked as changed.
 */
using System;

namespace FenbeTo.DTO.Shared
{
  public class InvoiceDTO : BaseDTO
  {
    private Int32 _id;
    public Int32 ID
    {
        get { return _id; }
        // Comparing first makes assigning the same ID, e.g. 5 over 5, a no-op that does not mark
        // the invoice as changed.
        set { if (_id == value) return; _id = value; HasChanges = true; ClearPropertyError(nameof(ID)); }
    }

    private String _name;
    public String Name
    {
        get { return _name; }
        // Ordinal comparison is case-sensitive, so "abc" over "ABC" counts as a change; null over
        // null is equal, but "" over null is a change.
        set { if (String.Equals(_name, value, StringComparison.Ordinal)) return; _name = value; HasChanges = true; ClearPropertyError(nameof(Name)); }
    }

    private String _shortDescription;
    public String ShortDescription
    {
        get { return _shortDescription; }
        set { if (String.Equals(_shortDescription, value, StringComparison.Ordinal)) return; _shortDescription = value; HasChanges = true; ClearPropertyError(nameof(ShortDescription)); }
    }

    private String _notes;
    public String Notes
    {
        get { return _notes; }
        set { if (String.Equals(_notes, value, StringComparison.Ordinal)) return; _notes = value; HasChanges = true; ClearPropertyError(nameof(Notes)); }
    }

    private Decimal _amount;
    public Decimal Amount
    {
        get { return _amount; }
        // Decimal equality ignores trailing zeros, so setting 10.00 when 10.0 is stored returns
        // early and keeps the stored 10.0 with its old scale.
        set { if (Decimal.Equals(_amount, value)) return; _amount = value; HasChanges = true; ClearPropertyError(nameof(Amount)); }
    }

    private Boolean _isActive;
    public Boolean IsActive
    {
        get { return _isActive; }
        // Booleans compare with ==, so toggling true to false and back to true still leaves
        // HasChanges true.
        set { if (_isActive == value) return; _isActive = value; HasChanges = true; ClearPropertyError(nameof(IsActive)); }
    }

    private String _authorId;
    public String AuthorID
    {
        get { return _authorId; }
        set { if (String.Equals(_authorId, value, StringComparison.Ordinal)) return; _authorId = value; HasChanges = true; ClearPropertyError(nameof(AuthorID)); }
    }

    private DateTime _dateCreated;
    public DateTime DateCreated
    {
        get { return _dateCreated; }
        // DateTime.Equals compares ticks only, so a value that differs just in Kind (Utc versus
        // Local with the same ticks) is treated as unchanged.
        set { if (DateTime.Equals(_dateCreated, value)) return; _dateCreated = value; HasChanges = true; ClearPropertyError(nameof(DateCreated)); }
    }

    private Int32 _numberOfDaysDue;
    public Int32 NumberOfDaysDue
    {
        get { return _numberOfDaysDue; }
        set { if (_numberOfDaysDue == value) return; _numberOfDaysDue = value; HasChanges = true; ClearPropertyError(nameof(NumberOfDaysDue)); }
    }

    private Int32 _academyId;
    public Int32 AcademyID
    {
        get { return _academyId; }
        set { if (_academyId == value) return; _academyId = value; HasChanges = true; ClearPropertyError(nameof(AcademyID)); }
    }

    private Boolean _completed;
    public Boolean Completed
    {
        get { return _completed; }
        set { if (_completed == value) return; _completed = value; HasChanges = true; ClearPropertyError(nameof(Completed)); }
    }

    private Boolean _isRecurring;
    public Boolean IsRecurring
    {
        get { return _isRecurring; }
        set { if (_isRecurring == value) return; _isRecurring = value; HasChanges = true; ClearPropertyError(nameof(IsRecurring)); }
    }

    private Int32 _lengthInMonths;
    public Int32 LengthInMonths
    {
        get { return _lengthInMonths; }
        set { if (_lengthInMonths == value) return; _lengthInMonths = value; HasChanges = true; ClearPropertyError(nameof(LengthInMonths)); }
    }

    private Int32 _dayOfTheMonth;
    public Int32 DayOfTheMonth
    {
        get { return _dayOfTheMonth; }
        set { if (_dayOfTheMonth == value) return; _dayOfTheMonth = value; HasChanges = true; ClearPropertyError(nameof(DayOfTheMonth)); }
    }

    private Boolean _entireSquad;
    public Boolean EntireSquad
    {
        get { return _entireSquad; }
        set { if (_entireSquad == value) return; _entireSquad = value; HasChanges = true; ClearPropertyError(nameof(EntireSquad)); }
    }

    private Int32? _squadId;
    public Int32? SquadID
    {
        get { return _squadId; }
        // Nullable equality: null over null is equal, while null over 0 or 0 over null counts as a
        // change.
        set { if (_squadId == value) return; _squadId = value; HasChanges = true; ClearPropertyError(nameof(SquadID)); }
    }

    private Int32? _parentInvoiceId;
    public Int32? ParentInvoiceID
    {
        get { return _parentInvoiceId; }
        // Same nullable rule as SquadID: null and any number are unequal.
        set { if (_parentInvoiceId == value) return; _parentInvoiceId = value; HasChanges = true; ClearPropertyError(nameof(ParentInvoiceID)); }
    }

    private String _squadName;
    public String SquadName
    {
        get { return _squadName; }
        // SquadName and SquadDescription use the same case-sensitive ordinal check as Name.
        set { if (String.Equals(_squadName, value, StringComparison.Ordinal)) return; _squadName = value; HasChanges = true; ClearPropertyError(nameof(SquadName)); }
    }

    private String _squadDescription;
    public String SquadDescription
    {
        get { return _squadDescription; }
        set { if (String.Equals(_squadDescription, value, StringComparison.Ordinal)) return; _squadDescription = value; HasChanges = true; ClearPropertyError(nameof(SquadDescription)); }
    }

    }
  }

/*
 * Carries one gamification history record, with its name, squad, start and optional end date,
 * author and ender IDs, and a count of player entries. Setters skip unchanged values and otherwise
 * pass the property name to __MarkDirty. GamificationHistoryMapper fills it from the model.
 */
using FenbeTo.Core.Utilities.Annotations;
using System;

namespace FenbeTo.DTO.Shared
{
	public class GamificationHistoryDTO : BaseDTO
	{
		[HideForSerialization]
		private int _PlayerGamificationCount;
		public int PlayerGamificationCount
		{
			get { return (_PlayerGamificationCount); }
			// Filled by the mapper from the model's PlayerGamification collection and not copied
			// back by MapToModel, so setting it has no effect on the model.
			set { if (_PlayerGamificationCount == value) { return; } _PlayerGamificationCount = value; __MarkDirty(nameof(PlayerGamificationCount)); }
		}

		[HideForSerialization]
		private int _ID;
		public int ID
		{
			get { return (_ID); }
			set { if (_ID == value) { return; } _ID = value; __MarkDirty(nameof(ID)); }
		}

		[HideForSerialization]
		private string _Name;
		public string Name
		{
			get { return (_Name); }
			set { if (string.Equals(_Name, value, StringComparison.Ordinal)) { return; } _Name = value; __MarkDirty(nameof(Name)); }
		}

		[HideForSerialization]
		private int _SquadID;
		public int SquadID
		{
			get { return (_SquadID); }
			set { if (_SquadID == value) { return; } _SquadID = value; __MarkDirty(nameof(SquadID)); }
		}

		[HideForSerialization]
		private DateTime _DateStarted;
		public DateTime DateStarted
		{
			get { return (_DateStarted); }
			// DateTime equality compares ticks only, so a value with the same ticks but a
			// different Kind counts as unchanged and is neither stored nor marked dirty.
			set { if (DateTime.Equals(_DateStarted, value)) { return; } _DateStarted = value; __MarkDirty(nameof(DateStarted)); }
		}

		/// <summary>
		/// Null means no end date has been recorded.
		/// </summary>
		[HideForSerialization]
		private DateTime? _DateEnded;
		public DateTime? DateEnded
		{
			get { return (_DateEnded); }
			// Compares through the DateEnded getter, which returns _DateEnded. Null to null is
			// equal, while null to a date or a date to null marks the property dirty.
			set { if (Nullable.Equals(DateEnded, value)) { return; } _DateEnded = value; __MarkDirty(nameof(DateEnded)); }
		}

		[HideForSerialization]
		private string _AuthorID;
		public string AuthorID
		{
			get { return (_AuthorID); }
			set { if (string.Equals(_AuthorID, value, StringComparison.Ordinal)) { return; } _AuthorID = value; __MarkDirty(nameof(AuthorID)); }
		}

		[HideForSerialization]
		private string _EndedByID;
		public string EndedByID
		{
			get { return (_EndedByID); }
			set { if (string.Equals(_EndedByID, value, StringComparison.Ordinal)) { return; } _EndedByID = value; __MarkDirty(nameof(EndedByID)); }
		}
    }
}

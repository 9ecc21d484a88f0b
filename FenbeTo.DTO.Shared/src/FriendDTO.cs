/*
 * Holds one friend or group entry for transfer. Each setter returns early when the new value
 * equals the stored one, and otherwise stores it and passes the property's name to __MarkDirty
 * from BaseDTO, so only real changes are reported.
 */
using FenbeTo.Core.Utilities.Annotations;
using System;

namespace FenbeTo.DTO.Shared
{
	public class FriendDTO : BaseDTO
	{
		[HideForSerialization]
		private int _ID;
		public int ID
		{
			get { return (_ID); }
			// Assigning the same ID again does nothing, so repeated writes never reach
			// __MarkDirty.
			set { if (_ID == value) { return; } _ID = value; __MarkDirty(nameof(ID)); }
		}

		[HideForSerialization]
		private bool _IsGroup;
		public bool IsGroup
		{
			get { return (_IsGroup); }
			set { if (_IsGroup == value) { return; } _IsGroup = value; __MarkDirty(nameof(IsGroup)); }
		}

		[HideForSerialization]
		private string _Name;
		public string Name
		{
			get { return (_Name); }
			// Ordinal comparison means "Bob" to "bob" counts as a change and marks Name dirty,
			// while null to null does not.
			set { if (string.Equals(_Name, value, StringComparison.Ordinal)) { return; } _Name = value; __MarkDirty(nameof(Name)); }
		}

		[HideForSerialization]
		private string _Image;
		public string Image
		{
			get { return (_Image); }
			set { if (string.Equals(_Image, value, StringComparison.Ordinal)) { return; } _Image = value; __MarkDirty(nameof(Image)); }
		}

		[HideForSerialization]
		private string _FriendID;
		public string FriendID
		{
			get { return (_FriendID); }
			set { if (string.Equals(_FriendID, value, StringComparison.Ordinal)) { return; } _FriendID = value; __MarkDirty(nameof(FriendID)); }
		}
    }
}

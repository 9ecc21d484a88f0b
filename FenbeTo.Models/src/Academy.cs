/*
 * Maps an academy row for Entity Framework: settings and contact details, foreign keys to address,
 * language, academy type, whitelabeller and sport, and collections of the records that point back
 * at it. Each ForeignKey attribute names the navigation property in this class that its key feeds,
 * so renaming either side without the other breaks the mapping. The collections have no
 * initializers, so they are null on a new instance until EF loads them or the caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class Academy
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		public string Name { get; set; }
		public string EmailAddress { get; set; }
		public string Telephone { get; set; }
		/// <summary>
		/// The key is nullable, so an academy can exist without an address, and Address is then
		/// null.
		/// </summary>
		[ForeignKey("Address")]
		public Nullable<int> AddressID { get; set; }
		public bool IsActive { get; set; }
		public string SMSName { get; set; }
		public Nullable<System.DateTime> DateCreated { get; set; }
		public string ReferenceAlias { get; set; }
		public string SubDomain { get; set; }
		[ForeignKey("Language")]
		public int LanguageID { get; set; }
		public int? GamificationInterval { get; set; }
		public int? PhysicalTestingInterval { get; set; }
		/// <summary>
		/// Nothing in this class keeps the next dates in step with the interval fields; the four
		/// values are stored independently.
		/// </summary>
		public DateTime? NextGamificationDate { get; set; }
		public DateTime? NextPhysicalTestingDate { get; set; }
		public UserAddress Address { get; set; }
		[MaxLength(500)]
		public string Image { get; set; }
		public bool? IsSMSActive { get; set; }
		public string PlayerCardTemplate { get; set; }
		public string CoachCardTemplate { get; set; }
		public bool IsEducationAcademy { get; set; }
		[ForeignKey("AcademyType")]
		public int AcademyTypeID { get; set; }
		public AcademyType AcademyType  { get; set; }
		[ForeignKey("Whitelabeller")]
		public int? WhitelabellerID { get; set; }
		public Language Language { get; set; }
		public Whitelabeller Whitelabeller { get; set; }
		/// <summary>
		/// DefaultValue from System.ComponentModel does not set the C# starting value, so a new
		/// Academy still has SportID 0 until it is assigned.
		/// </summary>
		[ForeignKey("Sport")]
		[DefaultValue(1)]
		public int SportID { get; set; }
		public Sport Sport { get; set; }
		[DefaultValue(false)]
		public bool IsLeague { get; set; }
		public string Currency { get; set; }
		public string StripeSecretKey { get; set; }
		public string StripePublishableKey { get; set; }
		public string StripeAccountID { get; set; }
		public double? StripeUsePercentage { get; set; }
		public double? LiveStreamingExtraPercentage { get; set; }
		public double? LiveStreamingAddedFee { get; set; }
		public double? TicketExtraPercentage { get; set; }

		public double? TicketAddedFee { get; set; }

		/// <summary>
		/// As with SportID, a new instance starts with false here despite the attribute, so code
		/// that creates academies must set it itself.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowAcademyToOverrunStream { get; set; }
		public bool UseMBO { get; set; }
		public ICollection<Squad> Squads { get; set; }
		public ICollection<Activity> Activities { get; set; }
		public ICollection<ApplicationUser> Users { get; set; }
		public ICollection<Event> Events { get; set; }
		public ICollection<Gallery> Gallery { get; set; }
		public ICollection<Location> Location { get; set; }
		public ICollection<CoachRegistered> Managers { get; set; }
		public ICollection<NewsArticle> NewsArticle { get; set; }
		public ICollection<PlayerRegistered> Players { get; set; }
		public ICollection<TransferWindow> TransferWindow { get; set; }
		public ICollection<WearableQueue> WearableQueue { get; set; }
		public ICollection<Division> Divisions { get; set; }

	}
}

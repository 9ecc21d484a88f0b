/*
 * Extends the ASP.NET Core Identity user with profile fields, optional links to an address,
 * academy and language, and a collection for each relationship that other entities hold to a user.
 * Where another entity points at ApplicationUser through more than one navigation, such as Author
 * and Manager, InverseProperty names the navigation on that entity that each collection pairs
 * with. Without it, EF Core cannot tell those relationships apart. Collections without the
 * attribute are paired by convention, and all of them stay null until loaded or assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Identity;


namespace FenbeTo.Models
{
	public class ApplicationUser : IdentityUser<string>
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public override string Id { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public DateTime JoinDate { get; set; }
		public string MobileNumber { get; set; }
		public string HomeTelephone { get; set; }
		public DateTime? DateOfBirth { get; set; }
		[ForeignKey("UserAddress")]
		public int? AddressID { get; set; }
		/// <summary>
		/// The database assigns UniqueReference on insert and EF reads it back after saving, so a
		/// new user has no meaningful value here until it is saved.
		/// </summary>
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public int UniqueReference { get; set; }
		/// <summary>
		/// The academy and language keys are nullable, so a user can exist without either, and
		/// Academy and Language are then null.
		/// </summary>
		[ForeignKey("Academy")]
		public int? AcademyID { get; set; }
		[ForeignKey("Language")]
		public int? LanguageID { get; set; }
		[MaxLength(500)]
		public string ImageURL { get; set; }
		public bool IsActive { get; set; }
		public bool? IsDeleted { get; set; }
		public bool? PushEnabled { get; set; }
		public bool IsPublicProfile { get; set; }
		public string StripeCustomerID { get; set; }
		public UserAddress UserAddress { get; set; }
		 public Academy Academy { get; set; }
		 public Language Language { get; set; }
		 public ICollection<Activity> Activities { get; set; }
		 public ICollection<Attendance> Attendance { get; set; }
		 public ICollection<CoachCertificate> CoachCertificates { get; set; }
		/// <summary>
		/// DeliveredSession has two user navigations, Author and Manager, and these attributes send
		/// each one to its own collection here.
		/// </summary>
		[InverseProperty("Author")]
		public ICollection<DeliveredSession> DaySessioncreatedByNavigation { get; set; }
		[InverseProperty("Manager")]
		public ICollection<DeliveredSession> DaySessionmanager { get; set; }
		[InverseProperty("Author")]
		public ICollection<Event> Events { get; set; }
		public ICollection<EventsRSVP> EventsRSVP { get; set; }
		/// <summary>
		/// The attribute pairs this collection with the navigation named RequestedFriend on
		/// Friendship; changing either side breaks the mapping.
		/// </summary>
		[InverseProperty("RequestedFriend")]
		public ICollection<Friendship> ReceivedFriendRequests { get; set; }
		/// <summary>
		/// Pairs with the navigation named REquestingFriend on Friendship, so the string must name
		/// that property exactly as it is spelled there.
		/// </summary>
		[InverseProperty("REquestingFriend")]
		public ICollection<Friendship> SentFriendRequests { get; set; }
		public ICollection<Gallery> Gallery { get; set; }
		public ICollection<GameStatRecord> GameStatRecord { get; set; }
		/// <summary>
		/// GamificationHistory links users through EndedByUser and Author, and the collection names
		/// here do not match those attribute names, so go by the attribute.
		/// </summary>
		[InverseProperty("EndedByUser")]
		public ICollection<GamificationHistory> GamificationHistoryendedByNavigation { get; set; }
		[InverseProperty("Author")]
		public ICollection<GamificationHistory> GamificationHistorystartedByNavigation { get; set; }
		public ICollection<GroupMembers> GroupMembers { get; set; }
		/// <summary>
		/// Incident links a user both as Player and as Reporter, and each link gets its own
		/// collection.
		/// </summary>
		[InverseProperty("Player")]
		public ICollection<Incident> Incidentsplayer { get; set; }
		[InverseProperty("Reporter")]
		public ICollection<Incident> IncidentsreportedByNavigation { get; set; }
		public ICollection<CoachSquad> ManagerAcademy { get; set; }
		public ICollection<CoachInformation> ManagersInfo { get; set; }
		[InverseProperty("InsertedBy")]
		public ICollection<MatchCards> MatchCardsinsertedByNavigation { get; set; }
		[InverseProperty("Player")]
		public ICollection<MatchCards> MatchCardsplayer { get; set; }
		public ICollection<MatchPlayer> MatchPlayers { get; set; }
		/// <summary>
		/// MatchScorer refers to users in three ways, Author, Player and GoalAssist, so each needs
		/// its own attribute and collection.
		/// </summary>
		[InverseProperty("Author")]
		public ICollection<MatchScorer> MatchScorersinsertedByNavigation { get; set; }
		[InverseProperty("Player")]
		public ICollection<MatchScorer> MatchScorersplayer { get; set; }
		[InverseProperty("GoalAssist")]
		public ICollection<MatchScorer> MatchScorersAssist { get; set; }
		/// <summary>
		/// Matches holds the Match rows whose Author is this user, and MenOfTheMatches holds those
		/// that name this user as ManOfTheMatch.
		/// </summary>
		[InverseProperty("Author")]
		public ICollection<Match> Matches { get; set; }
		[InverseProperty("ManOfTheMatch")]
		public ICollection<Match> MenOfTheMatches { get; set; }
		public ICollection<MessageGroup> MessageGroups { get; set; }
		public ICollection<NewsArticle> NewsArticle { get; set; }
		public ICollection<NewsComments> NewsComments { get; set; }
		public ICollection<NewsLikes> NewsLikes { get; set; }
		/// <summary>
		/// ParentPlayers joins two users, so one user can appear as Parent in one collection and as
		/// Player in the other.
		/// </summary>
		[InverseProperty("Parent")]
		public ICollection<ParentPlayers> ParentPlayersparent { get; set; }
		[InverseProperty("Player")]
		public ICollection<ParentPlayers> ParentPlayersplayer { get; set; }
		[InverseProperty("EndedBy")]
		public ICollection<PhysicalTestingHistory> PhysicalTestingHistoryendedByNavigation { get; set; }
		[InverseProperty("StartedBy")]
		public ICollection<PhysicalTestingHistory> PhysicalTestingHistorystartedByNavigation { get; set; }
		public ICollection<PlayerSquad> PlayerAcademy { get; set; }
		public ICollection<PlayerSquadHistory> PlayerAcademyHistory { get; set; }
		public ICollection<PlayerAwards> PlayerAwards { get; set; }
		public ICollection<PlayerGamification> PlayerGamification { get; set; }
		public ICollection<PlayerGrading> PlayerGrading { get; set; }
		public ICollection<PlayerQuestion> PlayerQuestion { get; set; }
		public ICollection<PlayerTest> PlayerTest { get; set; }
		public ICollection<PlayersInfo> PlayersInfo { get; set; }
		public ICollection<PreparedSession> PreparedSession { get; set; }
		[InverseProperty("EndedBy")]
		public ICollection<QuestionnaireHistory> QuestionnaireHistoryendedByNavigation { get; set; }
		[InverseProperty("Author")]
		public ICollection<QuestionnaireHistory> QuestionnaireHistorystartedByNavigation { get; set; }
		public ICollection<SessionReview> SessionReview { get; set; }
		public ICollection<Support> Support { get; set; }
		[InverseProperty("Author")]
		public ICollection<TransferRecord> TransferRecordauthor { get; set; }
		[InverseProperty("Player")]
		public ICollection<TransferRecord> TransferRecordplayer { get; set; }
		public ICollection<TransferWindow> TransferWindow { get; set; }
		public ICollection<WearablePodsPlayers> WearablePodsPlayers { get; set; }
		public ICollection<WearableUpload> WearableUpload { get; set; }
		/// <summary>
		/// InvoiceRecipient keeps PaidBy and Recipient as separate links, so when the two are
		/// different users, each one sees the row in a different collection.
		/// </summary>
		[InverseProperty("PaidBy")]
		public ICollection<InvoiceRecipient> InvoicesPaid { get; set; }
		[InverseProperty("Recipient")]
		public ICollection<InvoiceRecipient> InvoicesReceived { get; set; }
		[InverseProperty("SharedByUser")]
		public ICollection<SharedSession> SharedSessions { get; set; }
		[InverseProperty("SharedWithUser")]
		public ICollection<SharedSession> ReceivedSessions { get; set; }
		/// <summary>
		/// BlockingUsers holds BlockList rows whose User is this user, and BlockedUsers holds rows
		/// whose BlockedUser is this user.
		/// </summary>
		[InverseProperty("User")]
		public ICollection<BlockList> BlockingUsers { get; set; }
		[InverseProperty("BlockedUser")]
		public ICollection<BlockList> BlockedUsers { get; set; }
	}
}

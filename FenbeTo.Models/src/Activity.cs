/*
 * Maps a coaching activity: descriptive text, optional pitch sizes and media links, required links
 * to an age group and an academy, and optional links to an author and a sub-category. The drawn
 * elements, the ActivityPlan_T rows and the session records that use the activity hang off it as
 * collections. IsDeleted and IsActive are plain columns, and nothing in this class filters deleted
 * rows out of queries.
 */
using FenbeTo.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace FenbeTo.Models
{
	public class Activity
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		public string Name { get; set; }
		public string PracticeURL { get; set; }
		public int? AbilityLevel { get; set; }
		[ForeignKey("AgeGroup")]
		public int AgeGroupID { get; set; }
		public int? NumberOfPlayers { get; set; }
		public string ActivityNeeds { get; set; }
		public string EquipmentNeeds { get; set; }
		public string HealthAndSafetyIssues { get; set; }
		/// <summary>
		/// AuthorID is a string because it keys ApplicationUser, whose Id is a string, and a null
		/// value leaves the activity without an author.
		/// </summary>
		[ForeignKey("Author")]
		public string AuthorID { get; set; }
		public DateTime DateCreated { get; set; }
		public int Availability { get; set; }
		public string Organisation { get; set; }
		public string Detail { get; set; }
		public string KeyCoachingPoint { get; set; }
		/// <summary>
		/// The sub-category key is nullable, but the age group and academy keys are non-nullable
		/// ints, so both relationships are required.
		/// </summary>
		[ForeignKey("SessionSubCategory")]
		public int? SessionSubCategoryID { get; set; }
		public bool? IsActive { get; set; }
		public bool Editable { get; set; }
		public int? PitchWidth { get; set; }
		public int? PitchHeight { get; set; }
		public DateTime? DateLastModified { get; set; }
		[ForeignKey("Academy")]
		public int AcademyID { get; set; }
		public bool IsDeleted { get; set; }
		public string VideoLink { get; set; }
		public string ConfigureToken { get; set; }
		public string AnimationUrl { get; set; }
		public string AnimationGif { get; set; }
		public AgeGroup AgeGroup { get; set; }
		public Academy Academy  { get; set; }
		public ApplicationUser Author { get; set; }
		public SessionSubCategory SessionSubCategory { get; set; }
		public ICollection<ActivityElements> ActivityElements { get; set; }
		public ICollection<ActivityPlan_T> ActivityPlan_T { get; set; }
		public ICollection<PreparedSessionPractice> PreparedSessionPracticeList { get; set; }
		public ICollection<DeliveredSessionPractice> Sessions { get; set; }
	}
}

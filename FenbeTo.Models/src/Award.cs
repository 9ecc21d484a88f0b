/*
 * Maps an award with optional value bounds, icon paths, an optional gamification category and a
 * sport, along with its attribute links, its Award_T rows and the awards granted to players.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenbeTo.Models;
namespace FenbeTo.Models
{
	public class Award
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		public int? MinimumValue { get; set; }
		public int? MaximumValue { get; set; }
		public string IconV1 { get; set; }
		public string IconV2 { get; set; }
		public string PlaceholderIcon { get; set; }
		/// <summary>
		/// The attribute names the navigation awardCategory as it is spelled below, so renaming
		/// that property without changing the string breaks the link.
		/// </summary>
		[ForeignKey("awardCategory")]
		public int? GamificationCategoryID { get; set; }
		[ForeignKey("Sport")]
		[DefaultValue(1)]
		public int SportID { get; set; }
		public Sport Sport { get; set; }
		public GamificationCategory awardCategory { get; set; }

		public ICollection<AwardsAttributes> AwardsAttributes { get; set; }



		public ICollection<Award_T> Awards_T { get; set; }
		public ICollection<PlayerAwards> PlayerAwards { get; set; }
	}
}

/*
 * Joins an award to a gamification sub-category, with one of each per row through required keys;
 * the ForeignKey strings refer to the lower-case navigation names below.
 */
using FenbeTo.Models;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class AwardsAttributes
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		[ForeignKey("award")]
		public int AwardID { get; set; }
		[ForeignKey("gamificationSubCategory")]
		public int GamificationSubCategoryID { get; set; }
		
	
		
		public Award award { get; set; }
		public GamificationSubCategory gamificationSubCategory { get; set; }
	}
}

/*
 * Maps an age group with its display order, optional score bounds and base score, and its sport,
 * along with the squads, activities and grading groups attached to it.
 */
using FenbeTo.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class AgeGroup
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		public string Name { get; set; }
		public Nullable<System.DateTime> DateCreated { get; set;}
		/// <summary>
		/// The score bounds are separate nullable columns, and nothing here checks that
		/// MinimumScore is not above MaximumScore.
		/// </summary>
		public Nullable<int> MinimumScore { get; set; }
		public Nullable<int> MaximumScore { get; set; }
		public Nullable<int> BaseScore { get; set; }
		public int Order { get; set; }
		[ForeignKey("Sport")]
		[DefaultValue(1)]
		public int SportID { get; set; }
		public Sport Sport { get; set; }
		public ICollection<Squad> Squads { get; set; }
		 public ICollection<Activity> Activities { get; set; }
		public ICollection<GradingGroup> GradingGroups { get; set; }

	}
}

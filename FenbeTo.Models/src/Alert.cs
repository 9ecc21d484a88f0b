/*
 * Maps an alert raised for one user within an academy, holding a priority, a category type taken
 * from the DTO layer, a record ID and a resolved flag.
 */
using FenbeTo.DTO.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class Alert
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public int ID { get; set; }
		[ForeignKey("Academy")]
		public int AcademyID { get; set; }
		[MaxLength(128)]
		[ForeignKey("Recipient")]
		public string RecipientID { get; set; }
		/// <summary>
		/// Unlike the DefaultValue attributes on other entities, this initializer does run, so a
		/// new Alert starts with Priority 1.
		/// </summary>
		public int Priority { get; set; } = 1;
		public bool ParentCanSee { get; set; }
		public string Name { get; set; }
		public string Image { get; set; }
		public int RecordID { get; set; }
		public AlertCategory Category { get; set; }
		public bool IsResolved { get; set; }
		public DateTime DateCreated { get; set; }
		public ApplicationUser Recipient { get; set; }
		public Academy Academy { get; set; }
	}
}

/*
 * Records whether one player was present at one delivered session, with a free-text reason for an
 * absence.
 */
using FenbeTo.Models;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class Attendance
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		/// <summary>
		/// The key's name does not follow the DeliveredSession navigation, so this attribute is the
		/// only thing that links SessionID to it.
		/// </summary>
		[ForeignKey("DeliveredSession")]
		public int SessionID { get; set; }
		[ForeignKey("Player")]
		public string PlayerID { get; set; }
		public bool IsPresent { get; set; }
		public string AbsentReason { get; set; }

		public DeliveredSession DeliveredSession  { get; set; }
		public ApplicationUser Player { get; set; }




	}
}

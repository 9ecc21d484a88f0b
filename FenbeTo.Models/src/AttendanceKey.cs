/*
 * Attendance status defined by an academy, with a name, a short code of at most two characters and
 * a present flag, used by classroom attendance rows for the morning and the afternoon.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class AttendanceKey
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public int ID { get; set; }
		[ForeignKey("Academy")]
		public int AcademyID { get; set; }
		public string Name { get; set; }
		[MaxLength(2)]
		public string ShortName { get; set; }
		public bool IsPresent { get; set; }
		public Academy Academy { get; set; }

		/// <summary>
		/// ClassRoomAttendance points here twice, through StatusAM and StatusPM, so each inverse is
		/// named to keep the two relationships apart.
		/// </summary>
		[InverseProperty("StatusAM")]
		public System.Collections.Generic.ICollection<ClassRoomAttendance> MorningAttendances { get; set; }

		[InverseProperty("StatusPM")]
		public System.Collections.Generic.ICollection<ClassRoomAttendance> AfternoonAttendances { get; set; }
	}
}

/*
 * One drawn shape belonging to an activity, stored as position, size, rotation, arrow endpoints
 * and fill colour.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class ActivityElements
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		[ForeignKey("Activity")]
		public int ActivityID { get; set; }
		public string Position { get; set; }
		/// <summary>
		/// Type is a bare int, and no enum or lookup entity backs it in this class.
		/// </summary>
		public int Type { get; set; }
		public Nullable < double> Width { get; set; }
		public Nullable <double> Height { get; set; }
		public Nullable <double> Rotation { get; set; }
		public string ArrowDirection { get; set; }
		public string StartPoint { get; set; }
		public string EndPoint { get; set; }
		public string FillColor { get; set; }
		public int? DrillElementID { get; set; }
		public Activity Activity { get; set; }
	}
}

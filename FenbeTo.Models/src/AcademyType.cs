/*
 * Lookup entity for academy types, with a database-generated key and the academies that reference
 * it through AcademyTypeID.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
	public class AcademyType
	{
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public int ID { get; set; }
		public string Name { get; set; }
		public ICollection<Academy> Academies { get; set; }
	}
}

/*
 * A named category that Sport rows may point to through SportTypeID; the database assigns its ID.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SportType
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
    }
}

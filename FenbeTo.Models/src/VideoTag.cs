/*
 * A named video tag owned by one academy; the initializer makes new tags editable unless set
 * otherwise.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class VideoTag
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsEditable { get; set; } = true;

        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }
    }
}

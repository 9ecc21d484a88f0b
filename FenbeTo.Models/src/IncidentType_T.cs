/*
 * Per-language row for an IncidentType that gives its Name and an InformationURL. Both keys are
 * required, matching the IncidentType.IncidentType_T and Language.IncidentType_T collections.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class IncidentType_T
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("IncidentType")]
        public int IncidentTypeID { get; set; }

        [ForeignKey("Language")]
        public int LanguageID { get; set; }

        public string Name { get; set; }

        public string InformationURL { get; set; }

        public IncidentType IncidentType { get; set; }

        public Language Language { get; set; }
    }
}

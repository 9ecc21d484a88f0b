/*
 * Holds an activity's text fields in one language: the name, needs, organisation, detail and
 * coaching points for the activity and language that its two keys point to.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
public class ActivityPlan_T
{
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    [Key]
    public int ID { get; set; }
    [ForeignKey("Activity")]
    public int ActivityID { get; set; }
    /// <summary>
    /// Both keys are non-nullable, so each row needs an existing activity and language, and this
    /// class declares no unique constraint on the pair.
    /// </summary>
    [ForeignKey("Language")]
    public int LanguageID { get; set; }
    public string Name { get; set; }
    public string Needs { get; set; }
    public string EquipmentNeeds { get; set; }
    public string HealthAndSafetyIssues { get; set; }
    public string Organisation { get; set; }
    public string Detail { get; set; }
    public string KeyCoachingPoints { get; set; }


    public Activity Activity  { get; set; }
    public Language Language { get; set; }

}
}

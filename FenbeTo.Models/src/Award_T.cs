/*
 * Holds an award's name and description in one language, tied to one award and one language
 * through two required foreign keys.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
public class Award_T
{
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    [Key]
    public int ID { get; set; }
    [ForeignKey("Award")]
    public int AwardID { get; set; }
    [ForeignKey("Language")]
    public int LanguageID { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    public Award Award { get; set; }
    public Language Language { get; set; }
}
}

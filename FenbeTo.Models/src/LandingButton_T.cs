/*
 * Per-language row for a LandingButton. It carries its own ButtonURL rather than a name, so each
 * language can point somewhere other than LandingButton.ButtonURL.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LandingButton_T
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("LandingButton")]
        public int LandingButtonID { get; set; }

        [ForeignKey("Language")]
        public int LanguageID { get; set; }

        public string ButtonURL { get; set; }

        public LandingButton LandingButton { get; set; }

        public Language Language { get; set; }
    }
}

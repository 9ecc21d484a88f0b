/*
 * Grade band with an icon and an optional value range; GradingGroup rows give it bases per age
 * group, and Grading_T rows carry its names per language.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Grading
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string IconURL { get; set; }

        /// <summary>
        /// Both bounds are nullable, so a band can be open at either end; no attribute relates
        /// MinimumValue to MaximumValue.
        /// </summary>
        public int? MinimumValue { get; set; }

        public int? MaximumValue { get; set; }

        public ICollection<GradingGroup> GradingGroup { get; set; }

        public ICollection<Grading_T> Grading_T { get; set; }

        public ICollection<PlayerGrading> PlayerGrading { get; set; }

        public ICollection<PlayersInfo> PlayersInfo { get; set; }
    }
}

/*
 * Kind of league schedule with a name and icon, plus flags for round robin, inter-division,
 * knockouts, group stage and IsActive; LeagueSchedule refers to it through LeagueSchedulerTypeID.
 * The flags are separate bools, so several can be true at once.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LeagueSchedulerType
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public bool IsRoundRobin { get; set; }

        public bool IsInterDivision { get; set; }

        public bool IsKnockouts { get; set; }

        public bool IsGroupStage { get; set; }

        public bool IsActive { get; set; }
    }
}

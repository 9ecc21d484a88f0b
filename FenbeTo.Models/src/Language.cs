/*
 * Language with a Name, a Code, a set of text fields named after account and messaging events, and
 * collections of the entities that refer to it. The collections are the inverse side of LanguageID
 * keys such as Grading_T.LanguageID and IncidentType_T.LanguageID, so EF links those translation
 * rows back to this language.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Language
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// These text fields are plain strings with no length limit and no Required attribute, so
        /// any of them may be null.
        /// </summary>
        public string PlayerSignUp { get; set; }

        public string CoachSignUp { get; set; }

        public string Welcome { get; set; }

        public string ParentMessage { get; set; }

        public string PlayerMessage { get; set; }

        public string PasswordChanged { get; set; }

        public string AcademySignUp { get; set; }

        public string IncidentMessage { get; set; }

        public string PlayerRegistrationForm { get; set; }

        public string CoachRegistrationForm { get; set; }

        public string MemberCard { get; set; }

        public string PasswordResetLink { get; set; }

        public string NewPassword { get; set; }

        public string ParentSignUp { get; set; }

        public string ParentPlayerAdd { get; set; }

        public string PlayerVerification { get; set; }

        /// <summary>
        /// Each collection stays null until it is loaded or assigned.
        /// </summary>
        public ICollection<ActivityPlan_T> ActivityPlan_T { get; set; }
        /// <summary>
        /// AspNetUsers gathers the ApplicationUser rows tied to this language.
        /// </summary>
        public ICollection<ApplicationUser> AspNetUsers { get; set; }
        public ICollection<Award_T> Awards_T { get; set; }
        /// <summary>
        /// FootballClub holds Academy rows even though its name differs from the type.
        /// </summary>
        public ICollection<Academy> FootballClub { get; set; }
        public ICollection<GamificationCategory_T> GamificationCategory_T { get; set; }
        public ICollection<GamificationSubCategory_T> GamificationSubCategory_T { get; set; }
        public ICollection<Grading_T> Grading_T { get; set; }
        public ICollection<IncidentType_T> IncidentType_T { get; set; }
        public ICollection<LandingButton_T> LandingButton_T { get; set; }
        public ICollection<PlayerPosition_T> Positions_T { get; set; }
        public ICollection<Profile_T> Profile_T { get; set; }
        public ICollection<Question_T> Questions_T { get; set; }
        public ICollection<Role_T> Roles_T { get; set; }
        public ICollection<SessionCategory_T> SessionCategory_T { get; set; }
        public ICollection<SessionSubCategory_T> SessionSubCategory_T { get; set; }
        public ICollection<Skill_T> Skills_T { get; set; }
    }
}

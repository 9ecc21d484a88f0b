/*
 * Carries the signed-in user's identity and account settings, including currency, invoice support,
 * academy and language.
 */
using System.Collections.Generic;

namespace FenbeTo.DTO.Shared
{
    /// <summary>The signed-in user, with the roles, permissions and groups that decide what they may do.</summary>
    public class MeDTO
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string UserPicture { get; set; }
        /// <summary>
        /// The three lists have no initializer, so they are null until assigned.
        /// </summary>
        public List<string> Roles { get; set; }
        public List<string> Permissions { get; set; }
        public List<string> Groups { get; set; }
        public string Currency { get; set; }
        public bool SupportInvoice { get; set; }
        /// <summary>
        /// Null when no academy is set.
        /// </summary>
        public int? AcademyID { get; set; }
        public int UniqueReference { get; set; }
        public int? LanguageID { get; set; }
    }
}

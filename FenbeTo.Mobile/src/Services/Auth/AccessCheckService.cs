/*
 * Answers role and permission questions for the signed-in user by looking a name up in one of two
 * JSON string lists kept in Settings. Every public check goes through HasRole or HasPermission and
 * then Contains. Contains parses the stored list again on each call, so a change in Settings shows
 * at the next check.
 */
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeTo.Mobile.Services.Auth
{
    /// <summary>
    /// Reads the role and permission lists that sign-in stores as JSON; signed out (or unreadable),
    /// every check is false.
    /// </summary>
    public class AccessCheckService : IAccessCheckService
    {
        public bool IsAcademyDirector() => HasRole(UserGroup.AcademyDirector);

        public bool IsCoach() => HasRole(UserGroup.Coach);

        public bool IsPlayer() => HasRole(UserGroup.Player);

        public bool IsParent() => HasRole(UserGroup.Parent);

        public bool CanCreateLocation() => HasPermission(Permission.CreateLocation);

        public bool CanCreateAcademyEvent() => HasPermission(Permission.CreateAcademyEvent);

        public bool CanCreateSquad() => HasPermission(Permission.CreateSquad);

        public bool CanCreateInvoice() => HasPermission(Permission.CreateInvoice);

        /// <summary>
        /// Settings.UserRoles is read at call time and is not cached.
        /// </summary>
        static bool HasRole(string role) => Contains(Settings.UserRoles, role);

        static bool HasPermission(string permission) => Contains(Settings.Permissions, permission);

        /// <summary>
        /// Matching ignores case by ordinal comparison, so a stored ["Coach"] with value "COACH"
        /// gives true.
        /// </summary>
        static bool Contains(string json, string value)
        {
            // Blank or whitespace-only text returns before any parsing.
            if (string.IsNullOrWhiteSpace(json))
                return false;
            try
            {
                List<string> values = JsonConvert.DeserializeObject<List<string>>(json);
                // A stored JSON null deserializes to a null list, which the null check turns into
                // false.
                return values != null && values.Any(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
            }
            catch (JsonException)
            {
                // Only JsonException is caught, which covers text that is not a JSON array of
                // strings; any other exception still propagates.
                return false;
            }
        }
    }
}

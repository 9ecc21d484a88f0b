/*
 * Permission names held as string constants. Each value spells exactly its member's name, so
 * nameof(Permission.CreateInvoice) and Permission.CreateInvoice yield the same text. Because they
 * are const, they can be used in attribute arguments and switch case labels. The class is static
 * and holds no state, and how matches against these strings treat letter case depends on the
 * comparer each caller picks.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public static class Permission
    {
        public const String CreateLocation = "CreateLocation";
        public const String ViewAllPlayers = "ViewAllPlayers";
        public const String ViewAllPractices = "ViewAllPractices";
        public const String ViewAllSessions = "ViewAllSessions";
        public const String CreateSquad = "CreateSquad";
        public const String ViewAllSquads = "ViewAllSquads";
        public const String CreateAcademyEvent = "CreateAcademyEvent";
        public const String CreateAcademyPost = "CreateAcademyPost";
        public const String CreateInvoice = "CreateInvoice";
        public const String ViewAllInvoices = "ViewAllInvoices";
        public const String ViewAllEvents = "ViewAllEvents";
        public const String ViewAllCoaches = "ViewAllCoaches";
        public const String ViewStaffMembers = "ViewStaffMembers";
        public const String ViewRegisteredPlayers = "ViewRegisteredPlayers";
        public const String ViewRegisteredCoaches = "ViewRegisteredCoaches";
    }
}

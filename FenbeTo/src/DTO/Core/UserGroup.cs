/*
 * User group names held as string constants. Unlike the member names, several values contain
 * spaces, such as AcademyDirector holding "Academy Director" and WhiteLabelAdmin holding
 * "WhiteLabel Admin", so nameof cannot stand in for these values.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public static class UserGroup
    {
        public const String AcademyDirector = "Academy Director";
        public const String Coach = "Coach";
        public const String Parent = "Parent";
        public const String Player = "Player";
        public const String SuperAdmin = "Super Admin";
        public const String Staff = "Staff";
        public const String Welfare = "Welfare";
        public const String Tutor = "Tutor";
        public const String LeagueSuperAdmin = "League Super Admin";
        public const String SeasonTicketHolder = "Season Ticket Holder";
        public const String WhiteLabelAdmin = "WhiteLabel Admin";
    }
}

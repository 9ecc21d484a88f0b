/*
 * Defines cc, a set of string constants for match-related property names: scores, cards, squad,
 * location, referee, report, video and author details. Each value equals its constant's name.
 */
namespace FenbeTo.DTO.Shared
{
    /// <summary>Property names passed to change notifications.</summary>
    public static class cc
    {
        /// <summary>
        /// cc differs from CC only in case and sits in a different namespace, so both names can be
        /// in scope together.
        /// </summary>
        public const string AuthorFirstName = "AuthorFirstName";
        public const string AuthorID = "AuthorID";
        public const string AuthorImageURL = "AuthorImageURL";
        public const string AuthorLastName = "AuthorLastName";
        public const string Captain = "Captain";
        public const string EndDateTime = "EndDateTime";
        public const string Goals = "Goals";
        /// <summary>
        /// Same value as the ID constants in the other name lists, so any of them matches the same
        /// raised name.
        /// </summary>
        public const string ID = "ID";
        public const string IsHome = "IsHome";
        public const string Location = "Location";
        public const string ManOfTheMatchID = "ManOfTheMatchID";
        public const string MatchID = "MatchID";
        public const string NumberOfCards = "NumberOfCards";
        public const string OpponentGoals = "OpponentGoals";
        public const string OpponentName = "OpponentName";
        public const string PostCode = "PostCode";
        public const string RefereeName = "RefereeName";
        public const string Report = "Report";
        public const string ReportURL = "ReportURL";
        public const string SquadID = "SquadID";
        public const string SquadName = "SquadName";
        public const string StartDateTime = "StartDateTime";
        public const string VideoURL = "VideoURL";
    }
}

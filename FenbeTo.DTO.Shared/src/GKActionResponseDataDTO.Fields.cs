/*
 * Holds the property names of GKActionResponseDataDTO as constants, each equal to its own name:
 * the match and action-response ids, the success and failed counts, the play mode and the action
 * date.
 */
namespace FenbeTo.DTO.Shared
{
    public partial class GKActionResponseDataDTO
    {
        /// <summary>Names of the fields, passed to PropertyModified.</summary>
        public static class Fields
        {
            public const string ID = "ID";
            public const string MatchID = "MatchID";
            public const string GKActionResponseID = "GKActionResponseID";
            public const string SuccessCount = "SuccessCount";
            public const string FailedCount = "FailedCount";
            public const string PlayMode = "PlayMode";
            public const string DateAction = "DateAction";
        }
    }
}

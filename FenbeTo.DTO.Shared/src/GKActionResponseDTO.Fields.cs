/*
 * Gives GKActionResponseDTO's property names as string constants, each equal to its own name, so a
 * change can name a field without a typed literal. They cover the ids and names of the linked
 * action and response, an icon address and a grid placement: column, row, both spans, and
 * horizontal and vertical options.
 */
namespace FenbeTo.DTO.Shared
{
    public partial class GKActionResponseDTO
    {
        /// <summary>Names of the fields, passed to PropertyModified.</summary>
        public static class Fields
        {
            public const string ID = "ID";
            public const string GKActionID = "GKActionID";
            public const string GKResponseID = "GKResponseID";
            public const string IconURL = "IconURL";
            public const string Column = "Column";
            public const string Row = "Row";
            public const string ColumnSpan = "ColumnSpan";
            public const string RowSpan = "RowSpan";
            public const string HorizontalOptions = "HorizontalOptions";
            public const string VerticalOptions = "VerticalOptions";
            public const string GKActionName = "GKActionName";
            public const string GKResponseName = "GKResponseName";
        }
    }
}

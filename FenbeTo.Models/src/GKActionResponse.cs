/*
 * Join entity that pairs one GKAction with one GKResponse and adds grid layout values (column,
 * row, spans, alignment and icon) for where that pair is placed.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GKActionResponse
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// ForeignKey names the GKAction navigation below, so EF binds this int to that
        /// relationship; because it is a non-nullable int, every row must reference an action.
        /// </summary>
        [ForeignKey("GKAction")]
        public int GKActionID { get; set; }

        [ForeignKey("GKResponse")]
        public int GKResponseID { get; set; }

        public string IconURL { get; set; }

        /// <summary>
        /// Both spans start at 1 for objects built in code, so a new cell covers a single column
        /// and row; rows loaded from the database replace this with the stored value.
        /// </summary>
        public int ColumnSpan { get; set; } = 1;

        public int RowSpan { get; set; } = 1;

        public int Column { get; set; }

        public int Row { get; set; }

        /// <summary>
        /// The alignment strings default to "Center" for new objects.
        /// </summary>
        public string HorizontalOptions { get; set; } = "Center";

        public string VerticalOptions { get; set; } = "Center";

        public GKAction GKAction { get; set; }

        public GKResponse GKResponse { get; set; }
    }
}

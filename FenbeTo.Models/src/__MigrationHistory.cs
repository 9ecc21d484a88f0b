/*
 * Maps a migration history table, keyed by migration id, with the model stored as bytes.
 */
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.Models
{
    public class __MigrationHistory
    {
        [Key]
        public string MigrationId { get; set; }
        public string ContextKey { get; set; }
        public byte[] Model { get; set; }
        public string ProductVersion { get; set; }
    }
}

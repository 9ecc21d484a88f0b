/*
 * Lookup entity that holds one named action; the database assigns ID on insert, and
 * GKActionResponse rows point at it through GKActionID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GKAction
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }
    }
}

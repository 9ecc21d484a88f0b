using System;
using FenbeTo.DTO.Core;

namespace FenbeTo.DTO.Shared
{
    /// <summary>Something the user is asked to act on; RecordID is the id of the record of its Category.</summary>
    public class AlertDTO
    {
        public int ID { get; set; }
        public AlertCategory Category { get; set; }
        public DateTime DateCreated { get; set; }
        public int Priority { get; set; }
        public int RecordID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string RecipientID { get; set; }
        public string RecipientFirstName { get; set; }
        public string RecipientImageURL { get; set; }
        public bool IsResolved { get; set; }
    }
}

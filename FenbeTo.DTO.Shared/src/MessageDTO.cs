/*
 * Holds one chat message as an observable object. Each property keeps a backing field and calls
 * BaseDTO's OnPropertyChanged only when the new value differs, so assigning the same value twice
 * notifies once. ActualDay is computed from DateSent; the NotMapped attribute keeps it out of the
 * database mapping. The other properties match the columns of the Messages table one for one.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// A chat message, sent through the hub and kept in the device's store. State changes after the
    /// message is shown, so every setter notifies.
    /// </summary>
    public class MessageDTO : BaseDTO
    {
        private string id;
        /// <summary>
        /// A string id, and the primary key of the Messages table.
        /// </summary>
        public string ID { get => id; set { if (id == value) return; id = value; OnPropertyChanged(); } }

        private int conversationID;
        public int ConversationID { get => conversationID; set { if (conversationID == value) return; conversationID = value; OnPropertyChanged(); } }

        private string fromID;
        public string FromID { get => fromID; set { if (fromID == value) return; fromID = value; OnPropertyChanged(); } }

        private string fromName;
        public string FromName { get => fromName; set { if (fromName == value) return; fromName = value; OnPropertyChanged(); } }

        private string fromImage;
        public string FromImage { get => fromImage; set { if (fromImage == value) return; fromImage = value; OnPropertyChanged(); } }

        private string toID;
        public string ToID { get => toID; set { if (toID == value) return; toID = value; OnPropertyChanged(); } }

        private int groupID;
        public int GroupID { get => groupID; set { if (groupID == value) return; groupID = value; OnPropertyChanged(); } }

        private bool isGroup;
        public bool IsGroup { get => isGroup; set { if (isGroup == value) return; isGroup = value; OnPropertyChanged(); } }

        private string text;
        public string Text { get => text; set { if (text == value) return; text = value; OnPropertyChanged(); } }

        private string fileURL;
        public string FileURL { get => fileURL; set { if (fileURL == value) return; fileURL = value; OnPropertyChanged(); } }

        private DateTime dateSent;
        /// <summary>
        /// ActualDay is derived from DateSent, so its change is raised here too; without this, a
        /// view grouped by day would not regroup when DateSent changes. Example: a UTC DateSent of
        /// 23:30 read in a UTC+2 zone becomes 01:30 local, so ActualDay is the next day.
        /// </summary>
        public DateTime DateSent { get => dateSent; set { if (dateSent == value) return; dateSent = value; OnPropertyChanged(); OnPropertyChanged(nameof(ActualDay)); } }

        private MessageState state;
        /// <summary>
        /// State and Type are enums, stored as INTEGER columns in the Messages table.
        /// </summary>
        public MessageState State { get => state; set { if (state == value) return; state = value; OnPropertyChanged(); } }

        private MessageType type;
        public MessageType Type { get => type; set { if (type == value) return; type = value; OnPropertyChanged(); } }

        /// <summary>The local day the message was sent, which the chat groups by.</summary>
        [NotMapped]
        public DateTime ActualDay => DateSent.ToLocalTime().Date;
    }
}

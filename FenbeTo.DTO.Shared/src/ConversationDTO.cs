/*
 * Conversation DTO that raises change notifications. Each property is backed by a private field.
 * Its setter returns early when the new value equals the old one; otherwise it stores the value
 * and calls the inherited OnPropertyChanged. Notifications therefore fire only on real changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.DTO.Shared
{
    public class ConversationDTO : BaseDTO
    {
        private int id;
        public int ID { get => id; set { if (id == value) return; id = value; OnPropertyChanged(); } }
        
        private int friendID;
        public int FriendID { get => friendID; set { if (friendID == value) return; friendID = value; OnPropertyChanged(); } }
        
        private string imageURL;
        public string ImageURL { get => imageURL; set { if (imageURL == value) return; imageURL = value; OnPropertyChanged(); } }
        
        private string draft;
        public string Draft { get => draft; set { if (draft == value) return; draft = value; OnPropertyChanged(); } }
        
        private string senderID;
        public string SenderID { get => senderID; set { if (senderID == value) return; senderID = value; OnPropertyChanged(); } }

        private string senderName;
        public string SenderName { get => senderName; set { if (senderName == value) return; senderName = value; OnPropertyChanged(); } }

        private string lastMessage;
        public string LastMessage { get => lastMessage; set { if (lastMessage == value) return; lastMessage = value; OnPropertyChanged(); } }

        /// <summary>
        /// DateTime equality compares ticks only, so assigning the same instant with a different
        /// Kind raises no notification.
        /// </summary>
        private DateTime lastMessageTime;
        public DateTime LastMessageTime { get => lastMessageTime; set { if (lastMessageTime == value) return; lastMessageTime = value; OnPropertyChanged(); } }

        private int unreadCount;
        public int UnreadCount { get => unreadCount; set { if (unreadCount == value) return; unreadCount = value; OnPropertyChanged(); } }

        private bool isGroup;
        public bool IsGroup { get => isGroup; set { if (isGroup == value) return; isGroup = value; OnPropertyChanged(); } }

        private string groupName;
        public string GroupName { get => groupName; set { if (groupName == value) return; groupName = value; OnPropertyChanged(); } }

        /// <summary>
        /// Compared with the static Equals, which treats two nulls as equal and otherwise uses the
        /// collection's own Equals. For a collection type that keeps reference equality, a new
        /// collection holding the same messages still notifies.
        /// </summary>
        private ICollection<MessageDTO> messages;
        /// <summary>
        /// Names MessageDTO.ConversationID as the foreign key tying messages to this conversation
        /// for data-annotation mapping. nameof keeps the name in step if that property is renamed.
        /// </summary>
        [ForeignKey(nameof(MessageDTO.ConversationID))]
        public ICollection<MessageDTO> Messages { get => messages; set { if (Equals(messages, value)) return; messages = value; OnPropertyChanged(); } }
    }
}

/*
 * Holds chat screen state for data binding (connection flag, message load state, and message,
 * conversation and friend lists), with the attribute weaving property-change notifications into
 * each setter.
 */
using PropertyChanged;
using System.Collections.ObjectModel;
using Xamarin.Forms.StateSquid;
using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public class ChatViewModel
    {
        public ChatViewModel()
        {
        }

        public bool ServerConnected { get; set; }
        public State MessageState { get; set; }
        /// <summary>
        /// Initialized so bindings start with empty lists instead of null; adding items notifies
        /// through the collection, while assigning a new instance notifies through the property.
        /// </summary>
        public ObservableCollection<MessageDTO> Messages { get; set; } = new ObservableCollection<MessageDTO>();
        public ObservableCollection<ConversationDTO> Conversations { get; set; } = new ObservableCollection<ConversationDTO>();
        public ObservableCollection<FriendDTO> Friends { get; set; } = new ObservableCollection<FriendDTO>();
    }
}

using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services.Chat;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// The main tabs. Brings chat up (the tabs open after sign-in and on a start with a stored
    /// sign-in) and shows the number of unread messages on the Messages tab, blank when none.
    /// </summary>
    public class MainTabbedPageViewModel : ViewModelBase
    {
        private readonly IChatService chatService;
        private readonly List<ConversationDTO> watched = new List<ConversationDTO>();
        private INotifyCollectionChanged conversations;

        public MainTabbedPageViewModel(INavigationService navigationService,
            IChatService chatService,
            ChatViewModel chatViewModel) : base(navigationService)
        {
            this.chatService = chatService;
            Chat = chatViewModel;
            // The chat view model gets its change events when the build weaves it.
            if (Chat is INotifyPropertyChanged chatChanges)
                chatChanges.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(ChatViewModel.Conversations))
                        WatchConversations();
                };
            WatchConversations();
        }

        public ChatViewModel Chat { get; }

        private string _messageCount = string.Empty;
        public string MessageCount
        {
            get { return _messageCount; }
            set { SetProperty(ref _messageCount, value); }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // As on resume: connect, then catch up on friends and unread counts.
            await chatService.ConnectToServerAsync();
            await chatService.RefreshFriendsList();
            chatService.RefreshConversationUnreadCount();
        }

        void WatchConversations()
        {
            if (conversations != null)
                conversations.CollectionChanged -= ConversationsChanged;
            conversations = Chat.Conversations;
            if (conversations != null)
                conversations.CollectionChanged += ConversationsChanged;
            ConversationsChanged(null, null);
        }

        /// <summary>
        /// Any change to the list re-subscribes every row, so counts of rows added later are seen.
        /// </summary>
        void ConversationsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ConversationDTO conversation in watched)
                conversation.PropertyChanged -= ConversationChanged;
            watched.Clear();
            if (Chat.Conversations != null)
                watched.AddRange(Chat.Conversations);
            foreach (ConversationDTO conversation in watched)
                conversation.PropertyChanged += ConversationChanged;
            Recount();
        }

        void ConversationChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConversationDTO.UnreadCount))
                Recount();
        }

        void Recount()
        {
            int unread = watched.Sum(x => x.UnreadCount);
            MessageCount = unread > 0 ? unread.ToString() : string.Empty;
        }
    }
}

/*
 * The messages landing screen binds to a ChatViewModel, supplied by the container, whose
 * Conversations list holds the shown conversations. Construction asks the chat service to refresh
 * that list. Commands open the friends page or a chat window for a tapped conversation.
 * DeleteConversation removes a conversation and its messages from the local database, then drops
 * the matching entry from Chat.Conversations.
 */
using FenbeTo.Mobile.EF;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services.Chat;
using FenbeTo.DTO.Shared;
using Microsoft.EntityFrameworkCore;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.ListView.XForms;
using System.Threading.Channels;

namespace FenbeTo.Mobile.ViewModels
{
    public class MessagesLandingPageViewModel : ViewModelBase
    {
        private readonly IChatService chatService;

        public MessagesLandingPageViewModel(
            INavigationService navigationService,
            IChatService chatService,
            ChatViewModel chatViewModel)
            : base(navigationService)
        {
            Chat = chatViewModel;
            this.chatService = chatService;
            OpenChatWindowCommand = new DelegateCommand<Object>(OpenChatWindow);
            OpenFriendsCommand = new DelegateCommand(OpenFriendsWindow);

            // Called once per instance, at construction, with its result not awaited or checked.
            chatService.RefreshConversationList();
        }

        private ChatViewModel _chat;
        public ChatViewModel Chat
        {
            get { return _chat; }
            set
            {
                if (_chat != value)
                {
                    _chat = value;
                    OnPropertyChanged();
                }
            }
        }

        public DelegateCommand OpenFriendsCommand { get; }
        public DelegateCommand<Object> OpenChatWindowCommand { get; }

        private void OpenFriendsWindow()
        {
            NavigationService.NavigateAsync(nameof(Views.Messages.FriendsPage));
        }

        /// <summary>
        /// Uses a fresh context over the database at Settings.DBPath for each call, disposed at the
        /// end of the using block. A missing conversation or missing messages are skipped rather
        /// than treated as errors.
        /// </summary>
        public void DeleteConversation(int conversationID)
        {
            using (var context = new FenbeToMobileContext(Settings.DBPath))
            {
                var messages = context.Messages.Where(x => x.ConversationID == conversationID).ToList();
                if (messages != null && messages.Any())
                {
                    context.Messages.RemoveRange(messages);
                }

                var conversation = context.Conversations.Where(x => x.ID == conversationID).FirstOrDefault();
                if (conversation != null)
                {
                    context.Conversations.Remove(conversation);
                }

                // Both removals are written by the single SaveChanges call. The in-memory list is
                // touched only after that call returns, so a failed save leaves the shown list
                // unchanged.
                try
                {
                    context.SaveChanges();

                    var conversationVM = Chat.Conversations.Where(x => x.ID == conversationID).FirstOrDefault();
                    if (conversationVM != null)
                    {
                        Chat.Conversations.Remove(conversationVM);
                    }
                }
                catch
                {
                    // Any exception from saving or from updating the list is caught here and shown
                    // only as a short toast.
                    Acr.UserDialogs.UserDialogs.Instance.Toast(AppResources.Failed);
                    return;
                }
            }
        }

        /// <summary>
        /// Expects the list's ItemTapped event args carrying a ConversationDTO. Any other argument,
        /// or any other item type, is ignored without navigating.
        /// </summary>
        private void OpenChatWindow(Object itemTapped)
        {
            var item = itemTapped as ItemTappedEventArgs;
            if (item != null)
            {
                var conversation = item.ItemData as ConversationDTO;
                if (conversation != null)
                {
                    // The fields are renamed across types: SenderID becomes FriendID, FriendID
                    // becomes ID, and GroupName becomes Name. The chat window receives this
                    // FriendDTO under the key "friend".
                    var friend = new FriendDTO
                    {
                        FriendID = conversation.SenderID,
                        ID = conversation.FriendID,
                        Image = conversation.ImageURL,
                        IsGroup = conversation.IsGroup,
                        Name = conversation.GroupName
                    };

                    var navParams = new NavigationParameters
                    {
                        { "friend", friend }
                    };

                    NavigationService.NavigateAsync(nameof(Views.Messages.ChatWindowPage), navParams);
                }
            }
        }
    }
}

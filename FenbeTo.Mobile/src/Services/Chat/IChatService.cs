/*
 * Declares a chat client contract that combines connecting and disconnecting, sending and
 * receiving messages and alerts, and conversation bookkeeping with unread counts and drafts. It
 * raises MessageReceived with MessageArgs and exposes an audio player property.
 */
using FenbeTo.DTO.Shared;
using Plugin.SimpleAudioPlayer;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Chat
{
    public interface IChatService
    {
        event EventHandler<MessageArgs> MessageReceived;

        Task ConnectToServerAsync();

        Task DisconnectFromServerAsync();

        Task<string> SendMessageAsync(MessageDTO messageDTO);

        Task SendAlertAsync(string alert);

        Task SendMessageStatusAsync();

        Task ReceiveMessageStatusAsync();

        Task ReceiveMessageAsync(MessageDTO messageDTO);

        Task ReceiveAlertAsync();

        void RefreshConversationList();

        void ResetUnreadCount(int friendID, bool isGroup, string draft = "");

        void RefreshConversationUnreadCount();

        void InsertMessageInConversation(MessageDTO message);

        /// <summary>
        /// Overloaded by a version keyed on a friend or group ID that returns a tuple of the saved
        /// draft and the messages.
        /// </summary>
        List<MessageDTO> RetrieveMessageForConversation(int conversationID);

        (string Draft, List<MessageDTO> messages) RetrieveMessageForConversation(int friendID, bool isGroup);

        bool MessageExistInDB(MessageDTO message);

        Task RefreshFriendsList();

        Task FetchGif();

        ISimpleAudioPlayer AlertSound { get; set; }
    }
}

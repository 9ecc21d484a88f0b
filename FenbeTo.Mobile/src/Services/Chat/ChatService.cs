using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.EF;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Services.Friends;
using FenbeTo.Mobile.ViewModels;
using Microsoft.AspNetCore.SignalR.Client;
using Plugin.SimpleAudioPlayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Services.Chat
{
    /// <summary>
    /// Live chat over the hub at Keys.FenbeToChat, plus the device's message store. Conversations
    /// are keyed by IsGroup and FriendID (the friendship or group id a message carries as GroupID).
    /// The shared ChatViewModel is only changed on the main thread, since pages bind to it.
    /// Hub methods: SendMessage, SendAlert, SendMessageStatus (client to server); ReceiveMessage,
    /// ReceiveAlert, ReceiveMessageStatus (server to client).
    /// </summary>
    public class ChatService : IChatService
    {
        private readonly ChatViewModel chat;
        private readonly IFriendService friendService;
        private readonly SemaphoreSlim connectionLock = new SemaphoreSlim(1, 1);
        private HubConnection connection;

        public ChatService(ChatViewModel chatViewModel, IFriendService friendService)
        {
            chat = chatViewModel;
            this.friendService = friendService;
            AlertSound = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
            AlertSound.Load(new MemoryStream(Tone()));
        }

        public event EventHandler<MessageArgs> MessageReceived;

        public ISimpleAudioPlayer AlertSound { get; set; }

        /// <summary>
        /// Does nothing when signed out or already connected; a failed start leaves
        /// ServerConnected false, and the next call tries again.
        /// </summary>
        public async Task ConnectToServerAsync()
        {
            if (string.IsNullOrWhiteSpace(Settings.AccessToken))
                return;
            await connectionLock.WaitAsync();
            try
            {
                if (connection != null && connection.State != HubConnectionState.Disconnected)
                    return;
                if (connection == null)
                {
                    connection = new HubConnectionBuilder()
                        .WithUrl(Keys.FenbeToChat, options => options.AccessTokenProvider = () => Task.FromResult(Settings.AccessToken))
                        .WithAutomaticReconnect()
                        .Build();
                    connection.On<MessageDTO>("ReceiveMessage", ReceiveMessageAsync);
                    connection.Reconnecting += error => SetConnected(false);
                    connection.Reconnected += id => SetConnected(true);
                    connection.Closed += error => SetConnected(false);
                    await ReceiveMessageStatusAsync();
                    await ReceiveAlertAsync();
                }
                await connection.StartAsync();
                await SetConnected(true);
            }
            catch (Exception)
            {
                await SetConnected(false);
            }
            finally
            {
                connectionLock.Release();
            }
        }

        public async Task DisconnectFromServerAsync()
        {
            await connectionLock.WaitAsync();
            try
            {
                HubConnection closing = connection;
                connection = null;
                if (closing != null)
                    await closing.DisposeAsync();
            }
            catch (Exception)
            {
            }
            finally
            {
                connectionLock.Release();
            }
            await SetConnected(false);
        }

        /// <summary>
        /// Returns the message id the server stored, or an empty string when it could not be sent.
        /// </summary>
        public async Task<string> SendMessageAsync(MessageDTO messageDTO)
        {
            // The server stamps its own time; this one orders the sender's stored copy.
            if (messageDTO.DateSent == default)
                messageDTO.DateSent = DateTime.UtcNow;
            HubConnection hub = await ConnectedHub();
            if (hub == null)
                return string.Empty;
            try
            {
                return await hub.InvokeAsync<string>("SendMessage", messageDTO) ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public async Task SendAlertAsync(string alert)
        {
            HubConnection hub = await ConnectedHub();
            if (hub == null)
                return;
            try
            {
                await hub.InvokeAsync("SendAlert", alert);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tells the senders that the messages on screen (the open conversation) have been read.
        /// </summary>
        public async Task SendMessageStatusAsync()
        {
            HubConnection hub = await ConnectedHub();
            if (hub == null)
                return;
            List<MessageDTO> unread = chat.Messages.Where(x => x.FromID != Settings.UserID && x.State != MessageState.Read).ToList();
            foreach (MessageDTO message in unread)
            {
                try
                {
                    await hub.InvokeAsync("SendMessageStatus", message.ID, MessageState.Read);
                    UpdateMessageState(message.ID, MessageState.Read);
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Listens for delivery/read receipts of the messages this user sent.
        /// </summary>
        public Task ReceiveMessageStatusAsync()
        {
            connection?.On<string, MessageState>("ReceiveMessageStatus", UpdateMessageState);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stores an incoming message once, then raises MessageReceived. Runs on the main thread so
        /// that the store and the shared lists change in one order with the chat pages' own writes.
        /// </summary>
        public Task ReceiveMessageAsync(MessageDTO messageDTO)
        {
            if (messageDTO == null)
                return Task.CompletedTask;
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                if (MessageExistInDB(messageDTO))
                    return;
                // A conversation that is new to this device (a new friend or group) takes its
                // name and picture from the friends list.
                if (!chat.Friends.Any(x => x.IsGroup == messageDTO.IsGroup && x.ID == messageDTO.GroupID))
                    await RefreshFriendsList();
                InsertMessageInConversation(messageDTO);
                MessageReceived?.Invoke(this, new MessageArgs { Message = messageDTO });
            });
        }

        /// <summary>
        /// Listens for alerts the server sends: plays the alert sound and shows the text.
        /// </summary>
        public Task ReceiveAlertAsync()
        {
            connection?.On<string>("ReceiveAlert", alert => OnMain(() =>
            {
                AlertSound?.Play();
                if (!string.IsNullOrWhiteSpace(alert))
                    UserDialogs.Instance.Toast(alert);
            }));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Replaces the shared conversation list with the stored one, newest first.
        /// </summary>
        public void RefreshConversationList()
        {
            List<ConversationDTO> conversations = StoredConversations();
            OnMain(() =>
            {
                chat.Conversations.Clear();
                foreach (ConversationDTO conversation in conversations)
                    chat.Conversations.Add(conversation);
            });
        }

        /// <summary>
        /// Marks a conversation read and keeps the text left in the editor as its draft.
        /// </summary>
        public void ResetUnreadCount(int friendID, bool isGroup, string draft = "")
        {
            using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
            {
                ConversationDTO conversation = db.Conversations.FirstOrDefault(x => x.FriendID == friendID && x.IsGroup == isGroup);
                if (conversation != null)
                {
                    conversation.UnreadCount = 0;
                    conversation.Draft = draft;
                    db.SaveChanges();
                }
            }
            OnMain(() =>
            {
                foreach (ConversationDTO shown in chat.Conversations.Where(x => x.FriendID == friendID && x.IsGroup == isGroup))
                {
                    shown.UnreadCount = 0;
                    shown.Draft = draft;
                }
            });
        }

        /// <summary>
        /// Brings the shared list's unread counts in line with the store, adding conversations the
        /// list does not show yet.
        /// </summary>
        public void RefreshConversationUnreadCount()
        {
            List<ConversationDTO> conversations = StoredConversations();
            OnMain(() =>
            {
                foreach (ConversationDTO stored in conversations)
                {
                    ConversationDTO shown = chat.Conversations.FirstOrDefault(x => x.ID == stored.ID);
                    if (shown != null)
                        shown.UnreadCount = stored.UnreadCount;
                    else
                        chat.Conversations.Add(stored);
                }
            });
        }

        /// <summary>
        /// Saves a message under its conversation (made on first use) and updates the conversation's
        /// summary; a message from someone else counts as unread.
        /// </summary>
        public void InsertMessageInConversation(MessageDTO message)
        {
            bool mine = message.FromID == Settings.UserID;
            FriendDTO friend = chat.Friends.FirstOrDefault(x => x.IsGroup == message.IsGroup && x.ID == message.GroupID);
            ConversationDTO conversation;
            using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
            {
                if (db.Messages.Any(x => x.ID == message.ID))
                    return;
                conversation = db.Conversations.FirstOrDefault(x => x.IsGroup == message.IsGroup && x.FriendID == message.GroupID);
                if (conversation == null)
                {
                    conversation = new ConversationDTO { FriendID = message.GroupID, IsGroup = message.IsGroup };
                    db.Conversations.Add(conversation);
                }
                conversation.GroupName = friend?.Name ?? conversation.GroupName ?? (message.IsGroup ? null : message.FromName);
                conversation.ImageURL = friend?.Image ?? conversation.ImageURL ?? (message.IsGroup ? null : message.FromImage);
                // SenderID is the other person of a one-to-one chat: the chat page sends to it.
                conversation.SenderID = message.IsGroup ? friend?.FriendID ?? conversation.SenderID : (mine ? message.ToID : message.FromID);
                conversation.SenderName = message.FromName;
                conversation.LastMessage = message.Text;
                conversation.LastMessageTime = message.DateSent;
                if (!mine)
                    conversation.UnreadCount++;
                db.SaveChanges();

                message.ConversationID = conversation.ID;
                db.Messages.Add(message);
                db.SaveChanges();
            }
            OnMain(() => ShowConversation(conversation));
        }

        public List<MessageDTO> RetrieveMessageForConversation(int conversationID)
        {
            using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
            {
                return db.Messages.Where(x => x.ConversationID == conversationID).OrderBy(x => x.DateSent).ToList();
            }
        }

        /// <summary>
        /// The saved draft and the stored messages, oldest first; none for a conversation the
        /// device has not stored yet.
        /// </summary>
        public (string Draft, List<MessageDTO> messages) RetrieveMessageForConversation(int friendID, bool isGroup)
        {
            using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
            {
                ConversationDTO conversation = db.Conversations.FirstOrDefault(x => x.FriendID == friendID && x.IsGroup == isGroup);
                if (conversation == null)
                    return (string.Empty, new List<MessageDTO>());
                return (conversation.Draft, db.Messages.Where(x => x.ConversationID == conversation.ID).OrderBy(x => x.DateSent).ToList());
            }
        }

        public bool MessageExistInDB(MessageDTO message)
        {
            using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
            {
                return db.Messages.Any(x => x.ID == message.ID);
            }
        }

        /// <summary>
        /// Refills the shared friends list in place (the friends page holds the same collection);
        /// a failed call keeps the list as it was.
        /// </summary>
        public async Task RefreshFriendsList()
        {
            List<FriendDTO> friends = await friendService.GetFriends();
            if (friends == null)
                return;
            OnMain(() =>
            {
                chat.Friends.Clear();
                foreach (FriendDTO friend in friends)
                    chat.Friends.Add(friend);
            });
        }

        /// <summary>
        /// Nothing in the app sends or shows GIF messages, and no GIF source is set up, so there is
        /// nothing to fetch.
        /// </summary>
        public Task FetchGif()
        {
            return Task.CompletedTask;
        }

        private async Task<HubConnection> ConnectedHub()
        {
            if (connection == null || connection.State != HubConnectionState.Connected)
                await ConnectToServerAsync();
            HubConnection hub = connection;
            return hub != null && hub.State == HubConnectionState.Connected ? hub : null;
        }

        private void UpdateMessageState(string messageID, MessageState state)
        {
            OnMain(() =>
            {
                using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
                {
                    MessageDTO stored = db.Messages.FirstOrDefault(x => x.ID == messageID);
                    if (stored != null)
                    {
                        stored.State = state;
                        db.SaveChanges();
                    }
                }
                foreach (MessageDTO shown in chat.Messages.Where(x => x.ID == messageID))
                    shown.State = state;
            });
        }

        private void ShowConversation(ConversationDTO conversation)
        {
            ConversationDTO shown = chat.Conversations.FirstOrDefault(x => x.ID == conversation.ID);
            if (shown == null)
            {
                chat.Conversations.Insert(0, conversation);
                return;
            }
            shown.GroupName = conversation.GroupName;
            shown.ImageURL = conversation.ImageURL;
            shown.SenderID = conversation.SenderID;
            shown.SenderName = conversation.SenderName;
            shown.LastMessage = conversation.LastMessage;
            shown.LastMessageTime = conversation.LastMessageTime;
            shown.UnreadCount = conversation.UnreadCount;
            int index = chat.Conversations.IndexOf(shown);
            if (index > 0)
                chat.Conversations.Move(index, 0);
        }

        private static List<ConversationDTO> StoredConversations()
        {
            using (FenbeToMobileContext db = new FenbeToMobileContext(Settings.DBPath))
            {
                return db.Conversations.OrderByDescending(x => x.LastMessageTime).ToList();
            }
        }

        private Task SetConnected(bool connected)
        {
            OnMain(() => chat.ServerConnected = connected);
            return Task.CompletedTask;
        }

        private static void OnMain(Action action)
        {
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(action);
            else
                action();
        }

        /// <summary>
        /// The alert sound: a short 880 Hz beep as 16-bit mono PCM in a WAV container.
        /// </summary>
        private static byte[] Tone()
        {
            const int rate = 8000, samples = 1200;
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + samples * 2); writer.Write("WAVE".ToCharArray());
                writer.Write("fmt ".ToCharArray()); writer.Write(16); writer.Write((short)1); writer.Write((short)1);
                writer.Write(rate); writer.Write(rate * 2); writer.Write((short)2); writer.Write((short)16);
                writer.Write("data".ToCharArray()); writer.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                    writer.Write((short)(Math.Sin(2 * Math.PI * 880 * i / rate) * 8000));
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}

/*
 * Runs one open chat with a friend or group. Initialize loads the stored messages and the
 * conversation key (ID plus IsGroup) passed in as "friend". Typed text goes out through
 * SendMessage. An image, whether picked or inserted from the keyboard, first opens UploadPage;
 * when that page navigates back with "imagepath", OnNavigatedTo hands the path to SendFile, which
 * uploads it to blob storage and then sends it. Both send paths add the message to Chat.Messages
 * at once in Pending state and store it through InsertInDB, which also updates the conversation
 * row and Chat.Conversations. Incoming messages arrive through a service event that stays
 * subscribed until a back navigation away or Destroy.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Events;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Chat;
using FenbeTo.Mobile.Services.Storage;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.StateSquid;


namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// IDestructible lets Prism call Destroy when the page is removed, so the event handlers are
    /// released even if OnNavigatedFrom never sees a back navigation.
    /// </summary>
    public class ChatWindowPageViewModel : ViewModelBase, IDestructible
    {
        #region Variables
        private IChatService chatService;
        private IEventAggregator eventAggregator;
        private IAuthService authService;
        private IBlobAccess<BlobDTO> blobAccess;
        private IUtilitiesService utilitiesService;
        /// <summary>
        /// Device path of the last image picked or inserted; it is only passed on to UploadPage as
        /// "imagepath".
        /// </summary>
        private string _selectedImage;
        private byte[] _selectedFile;
        private ChatViewModel _chat;
        private string _image;
        private string _name;
        /// <summary>
        /// Friend or group key taken from FriendDTO.ID; incoming messages are matched on it through
        /// MessageDTO.GroupID, and outgoing ones carry it as GroupID.
        /// </summary>
        private int _iD;
        /// <summary>
        /// The other party's ID, sent as MessageDTO.ToID and stored as the conversation's SenderID.
        /// </summary>
        private string _friendID;
        private bool _isGroup;
        private string _message;

        #endregion

        #region Constructor

        public ChatWindowPageViewModel(
            INavigationService navigationService,
            IChatService chatService,
            ChatViewModel chatViewModel,
            IEventAggregator eventAggregator,
            IAuthService authService,
            IBlobAccess<BlobDTO> blobAccess,
            IUtilitiesService utilitiesService) : base(navigationService)
        {
            this.chatService = chatService;
            this.eventAggregator = eventAggregator;
            this.authService = authService;
            this.blobAccess = blobAccess;
            this.utilitiesService = utilitiesService;
            // Subscriptions made here are removed when the chat is left (OnNavigatedFrom) or the
            // page goes (Destroy); without that, a closed page would keep receiving messages and
            // playing alerts.
            this.chatService.MessageReceived += OnMessageReceived;

            // ImageAdded is reached through the ChatEditor type rather than an instance, so this
            // view model stays referenced by it until Destroy removes the handler.
            ChatEditor.ImageAdded += ChatEditor_ImageAdded;


            Chat = chatViewModel;
            // Emptied so the page never shows another conversation's messages; Initialize replaces
            // the list only when stored messages exist, so a chat with no history stays empty from
            // this clear.
            Chat.Messages.Clear();

            SendMessageCommand = new DelegateCommand(async () => { await SendMessage(); });
            AttachImageCommand = new DelegateCommand(AttachImageAction);
        }

        #endregion

        #region Method

        /// <summary>
        /// An image inserted from the keyboard goes to UploadPage as a picked photo does.
        /// </summary>
        private void ChatEditor_ImageAdded(object sender, ImageKeyboardArgs e)
        {
            SelectedImage = e.Path;
            // Opens UploadPage modally and animated without awaiting it; the handler returns at
            // once and the result comes back through OnNavigatedTo.
            NavigationService.NavigateAsync("UploadPage", new NavigationParameters { { "imagepath", SelectedImage } }, true, true);
        }

        #endregion

        #region Properties

        public string SelectedImage
        {
            get { return _selectedImage; }
            set
            {
                if (string.Equals(_selectedImage, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedImage = value;
                RaisePropertyChanged(nameof(SelectedImage));
            }
        }
        public byte[] SelectedFile
        {
            get { return _selectedFile; }
            set
            {
                // byte[] has reference equality, so assigning a new array with the same bytes
                // still raises the change notification.
                if (Equals(SelectedFile, value))
                {
                    return;
                }

                _selectedFile = value;
                RaisePropertyChanged(nameof(SelectedFile));
            }
        }
        public ChatViewModel Chat
        {
            get { return _chat; }
            set
            {
                if (Equals(_chat, value))
                {
                    return;
                }

                _chat = value;
                RaisePropertyChanged(nameof(Chat));
            }
        }
        public string Image
        {
            get { return _image; }
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal))
                {
                    return;
                }

                _image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }
        public int ID
        {
            get { return _iD; }
            set
            {
                if (_iD == value)
                {
                    return;
                }

                _iD = value;
                RaisePropertyChanged(nameof(ID));
            }
        }
        public string FriendID
        {
            get { return _friendID; }
            set
            {
                if (string.Equals(_friendID, value, StringComparison.Ordinal))
                {
                    return;
                }

                _friendID = value;
                RaisePropertyChanged(nameof(FriendID));
            }
        }
        public bool IsGroup
        {
            get { return _isGroup; }
            set
            {
                if (_isGroup == value)
                {
                    return;
                }

                _isGroup = value;
                RaisePropertyChanged(nameof(IsGroup));
            }
        }
        public DelegateCommand SendMessageCommand { get; }
        public DelegateCommand AttachImageCommand { get; }
        public string Message
        {
            get { return _message; }
            set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal))
                {
                    return;
                }

                _message = value;
                RaisePropertyChanged(nameof(Message));
            }
        }
        #endregion

        #region Methods Bindable Actions

        /// <summary>
        /// Stops with an alert when the device can't pick photos or storage read permission is
        /// refused; if the user cancels the picker, nothing happens.
        /// </summary>
        async void AttachImageAction()
        {
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                UserDialogs.Instance.Alert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }

            if (!await CheckPermissionsAsync())
            {
                UserDialogs.Instance.Alert("Permissions Denied", "Unable to select photos.", "OK");
                return;
            }

            // The photo is downsized and re-compressed at quality 75 before it is handed to
            // UploadPage.
            MediaFile file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = 75
            });

            if (file == null) return;

            SelectedImage = file.Path;

            NavigationParameters navParams = new NavigationParameters
            {
                { "imagepath", SelectedImage }
            };

            // UploadPage is expected to navigate back with "imagepath"; OnNavigatedTo then starts
            // the upload.
            await NavigationService.NavigateAsync("UploadPage", navParams, true, true);
        }

        /// <summary>
        /// Asks the user only when the permission is not already granted, and returns true only if
        /// the final status is Granted.
        /// </summary>
        async Task<bool> CheckPermissionsAsync()
        {
            PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();
            }

            return status == PermissionStatus.Granted;
        }

        
        #endregion

        #region Methods

        private void OnMessageReceived(object sender, MessageArgs messageArgs)
        {

            // The service event can be raised off the UI thread, and Chat.Messages is bound to the
            // view, so all changes are marshalled to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                var message = messageArgs.Message;

                // Contains uses MessageDTO equality, which is reference equality unless the type
                // overrides Equals.
                if (!MessageExistInChat(message))
                {
                    // Only messages for this exact conversation are shown. With group 7 open
                    // (IsGroup true, ID 7), a direct message with GroupID 7 is not added, but the
                    // sound and vibration below still play for it.
                    if (message.IsGroup == IsGroup && message.GroupID == ID)
                    {
                        Chat.Messages.Add(message);


                        // Tells ChatAddedEvent subscribers that a message was appended; SendFile
                        // and SendMessage publish the same payload.
                        eventAggregator.GetEvent<ChatAddedEvent>().Publish("Chat Added");

                    }

                    chatService.AlertSound.Play();
                    Vibration.Vibrate();
                }

            });
        }

        bool MessageExistInChat(MessageDTO message)
        {
            return Chat.Messages.Contains(message);
        }

        /// <summary>
        /// Shows the message and saves it locally before uploading, so it appears at once in the
        /// Pending state and its local FileURL stays as the device path.
        /// </summary>
        async Task SendFile(string fileURL, MessageType messageType)
        {
            // The ID is the user ID, a hyphen and the UTC time to hundredths of a second. The
            // current editor text goes out as the caption and is not cleared here.
            var newMessage = new MessageDTO
            {
                FromName = Settings.GivenName,
                Text = Message,
                State = MessageState.Pending,
                Type = messageType,
                IsGroup = IsGroup,
                ID = Settings.UserID + "-" + DateTime.UtcNow.ToString("yyMMddHHmmssff"),
                DateSent = DateTime.UtcNow,
                FromID = Settings.UserID,
                FromImage = Settings.ProfilePicture,
                ToID = FriendID,
                GroupID = ID,
                FileURL = fileURL,
            };

            Chat.Messages.Add(newMessage);

            eventAggregator.GetEvent<ChatAddedEvent>().Publish("Chat Added");

            // Resets the StateSquid state of the chat view to its normal content.
            Chat.MessageState = State.None;

            // Stored while State is still Pending and FileURL still holds the device path.
            InsertInDB(newMessage);

            // The blob name is the user ID and the same timestamp format without the hyphen,
            // always with a .png extension; the whole file is read into memory.
            var blob = new BlobDTO
            {
                BlobName = Settings.UserID + DateTime.UtcNow.ToString("yyMMddHHmmssff") + ".png",
                BlobStream = System.IO.File.ReadAllBytes(fileURL),

            };

            try
            {
                var blobstorage = await utilitiesService.GetBlobStorageSas();
                // With no SAS returned, the message is neither uploaded nor sent and stays in the
                // Pending state, with no alert.
                if (blobstorage != null)
                {
                    // The container URL and SAS token are joined into one authorised URL.
                    await blobAccess.InitialiseBlob((blobstorage.URI + blobstorage.SAS), "");
                    var added = await blobAccess.InsertBlob(blob, "chat");
                    // The message sent to others carries the blob URL, while the row already
                    // stored keeps the local path.
                    newMessage.FileURL = added.BlobUrl;
                    await chatService.SendMessageAsync(newMessage);
                    newMessage.State = MessageState.Sent;

                }

            }
            catch
            {

                // A failure in the SAS fetch, the upload or the send lands here; the message stays
                // in the list in Pending state.
                UserDialogs.Instance.Alert("Failed to Upload Image");
            }

        }

        /// <summary>
        /// Whitespace-only text is ignored. The message is added to the list before the network
        /// call, so it shows at once.
        /// </summary>
        async Task SendMessage()
        {
            if (string.IsNullOrWhiteSpace(Message))
            {
                return;
            }

            var newMessage = new MessageDTO
            {
                FromName = Settings.GivenName,
                Text = Message,
                State = MessageState.Pending,
                Type = MessageType.Text,
                IsGroup = IsGroup,
                ID = Settings.UserID + "-" + DateTime.UtcNow.ToString("yyMMddHHmmssff"),
                DateSent = DateTime.UtcNow,
                FromID = Settings.UserID,
                FromImage = Settings.ProfilePicture,
                ToID = FriendID,
                GroupID = ID
            };

            Chat.Messages.Add(newMessage);
            // Cleared only after the DTO has captured the text, so the editor empties while the
            // send is still in progress.
            Message = "";

            eventAggregator.GetEvent<ChatAddedEvent>().Publish("Chat Added");

            // If this throws, the lines below don't run: the message stays Pending in the list and
            // is not stored.
            await chatService.SendMessageAsync(newMessage);

            newMessage.State = MessageState.Sent;

            Chat.MessageState = State.None;

            // Unlike SendFile, the row is written after sending, so it is stored with State Sent.
            InsertInDB(newMessage);
        }

        #endregion

        #region Page Navigation

        /// <summary>
        /// Marked async but has no awaits, so all of it runs synchronously during navigation.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("friend"))
            {
                var selectedFriend = parameters["friend"] as FriendDTO;
                Name = selectedFriend.Name;
                Image = selectedFriend.Image;
                ID = selectedFriend.ID;
                FriendID = selectedFriend.FriendID;
                IsGroup = selectedFriend.IsGroup;
                Title = selectedFriend.Name;

                // The tuple's local Message hides the property, which is why the property is set
                // through this.Message below.
                var (Message, messages) = chatService.RetrieveMessageForConversation(ID, IsGroup);


                // When nothing is stored, the returned text is ignored and the list emptied in the
                // constructor stays.
                if (messages != null && messages.Any())
                {
                    this.Message = Message;
                    Chat.Messages = new System.Collections.ObjectModel.ObservableCollection<MessageDTO>(messages);
                }

                // Passes the current editor text along with the conversation key.
                chatService.ResetUnreadCount(ID, IsGroup, this.Message);
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {

            // UploadPage returns here through a back navigation; a forward arrival carries no
            // "imagepath".
            if (parameters.GetNavigationMode() == Prism.Navigation.NavigationMode.Back)
            {
                if (parameters.ContainsKey("imagepath"))
                {
                    // Not awaited; errors in the upload part surface only through SendFile's own
                    // alert.
                    SendFile(parameters["imagepath"].ToString(), MessageType.Picture);
                }

            }
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);



            // Runs on every departure, including opening UploadPage.
            chatService.ResetUnreadCount(ID, IsGroup, Message);
            // Only leaving the chat ends its listening; the image editor opened over it comes back to it.
            if (parameters.GetNavigationMode() != Prism.Navigation.NavigationMode.Back) return;
            // Removing a handler that isn't attached does nothing, so a later Destroy call from
            // Prism does no harm.
            Destroy();
        }

        public void Destroy()
        {
            chatService.MessageReceived -= OnMessageReceived;
            ChatEditor.ImageAdded -= ChatEditor_ImageAdded;
        }

        /// <summary>
        /// Opens a fresh database context on Settings.DBPath for each message and disposes it at
        /// the end.
        /// </summary>
        private void InsertInDB(MessageDTO messageDTO)
        {
            using (var db = new FenbeTo.Mobile.EF.FenbeToMobileContext(Settings.DBPath))
            {



                // If the chat service already has this message, neither the message nor the
                // conversation row is touched, and Chat.Conversations is not updated.
                if (chatService.MessageExistInDB(messageDTO))

                    return;

                // A conversation row is keyed by IsGroup together with its FriendID column, which
                // holds this page's ID.
                var conversation = db.Conversations.Where(x => x.IsGroup == messageDTO.IsGroup &&
                    x.FriendID == messageDTO.GroupID).FirstOrDefault();

                if (conversation != null)
                {


                    conversation.LastMessage = messageDTO.Text;
                    conversation.LastMessageTime = messageDTO.DateSent;
                    // Columns map across: SenderID takes FriendID and FriendID takes ID, the same
                    // mapping the conversation list uses in reverse to reopen this page.
                    conversation.SenderID = FriendID;
                    conversation.SenderName = Settings.GivenName;
                    conversation.ImageURL = Image;
                    conversation.GroupName = Title;
                    conversation.FriendID = ID;
                    conversation.UnreadCount = 0;
                    // Marks every column as changed so the whole row is written by the SaveChanges
                    // below.
                    db.Entry(conversation).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                }
                else
                {

                    conversation = new ConversationDTO
                    {
                        FriendID = ID,
                        GroupName = Title,
                        ImageURL = Image,
                        IsGroup = IsGroup,
                        LastMessage = messageDTO.Text,
                        LastMessageTime = messageDTO.DateSent,
                        SenderID = FriendID,
                        SenderName = Settings.GivenName,
                        UnreadCount = 0,
                    };

                    db.Conversations.Add(conversation);
                    // Saved at once so the database assigns conversation.ID before the message
                    // references it; an updated row already has its ID.
                    db.SaveChanges();

                }

                messageDTO.ConversationID = conversation.ID;
                db.Messages.Add(messageDTO);
                // Writes the new message and any pending conversation update together.
                db.SaveChanges();
                InsertInChatWindow(conversation);
            }
        }

        /// <summary>
        /// Matches on the database ID and copies over the display fields; UnreadCount, IsGroup and
        /// FriendID in the list entry are left unchanged.
        /// </summary>
        private void InsertInChatWindow(ConversationDTO conversation)
        {
            var existingConversation = Chat.Conversations.Where(x => x.ID == conversation.ID).FirstOrDefault();

            if (existingConversation != null)
            {
                existingConversation.GroupName = conversation.GroupName;
                existingConversation.SenderName = conversation.SenderName;
                existingConversation.SenderID = conversation.SenderID;
                existingConversation.LastMessage = conversation.LastMessage;
                existingConversation.LastMessageTime = conversation.LastMessageTime;
                existingConversation.ImageURL = conversation.ImageURL;

            }
            else
            {
                Chat.Conversations.Add(conversation);
            }

        }




        #endregion


    }
}

/*
 * Backs the conversation list. The constructor asks the chat service to refresh the list. Tapping
 * a row rebuilds a FriendDTO from the stored conversation and opens ChatWindowPage with it.
 * DeleteConversation removes a conversation's messages and row from the local database, and
 * removes the row from Chat.Conversations only after the save succeeds.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.EF;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services.Chat;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using System.Linq;

namespace FenbeTo.Mobile.ViewModels
{
    public class ConversationWindowPageViewModel : ViewModelBase
    {
        #region Variables
        private IChatService chatService;
        private ChatViewModel _chat;
        #endregion
        #region Constructor

        public ConversationWindowPageViewModel(INavigationService navigationService,
            IChatService chatService,
            ChatViewModel chatViewModel) : base(navigationService)
        {
            Chat = chatViewModel;
            this.chatService = chatService;
            OpenChatWindowCommand = new DelegateCommand<object>(OpenChatWindow);
            OpenFriendsCommand = new DelegateCommand(OpenFriendsWindow);
            // Called on every construction of this view model, before any page interaction.
            chatService.RefreshConversationList();
        }
        #endregion

        #region Properties

        #region properties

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

      
        #endregion

        #region Command

        public DelegateCommand OpenFriendsCommand { get; }
        public DelegateCommand<object> OpenChatWindowCommand { get; }
        #endregion

        #region Methods

       
        void OpenFriendsWindow()
        {
          NavigationService.NavigateAsync("FriendsPage");
        }
       

        /// <summary>
        /// Messages and the conversation are removed in one SaveChanges, so either both deletions
        /// are stored or neither is.
        /// </summary>
        public void DeleteConversation(int conversationID)
        {
            using (var _db = new FenbeToMobileContext(Settings.DBPath))
            {
                var Messages = _db.Messages.Where(x => x.ConversationID == conversationID).ToList();

                if(Messages!=null && Messages.Any())
                {
                    _db.Messages.RemoveRange(Messages);
                }

                var conversation = _db.Conversations.Where(y => y.ID == conversationID).FirstOrDefault();

                if(conversation!=null)
                {
                    _db.Conversations.Remove(conversation);
                }

                // If saving fails, a toast is shown and the list entry is left, so the screen
                // still matches the database.
                try
                {
                    _db.SaveChanges();

                    var conversationList = Chat.Conversations.Where(x => x.ID == conversationID).FirstOrDefault();

                    if (conversationList != null)
                    {
                        Chat.Conversations.Remove(conversationList);
                    }
                }
                catch
                {

                    UserDialogs.Instance.Toast(AppResources.Failed);

                }


            }
        }


        void OpenChatWindow(object itemTapped)
        {

            // The command parameter must be the list's ItemTappedEventArgs carrying a
            // ConversationDTO; anything else is ignored.
            if (itemTapped is ItemTappedEventArgs tappedArgs)
            {

                if (tappedArgs.ItemData is ConversationDTO itemData)
                {
                  // Reverses the column mapping ChatWindowPageViewModel uses when storing:
                  // SenderID goes back to FriendID, FriendID to ID, and GroupName to Name.
                  var friend = new FriendDTO
                    { FriendID = itemData.SenderID,

                        ID = itemData.FriendID,
                        Image = itemData.ImageURL,
                        IsGroup = itemData.IsGroup,
                        Name = itemData.GroupName
                  };

                    NavigationParameters navParams = new NavigationParameters
                    {
                        { "friend",  friend }
                    };


                     // Pushed without awaiting; ChatWindowPageViewModel.Initialize reads the
                     // "friend" parameter.
                     NavigationService.NavigateAsync("ChatWindowPage", navParams);
                }

            }
        }
        #endregion

        #endregion

    }
}

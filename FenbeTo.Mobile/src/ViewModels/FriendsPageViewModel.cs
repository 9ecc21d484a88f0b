/*
 * Lists the user's friends and opens a chat window for the friend tapped. The friends are not
 * stored here: the Friends property reads the collection held by the shared chat view model, so
 * changes made there show up directly. On initialization the chat service is asked to refresh that
 * list.
 */
using FenbeTo.Mobile.Services.Chat;
using FenbeTo.Mobile.Services.Friends;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.ObjectModel;
using Syncfusion.ListView.XForms;
using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.ViewModels
{
    public class FriendsPageViewModel : ViewModelBase
    {
        private IFriendService friendService;
        private ChatViewModel Chat;
        private IChatService chatService;

        public DelegateCommand CloseWindowCommand { get; }
        public DelegateCommand<object> FriendTappedCommand { get; }

        public FriendsPageViewModel(INavigationService navigationService,
            IFriendService friendService,
            ChatViewModel chatViewModel,
            IChatService chatService) : base(navigationService)
        {
            this.friendService = friendService;
            this.Chat = chatViewModel;
            this.chatService = chatService;

            this.CloseWindowCommand = new DelegateCommand(this.CloseWindowAction);
            this.FriendTappedCommand = new DelegateCommand<object>(this.FriendTappedAction);
        }

        public ObservableCollection<FriendDTO> Friends
        {
            get
            {
                return this.Chat.Friends;
            }
        }

        /// <summary>
        /// The list is fetched again on opening, so that a group made since (by the user or a
        /// member) is listed.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            this.chatService.RefreshFriendsList();
        }

        private void CloseWindowAction()
        {
            // Goes back with no parameters, non-modally, with animation.
            this.NavigationService.GoBackAsync(null, false, true);
        }

        /// <summary>
        /// Expects the list view's tap event args. The tapped item is sent as "friend", and the
        /// relative "../ChatWindowPage" path replaces this page with the chat window instead of
        /// stacking it on top.
        /// </summary>
        private void FriendTappedAction(object obj)
        {
            ItemTappedEventArgs args = obj as ItemTappedEventArgs;
            var friend =  args.ItemData as FriendDTO;
            NavigationParameters navParams = new NavigationParameters
            {
                { "friend", friend }
            };
            this.NavigationService.NavigateAsync("../ChatWindowPage", navParams);
        }
    }
}

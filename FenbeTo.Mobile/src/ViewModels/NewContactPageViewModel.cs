/*
 * Backs a page where the user searches for people, sends friend requests and answers pending
 * requests. The constructor wires four Prism commands to private handlers. Each handler calls the
 * friend service and then updates one of two observable collections bound to the view. Pending
 * requests are loaded once in Initialize. An accepted or declined request is removed from the list
 * only when the service replies with the string "true", and search results replace the whole
 * SearchFriends collection rather than being merged into it.
 */
using FenbeTo.Mobile.Services.Friends;
using FenbeTo.Mobile.Resources;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.ViewModels
{
    public class NewContactPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected service behind every search, request and pending-list call; set once in the
        /// constructor.
        /// </summary>
        IFriendService friendService;
        public NewContactPageViewModel(INavigationService navigationService, IFriendService friendService) : base(navigationService)
        {
            this.friendService = friendService;

            // SearchContactCommand takes no parameter and reads SearchText. The other three
            // commands receive the tapped list item as object and cast it themselves.
            SearchContactCommand = new DelegateCommand(SearchFriendsAction);
            AddFriendCommand = new DelegateCommand<object>(AddFriendAction);
            AcceptFriendCommand = new DelegateCommand<object>(AcceptFriendAction);
            DeclineFriendCommand = new DelegateCommand<object>(DeclineFriendAction);

        }

        string searchText;
        public string SearchText
        {
            get { return searchText; }
            set
            {
                // Ordinal comparison skips the change notification when the same text is set
                // again.
                if (string.Equals(searchText, value, StringComparison.Ordinal))
                    return;

                searchText = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand SearchContactCommand { get; }
        public DelegateCommand<object> AddFriendCommand { get; }
        public DelegateCommand<object> AcceptFriendCommand { get; }
        public DelegateCommand<object> DeclineFriendCommand { get; }

        private void AddFriendAction(object listItem)
        {
            // An item that is not a SearchFriendDTO becomes null through the as cast, and
            // AddFriend then does nothing.
            AddFriend(listItem as SearchFriendDTO);
        }

        private async void AcceptFriendAction(object listItem)
        {
            // Items of any other type cast to null, and the handler returns without calling the
            // service.
            var friend = listItem as PendingFriendDTO;
            if (friend != null)
            {
                // The literal "Accept" selects the action on the same service method that
                // DeclineFriendAction calls with "Decline".
                var result = await friendService.PostAcceptDeclineFriends(friend.ID, "Accept");

                // Only the exact string "true" counts as success; any other reply, including null,
                // leaves the item in the list.
                if (result == "true")
                {
                    PendingFriends.Remove(friend);
                }
            }
        }

        private async void DeclineFriendAction(object listItem)
        {
            var friend = listItem as PendingFriendDTO;
            if (friend != null)
            {
                var result = await friendService.PostAcceptDeclineFriends(friend.ID, "Decline");

                if (result == "true")
                {
                    PendingFriends.Remove(friend);
                }
            }
        }

        ObservableCollection<SearchFriendDTO> searchFriends = new ObservableCollection<SearchFriendDTO>();
        public ObservableCollection<SearchFriendDTO> SearchFriends
        {
            get { return searchFriends; }
            set
            {
                // object.Equals compares references here, so assigning the same collection
                // instance raises no notification.
                if (object.Equals(SearchFriends, value))
                    return;
                searchFriends = value;
                RaisePropertyChanged();
            }
        }

        ObservableCollection<PendingFriendDTO> pendingFriends = new ObservableCollection<PendingFriendDTO>();
        public ObservableCollection<PendingFriendDTO> PendingFriends
        {
            get { return pendingFriends; }
            set
            {
                if (object.Equals(PendingFriends, value))
                    return;
                pendingFriends = value;
                RaisePropertyChanged();
            }
        }

        private async void AddFriend(SearchFriendDTO searchFriend)
        {
            if (searchFriend != null)
            {
                // The loading dialog stays up for the whole using block and is disposed when the
                // request completes.
                using (UserDialogs.Instance.Loading(AppResources.Sending))
                {
                    var result = await friendService.SendFriendRequest(searchFriend.FriendID);

                    // A null or blank reply is treated as success here, unlike the accept and
                    // decline handlers, which wait for "true".
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        UserDialogs.Instance.Toast(AppResources.Saved);
                    }
                }
            }
        }
        private async void SearchFriendsAction()
        {
            // Blank or whitespace text clears the current results without calling the service.
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                SearchFriends.Clear();
                return;
            }

            // Searching starts at three characters: "ab" clears the list, while "abc" queries the
            // service.
            if (SearchText.Length > 2)
            {
                var results = await friendService.SearchFriends(SearchText);
                // A null or empty result leaves the previous SearchFriends contents in place.
                if (results != null && results.Any())
                {
                    // A new collection is assigned, so the setter raises PropertyChanged and the
                    // view rebinds to it.
                    SearchFriends = new ObservableCollection<SearchFriendDTO>(results);
                }
            }
            else
            {
                SearchFriends.Clear();
            }
        }

        private async Task LoadPendingFriends()
        {
            var results = await friendService.GetPendingFriends();
            // When nothing is pending, the initially empty collection is kept.
            if (results != null && results.Any())
            {
                PendingFriends = new ObservableCollection<PendingFriendDTO>(results);
            }
        }

        /// <summary>
        /// Loads the pending requests when the view model is initialized. Because the method is
        /// async void, its caller does not wait for the load to finish.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            await LoadPendingFriends();
        }
    }
}

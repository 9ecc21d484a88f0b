/*
 * Backs a page for building a message group: the user taps friends to select them, can pick a
 * group image, and saves. Initialize first fills Friends from the friend service, keeping only
 * non-group entries. When a "groupid" parameter is present, it then loads that group and its
 * members and marks the matching friends as selected. SaveGroup uploads any chosen image first, so
 * MessageGroup.IconURL is set before the group is sent. It then creates the group and sends the
 * IDs of the selected friends as its members. Selection is held in each friend's IsSelected flag,
 * which both the tap handler and AddFriendsInGroups write.
 */
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Friends;
using FenbeTo.Mobile.Services.Storage;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Linq;
using Syncfusion.ListView.XForms;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using System.Threading.Tasks;
using System.Collections.Generic;
using FenbeTo.DTO.Core;
using System.Collections.ObjectModel;
using System.IO;
using FenbeTo.Mobile.Helpers;
using Xamarin.Essentials;
using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.ViewModels
{
    public class NewGroupPageViewModel : ViewModelBase
    {
        IFriendService friendService;
        IUtilitiesService utilitiesService;
        /// <summary>
        /// Blob storage client, used only by UploadPost to store the group image under
        /// "groupimage".
        /// </summary>
        IBlobAccess<BlobDTO> blobAccess;
        public NewGroupPageViewModel(INavigationService navigationService, IFriendService friendService, IUtilitiesService utilitiesService, IBlobAccess<BlobDTO> blobAccess) : base(navigationService)
        {
            this.friendService = friendService;
            this.utilitiesService = utilitiesService;
            this.blobAccess = blobAccess;

            FriendTappedCommand = new DelegateCommand<object>(FriendTappedAction);
            SaveCommand = new DelegateCommand(SaveGroup);
            ChangeGroupImageCommand = new DelegateCommand(ChangeGroupImage);
        }

        public DelegateCommand<object> FriendTappedCommand { get; }
        public DelegateCommand ChangeGroupImageCommand { get; }
        public DelegateCommand SaveCommand { get; }

        /// <summary>
        /// Photo chosen in ChangeGroupImage. A non-null value makes SaveGroup upload it before
        /// creating the group.
        /// </summary>
        MediaFile currentFile;
        public MediaFile CurrentFile
        {
            get { return currentFile; }
            set
            {
                if (object.Equals(currentFile, value))
                    return;
                currentFile = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty DTO, so bindings and the IconURL assignment have an object before any
        /// group is loaded. LoadGroup replaces it.
        /// </summary>
        MessageGroupDTO messageGroup = new MessageGroupDTO();
        public MessageGroupDTO MessageGroup
        {
            get { return messageGroup; }
            set
            {
                if (object.Equals(messageGroup, value))
                    return;
                messageGroup = value;
                RaisePropertyChanged();
            }
        }

        string returnedImage;
        public string ReturnedImage
        {
            get { return returnedImage; }
            set
            {
                if (string.Equals(returnedImage, value, StringComparison.Ordinal))
                    return;

                returnedImage = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Set from the "groupid" navigation parameter. LoadGroup and LoadGroupMembers both query
        /// by it, so it must be set before they run.
        /// </summary>
        int groupID;
        public int GroupID
        {
            get { return groupID; }
            set
            {
                if (groupID == value)
                    return;
                groupID = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Members of the loaded group. AddFriendsInGroups is the only reader, using it to decide
        /// which friends start selected.
        /// </summary>
        List<ApplicationUserDTO> groupMembers = new List<ApplicationUserDTO>();
        public List<ApplicationUserDTO> GroupMembers
        {
            get { return groupMembers; }
            set
            {
                if (object.Equals(GroupMembers, value))
                    return;
                groupMembers = value;
                RaisePropertyChanged();
            }
        }

        ObservableCollection<ApplicationUserDTO> friends = new ObservableCollection<ApplicationUserDTO>();
        public ObservableCollection<ApplicationUserDTO> Friends
        {
            get { return friends; }
            set
            {
                if (object.Equals(Friends, value))
                    return;
                friends = value;
                RaisePropertyChanged();
            }
        }

        private async void SaveGroup()
        {
            // The image is uploaded before the group is created so that the icon URL is already on
            // MessageGroup when it is sent.
            if (CurrentFile != null)
                await UploadPost();

            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                var group = await friendService.CreateMessageGroup(MessageGroup);
                if (group != null)
                {
                    // Member IDs come from the IsSelected flags. For example, friends with Ids 4,
                    // 7 and 9, where only 7 and 9 are selected, send [7, 9].
                    var score = await friendService.UpdateGroupMembers(group.ID, Friends.Where(x => x.IsSelected).Select(x => x.Id).ToList());
                    // Only the exact reply "true" shows the toast and navigates back; otherwise
                    // the page stays open.
                    if (score == "true")
                    {
                        UserDialogs.Instance.Toast(AppResources.Saved);
                        await NavigationService.GoBackAsync();
                    }
                }
            }
        }

        private void FriendTappedAction(object item)
        {
            // The command parameter is expected to be the list view's ItemTappedEventArgs, whose
            // ItemData holds the tapped row.
            var itemTappedEventArgs = item as ItemTappedEventArgs;

            var itemData = itemTappedEventArgs.ItemData;

            var player = itemData as ApplicationUserDTO;
            if (player == null)
                return;

            // The tapped object is matched by Id against Friends, so the flag is flipped on the
            // instance held in the bound collection.
            var currentPlayer = Friends.FirstOrDefault(x => x.Id == player.Id);
            if (currentPlayer != null)
            {
                currentPlayer.IsSelected = !currentPlayer.IsSelected;
            }
        }

        private async void ChangeGroupImage()
        {
            // Picking needs platform support and granted permissions. If either is missing, an
            // alert is shown and CurrentFile stays unchanged.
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

            // The picker returns a medium-sized image at compression quality 75. Cancelling
            // returns null and keeps any earlier choice.
            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = 75
            });

            if (file == null)
                return;

            CurrentFile = file;
        }

        private async Task LoadGroup()
        {
            var message = await friendService.GetGroup(GroupID);
            if (message != null)
            {
                MessageGroup = message;
            }
        }

        private async Task LoadGroupMembers()
        {
            var results = await friendService.GetGroupMembers(GroupID);
            if (results != null && results.Any())
            {
                GroupMembers = results;

                // Re-marks the selection now that members are known, since LoadFriends ran first.
                AddFriendsInGroups();
            }
        }

        private async Task LoadFriends()
        {
            var results = await friendService.GetFriends();
            if (results != null && results.Any())
            {
                // Entries flagged IsGroup are skipped. Each remaining friend is copied into a new
                // ApplicationUserDTO, with its FriendID as Id.
                foreach (var friend in results.Where(x => !x.IsGroup))
                {
                    Friends.Add(new ApplicationUserDTO()
                    {
                        Id = friend.FriendID,
                        FirstName = friend.Name,
                        userImage = friend.Image
                    });
                }
                // When called from Initialize, GroupMembers is still the initial empty list, so
                // every friend starts unselected.
                AddFriendsInGroups();
            }
        }

        private void AddFriendsInGroups()
        {
            if (Friends.Any())
            {
                foreach (var friend in Friends)
                {
                    // Membership is matched by Id. Friends not in the group are set to false
                    // explicitly, so the flags follow GroupMembers exactly.
                    if (GroupMembers.Any(x => x.Id == friend.Id))
                        friend.IsSelected = true;
                    else
                        friend.IsSelected = false;
                }
            }
        }

        private async Task UploadPost()
        {
            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                if (CurrentFile != null)
                    {
                        // A null SAS reply skips the upload without a message and leaves IconURL
                        // unset.
                        var blobSas = await utilitiesService.GetBlobStorageSas();

                        if (blobSas != null)
                        {
                            byte[] imageBytes;
                            using (var memoryStream = new MemoryStream())
                            {
                                // The picked file's stream is copied into memory so the image can
                                // be carried as a byte array in the BlobDTO.
                                CurrentFile.GetStream().CopyTo(memoryStream);
                                imageBytes = memoryStream.ToArray();
                            }

                            // The blob name is the user ID followed by a UTC timestamp to
                            // hundredths of a second. At 14:05:09.34, for example, the name is the
                            // user ID, the two-digit year, month and day, then 14050934 and .png.
                            var blobDTO = new BlobDTO()
                            {
                                BlobName = $"{Settings.UserID}{DateTime.UtcNow:yyMMddHHmmssff}.png",
                                BlobStream = imageBytes
                            };

                        try
                        {
                            // The client is initialised with the SAS appended to the storage URI
                            // before the insert.
                            await blobAccess.InitialiseBlob(blobSas.URI + blobSas.SAS, "");
                            var results = await blobAccess.InsertBlob(blobDTO, "groupimage");
                            MessageGroup.IconURL = results.BlobUrl;
                        }
                        catch
                        {
                            // Any exception from initialising or inserting is reported with an
                            // alert, and the method returns without setting IconURL.
                            UserDialogs.Instance.Alert("Failed to Upload Image");
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requests camera and storage-read permission only when not already granted, and returns
        /// true only if both end up granted.
        /// </summary>
        private async Task<bool> CheckPermissionsAsync()
        {
            var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
            var storageStatus = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            if (cameraStatus != PermissionStatus.Granted)
            {
                cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
            }

            if (storageStatus != PermissionStatus.Granted)
            {
                storageStatus = await Permissions.RequestAsync<Permissions.StorageRead>();
            }

            return cameraStatus == PermissionStatus.Granted && storageStatus == PermissionStatus.Granted;
        }

        public async override void Initialize(INavigationParameters parameters)
        {
            await LoadFriends();

            // A "groupid" parameter loads an existing group. Without it, the page starts with an
            // empty MessageGroup and no members.
            if (parameters.ContainsKey("groupid"))
            {
                // Convert.ToInt32 throws if the parameter value cannot be converted to an integer.
                GroupID = Convert.ToInt32(parameters["groupid"]);

                await LoadGroup();
                await LoadGroupMembers();
            }
        }
    }
}

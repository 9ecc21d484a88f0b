/*
 * Backs the page for writing a news post, optionally with a photo taken with the camera or picked
 * from the device. MediaSelectCommand routes a string action to the camera or the picker, and both
 * store the chosen file in CurrentFile. UploadCommand then takes one of two paths. With a photo,
 * it uploads the image to blob storage, puts the URL on News and sends the article. Without one,
 * it requires a non-blank body, sends the article, fills author and date fields on the returned
 * copy and passes it back to the previous page as the "news" navigation parameter.
 * ShowEntireAcademy is computed once, in the constructor.
 */
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Storage;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Helpers;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.ViewModels
{
    public class NewPostPageViewModel : ViewModelBase
    {
        INewsService newsService;
        IBlobAccess<BlobDTO> blobAccess;
        IUtilitiesService utilitiesService;
        /// <summary>
        /// The access-check service is used only in the constructor and is not kept in a field.
        /// </summary>
        public NewPostPageViewModel(INavigationService navigationService, INewsService newsService, IBlobAccess<BlobDTO> blobAccess, IUtilitiesService utilitiesService, IAccessCheckService accessCheckService) : base(navigationService)
        {
            this.newsService = newsService;
            this.blobAccess = blobAccess;
            this.utilitiesService = utilitiesService;

            MediaSelectCommand = new DelegateCommand<string>(MediaSelectAction);
            UploadCommand = new DelegateCommand(UploadPost);

            // True when the user is an academy director or a coach. It is set only here, so it
            // stays fixed for the life of the view model.
            ShowEntireAcademy = accessCheckService.IsAcademyDirector() || accessCheckService.IsCoach();
        }

        bool showEntireAcademy;
        public bool ShowEntireAcademy
        {
            get { return showEntireAcademy; }
            set
            {
                if (showEntireAcademy == value)
                    return;
                showEntireAcademy = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty article so the form can bind straight to its fields. UploadPost sends
        /// this same object.
        /// </summary>
        NewsArticleDTO news = new NewsArticleDTO();
        public NewsArticleDTO News
        {
            get { return news; }
            set
            {
                if (object.Equals(news, value))
                    return;
                news = value;
                RaisePropertyChanged();
            }
        }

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

        string imageSource;
        public string ImageSource
        {
            get { return imageSource; }
            set
            {
                if (string.Equals(imageSource, value, StringComparison.Ordinal))
                    return;

                imageSource = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand UploadCommand { get; }
        public DelegateCommand<string> MediaSelectCommand { get; }
        /// <summary>
        /// Only "pickphoto" and "takephoto" do anything; any other string is ignored. The helpers
        /// are async void and are not awaited, so the command returns before the photo is chosen.
        /// </summary>
        private async void MediaSelectAction(string action)
        {
            switch (action)
            {
                case "pickphoto":
                    SelectImage();
                    break;
                case "takephoto":
                    TakePhoto();
                    break;
                default:
                    break;
            }
        }

        private async void TakePhoto()
        {
            // Both an available camera and take-photo support are required. Otherwise an alert is
            // shown and CurrentFile stays unchanged.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                UserDialogs.Instance.Alert("No Camera", ":( No camera available.", "OK");
                return;
            }

            if (!await CheckPermissionsAsync())
            {
                UserDialogs.Instance.Alert("Permissions Denied", "Unable to take photos.", "OK");
                return;
            }

            // The captured photo is compressed at quality 75, and the larger of its width and
            // height is limited to 2000 pixels.
            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                CompressionQuality = 75,
                CustomPhotoSize = 50,
                PhotoSize = PhotoSize.MaxWidthHeight,
                MaxWidthHeight = 2000

            });

            // A cancelled capture returns null and keeps any earlier file.
            if (file == null)
                return;

            CurrentFile = file;
        }

        private async void SelectImage()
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

            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = 75
            });

            if (file == null)
                return;

            CurrentFile = file;
        }

        private async void UploadPost()
        {
            // The loading dialog covers both paths and is disposed on every return from inside the
            // block.
            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                if (CurrentFile != null)
                {
                    var blobSas = await utilitiesService.GetBlobStorageSas();

                    // A null SAS reply ends the upload without a message and without sending the
                    // article.
                    if (blobSas != null)
                    {
                        byte[] imageBytes;
                        using (var memoryStream = new MemoryStream())
                        {
                            CurrentFile.GetStream().CopyTo(memoryStream);
                            imageBytes = memoryStream.ToArray();
                        }

                        // Uses the same naming as the group image: the user ID followed by a UTC
                        // timestamp to hundredths of a second, with a .png suffix.
                        var blobDTO = new BlobDTO()
                        {
                            BlobName = $"{Settings.UserID}{DateTime.UtcNow:yyMMddHHmmssff}.png",
                            BlobStream = imageBytes
                        };

                        try
                        {
                            await blobAccess.InitialiseBlob(blobSas.URI + blobSas.SAS, "");
                            // Post images go under "mobilefeed", and the returned BlobUrl becomes
                            // the article's ImageURL before the article is sent.
                            var results = await blobAccess.InsertBlob(blobDTO, "mobilefeed");
                            News.ImageURL = results.BlobUrl;
                        }
                        catch
                        {
                            // An upload failure returns here, so the article is not sent without
                            // its image.
                            UserDialogs.Instance.Alert("Failed to Upload Image");
                            return;
                        }


                        // On this path, success only shows an alert. The page stays open and no
                        // "news" parameter is passed back.
                        if (await newsService.UploadNews(News) != null)
                        {
                            UserDialogs.Instance.Alert("Uploaded News");
                        }
                    }
                }
                else
                {
                    // A text-only post needs a non-blank body; a post with a photo skips this
                    // check.
                    if (string.IsNullOrWhiteSpace(News.Body))
                    {
                        UserDialogs.Instance.Alert("Empty Post");
                        return;
                    }

                    var results = await newsService.UploadNews(News);

                    if (results != null)
                    {
                        // Author and date fields are filled on the returned copy from Settings and
                        // the current UTC time before it is handed back.
                        results.AuthorFirstName = Settings.GivenName;
                        results.AuthorImageURL = Settings.ProfilePicture;
                        results.DateCreated = DateTime.UtcNow;
                        results.DatePublished = DateTime.UtcNow;

                        var navigationParameters = new NavigationParameters();
                        // The previous page receives the article under the "news" key through
                        // GoBackAsync.
                        navigationParameters.Add("news", results);

                        await NavigationService.GoBackAsync(navigationParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Requests camera and storage-read permission only when not already granted, and returns
        /// true only if both end up granted. Picking a photo therefore also needs camera
        /// permission.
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
    }
}

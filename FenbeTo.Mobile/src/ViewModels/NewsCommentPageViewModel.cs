/*
 * Backs a news comment page. Initialize takes the article as a JSON string under "news" and, when
 * "newsid" is also given, loads that article's comments into NewsComments. The four commands post
 * a comment, like the article, share its link or preview its image, and each works on the News or
 * NewsID values set during Initialize. A posted comment is appended to the list locally instead of
 * reloading the list. On leaving, OnNavigatedFrom passes the final comment count and the article
 * ID back through the navigation parameters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Services;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.ViewModels
{
    public class NewsCommentPageViewModel : ViewModelBase
    {
        private INewsService newsService;

        public NewsCommentPageViewModel(INavigationService navigationService, INewsService newsService) : base(
            navigationService)
        {
            this.newsService = newsService;
            SendMessageCommand = new DelegateCommand(UploadComment);
            LikeCommand = new DelegateCommand(LikeAction);
            ShareCommand = new DelegateCommand(ShareAction);
            PreviewImageCommand = new DelegateCommand(PreviewImageAction);
        }

        public DelegateCommand PreviewImageCommand { get; }

        public DelegateCommand SendMessageCommand { get; }

        public DelegateCommand LikeCommand { get; }

        public DelegateCommand ShareCommand { get; }

        /// <summary>
        /// Comment loading, posting and the values returned on leaving use NewsID, while liking and
        /// sharing use News.ID. The two are set from separate parameters, "newsid" and "news".
        /// </summary>
        private int newsID;

        public int NewsID
        {
            get => newsID;
            set
            {
                if (newsID == value) return;
                newsID = value;
                RaisePropertyChanged(nameof(this.NewsID));
            }
        }

        private NewsArticleDTO news;

        public NewsArticleDTO News
        {
            get => news;
            set
            {
                if (Equals(news, value)) return;
                news = value;
                RaisePropertyChanged(nameof(this.News));
            }
        }

        private string message;

        public string Message
        {
            get => message;
            set
            {
                if (string.Equals(message, value, StringComparison.Ordinal)) return;
                message = value;
                RaisePropertyChanged(nameof(this.Message));
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<NewsCommentDTO> newsComments =
            new System.Collections.ObjectModel.ObservableCollection<NewsCommentDTO>();

        public System.Collections.ObjectModel.ObservableCollection<NewsCommentDTO> NewsComments
        {
            get => newsComments;
            set
            {
                // The check compares collection references, so assigning a new collection raises
                // the change and bound lists rebind to it.
                if (Equals(NewsComments, value)) return;
                newsComments = value;
                RaisePropertyChanged(nameof(this.NewsComments));
            }
        }

        void PreviewImageAction()
        {
            // The image URL is appended directly to the query string. The two true flags request
            // modal and animated navigation in Prism's NavigateAsync overload.
            NavigationService.NavigateAsync("ImagePreview?imagepath=" + News.ImageURL, null, true, true);
        }

        private async Task LoadNewsComments()
        {
            // The collection is emptied before the fetch, so a null or empty result leaves the
            // page with no comments rather than the previous ones.
            NewsComments.Clear();
            var comments = await newsService.GetNewsComments(NewsID);
            if (comments != null && comments.Any())
            {
                NewsComments = new System.Collections.ObjectModel.ObservableCollection<NewsCommentDTO>(comments);
            }
        }

        async void UploadComment()
        {
            // Blank or whitespace-only text is ignored and no request is made.
            if (string.IsNullOrWhiteSpace(Message)) return;
            var newsComment = new NewsCommentDTO();
            newsComment.NewsID = NewsID;
            newsComment.Body = Message;
            // The service returns the saved comment. A null result is treated as failure, and
            // Message is kept so the typed text stays for another try.
            var dtoItem = await newsService.PostNewsComment(NewsID, newsComment);
            if (dtoItem != null)
            {
                Message = "";
                // The author fields and date are filled from the local settings so the new entry
                // shows the current user without reloading. The date is UTC.
                dtoItem.AuthorID = Settings.UserID;
                dtoItem.AuthorFirstName = Settings.GivenName;
                dtoItem.AuthorImageURL = Settings.ProfilePicture;
                dtoItem.CommentDate = DateTime.UtcNow;
                // The comment is added to the same collection, so it is included in the count that
                // OnNavigatedFrom passes back.
                NewsComments.Add(dtoItem);
            }
        }

        async void LikeAction()
        {
            if (News == null) return;
            var like = new NewsLikeDTO();
            like.NewsID = News.ID;
            like.UserID = Settings.UserID;
            var result = await newsService.PostNewsLikes(News.ID, like);
            if (result != null)
            {
                // The count is raised by one locally, only after a non-null reply, and the article
                // is not refetched.
                News.LikeCount += 1;
            }
        }

        async void ShareAction()
        {
            if (News == null) return;
            // The article's ShareLink is passed as the Uri to the Xamarin.Essentials share sheet.
            var request = new ShareTextRequest {Uri = News.ShareLink, Title = "Share Web Link"};
            await Share.RequestAsync(request);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // The values are added only when at least one comment exists. For example, 3 loaded
            // comments plus 1 posted one pass back a commentcount of 4.
            if (NewsComments.Any())
            {
                parameters.Add("commentcount", NewsComments.Count);
                parameters.Add("newsid", NewsID);
            }

            base.OnNavigatedFrom(parameters);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("news"))
            {
                News = JsonConvert.DeserializeObject<NewsArticleDTO>(parameters["news"].ToString());
            }

            if (parameters.ContainsKey("newsid"))
            {
                // Comments load only when "newsid" is present. A "news" parameter on its own sets
                // the article but leaves the list empty.
                NewsID =  Convert.ToInt32(parameters["newsid"]);
                await LoadNewsComments();
            }

        }
    }
}

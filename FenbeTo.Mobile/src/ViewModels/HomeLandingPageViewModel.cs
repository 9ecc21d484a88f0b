/*
 * Drives the home feed screen. It loads news articles and alerts from services into observable
 * collections the page binds to, and turns the page's commands into navigation, sharing, likes and
 * blocking. News is fetched in Initialize and fetched again with a forced refresh on
 * RefreshCommand or app resume, while alerts are rebuilt on every OnNavigatedTo and every refresh.
 * Pages opened from here hand results back through navigation parameters, which OnNavigatedTo
 * merges into NewsArticles when the user comes back. LoadNews uses the base IsLoading flag to stop
 * overlapping news loads and sets CurrentState so the page can show an empty view when no news
 * arrives.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.StateSquid;

namespace FenbeTo.Mobile.ViewModels
{
    public class HomeLandingPageViewModel : ViewModelBase
    {
        readonly INewsService _newsService;
        readonly IAccessCheckService _accessCheckService;
        readonly IWhitelabelService _whitelabelService;
        readonly IAlertService _alertService;
        readonly IPageDialogService _pageDialogService;

        /// <summary>
        /// Each command is built once here and bound to a private handler; the commands typed with
        /// NewsArticleDTO receive the article of the row that raised them.
        /// </summary>
        public HomeLandingPageViewModel(INavigationService navigationService, INewsService newsService, IAccessCheckService accessCheckService, IAlertService alertService, IPageDialogService pageDialogService, IWhitelabelService whitelabelService) : base(navigationService)
        {
            _alertService = alertService;
            _whitelabelService = whitelabelService;
            _pageDialogService = pageDialogService;
            _newsService = newsService;
            _accessCheckService = accessCheckService;
            OpenPlayerProfileCommand = new DelegateCommand(OpenPlayerProfileAction);
            NewPostCommand = new DelegateCommand(NewPostAction);
            NewsTapCommand = new DelegateCommand<object>(NewsTapAction);
            OpenAlertCommand = new DelegateCommand(OpenAlerts);
            ShareCommand = new DelegateCommand<NewsArticleDTO>(ShareAction);
            LikeCommand = new DelegateCommand<NewsArticleDTO>(LikeAction);
            RefreshCommand = new DelegateCommand(RefreshAction);
            MoreCommand = new DelegateCommand<NewsArticleDTO>(MoreAction);
            PreviewImageCommand = new DelegateCommand<NewsArticleDTO>(PreviewImageAction);
        }

        /// <summary>
        /// Mirrors Alerts.Count once LoadAlerts finishes; LoadAlerts resets it to zero first so a
        /// stale count is not shown while the server call is pending.
        /// </summary>
        int _alertCount;
        public int AlertCount
        {
            get => _alertCount;
            set
            {
                if (_alertCount == value)
                    return;
                _ = SetProperty(ref _alertCount, value);
            }
        }

        public string Name
        {
            get => Settings.GivenName;
        }

        public string Image
        {
            get => Settings.ProfilePicture;
        }

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;
                _ = SetProperty(ref _isRefreshing, value);
            }
        }

        /// <summary>
        /// Starts 32 days before the moment the view model is created, in UTC, and nothing in this
        /// class changes it afterwards.
        /// </summary>
        DateTime _dateCreated = DateTime.UtcNow.AddDays(-32);
        public DateTime DateCreated
        {
            get => _dateCreated;
            set
            {
                if (DateTime.Equals(_dateCreated, value))
                    return;
                _ = SetProperty(ref _dateCreated, value);
            }
        }

        /// <summary>
        /// The setter swaps in a whole new collection, which LoadNews does on each successful load;
        /// the other handlers edit the existing instance in place instead.
        /// </summary>
        ObservableCollection<NewsArticleDTO> _newsArticles = new ObservableCollection<NewsArticleDTO>();
        public ObservableCollection<NewsArticleDTO> NewsArticles
        {
            get => _newsArticles;
            set
            {
                if (Equals(NewsArticles, value))
                    return;
                _ = SetProperty(ref _newsArticles, value);
            }
        }

        /// <summary>
        /// Holds the local in-session alert, if there is one, followed by the server alerts in the
        /// order they were received.
        /// </summary>
        ObservableCollection<AlertDTO> _alerts = new ObservableCollection<AlertDTO>();
        public ObservableCollection<AlertDTO> Alerts
        {
            get => _alerts;
            set
            {
                if (Equals(Alerts, value))
                    return;
                _ = SetProperty(ref _alerts, value);
            }
        }

        public DelegateCommand RefreshCommand
        {
            get;
        }

        DelegateCommand _openPlayerProfileCommand;
        public DelegateCommand OpenPlayerProfileCommand
        {
            get => _openPlayerProfileCommand;
            set
            {
                if (Equals(_openPlayerProfileCommand, value))
                    return;
                _ = SetProperty(ref _openPlayerProfileCommand, value);
            }
        }

        public DelegateCommand OpenAlertCommand
        {
            get;
        }

        public DelegateCommand NewPostCommand
        {
            get;
        }

        public DelegateCommand<NewsArticleDTO> MoreCommand
        {
            get;
        }

        public DelegateCommand<NewsArticleDTO> PreviewImageCommand
        {
            get;
        }

        public DelegateCommand<NewsArticleDTO> ShareCommand
        {
            get;
        }

        public DelegateCommand<NewsArticleDTO> LikeCommand
        {
            get;
        }

        public DelegateCommand<object> NewsTapCommand
        {
            get;
        }

        /// <summary>
        /// LoadAlerts is async void, so it is started without being awaited and runs alongside the
        /// forced news reload; IsRefreshing is cleared by LoadNews once the news request finishes.
        /// </summary>
        void RefreshAction()
        {
            LoadAlerts();
            _ = LoadNews(forceRefresh: true);
        }

        void PreviewImageAction(NewsArticleDTO newsArticle)
        {
            // ImagePreviewViewModel.Initialize reads the imagepath key, and the page is opened
            // modally so that its modal GoBack closes it.
            NavigationParameters param = new NavigationParameters()
            {
                {"imagepath", newsArticle.ImageURL}
            };

            _ = NavigationService.NavigateAsync("ImagePreview", param, useModalNavigation: true);
        }

        /// <summary>
        /// The chosen action comes back as one of the label strings and is compared against them,
        /// so cancelling or dismissing the sheet matches neither branch and nothing happens.
        /// </summary>
        async void MoreAction(NewsArticleDTO newsArticle)
        {
            if (newsArticle == null) return;
            var reportPost = "Report Post";
            // The block label includes the author's name, so the same string also serves as the
            // key matched below.
            var blockUser = "Block " + newsArticle.AuthorFirstName + " " + newsArticle.AuthorLastName;
            var action = await _pageDialogService.DisplayActionSheetAsync("About Post", AppResources.Cancel, reportPost, blockUser);

            if (action == reportPost)
            {
                _ = await NavigationService.NavigateAsync($"ReportPostPage?newsarticleid={newsArticle.ID}");
            }
            else if (action == blockUser)
            {
                // An empty or whitespace response counts as success; any other text leaves the
                // feed unchanged.
                var resStr = await _newsService.BlockUser(newsArticle.AuthorID);
                if (string.IsNullOrWhiteSpace(resStr))
                {
                    // ToList materialises the kept articles before Clear runs, because the Where
                    // query reads NewsArticles lazily and clearing first would leave nothing to
                    // re-add. Rebuilding in place keeps the collection instance the page is bound
                    // to while dropping every post by the blocked author.
                    var remaining = NewsArticles.Where(x => x.AuthorID != newsArticle.AuthorID).ToList();
                    NewsArticles.Clear();

                    foreach (var data in remaining)
                    {
                        NewsArticles.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a like that carries the current user's ID. On a non-null result, LikeCount is
        /// incremented on the article in NewsArticles matched by ID, not on the object passed in.
        /// </summary>
        async void LikeAction(NewsArticleDTO newsArticle)
        {
            if (newsArticle == null) return;
            var newsLike = new NewsLikeDTO()
            {
                NewsID = newsArticle.ID,
                UserID = Settings.UserID
            };

            var test = await _newsService.PostNewsLikes(newsArticle.ID, newsLike);
            if (test != null)
            {
                NewsArticles.FirstOrDefault(x => x.ID == newsArticle.ID).LikeCount++;
            }
        }

        async void ShareAction(NewsArticleDTO newsArticle)
        {
            if (newsArticle == null) return;

            // Hands the article's share link to the platform share sheet through
            // Xamarin.Essentials, with the given title shown by that sheet.
            Xamarin.Essentials.ShareTextRequest request = new Xamarin.Essentials.ShareTextRequest
            {
                Uri = newsArticle.ShareLink,
                Title = "Share Web Link"
            };

            await Xamarin.Essentials.Share.RequestAsync(request);
        }

        /// <summary>
        /// Only users that the access check marks as players go anywhere; the white-label
        /// IsMiniKickers flag picks the mini profile page instead of the standard one.
        /// </summary>
        void OpenPlayerProfileAction()
        {
            if (_accessCheckService.IsPlayer())
            {
                if (_whitelabelService.WhiteLabel.IsMiniKickers)
                {
                    _ = NavigationService.NavigateAsync("MiniPlayerProfilePage");
                    return;
                }
                _ = NavigationService.NavigateAsync("PlayerProfilePage");
            }
        }

        /// <summary>
        /// The alerts are sent as a JSON string under the alerts key, so the popup receives a
        /// snapshot list rather than this live collection; with no alerts the command does nothing.
        /// </summary>
        void OpenAlerts()
        {
            if (Alerts.Any())
            {
                NavigationParameters param = new NavigationParameters()
                {
                    {"alerts", JsonConvert.SerializeObject(Alerts.ToList())}
                };
                _ = NavigationService.NavigateAsync("AlertPopup", param);
            }
        }

        void NewPostAction()
        {
            _ = NavigationService.NavigateAsync("NewPostPage", useModalNavigation: true);
        }

        /// <summary>
        /// Tap News item and capture newsarticle object for News Comment Navigation
        /// </summary>
        void NewsTapAction(object itemTapped)
        {
            if (itemTapped is null)
                return;
            // Only the list view's ItemTappedEventArgs is handled, and the tapped article is sent
            // both as its ID and as JSON under news.
            if (itemTapped is ItemTappedEventArgs args)
            {
                NewsArticleDTO data = args.ItemData as NewsArticleDTO;
                NavigationParameters param = new NavigationParameters()
                {
                    { "newsid", data.ID },
                    { "news", JsonConvert.SerializeObject(data) }
                };
                _ = NavigationService.NavigateAsync("NewsCommentPage", param);
            }
        }

        /// <summary>
        /// Clears the alerts synchronously, then adds an in-session alert with priority 5 for
        /// academy directors and coaches whose current session ID is above zero, then appends the
        /// server alerts. Because the method is async void, callers carry on before the server
        /// alerts arrive.
        /// </summary>
        async void LoadAlerts()
        {
            Alerts.Clear();
            AlertCount = 0;

            if (_accessCheckService.IsAcademyDirector() || _accessCheckService.IsCoach())
            {
                if (Settings.CurrentSessionID > 0)
                {
                    Alerts.Add(new AlertDTO
                    {
                        Category = AlertCategory.InSession,
                        DateCreated = DateTime.UtcNow,
                        RecordID = Settings.CurrentSessionID,
                        Priority = 5
                    });
                }
            }
            List<AlertDTO> serverAlerts = await _alertService.GetAlerts();
            if (serverAlerts is not null && serverAlerts.Any())
            {
                foreach (AlertDTO alert in serverAlerts)
                {
                    Alerts.Add(alert);
                }
            }
            AlertCount = Alerts.Count;
        }

        /// <summary>
        /// Returns at once if a load is already running. A null or empty result sets State.Empty
        /// and leaves the previous articles in place; otherwise the list is replaced wholesale and
        /// State.None hides the empty view.
        /// </summary>
        async Task LoadNews(bool forceRefresh = false)
        {
            if (IsLoading)
                return;
            IsLoading = true;
            List<NewsArticleDTO> articles = await _newsService.GetAllNews(forceRefresh);
            if (articles is not null && articles.Any())
            {
                NewsArticles = new ObservableCollection<NewsArticleDTO>(articles);
                CurrentState = State.None;
            }
            else
                CurrentState = State.Empty;
            IsLoading = false;
            IsRefreshing = false;
        }

        /// <summary>
        /// Alerts are reloaded on every arrival at the page, whatever the navigation mode; returned
        /// news and comment data are applied only on Back navigation.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            LoadAlerts();
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                //Capture modified news object and insert into ObservableCollection
                if (parameters.ContainsKey("news"))
                {
                    // A post returned under the news key is appended to the end, and the empty
                    // state is cleared so that the post becomes visible.
                    NewsArticleDTO newArticle = parameters["news"] as NewsArticleDTO;

                    CurrentState = State.None;
                    NewsArticles.Add(newArticle);
                }

                //Capture news comment and update list view news comment properties
                if (parameters.ContainsKey("commentcount"))
                {
                    // Both values go through Convert.ToInt32, so they work whether they arrive as
                    // ints or as numeric strings; the count is written onto the article with that
                    // ID.
                    int newsID = Convert.ToInt32(parameters["newsid"]);
                    int commentCount = Convert.ToInt32(parameters["commentcount"]);

                    NewsArticles.FirstOrDefault(x => x.ID == newsID).CommentCount = commentCount;
                }
            }
        }

        /// <summary>
        /// When the app returns to the foreground, alerts are reloaded and a fresh news fetch is
        /// forced.
        /// </summary>
        public override void OnResume()
        {
            RefreshAction();
        }

        /// <summary>
        /// The first load leaves forceRefresh false, unlike refresh and resume, which pass true.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadNews();
        }
    }
}

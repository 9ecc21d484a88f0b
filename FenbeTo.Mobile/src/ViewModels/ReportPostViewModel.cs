/*
 * Lets the user report a news article. Initialize reads the article ID from the "newsarticleid"
 * parameter. SubmitCommand sends ReportedPost with that ID through the news service. On a non-null
 * reply it shows a confirmation and navigates back. A submit with no text in OtherReason shows an
 * error toast and sends nothing.
 */
using System;
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Resources;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class ReportPostViewModel : ViewModelBase
    {
        INewsService newsService;

        public ReportPostViewModel(INavigationService navigationService, INewsService newsService) :base(navigationService)
        {
            this.newsService = newsService;
            SubmitCommand = new DelegateCommand(SubmitAction);
        }

        public DelegateCommand SubmitCommand { get; }


        ReportedPostDTO reportedPost = new ReportedPostDTO();
        public ReportedPostDTO ReportedPost
        {
            get { return reportedPost; }
            set {
                SetProperty(ref reportedPost, value); 
            }
        }

        void LoadReportingReasons()
        {
            
        }

        async void SubmitAction()
        {
            // Whitespace-only text counts as empty, so "   " is rejected the same way as null or
            // "".
            if(string.IsNullOrWhiteSpace(ReportedPost.OtherReason))
            {
                
                UserDialogs.Instance.Toast(AppResources.Error);
                return;
            }

            var model = await newsService.ReportPost(NewsArticleID, ReportedPost);
            // A null reply leaves the user on the page with no message.
            if(model !=null)
            {
                UserDialogs.Instance.Alert("We will investigate this ASAP", "Reported");
                await NavigationService.GoBackAsync();
            }

        }

        int newsArticleID;
        public int NewsArticleID
        {
            get { return newsArticleID; }
            set { 
                
                SetProperty(ref newsArticleID, value); }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if(parameters.ContainsKey("newsarticleid"))
            {
                // Convert.ToInt32 accepts a boxed int or a numeric string. If the key is absent,
                // NewsArticleID stays 0.
                NewsArticleID = Convert.ToInt32(parameters["newsarticleid"]);
            }
        }
    }
}

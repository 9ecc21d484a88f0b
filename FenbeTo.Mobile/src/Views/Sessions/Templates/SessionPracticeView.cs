/*
 * A grid template that shows one activity plan under three tabs: organisation, detail and video.
 * Each tab button's handler colours its own button yellow and the other two gray, and shows only
 * its matching panel. The plan is read from the binding context and refreshed whenever that
 * context changes. The open-video handler then passes the plan's video link to the browser.
 */
namespace FenbeTo.Mobile.Views.Sessions.Templates
{
    using FenbeTo.DTO.Shared;
    using System;
    using Xamarin.Essentials;

    public partial class SessionPracticeView : Xamarin.Forms.Grid
    {
        /// <summary>
        /// Holds the bound plan, or null when there is no context or the context is not a plan;
        /// only OpenVideoButtonClicked reads it.
        /// </summary>
        private ActivityPlan_TDTO activityPlan;

        public SessionPracticeView()
        {
            // Builds the declared children, creating the named button and panel fields that the
            // handlers use.
            this.InitializeComponent();
            // A direct cast yields null when no context is set yet, but throws if the context is
            // another type.
            this.activityPlan = (ActivityPlan_TDTO)this.BindingContext;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Using as leaves the field null for a non-plan context, which the null-conditional
            // check in OpenVideoButtonClicked then covers.
            this.activityPlan = this.BindingContext as ActivityPlan_TDTO;
        }

        private async void OrgButtonClicked(object sender, EventArgs args)
        {
            // Every tab handler sets all three buttons and all three panels, so exactly one tab
            // ends up highlighted and visible whatever the previous state.
            this.orgButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["YellowColor"];
            this.detailButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayColor"];
            this.videoButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayColor"];
            this.organisationView.IsVisible = true;
            this.detailView.IsVisible = false;
            this.videoView.IsVisible = false;
        }

        private async void DetailButtonClicked(object sender, EventArgs args)
        {
            this.orgButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayColor"];
            this.detailButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["YellowColor"];
            this.videoButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayColor"];
            this.organisationView.IsVisible = false;
            this.detailView.IsVisible = true;
            this.videoView.IsVisible = false;
        }

        private async void VideoButtonClicked(object sender, EventArgs args)
        {
            this.orgButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayColor"];
            this.detailButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["GrayColor"];
            this.videoButton.BackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["YellowColor"];
            this.organisationView.IsVisible = false;
            this.detailView.IsVisible = false;
            this.videoView.IsVisible = true;
        }

        private async void OpenVideoButtonClicked(object sender, EventArgs args)
        {
            // A missing plan or a null, empty or whitespace link does nothing.
            if (string.IsNullOrWhiteSpace(this.activityPlan?.ActivityVideoLink))
                return;

            // The link string is handed to the system browser unchanged.
            await Browser.OpenAsync(this.activityPlan.ActivityVideoLink);
        }
    }
}

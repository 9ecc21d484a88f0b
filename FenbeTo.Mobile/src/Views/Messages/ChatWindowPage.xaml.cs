/*
 * Keeps the chat bar sized to the on-screen keyboard and scrolls the message list to its end, both
 * when the list loads and whenever a ChatAddedEvent is published. Handlers attach in OnAppearing
 * and detach in OnDisappearing, so they act only while the page is shown.
 */
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Events;
using FenbeTo.Mobile.ViewModels;
using Prism.Events;
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Messages
{
    public partial class ChatWindowPage : KeyboardResizePage
    {
        ChatWindowPageViewModel viewModel;
        IEventAggregator ea;
        public ChatWindowPage(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            // The cast throws if BindingContext holds another type.
            viewModel = (ChatWindowPageViewModel)BindingContext;
            ea = eventAggregator;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Matched by the removals in OnDisappearing, so repeated appearances don't stack
            // duplicate handlers.
            KeyboardShownAction += KeyboardShown;
            KeyboardHiddenAction += KeyboardHidden;
            ea.GetEvent<ChatAddedEvent>().Subscribe(ScrollListView);
        }

        private void KeyboardHidden(double keyboardHeight)
        {
            chatBar.KeyboardHeight = keyboardHeight;
        }

        private void KeyboardShown(double keyboardHeight)
        {
            chatBar.KeyboardHeight = keyboardHeight;
        }

        private void MessageListView_Loaded(object sender, EventArgs e)
        {
            // The event payload is ignored, so null suffices.
            ScrollListView(null);
        }

        /// <summary>Keeps the newest message in view.</summary>
        private void ScrollListView(string message)
        {
            // Passing the largest offset reaches the end without measuring content height; false
            // skips animation.
            messageListView.ScrollTo(double.MaxValue, false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            KeyboardShownAction -= KeyboardShown;
            KeyboardHiddenAction -= KeyboardHidden;
            ea.GetEvent<ChatAddedEvent>().Unsubscribe(ScrollListView);
        }
    }
}

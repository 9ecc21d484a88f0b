/*
 * Deletes a conversation through the page's view model when its list item is swiped far enough.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesLandingPage : ContentPage
    {
        private MessagesLandingPageViewModel ViewModel;
        public MessagesLandingPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The view model is read from the binding context each time the page appears, so the
            // cast fails if anything else is bound.
            ViewModel = (MessagesLandingPageViewModel)BindingContext;
        }

        private void ConversationListView_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            // A swipe ending at offset 250 does nothing; 300 or more deletes.
            if (e.SwipeOffset >= 300)
            {
                ConversationDTO data = e.ItemData as ConversationDTO;
                ViewModel.DeleteConversation(data.ID);
                // Closes the swiped row once deletion is requested.
                conversationListView.ResetSwipe(false);
            }
            
        }
    }
}

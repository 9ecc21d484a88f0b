/*
 * Deletes a conversation when its row in the list is swiped far enough. The view model is read
 * from the page's binding context each time the page appears, and the swipe handler uses it.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;

using Prism.Navigation;

using Syncfusion.ListView.XForms;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConversationWindowPage : ContentPage
    {
        private ConversationWindowPageViewModel ViewModel;
        public ConversationWindowPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The swipe handler relies on this field, so swipes are expected only after the page
            // has appeared.
            ViewModel = (ConversationWindowPageViewModel)BindingContext;
        }



        private void ConversationListView_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            // Shorter swipes do nothing. For example, an offset of 299.5 keeps the row, while 300
            // deletes it.
            if (e.SwipeOffset >= 300.0)
            {
                ConversationDTO conversationDTO = e.ItemData as ConversationDTO;
                ViewModel.DeleteConversation(conversationDTO.ID);
                // Returns the swiped row to its resting position after the delete is requested.
                conversationListView.ResetSwipe(false);
            }
        }
    }
}

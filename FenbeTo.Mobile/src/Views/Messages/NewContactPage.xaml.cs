/*
 * Code-behind for a contact search page that passes each search bar edit to the page's view model
 * and runs its search command.
 */
using FenbeTo.Mobile.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewContactPage : ContentPage
    {
        NewContactPageViewModel viewModel;
        public NewContactPage()
        {
            InitializeComponent();
            // Read after InitializeComponent so a BindingContext set by the page markup is already
            // in place.
            viewModel = BindingContext as NewContactPageViewModel;
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != e.OldTextValue)
            {
                // Set before executing so the command searches with the new text.
                viewModel.SearchText = e.NewTextValue;
                viewModel.SearchContactCommand.Execute();
            }
        }
    }
}

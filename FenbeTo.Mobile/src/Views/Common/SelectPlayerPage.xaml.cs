/*
 * Filters the page's player list as the user types. The text-changed handler saves the search bar,
 * sets FilterContacts as the list's filter and refreshes it. A player stays if their first or last
 * name contains the typed text, ignoring case.
 */
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenbeTo.DTO.Shared;
namespace FenbeTo.Mobile.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectPlayerPage : ContentPage
    {
        /// <summary>
        /// Set by the text-changed handler and read by FilterContacts on each refresh.
        /// </summary>
        SearchBar searchBar;
        public SelectPlayerPage()
        {
            InitializeComponent();
        }
        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            searchBar = sender as SearchBar;
            if (playersListView.DataSource != null)
            {
                playersListView.DataSource.Filter = FilterContacts;
                playersListView.DataSource.RefreshFilter();
            }
        }
        private bool FilterContacts(object obj)
        {
            // Until the search bar has text, every item passes, so the full list shows.
            if (searchBar == null || searchBar.Text == null)
                return true;
            var item = obj as ApplicationUserDTO;
            // For example, the text "an" keeps "Dana" or "Grant".
            if (item.FirstName.ToLower().Contains(searchBar.Text.ToLower())
                || item.LastName.ToLower().Contains(searchBar.Text.ToLower()))
                return true;
            else
                return false;
        }
    }
}

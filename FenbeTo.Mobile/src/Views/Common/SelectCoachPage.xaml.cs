/*
 * Narrows a list of users by search text: each text change stores the search bar, sets a
 * name-matching predicate on the list's data source and refreshes it.
 */
using FenbeTo.DTO.Shared;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCoachPage : ContentPage
    {
        /// <summary>
        /// Set on the first text change; until then the filter keeps every item.
        /// </summary>
        SearchBar searchBar;
        public SelectCoachPage()
        {
            InitializeComponent();
        }

        void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            searchBar = (sender as SearchBar);
            if (playersListView.DataSource != null)
            {
                playersListView.DataSource.Filter = FilterContacts;
                playersListView.DataSource.RefreshFilter();
            }
        }

        bool FilterContacts(object obj)
        {
            if (searchBar == null || searchBar.Text == null)
                return true;

            var contact = (obj as ApplicationUserDTO);

            // Case-insensitive substring match on either name, so "an" keeps both Ann Lee and Bo
            // Dean.
            if (contact.FirstName.ToLower().Contains(searchBar.Text.ToLower()) || contact.LastName.ToLower().Contains(searchBar.Text.ToLower()))
                return true;
            else
                return false;
        }
    }
}

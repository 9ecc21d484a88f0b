/*
 * Filters the page's list of activity plans by search text as the user types. Each text change
 * stores the sending search bar and reapplies FilterContacts to the list's data source, which
 * reads that bar's text.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FenbeTo.Mobile.Helpers;
using Prism.Services;
using Syncfusion.ListView.XForms;
using FenbeTo.Mobile.Controls;
using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class PracticeListPage : ContentPage
    {
        private SearchBar searchBar;
        public PracticeListPage()
        {
            InitializeComponent();
        }

        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {          
            // Kept so FilterContacts, which receives only the item, can read the current text.
            searchBar = sender as SearchBar;
            
            if (practiceListView.DataSource != null)
            {
                practiceListView.DataSource.Filter = FilterContacts;
                practiceListView.DataSource.RefreshFilter();
            }
        }
        private bool FilterContacts(object obj)
        {
            // With no search bar yet or null text, every item stays visible.
            if (searchBar == null || searchBar.Text == null)
                return true;

            var content = obj as ActivityPlan_TDTO;
            // Case-insensitive substring match: text "run" keeps an item named "Morning Run".
            if (content.Name.ToLower().Contains(searchBar.Text.ToLower()) || content.Name.ToLower().Contains(searchBar.Text.ToLower()))
                return true;
            else
                return false;
        }
    }
}

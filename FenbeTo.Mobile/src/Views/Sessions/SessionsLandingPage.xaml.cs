/*
 * Shows a sessions page whose list of activity plans is filtered by search-bar text, and whose
 * tabs lose the delivered tab when the resolved white-label settings disallow delivering sessions.
 * The text-changed handler stores the sending search bar so the filter predicate can read its
 * current text whenever the list refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.EF;
using Prism;
using Prism.Ioc;

namespace FenbeTo.Mobile.Views.Sessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionsLandingPage : ContentPage
    {

        public SessionsLandingPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because mainTabView and deliveredTab only exist once
            // the XAML has loaded.
            this.CleanTabItems();
        }

        /// <summary>
        /// Null until the first text change; while null, every item passes the filter.
        /// </summary>
        private SearchBar searchBar;
        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            // Filter the items only when SearchBar having the text to search
            this.searchBar = sender as SearchBar;
            if (this.practiceListView.DataSource != null)
            {
                // Setting the predicate and calling RefreshFilter re-checks every item against the
                // latest text.
                this.practiceListView.DataSource.Filter = FilterContacts;
                this.practiceListView.DataSource.RefreshFilter();
            }
        }

        /// <summary>
        /// Method used to filter sessions
        /// </summary>
        /// <param name="obj">Obj is used to send practice </param>
        /// <returns>returns true when the practice matches the search text</returns>
        private bool FilterContacts(object obj)
        {

            if (this.searchBar == null || this.searchBar.Text == null)
            {
                return true;
            }

            ActivityPlan_TDTO practice = obj as ActivityPlan_TDTO;

            // Case-insensitive substring match, so search text "run" matches the name "Morning
            // Run".
            if (practice.Name.ToLower().Contains(this.searchBar.Text.ToLower())
                || practice.Name.ToLower().Contains(this.searchBar.Text.ToLower()))
            {
                return true;
            }

            return false;
        }
        private void CleanTabItems()
        {
            IWhitelabelService whitelabel = PrismApplicationBase.Current.Container.Resolve(typeof(IWhitelabelService)) as IWhitelabelService;
            if (!whitelabel.WhiteLabel.CanDeliverSession)
            {
                this.mainTabView.Items.Remove(this.deliveredTab);
            }
        }

    }
}

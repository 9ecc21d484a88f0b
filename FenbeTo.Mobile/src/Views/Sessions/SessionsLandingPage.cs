/*
 * Builds in code the templates for the sessions list view on this page. The search header template
 * wires each search bar's text changes to OnFilterTextChanged. The item template lays out the
 * session name, delivery date, squad name and location name over a divider line. Colours and
 * styles for both templates come through GetResource.
 */
using System;
using FenbeTo.DTO;
using FenbeTo.Mobile.i18n;
using FenbeTo.Mobile.ViewModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class SessionsLandingPage : ContentPage
    {
        /// <summary>
        /// Each time the template is inflated, the factory builds a fresh grid and search bar. The
        /// placeholder text is translated by calling the markup extension directly, with a null
        /// service provider, because there is no XAML context here.
        /// </summary>
        private DataTemplate CreateSearchHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                var searchBar = new SearchBar
                {
                    BackgroundColor = Color.Transparent,
                    CancelButtonColor = GetResource<Color>("RedColor"),
                    Placeholder = (string)((IMarkupExtension)new TranslateExtension { Text = "Search" }).ProvideValue(null)
                };
                // Every inflated header subscribes the page's handler, so each header instance
                // raises filter changes on its own.
                searchBar.TextChanged += OnFilterTextChanged;
                grid.Children.Add(searchBar);
                return grid;
            });
        }

        private DataTemplate CreateSessionItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(10),
                    HeightRequest = 50
                };
                // The first two star rows split the leftover height equally between the upper and
                // lower text lines. The auto row holds only the divider.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Columns one and two share the width left after the fixed 30-unit third column in
                // a 3:2 ratio. No label is placed in the third column.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                var nameLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel);

                var dateLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = GetResource<Color>("RedColor")
                };
                Grid.SetRow(dateLabel, 1);
                // The format string includes a leading space, so the date is shown as
                // day/month/two-digit year after a blank.
                dateLabel.SetBinding(Label.TextProperty, new Binding("DeliveryDate", stringFormat: "{0: dd/MM/yy}"));
                grid.Children.Add(dateLabel);

                var squadLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start
                };
                Grid.SetColumn(squadLabel, 1);
                squadLabel.SetBinding(Label.TextProperty, new Binding("SquadName"));
                grid.Children.Add(squadLabel);

                var locationLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start
                };
                Grid.SetRow(locationLabel, 1);
                Grid.SetColumn(locationLabel, 1);
                locationLabel.SetBinding(Label.TextProperty, new Binding("LocationName"));
                grid.Children.Add(locationLabel);

                var divider = new BoxView
                {
                    Style = GetResource<Style>("LineDivider")
                };
                Grid.SetRow(divider, 2);
                // The divider spans all three columns, so the line runs under the whole row.
                Grid.SetColumnSpan(divider, 3);
                grid.Children.Add(divider);

                return grid;
            });
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's. A key found in neither
        /// returns default(T). A stored value of another type makes the cast throw.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return (T)value;
            return default(T);
        }
    }
}

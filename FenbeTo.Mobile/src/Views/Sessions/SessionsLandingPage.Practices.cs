/*
 * Builds the row view for a sessions list: a two-row, two-column Grid with an icon over a gray
 * caret background on the left, and a bound name and author on the right. The method returns the
 * Grid as object, and its bindings resolve against whatever BindingContext the consuming list
 * gives each row.
 */
using System;
using FenbeTo.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prism.Plugin.Popups;
using FenbeTo.Mobile.Views.Sessions;
using Syncfusion.ListView.XForms;
using Syncfusion.Data;
using FenbeTo.Mobile.Helpers;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class SessionsLandingPage : ContentPage
    {
        private object isVisibleDataTemplate()
        {
            // Padding is horizontal only, so the whole 90 height goes to the rows.
            Grid grid = new Grid()
            {
                Padding = new Thickness(5, 0),
                HeightRequest = 90
            };
            // With 90 available, the 2:1 star rows come to about 60 for the name and 30 for the
            // author.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            // The Auto column takes its width from its widest child, the 90-wide caret.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // The "GrayColor" and "RedColor" keys must exist in the application resources, or the
            // lookup throws while the row is built.
            var caret = new Controls.RightCaretBackgroundView()
            {
                ControlColor = (Color)Application.Current.Resources["GrayColor"],
                HeightRequest = 90,
                WidthRequest = 90
            };
            Grid.SetRowSpan(caret, 2);
            grid.Children.Add(caret);

            // The image is added after the caret in the same cell, so it draws on top.
            // TranslationX moves it 5 units left when drawn without changing the column's layout
            // width.
            var image = new FFImageLoading.Forms.CachedImage()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                Source = "icon.png",
                TranslationX = -5,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 60
            };
            Grid.SetRowSpan(image, 2);
            grid.Children.Add(image);

            // End alignment pushes the name to the bottom of its row, against the author line
            // below.
            var nameLabel = new Label()
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                MaxLines = 4,
                VerticalTextAlignment = TextAlignment.End
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            Grid.SetColumn(nameLabel, 1);
            grid.Children.Add(nameLabel);

            var firstNameSpan = new Span();
            firstNameSpan.SetBinding(Span.TextProperty, "ActivityAuthorFirstName");
            var lastNameSpan = new Span();
            lastNameSpan.SetBinding(Span.TextProperty, "ActivityAuthorLastName");

            var authorLabel = new Label()
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)Application.Current.Resources["RedColor"],
                VerticalTextAlignment = TextAlignment.Start,
                FormattedText = new FormattedString()
                {
                    Spans =
                    {
                        firstNameSpan,
                        new Span()
                        {
                            Text =  " "
                        },
                        lastNameSpan
                    }
                }

            };
            Grid.SetRow(authorLabel, 1);
            Grid.SetColumn(authorLabel, 1);
            grid.Children.Add(authorLabel);

            return grid;
        }
    }
}

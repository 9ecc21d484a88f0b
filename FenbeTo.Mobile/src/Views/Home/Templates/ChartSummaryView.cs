/*
 * Builds the collapsible sections of a player's performance page from plain Xamarin.Forms views.
 * FitnessGroupView puts any content view under a coloured, tappable header and opens or closes it;
 * when it opens, it scrolls the given ScrollView to the section. SummaryBody stacks six
 * SummaryItem rows of player stats with alternating backgrounds. PieChartView draws PieData as a
 * Microcharts pie, ZoneView lays six zone distances over a pitch image, and SprintView lists
 * sprint results in a ListView. Every view is built once in its constructor and does not change
 * when its input data changes later.
 */
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Extensions;
using FenbeTo.Mobile.Resources;
using Humanizer;
using Microcharts;
using Microcharts.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home.Templates
{
    /// <summary>
    /// Holds one pie slice, a name and a Percentage value; PieChartView passes a list of these to
    /// the ToMicroCharts extension to build the chart entries.
    /// </summary>
    public class PieData
    {
        public string YName { get; set; }
        public Double Percentage { get; set; }
    }

    /// <summary>
    /// A collapsible section: tapping the 60-unit header shows or hides the content view below it.
    /// The open state is kept in _isExpanded, so each instance toggles on its own.
    /// </summary>
    public class FitnessGroupView : ContentView
    {
        public FitnessGroupView(string headerText ,Color headerBackground, ContentView content,ScrollView parent)
        {
            var container = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };

            var headerStack = new StackLayout
            {
                BackgroundColor = headerBackground,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children={
                    new Label{
                        Text=headerText,
                        HorizontalOptions=LayoutOptions.CenterAndExpand,
                        VerticalOptions=LayoutOptions.CenterAndExpand
                    }
                }
            };


            // Holds the content and starts with HeightRequest 0, so the section first appears
            // closed; the tap handler changes both HeightRequest and IsVisible to open or close
            // it.
            var contentStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HeightRequest = 0
            };
            contentStack.Children.Add(content);

            container.Children.Add(headerStack);
            container.Children.Add(contentStack);

            // Each tap flips between the two states, and the first tap opens because _isExpanded
            // starts false.
            headerStack.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    if (_isExpanded)
                    {
                        contentStack.HeightRequest = 0;
                        contentStack.IsVisible = false;
                        _isExpanded = false;
                    }
                    else
                    {
                        // Opens to the content's current laid-out Height rather than a fixed size,
                        // so the section grows to fit whatever view was passed in.
                        contentStack.HeightRequest = content.Height;
                        contentStack.IsVisible = true;
                        _isExpanded = true;
                        // Scrolls only when the ScrollView's parent is a VisualElement, that is,
                        // once it sits in a visual tree. Y is this section's top inside its
                        // container, which is the scroll content, so the opened section is brought
                        // to the top with animation.
                        if (parent.Parent is VisualElement)
                        {
                            await parent.ScrollToAsync(0, Y, true);
                        }
                    }
                  
                })
            });


            this.Content = container;
        }
        private bool _isExpanded = false;
    }

    public class SummaryBody : ContentView
    {
        /// <summary>
        /// Builds six stat rows from the player DTO, turning each value into text with ToString.
        /// Backgrounds alternate between GrayColor and WhiteColor for a striped look, and both
        /// colours are looked up in the application's resource dictionary, so those keys must
        /// exist.
        /// </summary>
        public SummaryBody(PlayerStatFieldsDTO player)
        {

            var distance = new SummaryItem("distance_track", AppResources.DistanceKm, player.DistanceKM.ToString(), (Color)Application.Current.Resources["GrayColor"]);
            var accel = new SummaryItem("accel_track", AppResources.Accel4, player.Accel.ToString(), (Color)Application.Current.Resources["WhiteColor"]);
            var decel = new SummaryItem("decel_track", AppResources.Deccel4, player.Decel.ToString(), (Color)Application.Current.Resources["GrayColor"]);
            var sprints = new SummaryItem("sprint_track", AppResources.Sprints, player.Sprints.ToString(), (Color)Application.Current.Resources["WhiteColor"]);
            var maxSpeed = new SummaryItem("maxspeed_track", AppResources.MaxSpeed, player.MaxSpeed.ToString(), (Color)Application.Current.Resources["GrayColor"]);
            var avgSpeed = new SummaryItem("avgspeed_track", AppResources.AverageSpeed, player.AvgSpeed.ToString(), (Color)Application.Current.Resources["WhiteColor"]);


            // Spacing 0 lets the row backgrounds touch, so the stripes run without gaps.
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children = {
                    distance,accel,decel,sprints,maxSpeed,avgSpeed
                }
            };
            Content = stackLayout;
        }
    }

    /// <summary>
    /// One horizontal row 50 units high: an optional icon, the name at the start and the value
    /// pushed to the right edge.
    /// </summary>
    public class SummaryItem : ContentView
    {
        public SummaryItem(string itemIcon, string itemName, string itemValue,Color backgroundColour)
        {

              var container = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = backgroundColour,
                    HeightRequest = 50,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 2, 10, 2),
                    Children = {
                        new Image{
                            // The icon is hidden when itemIcon is null, empty or whitespace, so a
                            // row without an icon starts with its name.
                            HeightRequest=40,
                            WidthRequest=40,
                            IsVisible=!String.IsNullOrWhiteSpace(itemIcon),
                            Source=itemIcon,
                            HorizontalOptions=LayoutOptions.Center
                        },

                        new Label{
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalOptions=LayoutOptions.Start,
                            Text=itemName
                        },

                        new Label{
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalOptions=LayoutOptions.EndAndExpand,
                            HorizontalTextAlignment = TextAlignment.End,
                            Text=itemValue
                        }
                    }
                };

            this.Content = container;

        }
    }

    public class PieChartView : ContentView
    {
        public PieChartView(List<PieData> pieData)
        {
            // The chart is animated and its MaxValue is fixed at 100; the chart and its container
            // both request 300 units of height.
            var chart = new ChartView
            {
                HeightRequest = 300,
                Chart = new PieChart { Entries = pieData.ToMicroCharts(), IsAnimated = true, MaxValue = 100 }
            };

            var container = new StackLayout
            {
                HeightRequest = 300,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { chart }
            };

            Content = container;

        }
    }

    public class ZoneView : ContentView
    {
        public ZoneView(List<FieldZonesDTO> zones)
        {
            var container = new Grid
            {
                HeightRequest = 280
            };

            // Two rows by three equal star-sized columns with 2-unit gaps, which gives six cells
            // for the six zone labels; the transparent background lets the dimmed pitch show
            // through.
            var zoneGrid = new Grid
            {
                RowDefinitions={
                    new RowDefinition{Height=GridLength.Star},
                    new RowDefinition{Height=GridLength.Star},
                },
                ColumnDefinitions={
                    new ColumnDefinition{Width=GridLength.Star},
                    new ColumnDefinition{Width=GridLength.Star},
                    new ColumnDefinition{Width=GridLength.Star},
                },
                HeightRequest=280,
                ColumnSpacing=2,
                RowSpacing=2,
                BackgroundColor=Color.Transparent
            };

            var pitchImage = new Image{
                Aspect=Aspect.Fill,
                Source="zone_pitch"
            };

            var overlay = new BoxView{
                BackgroundColor=Color.Black,
                Opacity=0.6,
                HorizontalOptions=LayoutOptions.Fill,
                VerticalOptions=LayoutOptions.Fill
            };

            // All three layers share the container's single cell and are drawn in the order added:
            // the pitch image, then a black overlay at 0.6 opacity that dims it, then the label
            // grid on top.
            ViewExtension.AddChildrenToGrid(container, pitchImage, 0, 0, 1, 1);
            ViewExtension.AddChildrenToGrid(container, overlay, 0, 0, 1, 1);
            ViewExtension.AddChildrenToGrid(container, zoneGrid, 0, 0, 1, 1);

            // Reads zones[0] to zones[5] by index, so the list must hold at least six entries or
            // construction throws ArgumentOutOfRangeException; entries after the sixth are not
            // shown.
            var zone1Label = new Label{
                Text=zones[0].DistanceKM.ToString(),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment= TextAlignment.Center,
                TextColor=Color.White,
                FontSize=20
            };

            var zone2Label = new Label{
                Text=zones[1].DistanceKM.ToString(),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment= TextAlignment.Center,
                TextColor=Color.White,
                FontSize=20
            };

            var zone3Label = new Label{
                Text=zones[2].DistanceKM.ToString(),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment= TextAlignment.Center,
                TextColor=Color.White,
                FontSize=20
            };

            var zone4Label = new Label{
                Text=zones[3].DistanceKM.ToString(),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment= TextAlignment.Center,
                TextColor=Color.White,
                FontSize=20
            };

            var zone5Label = new Label{
                Text=zones[4].DistanceKM.ToString(),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment= TextAlignment.Center,
                TextColor=Color.White,
                FontSize=20
            };

            var zone6Label = new Label{
                Text=zones[5].DistanceKM.ToString(),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment= TextAlignment.Center,
                TextColor=Color.White,
                FontSize=20
            };

            // Each label gets its own pair of position numbers, from (0,0) to (2,1), one pair per
            // cell of the six-cell grid.
            ViewExtension.AddChildrenToGrid(zoneGrid, zone1Label, 0, 0, 1, 1);
            ViewExtension.AddChildrenToGrid(zoneGrid, zone2Label, 0, 1, 1, 1);
            ViewExtension.AddChildrenToGrid(zoneGrid, zone3Label, 1, 0, 1, 1);
            ViewExtension.AddChildrenToGrid(zoneGrid, zone4Label, 1, 1, 1, 1);
            ViewExtension.AddChildrenToGrid(zoneGrid, zone5Label, 2, 0, 1, 1);
            ViewExtension.AddChildrenToGrid(zoneGrid, zone6Label, 2, 1, 1, 1);

            this.Content = container;
        }
    }

    public class SprintView : ContentView
    {
        /// <summary>
        /// Shows sprint results as a ListView of SprintListViewCell rows with YellowColor
        /// separators. The sprintList field initializer runs before this constructor body, so the
        /// list can be placed in the StackLayout before it is configured.
        /// </summary>
        public SprintView(List<SprintResultsDTO> sprintData)
        {
            var stackLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                Children = { this.sprintList }
            };		

            this.sprintList.ItemTemplate = new DataTemplate(typeof(SprintListViewCell));
            this.sprintList.ItemsSource = sprintData;
            this.sprintList.SeparatorColor = (Color)Application.Current.Resources["YellowColor"];
            this.sprintList.SeparatorVisibility = SeparatorVisibility.Default;
            this.sprintList.HasUnevenRows = true;
            this.sprintList.RowHeight = 100;
            this.sprintList.ItemTapped += SprintList_ItemTapped;

            this.Content = stackLayout;
        }

            /// <summary>
            /// Leaves the tapped row highlighted for 300 ms and then clears SelectedItem, so the
            /// selection only gives brief feedback for the tap.
            /// </summary>
            private async void SprintList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            await Task.Delay(300);
            this.sprintList.SelectedItem = null;
        }

        Xamarin.Forms.ListView sprintList = new Xamarin.Forms.ListView();
    }
}

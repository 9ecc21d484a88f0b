/*
 * Builds a player's performance page for one period from a PlayerDataAggregateDTO set through the
 * bindable SelectedObject property. Each time the value changes, the property-changed callback
 * drops the old layout and builds a new ScrollView. That ScrollView holds a page indicator and
 * four FitnessGroupView sections: summary, distance per sprint, distance per zone and statistics
 * per speed range. Every section gets the new ScrollView, so opening a section scrolls to it.
 * Speed ranges are converted to PieData before they are charted.
 */
using System;
using System.Collections.Generic;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Resources;
using Microcharts;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home.Templates
{
    public class PerformancePeriodView : ContentView
    {
        /// <summary>
        /// Scroll area of the current layout; it is replaced every time SelectedObject changes.
        /// </summary>
        private ScrollView _mainScroll;

        /// <summary>
        /// Two-way bindable; every change of value runs OnCheckedPropertyChanged, which rebuilds
        /// the whole view.
        /// </summary>
        public static readonly BindableProperty SelectedObjectProperty =
           BindableProperty.Create(nameof(SelectedObject), typeof(PlayerDataAggregateDTO), typeof(PerformancePeriodView), propertyChanged: OnCheckedPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

        public PlayerDataAggregateDTO SelectedObject
        {
            get => (PlayerDataAggregateDTO)GetValue(SelectedObjectProperty);
            set
            {
                // Equal values are ignored. This guard also stops the loop that starts when the
                // callback writes newValue back through this setter: by then the stored value
                // already equals it, so the setter returns at once.
                if (Equals(SelectedObject, value))
                    return;

                SetValue(SelectedObjectProperty, value);
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// newValue must not be null, because the page indicator reads CurrentPage and TotalPages
        /// from it and null throws NullReferenceException. Player, FieldZones, SpeedRanges and
        /// SprintResults feed the four sections, and ZoneView needs at least six FieldZones.
        /// </summary>
        private static void OnCheckedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

            if (bindable is PerformancePeriodView control)
            {
                control.SelectedObject = newValue as PlayerDataAggregateDTO;
             
                var pageIndicator = new StackLayout
                {
                    BackgroundColor = (Color)Application.Current.Resources["GrayColor"],
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 40,
                    Children = {
                        new Label{
                            // CurrentPage and TotalPages fill format slots 0 and 1 of the
                            // PeriodXOfY resource string.
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Text=String.Format(AppResources.PeriodXOfY,control.SelectedObject.CurrentPage,control.SelectedObject.TotalPages)
                           
                        }}
                };
                var dataStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0
                    
                };


                // The new ScrollView is stored before the sections are built, because each
                // FitnessGroupView takes it in order to scroll to itself when opened.
                control._mainScroll = new ScrollView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = dataStack
                };

        

                var summaryData = new SummaryBody(control.SelectedObject.Player);
                var fieldZoneData = new ZoneView(control.SelectedObject.FieldZones);
                var speedRangeData = new PieChartView(control.ConvertSpeedRanges(control.SelectedObject.SpeedRanges));
                var sprintData = new SprintView(control.SelectedObject.SprintResults);

                var summaryView = new FitnessGroupView(AppResources.Summary, (Color)Application.Current.Resources["GreenColor"], summaryData,control._mainScroll);
                var sprintDataView = new FitnessGroupView(AppResources.DistancePerSprint, (Color)Application.Current.Resources["YellowColor"], sprintData, control._mainScroll);
                var fieldZoneDataView = new FitnessGroupView(AppResources.DistancePerZone, (Color)Application.Current.Resources["RedColor"], fieldZoneData, control._mainScroll);
                var speedRangeDataView = new FitnessGroupView(AppResources.StatisticsPerSpeedRange, (Color)Application.Current.Resources["GrayColor"], speedRangeData, control._mainScroll);

                // The order these are added in is the order they appear on screen, from top to
                // bottom.
                dataStack.Children.Add(pageIndicator);
                dataStack.Children.Add(summaryView);
                dataStack.Children.Add(sprintDataView);
                dataStack.Children.Add(fieldZoneDataView);
                dataStack.Children.Add(speedRangeDataView);

                control.Content = control._mainScroll;
            }
        }

        /// <summary>
        /// Copies each speed range into a PieData, keeping Percentage and replacing a null
        /// RangeName with an empty string; an empty input gives an empty list.
        /// </summary>
        protected List<PieData> ConvertSpeedRanges(List<SpeedRangesDTO> speedData)
        {
            List<PieData> result = new List<PieData>();

            foreach (var speed in speedData)
            {
                result.Add(new PieData { Percentage = speed.Percentage, YName = speed.RangeName ?? "" });
            }
            return result;
        }
        /// <summary>
        /// Does the same copy for field zones, except that the name is ZoneName formatted through
        /// the ZoneFormat resource string.
        /// </summary>
        protected List<PieData> ConvertFieldZone(List<FieldZonesDTO> fieldData)
        {
            List<PieData> result = new List<PieData>();

            foreach (var speed in fieldData)
            {
                result.Add(new PieData { Percentage = speed.Percentage, YName = String.Format(AppResources.ZoneFormat,speed.ZoneName) });
            }
            return result;
        }


    }
}

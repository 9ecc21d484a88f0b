/*
 * Builds in code the layout for one delivered-session row. It is a Grid of labels bound by
 * property name to Name, DeliveryDate, SquadName, LocationName and AttendanceCount, with a divider
 * line underneath. Colours and the divider style are looked up by key through
 * FindTemplateResource. That lookup checks the page's resources before the application's and
 * throws if neither holds the key. The bindings resolve against whatever binding context the grid
 * later receives.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Sessions {
    public partial class SessionsLandingPage : ContentPage {
        private object LoadSessionItemTemplate() {
            var grid = new Grid {
                Padding = new Thickness(10d),
                HeightRequest = 50d
            };
            // The two star rows share equally the height left after padding and the Auto divider
            // row.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The 3* and 2* columns split what remains after the fixed 30-unit attendance column,
            // so they take 60% and 40% of it.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute) });

            var nameLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            // With no row or column set, the name sits in row 0, column 0.
            grid.Children.Add(nameLabel);

            var dateLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(dateLabel, 1);
            // The format string puts a space before the day, so the text starts with a blank.
            dateLabel.SetBinding(Label.TextProperty, "DeliveryDate", stringFormat: "{0: dd/MM/yy}");
            dateLabel.TextColor = (Color)FindTemplateResource("RedColor");
            grid.Children.Add(dateLabel);

            var squadLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetColumn(squadLabel, 1);
            squadLabel.SetBinding(Label.TextProperty, "SquadName");
            grid.Children.Add(squadLabel);

            var locationLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(locationLabel, 1);
            Grid.SetColumn(locationLabel, 1);
            locationLabel.SetBinding(Label.TextProperty, "LocationName");
            grid.Children.Add(locationLabel);

            var attendanceLabel = new Label();
            // Spans both text rows in the narrow fixed column, centred on both axes.
            Grid.SetRowSpan(attendanceLabel, 2);
            Grid.SetColumn(attendanceLabel, 2);
            attendanceLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            attendanceLabel.HorizontalTextAlignment = TextAlignment.Center;
            attendanceLabel.SetBinding(Label.TextProperty, "AttendanceCount");
            attendanceLabel.TextColor = (Color)FindTemplateResource("GradGreenColor");
            attendanceLabel.VerticalTextAlignment = TextAlignment.Center;
            grid.Children.Add(attendanceLabel);

            var divider = new BoxView();
            Grid.SetRow(divider, 2);
            // Spans all three columns in the Auto row, so the line runs under the whole item.
            Grid.SetColumnSpan(divider, 3);
            divider.Style = (Style)FindTemplateResource("LineDivider");
            grid.Children.Add(divider);

            return grid;
        }

        private object FindTemplateResource(string key) {
            // A key in the page's own resources takes precedence over the same key at application
            // level.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Thrown when neither dictionary has the key; the casts in the template also throw if
            // the value is of another type.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}

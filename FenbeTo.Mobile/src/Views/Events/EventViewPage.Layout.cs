using System.CodeDom.Compiler;
using System.Windows.Input;
using FFImageLoading.Forms;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.i18n;
using Prism.Mvvm;
using Prism.Navigation.Xaml;
using Prism.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using Xamarin.Forms.Xaml.Internals;
namespace FenbeTo.Mobile.Views.Events {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/Events/EventViewPage.xaml")]
    public partial class EventViewPage : global::Xamarin.Forms.ContentPage {
        
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            Title = Translate("Events");
            SetValue(ViewModelLocator.AutowireViewModelProperty, true);

            var editItem = new BindableToolbarItem
            {
                IconImageSource = new FontImageSource
                {
                    Color = Color.Black,
                    FontFamily = (OnPlatform<string>)GetStaticResource("FontAwesomeSolid"),
                    Glyph = "\uF044",
                    Size = 22d
                },
                Text = "Edit"
            };
            editItem.SetBinding(MenuItem.CommandProperty, "EditEventCommand");
            ToolbarItems.Add(editItem);

            var scrollView = new ScrollView();
            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            var headerGrid = new Grid
            {
                Margin = new Thickness(0d, 5d, 0d, 0d),
                Padding = new Thickness(10d, 0d),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var backSlider = new SliderControlView { HeightRequest = 40d, WidthRequest = 25d };
            backSlider.SetValue(SliderControlView.TextProperty, "<");
            var backTap = new TapGestureRecognizer { CommandParameter = "back" };
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "SlideCommand");
            backSlider.GestureRecognizers.Add(backTap);
            headerGrid.Children.Add(backSlider);

            var titleGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetColumn(titleGrid, 1);

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            nameLabel.SetBinding(Label.TextProperty, "Event.Name");
            titleGrid.Children.Add(nameLabel);

            var dateLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = (Color)GetStaticResource("RedColor")
            };
            Grid.SetRow(dateLabel, 1);
            dateLabel.SetBinding(Label.TextProperty, new Binding("Event.StartDateTime",
                converter: (IValueConverter)GetStaticResource("LocalTimeConverter"),
                stringFormat: "{0: dd/MM/yy HH:mm}"));
            titleGrid.Children.Add(dateLabel);
            headerGrid.Children.Add(titleGrid);

            var forwardSlider = new SliderControlView { HeightRequest = 40d, WidthRequest = 25d };
            Grid.SetColumn(forwardSlider, 2);
            forwardSlider.SetValue(SliderControlView.TextProperty, ">");
            var forwardTap = new TapGestureRecognizer { CommandParameter = "forward" };
            forwardTap.SetBinding(TapGestureRecognizer.CommandProperty, "SlideCommand");
            forwardSlider.GestureRecognizers.Add(forwardTap);
            headerGrid.Children.Add(forwardSlider);
            rootGrid.Children.Add(headerGrid);

            var contentLayout = new StackLayout();
            Grid.SetRow(contentLayout, 1);

            var scoreFrame = new Frame
            {
                Padding = new Thickness(1d),
                BackgroundColor = (Color)GetStaticResource("GrayColor"),
                HeightRequest = 90d
            };
            scoreFrame.SetBinding(VisualElement.IsVisibleProperty, "IsMatch");

            var scoreGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var goalsLabel = new Label { FontSize = 42d, HorizontalTextAlignment = TextAlignment.Center };
            goalsLabel.SetBinding(Label.TextProperty, new Binding("Event.MatchGoals",
                converter: (IValueConverter)GetStaticResource("NullableZeroConverter")));
            scoreGrid.Children.Add(goalsLabel);

            var squadLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(squadLabel, 1);
            squadLabel.SetBinding(Label.TextProperty, "Event.SquadName");
            scoreGrid.Children.Add(squadLabel);

            var dashLabel = new Label { FontSize = 42d, Text = "-" };
            Grid.SetRowSpan(dashLabel, 2);
            Grid.SetColumn(dashLabel, 1);
            scoreGrid.Children.Add(dashLabel);

            var opponentGoalsLabel = new Label { FontSize = 42d, HorizontalTextAlignment = TextAlignment.Center };
            Grid.SetColumn(opponentGoalsLabel, 2);
            opponentGoalsLabel.SetBinding(Label.TextProperty, new Binding("Event.MatchOpponentGoals",
                converter: (IValueConverter)GetStaticResource("NullableZeroConverter")));
            scoreGrid.Children.Add(opponentGoalsLabel);

            var opponentLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(opponentLabel, 1);
            Grid.SetColumn(opponentLabel, 2);
            opponentLabel.SetBinding(Label.TextProperty, "Event.Name");
            scoreGrid.Children.Add(opponentLabel);

            scoreFrame.Content = scoreGrid;
            contentLayout.Children.Add(scoreFrame);

            var locationImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Fill
            };
            locationImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.LocationAddress",
                converter: (IValueConverter)GetStaticResource("EmptyStringBoolConverter")));
            locationImage.SetBinding(CachedImage.SourceProperty, "ImageSource");
            contentLayout.Children.Add(locationImage);

            var locationGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            var addressTap = new TapGestureRecognizer();
            addressTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenAddressCommand");
            locationGrid.GestureRecognizers.Add(addressTap);

            var pinImage = new CachedImage
            {
                Margin = new Thickness(10d, 0d, 0d, 0d),
                Aspect = Aspect.AspectFit,
                HeightRequest = 25d,
                HorizontalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("location_pin_gray")
            };
            locationGrid.Children.Add(pinImage);

            var locationNameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            Grid.SetColumn(locationNameLabel, 1);
            locationNameLabel.SetBinding(Label.TextProperty, "Event.LocationName");
            locationGrid.Children.Add(locationNameLabel);

            var locationAddressLabel = new Label { Margin = new Thickness(10d, 0d) };
            Grid.SetRow(locationAddressLabel, 1);
            Grid.SetColumnSpan(locationAddressLabel, 2);
            locationAddressLabel.SetBinding(Label.TextProperty, "Event.LocationAddress");
            locationGrid.Children.Add(locationAddressLabel);
            contentLayout.Children.Add(locationGrid);

            contentLayout.Children.Add(new BoxView { Style = (Style)GetStaticResource("LineDivider") });

            var notesGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            notesGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("Event.Notes",
                converter: (IValueConverter)GetStaticResource("EmptyStringBoolConverter")));

            var notesTitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Text = Translate("Notes")
            };
            Grid.SetColumn(notesTitleLabel, 1);
            notesGrid.Children.Add(notesTitleLabel);

            var notesLabel = new Label { Margin = new Thickness(10d, 0d) };
            Grid.SetRow(notesLabel, 1);
            Grid.SetColumnSpan(notesLabel, 2);
            notesLabel.SetBinding(Label.TextProperty, "Event.Notes");
            notesGrid.Children.Add(notesLabel);
            contentLayout.Children.Add(notesGrid);

            contentLayout.Children.Add(new BoxView { Style = (Style)GetStaticResource("LineDivider") });

            var reportGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            reportGrid.SetBinding(VisualElement.IsVisibleProperty, "IsMatch");

            var reportTitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Text = Translate("Report")
            };
            Grid.SetColumn(reportTitleLabel, 1);
            reportGrid.Children.Add(reportTitleLabel);

            var reportLabel = new Label { Margin = new Thickness(10d, 0d) };
            Grid.SetRow(reportLabel, 1);
            Grid.SetColumnSpan(reportLabel, 2);
            reportLabel.SetBinding(Label.TextProperty, "Event.MatchReport");
            reportGrid.Children.Add(reportLabel);
            contentLayout.Children.Add(reportGrid);

            contentLayout.Children.Add(new BoxView { Style = (Style)GetStaticResource("LineDivider") });

            var statsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            statsGrid.SetBinding(VisualElement.IsVisibleProperty, "Event.MatchUsesStatsApp");

            var statsTitleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Text = "Advanced Stats"
            };
            Grid.SetColumn(statsTitleLabel, 1);
            statsGrid.Children.Add(statsTitleLabel);

            var advancedStatsButton = new Button
            {
                Margin = new Thickness(10d, 0d),
                Style = (Style)GetStaticResource("FLYellowButton"),
                Text = "View Advanced Stats"
            };
            Grid.SetRow(advancedStatsButton, 1);
            Grid.SetColumnSpan(advancedStatsButton, 2);

            var navigateToMatchReport = new NavigateToExtension();
            navigateToMatchReport.SetValue(NavigateToExtension.NameProperty, "MatchReportPage");
            var navigationServices = new XamlServiceProvider();
            navigationServices.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(
                new object[] { advancedStatsButton, statsGrid, contentLayout, rootGrid, scrollView, this },
                Button.CommandProperty,
                nameScope));
            advancedStatsButton.Command = ((IMarkupExtension<ICommand>)navigateToMatchReport).ProvideValue(navigationServices);

            var matchIdParameter = new NavigationParameter { Key = "matchid" };
            matchIdParameter.SetBinding(Parameter.ValueProperty, "Event.MatchID");
            advancedStatsButton.CommandParameter = matchIdParameter;
            statsGrid.Children.Add(advancedStatsButton);
            contentLayout.Children.Add(statsGrid);

            var statsDivider = new BoxView { Style = (Style)GetStaticResource("LineDivider") };
            statsDivider.SetBinding(VisualElement.IsVisibleProperty, "Event.MatchUsesStatsApp");
            contentLayout.Children.Add(statsDivider);

            var playersGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            playersGrid.SetBinding(VisualElement.IsVisibleProperty, "IsMatch");

            var playersLayout = new StackLayout();
            Grid.SetRow(playersLayout, 1);
            playersLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Players");
            var playerTemplate = new DataTemplate();
            var playerTemplateLoader = new PlayerRowTemplate
            {
                parentValues = new object[] { playerTemplate, playersLayout, playersGrid, contentLayout, rootGrid, scrollView, this },
                root = this
            };
            ((IDataTemplate)playerTemplate).LoadTemplate = playerTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(playersLayout, playerTemplate);
            playersGrid.Children.Add(playersLayout);
            contentLayout.Children.Add(playersGrid);

            var rsvpGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var goingButton = new Button
            {
                CommandParameter = "Accept",
                HeightRequest = 60d,
                Text = Translate("Going")
            };
            goingButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("AttendeesView",
                converter: (IValueConverter)GetStaticResource("EventViewConverter"),
                converterParameter: "Check"));
            goingButton.SetBinding(Button.CommandProperty, "RSVPCommand");
            rsvpGrid.Children.Add(goingButton);

            var notGoingButton = new Button
            {
                CommandParameter = "Decline",
                HeightRequest = 60d,
                Text = Translate("NotGoing")
            };
            Grid.SetColumn(notGoingButton, 1);
            notGoingButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("AttendeesView",
                converter: (IValueConverter)GetStaticResource("EventViewConverter"),
                converterParameter: "Cross"));
            notGoingButton.SetBinding(Button.CommandProperty, "RSVPCommand");
            rsvpGrid.Children.Add(notGoingButton);
            contentLayout.Children.Add(rsvpGrid);

            var attendeesLayout = new StackLayout();
            attendeesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "FilteredAttendees");
            var attendeeTemplate = new DataTemplate();
            var attendeeTemplateLoader = new AttendeeTemplate
            {
                parentValues = new object[] { attendeeTemplate, attendeesLayout, contentLayout, rootGrid, scrollView, this },
                root = this
            };
            ((IDataTemplate)attendeeTemplate).LoadTemplate = attendeeTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(attendeesLayout, attendeeTemplate);
            contentLayout.Children.Add(attendeesLayout);

            rootGrid.Children.Add(contentLayout);
            scrollView.Content = rootGrid;
            Content = scrollView;
        }

        private object GetStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value;
            }
            return Application.Current.Resources[key];
        }

        private static string Translate(string text) {
            return (string)((IMarkupExtension)new TranslateExtension { Text = text }).ProvideValue(null);
        }
    }
}

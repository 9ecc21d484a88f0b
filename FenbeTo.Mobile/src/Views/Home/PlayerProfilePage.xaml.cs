/*
 * Builds the player profile page entirely in code, with a Prism-located view model as binding
 * context. A 200-unit header shows the picture, grade and four scores, and a scroll view laid over
 * it starts with a 200-high transparent spacer so content slides up across the header. Tab buttons
 * pass a view name to SwitchViewCommand, and each section shows or hides through its Show* flag.
 * List and chart rows come from RowTemplate loaders that call back into the page's template
 * builders.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.i18n;
using Prism.Mvvm;
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlayerProfilePage : ContentPage
	{
		/// <summary>
		/// Registered in the page's name scope as "gamificationView" so it can be looked up by
		/// name.
		/// </summary>
		private ContentView gamificationView;
		/// <summary>
		/// Registered in the name scope as "fitnessView".
		/// </summary>
		private ContentView fitnessView;

		public PlayerProfilePage()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			var buttonStyle = new Style(typeof(Button));
			buttonStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 8 });
			buttonStyle.Setters.Add(new Setter { Property = Button.PaddingProperty, Value = new Thickness(2) });

			var cornerIconStyle = new Style(typeof(CachedImage));
			cornerIconStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
			cornerIconStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 30d });
			cornerIconStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 30d });

			var resources = new ResourceDictionary();
			resources.Add(buttonStyle);
			resources.Add("4CornerIcon", cornerIconStyle);
			Resources = resources;

			ViewModelLocator.SetAutowireViewModel(this, true);

			var refreshView = new RefreshView();
			refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");
			refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");

			var rootGrid = new Grid
			{
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(200) },
					new RowDefinition { Height = GridLength.Star }
				}
			};

			// Header with player picture, name, grade and scores
			var headerGrid = new Grid
			{
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Auto }
				}
			};

			var headerBackground = new CachedImage { Aspect = Aspect.AspectFill, Source = "social_header_bg" };
			Grid.SetRowSpan(headerBackground, 2);
			Grid.SetColumnSpan(headerBackground, 2);
			headerGrid.Children.Add(headerBackground);

			var playerImageGrid = new Grid { Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.Center };

			var playerImage = new CachedImage
			{
				Aspect = Aspect.AspectFit,
				HeightRequest = 120,
				WidthRequest = 120,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			playerImage.SetBinding(CachedImage.SourceProperty, "PlayerImage");
			playerImage.Transformations.Add(new CircleTransformation { BorderHexColor = "#fddd31", BorderSize = 6 });
			playerImageGrid.Children.Add(playerImage);

			var gradeIcon = new CachedImage
			{
				Aspect = Aspect.AspectFit,
				HeightRequest = 50,
				WidthRequest = 50,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End
			};
			gradeIcon.SetBinding(CachedImage.SourceProperty, "PlayerGrade.GradeIcon");
			playerImageGrid.Children.Add(gradeIcon);
			headerGrid.Children.Add(playerImageGrid);

			var nameLayout = new StackLayout
			{
				Margin = new Thickness(20, 0, 0, 0),
				HorizontalOptions = LayoutOptions.Start,
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(nameLayout, 1);

			var nameSpan = new Span
			{
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
			};
			nameSpan.SetBinding(Span.TextProperty, "Name");
			var nameLabel = new Label
			{
				TextColor = (Color)AppResource("WhiteColor"),
				FormattedText = new FormattedString { Spans = { nameSpan } }
			};
			nameLayout.Children.Add(nameLabel);

			var gradeNameLabel = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
			gradeNameLabel.SetBinding(Label.TextProperty, "PlayerGrade.GradeName");
			gradeNameLabel.TextColor = (Color)AppResource("WhiteColor");
			nameLayout.Children.Add(gradeNameLabel);
			headerGrid.Children.Add(nameLayout);

			var scoreBand = new BoxView { BackgroundColor = Color.Yellow, HeightRequest = 50, Opacity = 0.1 };
			Grid.SetRow(scoreBand, 1);
			Grid.SetColumnSpan(scoreBand, 2);
			headerGrid.Children.Add(scoreBand);

			var scoreGrid = new Grid
			{
				Padding = new Thickness(5, 0, 5, 0),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			Grid.SetRow(scoreGrid, 1);
			Grid.SetColumnSpan(scoreGrid, 2);
			scoreGrid.Children.Add(CreateScoreCell(0, "technical_icon_yellow", "TechScore", cornerIconStyle));
			scoreGrid.Children.Add(CreateScoreCell(1, "physical_icon_yellow", "PhysicalScore", cornerIconStyle));
			scoreGrid.Children.Add(CreateScoreCell(2, "psychological_icon_yellow", "PsyScore", cornerIconStyle));
			scoreGrid.Children.Add(CreateScoreCell(3, "social_icon_yellow", "SocScore", cornerIconStyle));
			headerGrid.Children.Add(scoreGrid);
			rootGrid.Children.Add(headerGrid);

			// Scrollable content under the header
			var scrollView = new ScrollView();
			Grid.SetRowSpan(scrollView, 2);

			var scrollContent = new StackLayout();
			scrollContent.Children.Add(new Frame { BackgroundColor = Color.Transparent, HeightRequest = 200, InputTransparent = true });

			var contentLayout = new StackLayout { Padding = new Thickness(0, 5, 0, 0), BackgroundColor = Color.White };

			var boolSelectedConverter = (IValueConverter)AppResource("BoolSelectedConverter");
			var tabGrid = new Grid
			{
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			tabGrid.Children.Add(CreateTabButton(2, "ShowAwards", "Awards", boolSelectedConverter));
			tabGrid.Children.Add(CreateTabButton(0, "ShowProfile", "Profile", boolSelectedConverter));
			tabGrid.Children.Add(CreateTabButton(1, "ShowStats", "Stats", boolSelectedConverter));
			contentLayout.Children.Add(tabGrid);

			// Awards
			var awardsView = new ContentView();
			awardsView.SetBinding(VisualElement.IsVisibleProperty, "ShowAwards");

			var awardsList = new SfListView
			{
				AllowGroupExpandCollapse = true,
				AutoFitMode = AutoFitMode.Height,
				IsScrollBarVisible = false,
				IsStickyGroupHeader = true,
				ItemSpacing = new Thickness(5)
			};
			awardsList.SetBinding(SfListView.ItemsSourceProperty, "Awards");
			awardsList.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;
			awardsList.LayoutManager = new GridLayout { SpanCount = 3 };

			var awardItemTemplate = new DataTemplate();
			((IDataTemplate)awardItemTemplate).LoadTemplate = new AwardItemTemplate
			{
				parentValues = new object[] { awardItemTemplate, awardsList, awardsView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			awardsList.ItemTemplate = awardItemTemplate;

			var awardGroupHeaderTemplate = new DataTemplate();
			((IDataTemplate)awardGroupHeaderTemplate).LoadTemplate = new AwardGroupHeaderTemplate
			{
				parentValues = new object[] { awardGroupHeaderTemplate, awardsList, awardsView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			awardsList.GroupHeaderTemplate = awardGroupHeaderTemplate;

			var awardsDataSource = new DataSource();
			awardsDataSource.GroupDescriptors.Add(new GroupDescriptor { PropertyName = "GamificationCategoryID" });
			awardsList.SetValue(SfListView.DataSourceProperty, awardsDataSource);

			awardsView.Content = awardsList;
			contentLayout.Children.Add(awardsView);

			// Profile assessments
			gamificationView = new ContentView();
			gamificationView.SetBinding(VisualElement.IsVisibleProperty, "ShowProfile");

			var assessmentsList = new SfListView
			{
				AllowGroupExpandCollapse = true,
				AutoFitMode = AutoFitMode.Height,
				IsScrollBarVisible = false,
				IsStickyGroupHeader = true,
				ItemSpacing = new Thickness(5)
			};
			assessmentsList.SetBinding(SfListView.ItemsSourceProperty, "ProfileTestAssessments");
			assessmentsList.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;

			var assessmentItemTemplate = new DataTemplate();
			((IDataTemplate)assessmentItemTemplate).LoadTemplate = new AssessmentItemTemplate
			{
				parentValues = new object[] { assessmentItemTemplate, assessmentsList, gamificationView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			assessmentsList.ItemTemplate = assessmentItemTemplate;

			var assessmentGroupHeaderTemplate = new DataTemplate();
			((IDataTemplate)assessmentGroupHeaderTemplate).LoadTemplate = new AssessmentGroupHeaderTemplate
			{
				parentValues = new object[] { assessmentGroupHeaderTemplate, assessmentsList, gamificationView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			assessmentsList.GroupHeaderTemplate = assessmentGroupHeaderTemplate;

			var assessmentsDataSource = new DataSource();
			assessmentsDataSource.GroupDescriptors.Add(new GroupDescriptor { PropertyName = "GamificationCategoryID" });
			assessmentsList.SetValue(SfListView.DataSourceProperty, assessmentsDataSource);

			gamificationView.Content = assessmentsList;
			contentLayout.Children.Add(gamificationView);

			// Statistics charts
			fitnessView = new ContentView();
			fitnessView.SetBinding(VisualElement.IsVisibleProperty, "ShowStats");

			var chartsLayout = new StackLayout { Padding = new Thickness(10, 0) };

			var overallChart = new StatsChartGroup
			{
				HeaderBackgroundColor = (Color)AppResource("VioletColor"),
				HeaderIcon = "overall_icon",
				HeaderText = Translate("OverallCapabilities")
			};
			overallChart.SetBinding(StatsChartGroup.ItemsSourceProperty, "ProfileData");
			overallChart.TextColor = (Color)AppResource("BlackColor");
			chartsLayout.Children.Add(overallChart);

			var psychoChart = new StatsChartGroup
			{
				HeaderBackgroundColor = (Color)AppResource("LemonColor"),
				HeaderIcon = "psycho_icon",
				HeaderText = Translate("PsychometricAnalysis")
			};
			psychoChart.SetBinding(StatsChartGroup.ItemsSourceProperty, "PsychoData");
			psychoChart.MaxValue = 16f;
			psychoChart.TextColor = (Color)AppResource("BlackColor");
			chartsLayout.Children.Add(psychoChart);

			var physicalChart = new StatsChartGroup
			{
				HeaderBackgroundColor = (Color)AppResource("RedColor"),
				HeaderIcon = "physicaltesting_icon",
				HeaderText = Translate("PhysicalTesting"),
				TextColor = (Color)AppResource("BlackColor")
			};
			var physicalItemTemplate = new DataTemplate();
			((IDataTemplate)physicalItemTemplate).LoadTemplate = new PhysicalTestingItemTemplate
			{
				parentValues = new object[] { physicalItemTemplate, physicalChart, chartsLayout, fitnessView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			physicalChart.ItemTemplate = physicalItemTemplate;
			chartsLayout.Children.Add(physicalChart);

			var attendanceChart = new StatsChartGroup
			{
				ChartType = StatsChartType.Bar,
				HeaderBackgroundColor = (Color)AppResource("BlackColor"),
				HeaderIcon = "attendance_icon",
				HeaderText = Translate("Attendance")
			};
			attendanceChart.SetBinding(StatsChartGroup.ItemsSourceProperty, "AttendanceData");
			attendanceChart.MaxValue = 30f;
			attendanceChart.TextColor = (Color)AppResource("WhiteColor");
			chartsLayout.Children.Add(attendanceChart);

			var fitnessChart = new StatsChartGroup
			{
				HeaderBackgroundColor = (Color)AppResource("RedColor"),
				HeaderIcon = "fitnesstracker_icon",
				HeaderText = Translate("FitnessTracker"),
				TextColor = (Color)AppResource("BlackColor")
			};
			var fitnessItemTemplate = new DataTemplate();
			((IDataTemplate)fitnessItemTemplate).LoadTemplate = new FitnessTrackerItemTemplate
			{
				parentValues = new object[] { fitnessItemTemplate, fitnessChart, chartsLayout, fitnessView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			fitnessChart.ItemTemplate = fitnessItemTemplate;
			chartsLayout.Children.Add(fitnessChart);

			var matchesChart = new StatsChartGroup
			{
				HeaderBackgroundColor = (Color)AppResource("YellowColor"),
				HeaderIcon = "match_icon",
				HeaderText = Translate("Matches"),
				TextColor = (Color)AppResource("BlackColor")
			};
			var matchItemTemplate = new DataTemplate();
			((IDataTemplate)matchItemTemplate).LoadTemplate = new MatchItemTemplate
			{
				parentValues = new object[] { matchItemTemplate, matchesChart, chartsLayout, fitnessView, contentLayout, scrollContent, scrollView, rootGrid, refreshView, this },
				root = this
			}.LoadDataTemplate;
			matchesChart.ItemTemplate = matchItemTemplate;
			chartsLayout.Children.Add(matchesChart);

			fitnessView.Content = chartsLayout;
			contentLayout.Children.Add(fitnessView);

			scrollContent.Children.Add(contentLayout);
			scrollView.Content = scrollContent;
			rootGrid.Children.Add(scrollView);

			refreshView.Content = rootGrid;

			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("gamificationView", gamificationView);
			nameScope.RegisterName("fitnessView", fitnessView);

			Content = refreshView;
		}

		private static StackLayout CreateScoreCell(int column, string icon, string scorePath, Style iconStyle)
		{
			var cell = new StackLayout { Orientation = StackOrientation.Horizontal };
			// The column index places the cell among the score grid's four star columns.
			Grid.SetColumn(cell, column);

			cell.Children.Add(new CachedImage { Source = icon, Style = iconStyle });

			var scoreLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.White,
				VerticalTextAlignment = TextAlignment.Center
			};
			// "#,#.00" groups thousands and keeps two decimals but drops a leading zero: 1234.5
			// shows "1,234.50" and 0.5 shows ".50".
			scoreLabel.SetBinding(Label.TextProperty, new Binding(scorePath, stringFormat: "{0:#,#.00}"));
			cell.Children.Add(scoreLabel);

			return cell;
		}

		private static Button CreateTabButton(int column, string viewName, string textKey, IValueConverter selectedConverter)
		{
			var button = new Button();
			// The column, not the order of adding, decides placement, so Profile, Stats and Awards
			// appear left to right.
			Grid.SetColumn(button, column);
			// The same Show* flag that toggles a section colours its button, and viewName is also
			// sent as the command parameter.
			button.SetBinding(VisualElement.BackgroundColorProperty, new Binding(viewName, converter: selectedConverter));
			button.SetBinding(Button.CommandProperty, "SwitchViewCommand");
			button.CommandParameter = viewName;
			button.Text = Translate(textKey);
			return button;
		}

		private static object AppResource(string key)
		{
			return Application.Current.Resources[key];
		}

		private static string Translate(string key)
		{
			return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
		}

		/// <summary>Row loaders: each hands on to the template builder of its rows.</summary>
		private abstract class RowTemplate
		{
			internal PlayerProfilePage root;
			internal object[] parentValues;
			internal abstract DataTemplate Template { get; }
			/// <summary>
			/// Each call asks the subclass for a new DataTemplate and returns that template's
			/// content as the row view.
			/// </summary>
			internal object LoadDataTemplate() => Template.CreateContent();
		}

		private sealed class AwardItemTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreateAwardTemplate();
		}

		private sealed class AwardGroupHeaderTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreateGamificationTemplate();
		}

		private sealed class AssessmentItemTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreateProfileEntryTemplate();
		}

		private sealed class AssessmentGroupHeaderTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreateGamificationHeaderTemplate();
		}

		private sealed class PhysicalTestingItemTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreatePhysicalTestingTemplate();
		}

		private sealed class FitnessTrackerItemTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreateTrackerUploadsTemplate();
		}

		private sealed class MatchItemTemplate : RowTemplate
		{
			internal override DataTemplate Template => root.CreateMatchesTemplate();
		}
	}
}

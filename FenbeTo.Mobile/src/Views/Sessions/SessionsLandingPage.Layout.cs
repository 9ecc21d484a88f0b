/*
 * Builds the sessions page in code: a tab view with prepared, delivered, shared and practice
 * lists, plus a separate player-session list in the same grid, with ShowMainSessions and
 * ShowPlayerSessions deciding which is visible. Each list binds by name to view-model collections
 * and tap commands, and each is wrapped in a refresh view. Row and header templates are filled
 * lazily by small loader classes that call back into the page's template builders.
 */
using FFImageLoading.Forms;
using FenbeTo.Mobile.i18n;
using Prism.Mvvm;
using Prism.Navigation.Xaml;
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class SessionsLandingPage : ContentPage
    {
        private SfTabView mainTabView;
        private SfTabItem deliveredTab;
        private SfListView practiceListView;

        private void InitializeComponent()
        {
            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetResource("BlackColor") });
            Resources = new ResourceDictionary();
            Resources.Add(labelStyle);

            Title = Translate("Sessions");
            SetValue(ViewModelLocator.AutowireViewModelProperty, true);

            var rootGrid = new Grid();

            mainTabView = new SfTabView
            {
                DisplayMode = TabDisplayMode.Text,
                EnableSwiping = true,
                OverflowMode = OverflowMode.Scroll,
                TabHeaderBackgroundColor = (Color)GetResource("GrayColor"),
                VisibleHeaderCount = 3,
                SelectionIndicatorSettings = new SelectionIndicatorSettings
                {
                    StrokeThickness = 3,
                    Color = (Color)GetResource("YellowColor")
                }
            };
            mainTabView.SetBinding(VisualElement.IsVisibleProperty, "ShowMainSessions");

            // Prepared sessions
            var preparedTab = new SfTabItem { Title = Translate("Prepared") };
            var preparedGrid = new Grid();
            var preparedListView = new SfListView { AutoFitMode = AutoFitMode.Height };
            preparedListView.SetBinding(SfListView.ItemsSourceProperty, "PreparedSessions");
            preparedListView.SetBinding(SfListView.TapCommandProperty, "PreparedSessionDetailCommand");
            var preparedTemplate = new DataTemplate();
            var preparedTemplateLoader = new PreparedSessionTemplate { root = this };
            preparedTemplateLoader.parentValues = new object[] { preparedTemplate, preparedListView, preparedGrid, preparedTab, mainTabView, rootGrid, this };
            ((Xamarin.Forms.Internals.IDataTemplate)preparedTemplate).LoadTemplate = preparedTemplateLoader.LoadDataTemplate;
            preparedListView.ItemTemplate = preparedTemplate;
            var preparedDataSource = new DataSource();
            preparedDataSource.SortDescriptors.Add(new SortDescriptor { Direction = ListSortDirection.Descending, PropertyName = "DateCreated" });
            preparedListView.SetValue(SfListView.DataSourceProperty, preparedDataSource);
            preparedGrid.Children.Add(Refreshing(preparedListView, "prepared", "IsPreparedLoading"));

            var addSessionFrame = new Frame
            {
                Margin = new Thickness(0, 0, 5, 5),
                Padding = new Thickness(0),
                BackgroundColor = (Color)GetResource("YellowColor"),
                CornerRadius = 25,
                HasShadow = true,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                WidthRequest = 50
            };
            addSessionFrame.SetBinding(VisualElement.IsVisibleProperty, "CanAddSession");
            addSessionFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new NavigateToExtension { Name = "PreparedSessionDetailPage", SourcePage = this }
            });
            addSessionFrame.Content = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.Center,
                Source = "add_icon",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 25
            };
            preparedGrid.Children.Add(addSessionFrame);
            preparedTab.Content = preparedGrid;
            mainTabView.Items.Add(preparedTab);

            // Delivered sessions
            deliveredTab = new SfTabItem { Title = Translate("Delivered") };
            var deliveredListView = new SfListView { AutoFitMode = AutoFitMode.Height };
            deliveredListView.SetBinding(SfListView.ItemsSourceProperty, "DeliveredSessions");
            deliveredListView.SetBinding(SfListView.TapCommandProperty, "OpenSessionKeyCoachingPointCommand");
            var deliveredTemplate = new DataTemplate();
            var deliveredTemplateLoader = new DeliveredSessionTemplate { root = this };
            deliveredTemplateLoader.parentValues = new object[] { deliveredTemplate, deliveredListView, deliveredTab, mainTabView, rootGrid, this };
            ((Xamarin.Forms.Internals.IDataTemplate)deliveredTemplate).LoadTemplate = deliveredTemplateLoader.LoadDataTemplate;
            deliveredListView.ItemTemplate = deliveredTemplate;
            var deliveredDataSource = new DataSource();
            deliveredDataSource.SortDescriptors.Add(new SortDescriptor { Direction = ListSortDirection.Descending, PropertyName = "DeliveryDate" });
            deliveredListView.SetValue(SfListView.DataSourceProperty, deliveredDataSource);
            deliveredTab.Content = Refreshing(deliveredListView, "delivered", "IsDeliveredLoading");
            mainTabView.Items.Add(deliveredTab);

            // Shared sessions
            var sharedTab = new SfTabItem { Title = Translate("Shared") };
            var sharedListView = new SfListView { AutoFitMode = AutoFitMode.Height };
            sharedListView.SetBinding(SfListView.ItemsSourceProperty, "SharedSessions");
            sharedListView.SetBinding(SfListView.TapCommandProperty, "SharedSessionDetailCommand");
            var sharedTemplate = new DataTemplate();
            var sharedTemplateLoader = new SharedSessionTemplate { root = this };
            sharedTemplateLoader.parentValues = new object[] { sharedTemplate, sharedListView, sharedTab, mainTabView, rootGrid, this };
            ((Xamarin.Forms.Internals.IDataTemplate)sharedTemplate).LoadTemplate = sharedTemplateLoader.LoadDataTemplate;
            sharedListView.ItemTemplate = sharedTemplate;
            sharedTab.Content = Refreshing(sharedListView, "shared", "IsSharedLoading");
            mainTabView.Items.Add(sharedTab);

            // Practices
            var practicesTab = new SfTabItem { Title = Translate("Practices") };
            practiceListView = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                IsStickyHeader = true,
                ItemSpacing = new Thickness(5)
            };
            practiceListView.SetBinding(SfListView.ItemsSourceProperty, "Practices");
            practiceListView.SetBinding(SfListView.TapCommandProperty, "PracticePreviewCommand");
            var practiceItemTemplate = new DataTemplate();
            var practiceItemTemplateLoader = new PracticeItemTemplate { root = this };
            practiceItemTemplateLoader.parentValues = new object[] { practiceItemTemplate, practiceListView, practicesTab, mainTabView, rootGrid, this };
            ((Xamarin.Forms.Internals.IDataTemplate)practiceItemTemplate).LoadTemplate = practiceItemTemplateLoader.LoadDataTemplate;
            practiceListView.ItemTemplate = practiceItemTemplate;
            var practiceHeaderTemplate = new DataTemplate();
            var practiceHeaderTemplateLoader = new PracticeHeaderTemplate { root = this };
            practiceHeaderTemplateLoader.parentValues = new object[] { practiceHeaderTemplate, practiceListView, practicesTab, mainTabView, rootGrid, this };
            ((Xamarin.Forms.Internals.IDataTemplate)practiceHeaderTemplate).LoadTemplate = practiceHeaderTemplateLoader.LoadDataTemplate;
            practiceListView.HeaderTemplate = practiceHeaderTemplate;
            var practiceDataSource = new DataSource();
            practiceDataSource.SortDescriptors.Add(new SortDescriptor { PropertyName = "ActivitySessionSubCategoryID" });
            practiceListView.SetValue(SfListView.DataSourceProperty, practiceDataSource);
            practicesTab.Content = Refreshing(practiceListView, "practice", "IsPracticeLoading");
            mainTabView.Items.Add(practicesTab);

            rootGrid.Children.Add(mainTabView);

            // Player sessions
            var playerSessionsListView = new SfListView { AutoFitMode = AutoFitMode.Height };
            playerSessionsListView.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerSessions");
            playerSessionsListView.SetBinding(SfListView.ItemsSourceProperty, "PlayerSessions");
            playerSessionsListView.SetBinding(SfListView.TapCommandProperty, "OpenSessionKeyCoachingPointCommand");
            var playerSessionTemplate = new DataTemplate();
            var playerSessionTemplateLoader = new PlayerSessionTemplate { root = this };
            playerSessionTemplateLoader.parentValues = new object[] { playerSessionTemplate, playerSessionsListView, rootGrid, this };
            ((Xamarin.Forms.Internals.IDataTemplate)playerSessionTemplate).LoadTemplate = playerSessionTemplateLoader.LoadDataTemplate;
            playerSessionsListView.ItemTemplate = playerSessionTemplate;
            var playerSessionDataSource = new DataSource();
            playerSessionDataSource.SortDescriptors.Add(new SortDescriptor { Direction = ListSortDirection.Descending, PropertyName = "DeliveryDate" });
            playerSessionsListView.SetValue(SfListView.DataSourceProperty, playerSessionDataSource);
            var playerSessionsRefresh = Refreshing(playerSessionsListView, "player", "IsLoading");
            playerSessionsRefresh.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerSessions");
            rootGrid.Children.Add(playerSessionsRefresh);

            Content = rootGrid;
        }

        /// <summary>
        /// Pulling a list down reloads it through RefreshCommand with the list's name; the view
        /// model's loading flag shows the spinner meanwhile.
        /// </summary>
        private static RefreshView Refreshing(View list, string name, string loading)
        {
            // The list's name becomes the command parameter, so one RefreshCommand can tell which
            // list to reload, e.g. "delivered" for the delivered tab.
            var refreshView = new RefreshView { Content = list, CommandParameter = name };
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, loading);
            return refreshView;
        }

        private static object GetResource(string key)
        {
            // Keys are read from the application-wide dictionary, so they must exist there before
            // the page is built.
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // Runs the same translation markup extension used from XAML, but passes no service
            // provider.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>Row loaders: each hands on to the template builder of its rows.</summary>
        private abstract class RowTemplate
        {
            /// <summary>
            /// The page whose template builders produce each row's view.
            /// </summary>
            internal SessionsLandingPage root;
            internal object[] parentValues;
            internal abstract object LoadDataTemplate();
        }

        private sealed class PreparedSessionTemplate : RowTemplate
        {
            /// <summary>
            /// Prepared and shared rows share one builder, and every call creates fresh content.
            /// </summary>
            internal override object LoadDataTemplate() => root.CreateNameItemTemplate().CreateContent();
        }

        private sealed class SharedSessionTemplate : RowTemplate
        {
            internal override object LoadDataTemplate() => root.CreateNameItemTemplate().CreateContent();
        }

        private sealed class DeliveredSessionTemplate : RowTemplate
        {
            /// <summary>
            /// The delivered builder's result is returned as is, without CreateContent.
            /// </summary>
            internal override object LoadDataTemplate() => root.LoadSessionItemTemplate();
        }

        private sealed class PracticeItemTemplate : RowTemplate
        {
            internal override object LoadDataTemplate() => root.isVisibleDataTemplate();
        }

        private sealed class PracticeHeaderTemplate : RowTemplate
        {
            internal override object LoadDataTemplate() => root.CreateSearchHeaderTemplate().CreateContent();
        }

        private sealed class PlayerSessionTemplate : RowTemplate
        {
            internal override object LoadDataTemplate() => root.CreateSessionItemTemplate().CreateContent();
        }
    }
}

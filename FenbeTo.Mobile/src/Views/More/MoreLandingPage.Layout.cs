/*
 * Builds the whole More page in code: a scrolling menu of tappable rows with a digital ID card, a
 * logout button and a two-link footer. Row visibility, the QR image, logout and footer taps bind
 * by path to the auto-wired view model. Menu rows navigate through Prism's NavigateTo extension,
 * invoked by hand.
 */
using FFImageLoading.Forms;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.i18n;
using Prism.Mvvm;
using Prism.Navigation.Xaml;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreLandingPage : ContentPage
    {
        private Frame digitalIDFrame;

        public MoreLandingPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(10, 0, 0, 0) });
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Large, typeof(Label)) });

            var imageStyle = new Style(typeof(CachedImage));
            imageStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            imageStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            imageStyle.Setters.Add(new Setter { Property = CachedImage.AspectProperty, Value = Aspect.AspectFit });
            imageStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 30d });
            imageStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 30d });

            Resources = new ResourceDictionary();
            Resources.Add(labelStyle);
            Resources.Add(imageStyle);

            Title = "More";
            SetValue(ViewModelLocator.AutowireViewModelProperty, true);

            var root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var menuItemStyle = new Style(typeof(Grid));
            menuItemStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 60d });

            var scrollView = new ScrollView();
            scrollView.Resources = new ResourceDictionary();
            scrollView.Resources.Add(menuItemStyle);

            var menu = new StackLayout { Padding = new Thickness(10) };
            menu.Children.Add(CreateMenuItem("ShowLocation", "LocationListPage", Translate("Locations"), "location_pin_gray"));
            menu.Children.Add(CreateMenuItem("ShowSquad", "SquadListPage", Translate("Squads"), "squad_icon"));
            menu.Children.Add(CreateMenuItem("ShowInvoice", "InvoiceListPage", Translate("Invoices"), "payments_icon"));
            menu.Children.Add(CreateMenuItem("ShowPayments", "PaymentListPage", Translate("Payments"), "payments_icon"));
            menu.Children.Add(CreateMenuItem("ShowParents", "ParentPage", Translate("Parents"), "parents_icon"));
            menu.Children.Add(CreateMenuItem("ShowPlayers", "PlayerPage", Translate("Players"), "parents_icon"));
            menu.Children.Add(CreateMenuItem(null, "MoreSettingsPage", Translate("Settings"), "settings_icon"));
            menu.Children.Add(CreateMenuItem(null, "SupportPage", "Contact Us", "change_email_icon"));

            digitalIDFrame = new Frame { HeightRequest = 100 };

            var idCard = new Grid();
            idCard.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            idCard.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            idCard.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            idCard.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var qrCode = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 120
            };
            Grid.SetRowSpan(qrCode, 2);
            qrCode.SetBinding(CachedImage.SourceProperty, "QrCode");
            idCard.Children.Add(qrCode);

            var profilePicture = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 100,
                Source = Settings.ProfilePicture,
                WidthRequest = 100
            };
            Grid.SetColumn(profilePicture, 1);
            idCard.Children.Add(profilePicture);

            var givenName = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.End,
                Text = Settings.GivenName
            };
            Grid.SetRow(givenName, 1);
            Grid.SetColumn(givenName, 1);
            idCard.Children.Add(givenName);

            digitalIDFrame.Content = idCard;
            menu.Children.Add(digitalIDFrame);

            scrollView.Content = menu;
            root.Children.Add(scrollView);

            var logoutButton = new Button
            {
                Margin = new Thickness(10),
                BackgroundColor = (Color)GetResource("YellowColor"),
                CornerRadius = 8,
                HorizontalOptions = LayoutOptions.Fill,
                Text = Translate("Logout"),
                TextColor = Color.Black
            };
            Grid.SetRow(logoutButton, 1);
            logoutButton.SetBinding(Button.CommandProperty, "LogOutCommand");
            root.Children.Add(logoutButton);

            var footer = new Grid { Margin = new Thickness(0, 0, 0, 10) };
            Grid.SetRow(footer, 2);
            footer.Children.Add(CreateFooterLink("Terms & Conditions", "terms"));
            var privacyLink = CreateFooterLink("Privacy Policy", "privacy");
            Grid.SetColumn(privacyLink, 1);
            footer.Children.Add(privacyLink);
            root.Children.Add(footer);

            Content = root;
        }

        /// <summary>
        /// A null visibilityPath leaves the row always visible. The row is a 2x2 grid: the label
        /// and icon share the top row, and the divider spans both columns below.
        /// </summary>
        private Grid CreateMenuItem(string visibilityPath, string pageName, string text, string icon)
        {
            var item = new Grid();
            if (visibilityPath != null)
            {
                item.SetBinding(IsVisibleProperty, visibilityPath);
            }
            item.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            item.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            item.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            item.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var tapGesture = new TapGestureRecognizer();
            // The recognizer is passed in so the extension is given it and its Command property as
            // the value target.
            tapGesture.Command = NavigateTo(tapGesture, pageName);
            item.GestureRecognizers.Add(tapGesture);

            item.Children.Add(new Label { Text = text, VerticalTextAlignment = TextAlignment.Center });

            var image = new CachedImage { Source = icon };
            Grid.SetColumn(image, 1);
            item.Children.Add(image);

            var divider = new BoxView();
            Grid.SetRow(divider, 1);
            Grid.SetColumnSpan(divider, 2);
            divider.Style = (Style)GetResource("LineDivider");
            item.Children.Add(divider);

            return item;
        }

        private static Label CreateFooterLink(string text, string parameter)
        {
            var link = new Label
            {
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = text,
                TextDecorations = TextDecorations.Underline
            };
            var tapGesture = new TapGestureRecognizer { CommandParameter = parameter };
            // The CommandParameter ("terms" or "privacy") lets both footer links share one bound
            // command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "TermsPrivacyCommand");
            link.GestureRecognizers.Add(tapGesture);
            return link;
        }

        private static ICommand NavigateTo(TapGestureRecognizer tapGesture, string pageName)
        {
            var extension = new NavigateToExtension();
            extension.SetValue(NavigateToExtension.NameProperty, pageName);
            // ProvideValue receives a provider that answers only IProvideValueTarget, naming the
            // recognizer and its CommandProperty.
            return ((IMarkupExtension<ICommand>)extension).ProvideValue(new ValueTargetProvider(tapGesture, TapGestureRecognizer.CommandProperty));
        }

        private static string Translate(string key)
        {
            // No service provider is passed, and the result is cast to string.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static object GetResource(string key)
        {
            object value = null;
            // Returns null when there is no current application, no resources or no such key, so
            // callers' casts then see null.
            Application.Current?.Resources?.TryGetValue(key, out value);
            return value;
        }

        private sealed class ValueTargetProvider : IServiceProvider, IProvideValueTarget
        {
            public ValueTargetProvider(object targetObject, object targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; }

            public object TargetProperty { get; }

            public object GetService(Type serviceType)
            {
                // Any other requested service yields null.
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}

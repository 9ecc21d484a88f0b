/*
 * Builds the alerts popup in code: five item templates feed a selector, which drives a
 * multi-select list bound to the view model's Alerts and AlertTapCommand. A translated title and a
 * close button that navigates back sit in a fixed-size frame, with the markup extensions evaluated
 * by hand.
 */
using System;
using System.Windows.Input;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.i18n;
using Prism.Mvvm;
using Prism.Navigation.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
	[XamlFilePath("Views/Popups/AlertPopup.xaml")]
	public partial class AlertPopup : PopupPage
	{
		private SfListView listView;

		public AlertPopup()
		{
			InitializeComponent ();
		}

		private object CreatePaymentTemplate() => new Home.PaymentTemplate();
		/// <summary>
		/// The friend template receives this page as its root and parent.
		/// </summary>
		private object CreateFriendTemplate() => new FriendRequestTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();
		private object CreateQuestionnaireTemplate() => CreateAlertItemTemplate().CreateContent();
		private object CreateSessionTemplate() => CreateSessionRunningTemplate().CreateContent();

		private void InitializeComponent()
		{
			Resources = new ResourceDictionary();
			Resources.Add("PaymentTemp1", new DataTemplate(CreatePaymentTemplate));
			Resources.Add("FriendTemp1", new DataTemplate(CreateFriendTemplate));
			Resources.Add("QuestionnaireTemp1", new DataTemplate(CreateQuestionnaireTemplate));
			Resources.Add("SessionTemp1", new DataTemplate(CreateSessionTemplate));
			Resources.Add("AlertTemp1", new DataTemplate(typeof(Home.AlertTemplate)));

			var alertTemplateSelector = new AlertTemplateSelector
			{
				AlertTemplate = (DataTemplate)Resources["AlertTemp1"],
				FriendRequestTemplate = (DataTemplate)Resources["FriendTemp1"],
				PaymentTemplate = (DataTemplate)Resources["PaymentTemp1"],
				QuestionnaireTemplate = (DataTemplate)Resources["QuestionnaireTemp1"],
				SessionTemplate = (DataTemplate)Resources["SessionTemp1"]
			};
			Resources.Add("alertTemplateSelector", alertTemplateSelector);

			SetValue(ViewModelLocator.AutowireViewModelProperty, (bool?)true);
			HasSystemPadding = true;

			var grid = new Grid
			{
				Margin = new Thickness(2, 35, 2, 2),
				Padding = new Thickness(20),
				WidthRequest = 280,
				HeightRequest = 450,
				IsClippedToBounds = true,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start
			};

			var frame = new Frame
			{
				Padding = new Thickness(0),
				WidthRequest = 280,
				HeightRequest = 450,
				CornerRadius = 5f,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start
			};

			var stack = new StackLayout
			{
				Padding = new Thickness(0, 5),
				Orientation = StackOrientation.Vertical,
				Spacing = 5
			};

			var titleLabel = new Label
			{
				FontSize = 40
			};
			titleLabel.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "Alerts" })
				.ProvideValue(new ValueTargetProvider(titleLabel, Label.TextProperty));
			titleLabel.TextColor = (Color)Application.Current.Resources["RedColor"];
			titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
			titleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
			stack.Children.Add(titleLabel);

			listView = new SfListView
			{
				StyleId = "listView",
				AutoFitMode = Syncfusion.ListView.XForms.AutoFitMode.Height,
				ItemTemplate = alertTemplateSelector,
				SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
				VerticalOptions = LayoutOptions.StartAndExpand
			};
			listView.SetBinding(SfListView.ItemsSourceProperty, "Alerts");
			listView.SetBinding(SfListView.TapCommandProperty, "AlertTapCommand");
			stack.Children.Add(listView);

			frame.Content = stack;
			grid.Children.Add(frame);

			var closeButton = new Button
			{
				Margin = new Thickness(0, -20, -20, 0),
				WidthRequest = 40,
				HeightRequest = 40,
				BackgroundColor = (Color)Application.Current.Resources["RedColor"]
			};
			closeButton.Command = ((IMarkupExtension<ICommand>)new GoBackExtension())
				.ProvideValue(new ValueTargetProvider(closeButton, Button.CommandProperty));
			closeButton.CornerRadius = 20;
			closeButton.Text = "X";
			closeButton.TextColor = (Color)Application.Current.Resources["WhiteColor"];
			closeButton.HorizontalOptions = LayoutOptions.End;
			closeButton.VerticalOptions = LayoutOptions.Start;
			grid.Children.Add(closeButton);

			Content = grid;
		}

		/// <summary>
		/// Stands in as the service provider for the markup extensions, exposing only the target
		/// object and property; any other requested service yields null.
		/// </summary>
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
				return serviceType == typeof(IProvideValueTarget) ? this : null;
			}
		}
	}
}

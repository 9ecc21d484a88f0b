/*
 * A ContentView holding one centred, medium-size label whose text is bound to the view's own Text
 * property.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// The centred message shown in place of an empty list.
    /// </summary>
    public class NoContentView : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(NoContentView));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public NoContentView()
        {
            var label = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The binding source is the view itself, not its BindingContext. Text set or bound on
            // NoContentView therefore reaches the label, whatever context the label inherits.
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            Content = label;
        }
    }
}

/*
 * Builds sign-up inputs in code. The abstract AccountInput takes an input view and that view's
 * text and placeholder properties, wraps the input in a frame with an error line beneath, and
 * binds text and placeholder to its own EntryValue and Placeholder. AccountEntry passes an Entry
 * and adds keyboard and password settings; AccountEditor passes a taller, multi-line Editor.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// A sign-up field: the input in a yellow frame with an error line under it. EntryValue is the
    /// input's text (two-way); FrameColor and LabelName show a validation error.
    /// </summary>
    public abstract class AccountInput : ContentView
    {
        /// <summary>
        /// Two-way by default, so a page binding EntryValue gets the typed text back without naming
        /// a mode.
        /// </summary>
        public static readonly BindableProperty EntryValueProperty = BindableProperty.Create(nameof(EntryValue), typeof(string), typeof(AccountInput), null, BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(AccountInput));
        /// <summary>
        /// Transparent by default, so the frame shows no visible border until a color is set.
        /// </summary>
        public static readonly BindableProperty FrameColorProperty = BindableProperty.Create(nameof(FrameColor), typeof(Color), typeof(AccountInput), Color.Transparent);
        public static readonly BindableProperty LabelNameProperty = BindableProperty.Create(nameof(LabelName), typeof(string), typeof(AccountInput));

        protected AccountInput(InputView input, BindableProperty textProperty, BindableProperty placeholderProperty)
        {
            input.BackgroundColor = Color.Transparent;
            // The source is this view, so the text binds two ways to EntryValue whatever the
            // control's BindingContext is.
            input.SetBinding(textProperty, new Binding(nameof(EntryValue), BindingMode.TwoWay, source: this));
            input.SetBinding(placeholderProperty, new Binding(nameof(Placeholder), source: this));

            var frame = new Frame { Padding = new Thickness(8, 0), HasShadow = false, CornerRadius = 4, Content = input };
            // Uses the EntryYellow resource when an application exists and defines it; otherwise
            // the frame keeps its default background. The value is cast to Color, so the resource
            // must hold a Color.
            if (Application.Current != null && Application.Current.Resources.TryGetValue("EntryYellow", out var yellow))
                frame.BackgroundColor = (Color)yellow;
            // The border color follows FrameColor.
            frame.SetBinding(Frame.BorderColorProperty, new Binding(nameof(FrameColor), source: this));

            // The error line shows whatever LabelName holds, in micro-sized red text.
            var error = new Label { FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), TextColor = Color.Red };
            error.SetBinding(Label.TextProperty, new Binding(nameof(LabelName), source: this));

            // Stacks the frame over the error line, 2 units apart.
            Content = new StackLayout { Spacing = 2, Children = { frame, error } };
        }

        public string EntryValue
        {
            get => (string)GetValue(EntryValueProperty);
            set => SetValue(EntryValueProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Color FrameColor
        {
            get => (Color)GetValue(FrameColorProperty);
            set => SetValue(FrameColorProperty, value);
        }

        public string LabelName
        {
            get => (string)GetValue(LabelNameProperty);
            set => SetValue(LabelNameProperty, value);
        }
    }

    public class AccountEntry : AccountInput
    {
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(AccountEntry), Keyboard.Default);
        public static readonly BindableProperty PasswordFieldProperty = BindableProperty.Create(nameof(PasswordField), typeof(bool), typeof(AccountEntry), false);

        /// <summary>
        /// The public constructor creates the Entry and passes it to the private one, so the same
        /// instance goes to the base constructor and is then configured here.
        /// </summary>
        public AccountEntry() : this(new Entry()) { }

        /// <summary>
        /// Runs after the base constructor has bound text and placeholder, and adds the Entry-only
        /// settings.
        /// </summary>
        AccountEntry(Entry entry) : base(entry, Entry.TextProperty, Entry.PlaceholderProperty)
        {
            // A fixed height of 50 for a single line.
            entry.HeightRequest = 50;
            // Keyboard and PasswordField are bound with this view as source, like EntryValue.
            entry.SetBinding(InputView.KeyboardProperty, new Binding(nameof(Keyboard), source: this));
            entry.SetBinding(Entry.IsPasswordProperty, new Binding(nameof(PasswordField), source: this));
        }

        /// <summary>
        /// The type converter lets XAML set Keyboard from a string such as Email or Numeric.
        /// </summary>
        [TypeConverter(typeof(KeyboardTypeConverter))]
        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public bool PasswordField
        {
            get => (bool)GetValue(PasswordFieldProperty);
            set => SetValue(PasswordFieldProperty, value);
        }
    }

    public class AccountEditor : AccountInput
    {
        /// <summary>
        /// An Editor 100 units high for several lines; it gets no keyboard or password settings.
        /// </summary>
        public AccountEditor() : base(new Editor { HeightRequest = 100 }, Editor.TextProperty, Editor.PlaceholderProperty) { }
    }
}

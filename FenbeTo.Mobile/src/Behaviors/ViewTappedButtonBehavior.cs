/*
 * Turns a tap on any view into a command call. Attaching adds a TapGestureRecognizer; each tap
 * optionally plays a scale animation and then executes Command if CanExecute allows. Command and
 * CommandParameter are bindable properties. The behavior copies the view's BindingContext and
 * recopies it on every change, since a Xamarin.Forms behavior does not inherit its view's context.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Behaviors
{
    public enum AnimationType
    {
        /// <summary>
        /// The first member is zero, so it is the default for AnimationType.
        /// </summary>
        None,
        /// <summary>The view shrinks a little and springs back.</summary>
        Scale,
    }

    /// <summary>
    /// Makes any view act as a button: a tap plays the animation and then runs Command with
    /// CommandParameter. The behavior takes the view's binding context, so both can be bound.
    /// </summary>
    public class ViewTappedButtonBehavior : Behavior<View>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ViewTappedButtonBehavior));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ViewTappedButtonBehavior));

        View view;
        TapGestureRecognizer tap;

        public AnimationType AnimationType { get; set; }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            // Copied once here and again whenever the view's context changes, so bindings on
            // Command and CommandParameter resolve against the view's context.
            BindingContext = view.BindingContext;
            view.BindingContextChanged += OnViewBindingContextChanged;
            tap = new TapGestureRecognizer();
            tap.Tapped += OnTapped;
            view.GestureRecognizers.Add(tap);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Removes the recognizer and both handlers, so the view no longer reaches this
            // behavior through its gestures or events.
            view.GestureRecognizers.Remove(tap);
            tap.Tapped -= OnTapped;
            view.BindingContextChanged -= OnViewBindingContextChanged;
            view = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, System.EventArgs e) => BindingContext = view.BindingContext;

        async void OnTapped(object sender, System.EventArgs e)
        {
            if (AnimationType == AnimationType.Scale)
            {
                // Shrinks to 80% over 100 ms, then returns to full size over 100 ms; the command
                // runs only after both finish, about 200 ms after the tap.
                await view.ScaleTo(0.8, 100);
                await view.ScaleTo(1, 100);
            }
            // A null Command, or a CanExecute of false, skips execution; comparing with true
            // covers the null case.
            if (Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }
    }
}

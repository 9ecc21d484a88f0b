/*
 * Defines a content view whose Text string lives in a bindable property that defaults to empty and
 * binds two-way, so a bound page can both set the text and receive changes back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderControlView : ContentView
    {
        public SliderControlView()
        {
            InitializeComponent();
        }
        public static BindableProperty TextProperty =
            BindableProperty.Create(propertyName: "Text",
                                              returnType: typeof(string),
                                              declaringType: typeof(SliderControlView),
                                              defaultValue: string.Empty,
                                              defaultBindingMode: BindingMode.TwoWay);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                // An ordinal match with the current text returns early, so assigning the same
                // string neither stores it nor calls OnPropertyChanged below.
                if (string.Equals(this.Text, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(TextProperty, value);
                OnPropertyChanged("Text");
            }
        }

    }
}

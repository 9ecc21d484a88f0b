/*
 * A chat input bar view that exposes bindable flags, an error message and a keyboard height, and
 * switches between the attach and send buttons as the message text changes. Each property setter
 * compares against the current value first, so assigning an equal value raises no extra
 * notification. The text handler reads CanAttachFile only when the text changes, so changing that
 * flag later leaves the buttons as they are until the next edit.
 */
using FenbeTo.Mobile.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatInputBar : ContentView {

        public void Handle_Clicked(object sender, EventArgs e) {

        }

        public ChatInputBar() {
            // Builds the XAML-defined children, which assigns attachButton and sendButton, so the
            // handlers below depend on this running first.
            InitializeComponent();
        }



        public static BindableProperty CanSendMessageProperty = BindableProperty.Create("CanSendMessage", typeof(bool), typeof(ChatInputBar), null, BindingMode.OneWay);

        public bool CanSendMessage {
            get => (bool)GetValue(CanSendMessageProperty);
            set {
                // Returning early keeps a repeated assignment from calling OnPropertyChanged
                // again.
                if (CanSendMessage == value)
                    return;
                SetValue(CanSendMessageProperty, value);
                OnPropertyChanged(nameof(CanSendMessage));
            }
        }        

        /// <summary>
        /// Defaults to false, so the attach button is not shown again after the text is cleared
        /// unless a binding enables it.
        /// </summary>
        public static BindableProperty CanAttachFileProperty = BindableProperty.Create("CanAttachFile", typeof(bool), typeof(ChatInputBar), false, BindingMode.OneWay);

        public bool CanAttachFile {
            get => (bool)GetValue(CanAttachFileProperty);
            set {
                if (CanAttachFile == value) 
                    return;
                SetValue(CanAttachFileProperty, value);
                OnPropertyChanged(nameof(CanAttachFile));
            }
        }

        /// <summary>
        /// XAML finds this property through its static field, ErrorMessageProperty.
        /// </summary>
        public static BindableProperty ErrorMessageProperty = BindableProperty.Create("ErrorMessage", typeof(string), typeof(ChatInputBar), null, BindingMode.OneWay);
        public string ErrorMessage {
            get => (string)GetValue(ErrorMessageProperty);
            set {
                // string.Equals treats two nulls as equal, but null and "" as different, so
                // switching between them still notifies.
                if (string.Equals(ErrorMessage, value)) 
                    return;
                SetValue(ErrorMessageProperty, value);
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

      

      

        public static BindableProperty KeyboardHeightProperty = BindableProperty.Create("KeyboardHeight", typeof(double), typeof(ChatInputBar), null, BindingMode.OneWay);

        public double KeyboardHeight {
            get => (double)GetValue(KeyboardHeightProperty);
            set {
                if (KeyboardHeight == value) 
                    return;
                SetValue(KeyboardHeightProperty, value);
                OnPropertyChanged(nameof(KeyboardHeight));
            }
        }



        #region chat editor


        private void TxtMessage_TextChanged(object sender, TextChangedEventArgs e) {
            // A null text gives a null length, and the comparison is then false, so null is
            // handled like empty text; typing "h" shows send and hides attach.
            if (e.NewTextValue?.Length > 0) {
                attachButton.IsVisible = false;
                sendButton.IsVisible = true;
                return;
            }
            sendButton.IsVisible = false;
            // When attaching is off, the attach button keeps whatever visibility it had, which is
            // hidden if text was typed earlier.
            if (CanAttachFile)
                attachButton.IsVisible = true;
        }

        #endregion

        #region attach button


        private void AttachButton_Clicked(object sender, EventArgs e) { }

        #endregion


        private void TxtMessage_Focused(object sender, FocusEventArgs e) { }

    }
}

/*
 * Code-behind for a popup page built on PopupPage, whose layout comes from compiled XAML and which
 * adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Animations;

using Prism;
using Prism.Ioc;
using Prism.DryIoc;
using Prism.Plugin.Popups;
using Prism.Mvvm;
using System.Linq.Expressions;
using Rg.Plugins.Popup.Pages;

namespace FenbeTo.Mobile.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNamePopup : PopupPage
    {
        public AddNamePopup()
        {
            // Builds the XAML-defined content; controls stay null without this call.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a compiled XAML page that only loads its markup.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Common;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectSquadPage : ContentPage
{
    public SelectSquadPage()
    {
        // Named XAML elements stay null until this call builds them.
        InitializeComponent();
    }
}

/*
 * A bindable view model with only an empty constructor, holding no state or commands.
 */
using FenbeTo.Mobile.Services;
using FenbeTo.DTO.Shared;
using Microcharts;
using Prism.Mvvm;
using Prism.Navigation;
using Syncfusion.ListView.XForms;

namespace FenbeTo.Mobile.ViewModels
{
    public class MatchViewPageViewModel : BindableBase
    {
        public MatchViewPageViewModel()
        {
        }
    }
}

/*
 * Bindable view model with only an empty constructor, holding no state.
 */
using Prism.Mvvm;

namespace FenbeTo.Mobile.ViewModels
{
    public class PlayerSessionPageViewModel : BindableBase
    {
        public PlayerSessionPageViewModel()
        {
        }
    }
}

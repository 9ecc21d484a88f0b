/*
 * An empty view model for a tabbed page; it holds no state and no commands.
 */
using Prism.Mvvm;

namespace FenbeTo.Mobile.ViewModels
{
    public class SampleTabbedPageViewModel : BindableBase
    {
        public SampleTabbedPageViewModel()
        {
        }
    }
}

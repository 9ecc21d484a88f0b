/*
 * Lists the numbers 0 to 90 as strings. When one is tapped, it goes back to the previous page with
 * the chosen value under "time".
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace FenbeTo.Mobile.ViewModels
{
	public class TimePopupViewModel : ViewModelBase
	{
		#region Fields

		private List<string> timerCount;

		#endregion Fields

		#region Constructors

		public TimePopupViewModel(INavigationService navigationService)
			: base(navigationService)
		{
			// Enumerable.Range(0, 91) yields 91 values, so the list runs from "0" up to and
			// including "90".
			TimerCount = new List<string>(Enumerable.Range(0, 91).Select(n => n.ToString()).ToList());

			TimerTapCommand = new DelegateCommand<object>(TimerTapAction);
		}
		#endregion Constructors

		#region Properties
		public DelegateCommand<object> TimerTapCommand { get; }
		private void TimerTapAction(object tappedItem)
		{
			// Expects Syncfusion's ItemTappedEventArgs; a tapped item that is not a string leads
			// to no navigation.
			var para = (tappedItem as Syncfusion.ListView.XForms.ItemTappedEventArgs).ItemData as string;
			if (para != null)
			{
				NavigationParameters navigationParams = new NavigationParameters();
				navigationParams.Add("time", para);

				NavigationService.GoBackAsync(navigationParams);
			}
		}
		public List<string> TimerCount
		{
			get => timerCount;
			set => SetProperty(ref timerCount, value);
		}

		#endregion Properties
	}
}

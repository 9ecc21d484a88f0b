/*
 * Previews an image and saves it for chat. Initialize shows the path passed as "imagepath".
 * SaveCommand writes the given bytes as a PNG in a chat folder under the documents directory. It
 * then closes the modal page and returns the new file's path under the same key.
 */
using System;
using System.IO;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;
using FenbeTo.Mobile.ViewModels;

namespace FenbeTo.Mobile.ViewModels
{
	public class UploadPageViewModel : ViewModelBase
	{
		#region Fields

		private string imagePath;
		#endregion Fields

		public UploadPageViewModel(INavigationService navigationService)
			: base(navigationService)
		{
			SaveCommand = new DelegateCommand<byte[]>(SaveAction);
			CloseCommand = new DelegateCommand(CloseAction);
		}

		public string ImagePath
		{
			get => imagePath;
			set => SetProperty(ref imagePath, value);
		}

		public DelegateCommand<byte[]> SaveCommand { get; }
		public DelegateCommand CloseCommand { get; }

		private void CloseAction()
		{
			NavigationService.GoBackAsync(useModalNavigation: true);
		}

		private async void SaveAction(byte[] imageArray)
		{
			var path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "chat");
			// make sure the folder exists
			if (!System.IO.Directory.Exists(path))
			{
				System.IO.Directory.CreateDirectory(path);
			}
			// Ticks formatted with d19 are zero-padded to 19 digits, so 638000000000000000 becomes
			// 0638000000000000000.png. All names then have the same length and sort by save time.
			var actualPath = Path.Combine(path, DateTime.UtcNow.Ticks.ToString("d19") + ".png");

			//Store bytes as a file
			await File.WriteAllBytesAsync(actualPath, imageArray);

			NavigationParameters para = new NavigationParameters();
			para.Add("imagepath", actualPath);

			await NavigationService.GoBackAsync(para, useModalNavigation: true);
		}

		public override async void Initialize(INavigationParameters parameters)
		{
			if (parameters.ContainsKey("imagepath"))
				ImagePath = parameters["imagepath"].ToString();
		}
	}
}

/*
 * Marks validation state on the two custom input controls. ShowError gives an AccountEntry or
 * AccountEditor a red frame and puts the message in its label, and RemoveError restores a
 * transparent frame and an empty label. Any other kind of view is left unchanged.
 */
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Validators.Contracts;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Validators.Implementations
{
	public class BasicErrorStyle : IErrorStyle
	{
		public void ShowError(View view, string message)
		{
			if (view is AccountEntry input)
			{
				input.FrameColor = Color.Red;
				input.LabelName = message;
			}

			if (view is AccountEditor edit)
			{
				edit.FrameColor = Color.Red;
				edit.LabelName = message;
			}
		}
		public void RemoveError(View view)
		{
			if (view is AccountEntry input)
			{
				input.FrameColor = Color.Transparent;
				input.LabelName = "";
			}

			if (view is AccountEditor edit)
			{
				edit.FrameColor = Color.Transparent;
				edit.LabelName = "";
			}
		}
	}
}

/*
 * Hosts an image editor whose built-in save and reset items are hidden and replaced by two header
 * items, Send and Cancel. Send asks the editor to save, and the saving handler copies the image
 * stream into a byte array for the view model's save command. Cancel runs the view model's close
 * command.
 */
using FenbeTo.Mobile.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;
using Prism.Navigation;
using Syncfusion.SfImageEditor.XForms;
using Syncfusion.XForms.Graphics;
using System.IO;
using Xamarin.Essentials;
using Prism.AppModel;

namespace FenbeTo.Mobile.Views.Common
{
    public partial class UploadPage : ContentPage
    {
        private INavigationService navigationService;

        private UploadPageViewModel ViewModel;

        public UploadPage()
        {
            InitializeComponent();

            // This reads the view model from the binding context set by the XAML, so it must come
            // after InitializeComponent.
            ViewModel = BindingContext as UploadPageViewModel;

            imageEditor.SetToolbarItemVisibility("save,reset", false);

            imageEditor.ToolbarSettings.ToolbarItems.Add(new HeaderToolbarItem() { Text = "Cancel" });
            imageEditor.ToolbarSettings.ToolbarItems.Add(new HeaderToolbarItem() { Text = "Send" });

            imageEditor.ToolbarSettings.ToolbarItemSelected += ToolbarSettings_ToolbarItemSelected;
        }

        private void ImageEditor_ImageSaving(object sender, ImageSavingEventArgs args)
        {
            using (MemoryStream InputstreamObject = new MemoryStream())
            {
                args.Stream.CopyTo(InputstreamObject);
                ViewModel.SaveCommand.Execute(InputstreamObject.ToArray());
            }

            // This is set after the bytes are handed over, so the editor skips its own saving.
            args.Cancel = true;
        }

        private void ToolbarSettings_ToolbarItemSelected(object sender, ToolbarItemSelectedEventArgs e)
        {
            // Items are matched by their Text, so these strings must stay identical to the labels
            // added in the constructor.
            if (e.ToolbarItem != null && e.ToolbarItem is HeaderToolbarItem)
            {
                if (e.ToolbarItem.Text == "Send")
                {
                    imageEditor.Save(null);
                }
                else if (e.ToolbarItem.Text == "Cancel")
                {
                    ViewModel.CloseCommand.Execute();
                }
            }

        }

    }
}

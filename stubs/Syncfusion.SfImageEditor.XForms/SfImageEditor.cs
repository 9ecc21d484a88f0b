// Stand-in for Syncfusion.SfImageEditor.XForms (not served here): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;

namespace Syncfusion.SfImageEditor.XForms
{
    public class EditorToolbarItem
    {
        public string Text { get; set; }
    }

    public class HeaderToolbarItem : EditorToolbarItem { }

    public class ToolbarItemSelectedEventArgs : EventArgs
    {
        public ToolbarItemSelectedEventArgs(EditorToolbarItem toolbarItem) { ToolbarItem = toolbarItem; }
        public EditorToolbarItem ToolbarItem { get; }
    }

    public class ImageSavingEventArgs : EventArgs
    {
        public ImageSavingEventArgs(Stream stream) { Stream = stream; }
        public Stream Stream { get; }
        /// <summary>
        /// Cancel is never read in this stub, because Save writes nothing. In Syncfusion's editor,
        /// setting it to true stops the editor from saving the image to the device's default
        /// location.
        /// </summary>
        public bool Cancel { get; set; }
    }

    // The editor's toolbar. SelectToolbarItem is how a host or test taps one of its items.
    public class ToolbarSettings
    {
        internal readonly HashSet<string> HiddenItemNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool IsVisible { get; set; } = true;
        public ObservableCollection<EditorToolbarItem> ToolbarItems { get; } = new ObservableCollection<EditorToolbarItem>();
        public event EventHandler<ToolbarItemSelectedEventArgs> ToolbarItemSelected;

        public void SelectToolbarItem(EditorToolbarItem item)
        {
            if (!IsVisible || !ToolbarItems.Contains(item) || HiddenItemNames.Contains(item.Text ?? ""))
                throw new InvalidOperationException("The toolbar item is not shown.");
            ToolbarItemSelected?.Invoke(this, new ToolbarItemSelectedEventArgs(item));
        }
    }

    // A headless editor: it applies no edits, so saving hands on the source image unchanged.
    public class SfImageEditor : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            nameof(Source), typeof(ImageSource), typeof(SfImageEditor));

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public ToolbarSettings ToolbarSettings { get; set; } = new ToolbarSettings();
        public event EventHandler<ImageSavingEventArgs> ImageSaving;

        // names: comma-separated built-in toolbar item names.
        public void SetToolbarItemVisibility(string names, bool visible)
        {
            foreach (var name in names.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                if (visible) ToolbarSettings.HiddenItemNames.Remove(name);
                else ToolbarSettings.HiddenItemNames.Add(name);
            }
        }

        // Raises ImageSaving with the image's bytes; nothing is written on this machine either way.
        public void Save(string format)
        {
            // The format argument is ignored here, and the handler gets the source image's bytes
            // unedited. Syncfusion's editor instead encodes the edited image in the requested
            // format.
            using (var stream = OpenSource())
                ImageSaving?.Invoke(this, new ImageSavingEventArgs(stream));
        }

        Stream OpenSource()
        {
            switch (Source)
            {
                case FileImageSource file:
                    return File.OpenRead(file.File);
                case StreamImageSource streamSource:
                    return streamSource.Stream(CancellationToken.None).GetAwaiter().GetResult();
                default:
                    throw new InvalidOperationException("The editor has no file or stream image to save.");
            }
        }
    }
}

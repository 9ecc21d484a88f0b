/*
 * XAML markup extension that turns the resource key in Text into a localized string. ProvideValue
 * looks the key up in the AppResources resource set, using the device culture reported by
 * Plugin.Multilingual, and falls back to the key itself.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

using FenbeTo.Mobile.Resources;

using Plugin.Multilingual;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.i18n
{
    [ContentProperty("Text")]
    class TranslateExtension : IMarkupExtension
    {
        private const string ResourceId = "FenbeTo.Mobile.Resources.AppResources";
        /// <summary>
        /// Built on first use and then shared by every instance.
        /// </summary>
        private static readonly Lazy<System.Resources.ResourceManager> resmgr = new Lazy<System.Resources.ResourceManager>(() => new System.Resources.ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        public string Text { get; set; }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            CultureInfo ci = CrossMultilingual.Current.DeviceCultureInfo;

            // ResourceManager tries parent cultures and then the neutral resources, and returns
            // null only when no resource has the key.
            string translation = resmgr.Value.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text; // use key as a default
            }
            return translation;
        }
    }
}

// Stand-in for HtmlLabel.Forms.Plugin (not served here): written from the app's calls.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    // A Label whose Text is HTML.
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            TextType = TextType.Html;
        }
    }
}

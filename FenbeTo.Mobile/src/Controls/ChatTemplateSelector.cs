using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Views.Messages;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Chat rows: alerts in the middle, the user's own messages as sent, the rest as received; a
    /// picture or GIF gets the image variant.
    /// </summary>
    public class ChatTemplateSelector : DataTemplateSelector
    {
        readonly DataTemplate sent = new DataTemplate(typeof(SentTemplate));
        readonly DataTemplate received = new DataTemplate(typeof(ReceivedTemplate));
        readonly DataTemplate sentImage = new DataTemplate(typeof(SentImageTemplate));
        readonly DataTemplate receivedImage = new DataTemplate(typeof(ReceivedImageTemplate));
        readonly DataTemplate alert = new DataTemplate(typeof(AlertTemplate));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var message = item as MessageDTO;
            if (message == null || message.Type == MessageType.Alert)
                return alert;
            bool image = message.Type == MessageType.Picture || message.Type == MessageType.GIF;
            if (message.FromID == Settings.UserID)
                return image ? sentImage : sent;
            return image ? receivedImage : received;
        }
    }
}

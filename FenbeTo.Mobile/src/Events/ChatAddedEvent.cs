using Prism.Events;

namespace FenbeTo.Mobile.Events
{
    /// <summary>
    /// Published when a message is added to the open chat, so the page can scroll to it.
    /// </summary>
    public class ChatAddedEvent : PubSubEvent<string>
    {
    }
}

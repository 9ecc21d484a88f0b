/*
 * Lets shared code ask the platform to register for push notifications.
 */
namespace FenbeTo.Mobile.Abstractions
{
    public interface IPushNotification
    {
        void RegisterPushNotification();
    }
}

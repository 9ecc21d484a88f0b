/*
 * Chooses the card template for a session activity from its nullable IsWarmUp flag. Each of the
 * three templates is created once and reused.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Views.Sessions.Templates;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Session delivery cards: the warm-up (IsWarmUp true), the cool-down (false), the practices
    /// between them (null).
    /// </summary>
    public class SessionDeliverySelector : DataTemplateSelector
    {
        readonly DataTemplate warmUp = new DataTemplate(typeof(SessionWarmUpView));
        readonly DataTemplate coolDown = new DataTemplate(typeof(SessionCoolDownView));
        readonly DataTemplate practice = new DataTemplate(typeof(SessionPracticeView));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // An item that is not an ActivityPlan_TDTO gives null here. It falls to default and
            // gets the practice card, like a null IsWarmUp.
            switch ((item as ActivityPlan_TDTO)?.IsWarmUp)
            {
                case true: return warmUp;
                case false: return coolDown;
                default: return practice;
            }
        }
    }
}

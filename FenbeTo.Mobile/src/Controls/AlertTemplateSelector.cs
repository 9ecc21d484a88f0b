/*
 * Picks the row template for an alert list by the item's AlertCategory. Four categories map to
 * their own template property. Anything else falls back to AlertTemplate, including a null item or
 * one that is not an AlertDTO.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Alert rows by category; other categories get AlertTemplate.
    /// </summary>
    public class AlertTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AlertTemplate { get; set; }
        public DataTemplate FriendRequestTemplate { get; set; }
        public DataTemplate PaymentTemplate { get; set; }
        public DataTemplate QuestionnaireTemplate { get; set; }
        public DataTemplate SessionTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // An item that is not an AlertDTO makes the switch value null. Null matches no case
            // and reaches default.
            switch ((item as AlertDTO)?.Category)
            {
                case AlertCategory.FriendRequest: return FriendRequestTemplate;
                case AlertCategory.Payment: return PaymentTemplate;
                case AlertCategory.Questionnaire: return QuestionnaireTemplate;
                case AlertCategory.InSession: return SessionTemplate;
                default: return AlertTemplate;
            }
        }
    }
}

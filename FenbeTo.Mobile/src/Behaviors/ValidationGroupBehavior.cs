/*
 * Groups ValidationBehavior instances and exposes a bindable IsValid flag that is true only when
 * every registered behavior passes. Update awaits each member's Validate in the order the members
 * were added, stops calling them after the first false, and then sets IsValid once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace FenbeTo.Mobile.Behaviors
{
    public class ValidationGroupBehavior : Behavior<View>
    {
        private IList<ValidationBehavior> _validationBehaviors;
        public ValidationGroupBehavior()
        {
            _validationBehaviors = new List<ValidationBehavior>();
        }

        public void Add(ValidationBehavior validationBehavior)
        {
            _validationBehaviors.Add(validationBehavior);
        }

        public void Remove(ValidationBehavior validationBehavior)
        {
            _validationBehaviors.Remove(validationBehavior);
        }

        /// <summary>
        /// IsValid changes only after the awaited checks finish.
        /// </summary>
        public async Task Update()
        {
            bool isValid = true;

            foreach (ValidationBehavior target in _validationBehaviors)
            {
                // After one check fails, later behaviors are skipped and their Validate is never
                // called. With no members, the loop does nothing and IsValid becomes true.
                if (isValid)
                    isValid = await target.Validate();
            }
            IsValid = isValid;
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set
            {
                // When the value is unchanged, this skips SetValue and the extra change
                // notification.
                if (IsValid == value)
                    return;

                SetValue(IsValidProperty, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// Defaults to false, so the group reads as invalid until Update has run.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool), typeof(ValidationGroupBehavior), false, BindingMode.OneWay);
    }

}

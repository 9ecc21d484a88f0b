/*
 * Ties one property of a view to a list of validators. A change of that property on the view
 * triggers Validate, and a ValidationGroupBehavior can call Validate on each of its members. Group
 * membership follows attachment: the behavior joins its group when attached to a view and leaves
 * it when detached, and the Group setter moves it between groups only while attached.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using FenbeTo.Mobile.Validators.Contracts;
using FenbeTo.Mobile.Validators.Implementations;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Behaviors
{
    /// <summary>
    /// Checks one property of a form field (PropertyName, e.g. AccountEntry's EntryValue) with its
    /// Validators, in order, whenever it changes and when the Group validates the form; the first
    /// failure is shown through ErrorStyle, and a pass clears it.
    /// </summary>
    public class ValidationBehavior : Behavior<View>
    {
        View view;
        ValidationGroupBehavior group;

        public string PropertyName { get; set; }

        public IList<IValidator> Validators { get; } = new List<IValidator>();

        public IErrorStyle ErrorStyle { get; set; } = new BasicErrorStyle();

        public ValidationGroupBehavior Group
        {
            get => group;
            set
            {
                // Before attachment OnAttachedTo does the adding, so a Group set early is joined
                // exactly once.
                if (view != null)
                    group?.Remove(this);
                group = value;
                if (view != null)
                    group?.Add(this);
            }
        }

        public async Task<bool> Validate()
        {
            // An unattached behavior counts as valid.
            if (view == null)
                return true;
            // Reads the property by name through reflection and converts it to text. A missing
            // property or a null value gives null, which each validator then receives.
            string value = view.GetType().GetProperty(PropertyName)?.GetValue(view)?.ToString();
            foreach (var validator in Validators)
            {
                // Validators run one at a time, in list order, and stop at the first failure, so
                // only that validator's message is shown.
                if (!await validator.Check(value))
                {
                    ErrorStyle.ShowError(view, validator.Message);
                    return false;
                }
            }
            // Reached only when every validator passed, or when the list is empty.
            ErrorStyle.RemoveError(view);
            return true;
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            view.PropertyChanged += OnViewPropertyChanged;
            group?.Add(this);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Leaves the group before dropping the view, so the group stops validating a field
            // that is gone.
            group?.Remove(this);
            view.PropertyChanged -= OnViewPropertyChanged;
            view = null;
            base.OnDetachingFrom(bindable);
        }

        async void OnViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the named property trigger validation; other property changes on the
            // view are ignored.
            if (e.PropertyName == PropertyName)
                await Validate();
        }
    }
}

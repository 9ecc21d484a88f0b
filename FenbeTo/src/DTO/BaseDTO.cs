/*
 * Gives bindable DTOs one path for change notices: every helper leads into
 * OnPropertyChanged(PropertyChangedEventArgs), which raises the event. SetProperty stores and
 * announces only a real change and leaves HasChanges alone. __MarkDirty and PropertyModified set
 * HasChanges and announce, and nothing here sets HasChanges back to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace FenbeTo.DTO
{
    /// <summary>
    /// Base of the bindable DTOs: raises PropertyChanged for a changed property and records that the
    /// DTO was edited. HasChanges is neither serialised nor stored.
    /// </summary>
    public abstract class BaseDTO : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        [NotMapped]
        public bool HasChanges { get; set; }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access such as () => Name, which gives
            // "Name". A converted body such as () => (object)Count is a UnaryExpression, and the
            // cast then throws InvalidCastException.
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// With field 5 and value 5 it returns false and raises nothing. With value 6 it stores 6
        /// before raising, so handlers read the new value, and then returns true.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void __MarkDirty(string propertyName)
        {
            HasChanges = true;
            OnPropertyChanged(propertyName);
        }

        protected void PropertyModified(string propertyName)
        {
            __MarkDirty(propertyName);
        }

        /// <summary>Called by setters after a real change: the new value stands, so it is announced.</summary>
        protected void ClearPropertyError(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}

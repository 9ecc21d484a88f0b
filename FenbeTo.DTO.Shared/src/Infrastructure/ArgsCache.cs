/*
 * Keeps one shared PropertyChangedEventArgs for each password field, so every change of that field
 * raises the same object instead of allocating new arguments.
 */
using System.ComponentModel;

namespace FenbeTo.DTO.Shared
{
    /// <summary>Event arguments reused for every change of the same property.</summary>
    public static class ArgsCache
    {
        /// <summary>
        /// nameof yields the field's own name, so this instance's PropertyName is OldPassword.
        /// </summary>
        public static readonly PropertyChangedEventArgs OldPassword = new PropertyChangedEventArgs(nameof(OldPassword));
        public static readonly PropertyChangedEventArgs NewPassword = new PropertyChangedEventArgs(nameof(NewPassword));
        public static readonly PropertyChangedEventArgs ConfirmPassword = new PropertyChangedEventArgs(nameof(ConfirmPassword));
    }
}

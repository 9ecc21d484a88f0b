/*
 * Holds the old, new and confirmation password strings of a password-change request, each marked
 * required for data-annotation validation. Every setter returns early when the value is unchanged;
 * otherwise it stores the value and raises OnPropertyChanged with that property's ArgsCache entry.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.DTO.Shared
{
    public class ChangePasswordDTO : BaseDTO
    {
        private string _oldPassword;
        [Required]
        public string OldPassword
        {
            get => _oldPassword;
            set
            {
                // The ordinal comparison treats a change in case alone as a real change, while
                // null set over null counts as equal and raises no notification.
                if (string.Equals(this._oldPassword, value, StringComparison.Ordinal))
                    return;
                this._oldPassword = value;
                this.OnPropertyChanged(ArgsCache.OldPassword);
            }
        }
        private string _newPassword;
        [Required]
        public string NewPassword
        {
            get => _newPassword;
            set
            {
                if (string.Equals(this._newPassword, value, StringComparison.Ordinal))
                    return;
                this._newPassword = value;
                OnPropertyChanged(ArgsCache.NewPassword);
            }
        }
        private string _confirmPassword;
        [Required]
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                if (string.Equals(this._confirmPassword, value, StringComparison.Ordinal))
                    return;
                this._confirmPassword = value;
                OnPropertyChanged(ArgsCache.ConfirmPassword);
            }
        }
    }
}

/*
 * Holds login credentials for binding, raising a BaseDTO change notification only when the user
 * name or password actually changes.
 */
using System;
using FenbeTo.BaseModels;



namespace FenbeTo.DTO.Shared
{
   public class LoginModel : BaseDTO
    {
        private string _userName;

        public string UserName
        {
            get { return _userName; }
            set {
                if (string.Equals(_userName, value))
                    return;
                _userName = value;
                RaisePropertyChanged(ConstantHelpers.PropertyNames.UserName);
            }
        }
        private string _password;

        public string Password
        {
            get { return _password; }
            set {
                // Ordinal string.Equals means a change of case alone, such as Secret to secret,
                // still raises the notification.
                if (string.Equals(_password, value))
                    return;
                _password = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.Password);
            }
        }

    }
}

/*
 * Wraps Xamarin.Essentials Preferences with one property per stored value, keyed by the property's
 * own name. String values go through Get and Set, so an unset key reads as null and assigning null
 * deletes it. Int and bool values call Preferences directly, with 0 or false as the default.
 * InstanceID has no setter and stores its value on first read.
 */
using System;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.Helpers
{
    /// <summary>
    /// Values the app keeps between runs (sign-in, profile, device ids, local paths), stored in the
    /// device preferences. Setting a string to null removes it.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The typed null default selects the string overload, so a missing key returns null rather
        /// than an empty string.
        /// </summary>
        static string Get(string key) => Preferences.Get(key, (string)null);

        static void Set(string key, string value)
        {
            // Once the key is removed, the next Get returns the null default.
            if (value == null) Preferences.Remove(key);
            else Preferences.Set(key, value);
        }

        /// <summary>
        /// Keys come from nameof, so renaming a property changes its key and values saved under the
        /// old name are no longer read.
        /// </summary>
        public static string AccessToken { get => Get(nameof(AccessToken)); set => Set(nameof(AccessToken), value); }
        public static string RefreshToken { get => Get(nameof(RefreshToken)); set => Set(nameof(RefreshToken), value); }
        /// <summary>
        /// Reads 0 when never stored; the int and bool setters never remove their key.
        /// </summary>
        public static int TokenExpiresIn { get => Preferences.Get(nameof(TokenExpiresIn), 0); set => Preferences.Set(nameof(TokenExpiresIn), value); }
        public static string TokenType { get => Get(nameof(TokenType)); set => Set(nameof(TokenType), value); }

        /// <summary>
        /// This installation's id, sent with every token request; made on first read and kept.
        /// </summary>
        public static string InstanceID
        {
            get
            {
                string id = Get(nameof(InstanceID));
                // An empty stored id counts as missing. The new id is 32 hex digits without
                // hyphens ("N" format), and once stored it is returned on every later read.
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    Set(nameof(InstanceID), id);
                }
                return id;
            }
        }

        public static string UserID { get => Get(nameof(UserID)); set => Set(nameof(UserID), value); }
        public static string ProfilePicture { get => Get(nameof(ProfilePicture)); set => Set(nameof(ProfilePicture), value); }
        public static string GivenName { get => Get(nameof(GivenName)); set => Set(nameof(GivenName), value); }
        public static string Email { get => Get(nameof(Email)); set => Set(nameof(Email), value); }
        public static string UserName { get => Get(nameof(UserName)); set => Set(nameof(UserName), value); }

        // JSON arrays, as AuthService stores them.
        public static string UserRoles { get => Get(nameof(UserRoles)); set => Set(nameof(UserRoles), value); }
        public static string Permissions { get => Get(nameof(Permissions)); set => Set(nameof(Permissions), value); }
        public static string Groups { get => Get(nameof(Groups)); set => Set(nameof(Groups), value); }

        /// <summary>
        /// CurrencyConverter reads this on each conversion: null or blank shows the pound sign, a
        /// three-letter value is looked up as an ISO code, and any other value is shown as it is.
        /// </summary>
        public static string Currency { get => Get(nameof(Currency)); set => Set(nameof(Currency), value); }
        public static bool SupportsInvoice { get => Preferences.Get(nameof(SupportsInvoice), false); set => Preferences.Set(nameof(SupportsInvoice), value); }
        public static int AcademyID { get => Preferences.Get(nameof(AcademyID), 0); set => Preferences.Set(nameof(AcademyID), value); }
        public static int UniqueReference { get => Preferences.Get(nameof(UniqueReference), 0); set => Preferences.Set(nameof(UniqueReference), value); }

        /// <summary>
        /// The delivered session in progress on this device; 0 when none.
        /// </summary>
        public static int CurrentSessionID { get => Preferences.Get(nameof(CurrentSessionID), 0); set => Preferences.Set(nameof(CurrentSessionID), value); }

        public static string DBPath { get => Get(nameof(DBPath)); set => Set(nameof(DBPath), value); }
        public static bool RegistrationComplete { get => Preferences.Get(nameof(RegistrationComplete), false); set => Preferences.Set(nameof(RegistrationComplete), value); }
        public static string PushRegistrationID { get => Get(nameof(PushRegistrationID)); set => Set(nameof(PushRegistrationID), value); }
    }
}

/*
 * Nests property-name constants under ConstantHelpers.PropertyNames, each value equal to its
 * constant's name. Code writes, for example, ConstantHelpers.PropertyNames.FullName instead of the
 * literal string.
 */
namespace FenbeTo.BaseModels
{
    /// <summary>
    /// A static holder with no members of its own besides the nested PropertyNames class.
    /// </summary>
    public static class ConstantHelpers
    {
        /// <summary>Property names passed to change notifications.</summary>
        public static class PropertyNames
        {
            public const string AccountType = "AccountType";
            public const string Age = "Age";
            public const string AliasName = "AliasName";
            public const string FullName = "FullName";
            public const string GamificationCategoryID = "GamificationCategoryID";
            public const string Gender = "Gender";
            public const string ID = "ID";
            public const string IconV1 = "IconV1";
            public const string IconV2 = "IconV2";
            public const string JoinDate = "JoinDate";
            public const string MaximumValue = "MaximumValue";
            public const string MinimumValue = "MinimumValue";
            public const string Password = "Password";
            public const string PlaceholderIcon = "PlaceholderIcon";
            public const string RegistrationComplete = "RegistrationComplete";
            public const string UserName = "UserName";
            public const string UserPicture = "UserPicture";
            public const string UserRoles = "UserRoles";
        }
    }
}

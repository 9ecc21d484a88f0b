/*
 * Lists property names as string constants whose values match their own names letter for letter.
 * Some are PascalCase, such as FirstName and AcademyID, and some camelCase, such as addressID and
 * homeTel. C# string comparison is case-sensitive by default, so the casing of each value matters
 * wherever a raised name is compared.
 */
namespace FenbeTo.Core.Constants
{
    /// <summary>Property names passed to change notifications.</summary>
    public static class CC
    {
        public const string AcademyID = "AcademyID";
        public const string CurrentSelection = "CurrentSelection";
        public const string Email = "Email";
        public const string FirstName = "FirstName";
        public const string HasRoleCanSee = "HasRoleCanSee";
        public const string Id = "Id";
        public const string IsActive = "IsActive";
        public const string IsParentPlayerLinked = "IsParentPlayerLinked";
        public const string IsPublicProfile = "IsPublicProfile";
        public const string JoinDate = "JoinDate";
        public const string LanguageID = "LanguageID";
        public const string LastName = "LastName";
        public const string Name = "Name";
        public const string UserName = "UserName";
        /// <summary>
        /// From here the names are camelCase, unlike the PascalCase names above; the value keeps
        /// that casing.
        /// </summary>
        public const string addressID = "addressID";
        public const string clubUniqueRef = "clubUniqueRef";
        public const string dateOfBirth = "dateOfBirth";
        public const string homeTel = "homeTel";
        public const string isDeleted = "isDeleted";
        public const string mobileNumber = "mobileNumber";
        public const string pushEnabled = "pushEnabled";
        public const string userImage = "userImage";
    }
}

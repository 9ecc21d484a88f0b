using System;

namespace FenbeTo.DTO.Extensions
{
    /// <summary>
    /// Names the roles that may not see a class or property (Cannot) and the roles that see it anyway
    /// (Override), each as a comma-separated list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class RoleCanSeeAttribute : Attribute
    {
        public string Cannot { get; set; }
        public string Override { get; set; }
    }
}

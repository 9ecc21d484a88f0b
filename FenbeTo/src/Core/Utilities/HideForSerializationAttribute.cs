using System;

namespace FenbeTo.Core.Utilities.Annotations
{
    /// <summary>Marks a backing field that is not to be serialised.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideForSerializationAttribute : Attribute
    {
    }
}

// Stands in for Microsoft.Practices.ObjectBuilder's InjectionConstructorAttribute and CreateNewAttribute.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks the constructor the builder calls.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>Marks a property or parameter the builder fills with a newly built object of its type.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute
    {
    }
}

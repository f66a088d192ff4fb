// Stands in for PostSharp.Patterns.Common.dll (PostSharp.Patterns.Contracts): the parameter contract attributes.
// Not woven: they only mark the parameter.
using System;

namespace PostSharp.Patterns.Contracts
{
    /// <summary>Says that the parameter, field or property it marks may be null.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
    public sealed class AllowNullAttribute : Attribute
    {
    }
}

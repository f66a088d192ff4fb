/*
 * Empty marker attribute with no data or behavior of its own; it can be placed on methods,
 * properties, fields, events, parameters and delegates.
 */
using System;
namespace Galdalin.TrialBalance.Import.Annotations
{
    [AttributeUsageAttribute(AttributeTargets.Method | AttributeTargets.Property |
                             AttributeTargets.Field | AttributeTargets.Event |
                             AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
 }

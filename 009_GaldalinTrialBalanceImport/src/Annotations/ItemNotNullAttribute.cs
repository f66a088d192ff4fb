/*
 * Empty marker attribute with the same target set as the item-can-be-null marker: methods,
 * properties, fields, parameters and delegates, not events.
 */
using System;
namespace Galdalin.TrialBalance.Import.Annotations
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate)
    ]
    public sealed class ItemNotNullAttribute : Attribute
    {
    }
 }

/*
 * Empty marker attribute for methods, properties, fields, parameters and delegates; unlike the
 * plain null markers, it cannot target events.
 */
using System;

namespace Galdalin.TrialBalance.Import.Annotations
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate)
    ]
    public sealed class ItemCanBeNullAttribute : Attribute {}
}

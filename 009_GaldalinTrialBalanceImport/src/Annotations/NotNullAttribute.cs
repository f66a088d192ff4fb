/*
 * Empty marker attribute for methods, properties, fields, events, parameters and delegates; the
 * value provider's Name property carries it.
 */
using System;

namespace Galdalin.TrialBalance.Import.Annotations
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
                AttributeTargets.Field | AttributeTargets.Event |
                AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : Attribute
    {
    }
 }

/*
 * Attribute for properties, fields and parameters that stores a single name string passed to its
 * constructor.
 */
using System;
namespace Galdalin.TrialBalance.Import.Annotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ValueProviderAttribute : Attribute
    {
        public ValueProviderAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Marked not-null, though the constructor stores whatever it receives, null included.
        /// </summary>
        [NotNull]
        public string Name { get; private set; }
    }
}

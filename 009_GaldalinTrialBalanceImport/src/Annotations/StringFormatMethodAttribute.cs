/*
 * Attribute for constructors, methods, properties and delegates that records the name of one
 * parameter, supplied once at construction.
 */
using System;

namespace Galdalin.TrialBalance.Import.Annotations
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
                    AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Set only by the constructor; the string is stored as given, with no check that such a
        /// parameter exists.
        /// </summary>
        public string FormatParameterName { get; private set; }
    }
}

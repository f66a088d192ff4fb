// Extension methods 041 and its callers use on strings and XML elements (x.IsStringEqual(y),
// ExtentionMethods.IsStringEqual(x, y), using static ...ExtentionMethods), declared nowhere in the tree.
using System;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class ExtentionMethods
    {
        /// <summary>
        /// Equal after trimming, ignoring case (the code's own "a.Trim().ToUpper() == b.Trim().ToUpper()").
        /// A null receiver throws, as callers' comments expect; a null other string is never equal.
        /// </summary>
        public static bool IsStringEqual(this string value, string other)
        {
            return other != null && string.Equals(value.Trim(), other.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Contains <paramref name="part"/>, ignoring case. A null receiver throws; a null part is never contained.
        /// </summary>
        public static bool IsStringContains(this string value, string part)
        {
            return part != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The string read as a bool, or <paramref name="defaultValue"/> when it is not one.
        /// </summary>
        public static bool GetBoolSafely(this string value, bool defaultValue)
        {
            return CommonFunctions.GetBoolSafely(value, defaultValue);
        }

        /// <summary>
        /// The attribute's value, or an empty string (never null) for a missing attribute.
        /// </summary>
        public static string GetAttribute(this XElement element, string attributeName)
        {
            XAttribute attribute = element.Attribute(attributeName);
            return attribute != null ? attribute.Value : string.Empty;
        }
    }
}

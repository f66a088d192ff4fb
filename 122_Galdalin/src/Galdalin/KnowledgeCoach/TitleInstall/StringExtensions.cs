using System;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    /// <summary>
    /// The string and XML helpers the installer calls as extension methods (written for the build: they were
    /// declared nowhere in the first commit).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Equal ignoring case; two nulls are equal.</summary>
        public static bool IsStringEqual(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Contains <paramref name="part"/> ignoring case; a null string contains nothing.</summary>
        public static bool IsStringContains(this string value, string part)
        {
            return value != null && part != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The attribute's value, or an empty string (never null) for a null element or a missing attribute.</summary>
        public static string GetAttribute(this XElement element, string attributeName)
        {
            if (element == null || string.IsNullOrEmpty(attributeName)) return string.Empty;
            XAttribute attribute = element.Attribute(attributeName);
            return attribute != null ? attribute.Value : string.Empty;
        }
    }
}

// Extensions, the string and XML helpers of the reports common library that 114, 031, 072 and 140 call
// (x.IsStringEqual(y), Extensions.IsStringEqual(x, y), element.GetNameAttributeValue()) but that are declared
// nowhere in the tree.
using System;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public static partial class Extensions
    {
        /// <summary>Equal ignoring case; two nulls are equal.</summary>
        public static bool IsStringEqual(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The element's "name" attribute value, or null when it has none (140 tests it against null).</summary>
        public static string GetNameAttributeValue(this XElement element)
        {
            XAttribute attribute = element.Attribute(ReportDefinitionXMLConstants.Name);
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>The element's "binding" attribute value, or an empty string when it has none (072's "add"
        /// rows test the binding against string.Empty and Trim it).</summary>
        public static string GetBindingAttributeValue(this XElement element)
        {
            XAttribute attribute = element.Attribute(ReportDefinitionXMLConstants.Binding);
            return attribute != null ? attribute.Value : string.Empty;
        }
    }
}

// element.GetAttributeValue(name, defaultValue), the attribute reader that 140's report engine calls on the report
// XML (tags, settings); declared nowhere in the tree.
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public static partial class Extensions
    {
        /// <summary>The attribute's value, or defaultValue when the element has no such attribute.</summary>
        public static string GetAttributeValue(this XElement element, string name, string defaultValue)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute != null ? attribute.Value : defaultValue;
        }
    }
}

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    using System;
    using System.Collections.Generic;

    public static partial class Extensions
    {
        /// <summary>value.GetIntSafely(defaultValue): CommonFunctions.GetIntSafely on a parameter string (140).</summary>
        public static int GetIntSafely(this string value, int defaultValue)
        {
            return CommonFunctions.GetIntSafely(value, defaultValue);
        }

        /// <summary>value.GetBoolSafely(defaultValue): CommonFunctions.GetBoolSafely on a setting string (140).</summary>
        public static bool GetBoolSafely(this string value, bool defaultValue)
        {
            return CommonFunctions.GetBoolSafely(value, defaultValue);
        }

        /// <summary>Runs action on each item with its zero-based index (140's column passes over a report's tags).</summary>
        public static void ForEach<T>(this List<T> list, Action<int, T> action)
        {
            for (int i = 0; i < list.Count; i++)
                action(i, list[i]);
        }
    }
}

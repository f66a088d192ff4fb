/*
 * Looks up parameter elements by their name attribute under a report's "parameters" child, using
 * an exact, case-sensitive comparison.
 */
using Galdalin.TrialBalance.Reports.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Engine
{
    public class ParameterXmlHelper
    {
        public static XElement GetFirstParameterElementByName(XElement parameterXmlForSingleReport, string parameterName)
        {
            var elements = GetParameterElementsByName(parameterXmlForSingleReport, parameterName);
            // An empty match list also gives null through FirstOrDefault, so callers see the same
            // null for a missing container and a missing name.
            return elements != null ? elements.FirstOrDefault() : null;
        }

        public static List<XElement> GetParameterElementsByName(XElement parameterXmlForSingleReport, string parameterName)
        {
            var parameters = parameterXmlForSingleReport.Element("parameters");
            // Returns null, not an empty list, when there is no parameters element;
            // GetFirstParameterElementByName then returns null.
            return parameters != null
                ? parameters.Elements("parameter").Where(p => { var a = p.Attribute("name"); return a != null && a.Value == parameterName; }).ToList()
                : null;
        }
    }
}

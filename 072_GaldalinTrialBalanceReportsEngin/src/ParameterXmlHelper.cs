using Galdalin.TrialBalance.Reports.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Engine
{
    public class ParameterXmlHelper
    {
        /// <summary>
        /// Returns null when no parameter has a matching name attribute.
        /// </summary>
        public static XElement GetFirstParameterElementByName(XElement parameterXmlForSingleReport, string parameterName)
        {
            return GetParameterElementsByName(parameterXmlForSingleReport, parameterName).FirstOrDefault();
        }

        public static List<XElement> GetParameterElementsByName(XElement parameterXmlForSingleReport, string parameterName)
        {
            var parameters = parameterXmlForSingleReport.Element("parameters");
            // Returns null, not an empty list, when there is no parameters element;
            // GetFirstParameterElementByName would then throw on FirstOrDefault.
            return parameters != null
                ? parameters.Elements("parameter").Where(p => { var a = p.Attribute("name"); return a != null && a.Value == parameterName; }).ToList()
                : null;
        }
    }
}

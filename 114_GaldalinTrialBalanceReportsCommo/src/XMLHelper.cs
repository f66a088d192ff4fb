/*
 * Instance wrapper in which each method passes straight to the matching static XmlLinqHelper
 * method, giving object holders the same element creation and attribute adding and copying.
 */
using System.Xml.Linq;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
	public class XMLHelper
	{
		[ExceptionTrace]
		public XMLHelper()
		{ }

		[ExceptionTrace]
		public XElement CreateXelement(string elementName)
		{
			return XmlLinqHelper.CreateXElement(elementName);
		}

        [ExceptionTrace]
        public XElement AddAttribute(XElement element, string attributeName, string attributeValue)
        {			
			return XmlLinqHelper.AddAttribute(element, attributeName, attributeValue);
        }

        [ExceptionTrace]
        public void CopyAttribute(XElement sourceElement, XElement targetElement, string sourceAttributeName, string targetAttributeName)
        {
			// Copies only when the source value is non-empty and the target lacks that attribute.
			XmlLinqHelper.CopyAttribute(sourceElement, targetElement, sourceAttributeName, targetAttributeName);							
        }
	}
}

/*
 * Typed trial balance XML element with its inner text and XPath lookups that return a node or its
 * text.
 */
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public interface IGaldalinTbXmlElement
    {
        GaldalinTbElementType ElementType { get; }
        string InnerText { get; }
        string SelectSingleNodeInnerText(string xpath);
        XElement SelectSingleNode(string xpath);
    }
}

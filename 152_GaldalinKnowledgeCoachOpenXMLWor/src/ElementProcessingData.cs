/*
 * Bundles three LINQ to XML elements, a bookmark start, a bookmark end and a parent paragraph, as
 * settable properties.
 */
using System.Xml.Linq;
namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    public class ElementProcessingData
    {
        public XElement BookmarkStart { get; set; }
        public XElement BookmarkEnd { get; set; }
        public XElement ParentParagraph { get; set; }
    }
}

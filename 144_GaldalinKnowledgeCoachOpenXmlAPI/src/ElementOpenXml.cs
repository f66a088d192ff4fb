using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    public class ElementOpenXml
    {
        /// <summary>
        /// Gets or sets the unique element reference id.
        /// </summary>
        /// <value>The unique element reference id.</value>
        public string UniqueElementReferenceId { get; set; }

        /// <summary>
        /// Gets or sets the open XML.
        /// </summary>
        /// <value>The open XML.</value>
        public XElement OpenXml { get; set; }

        /// <summary>
        /// Left at its default, Paragraph, unless a loader sets it.
        /// </summary>
        public ElementOpenXMLType ElementType { get; set; }        
    }
}

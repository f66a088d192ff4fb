/*
 * Wraps LINQ to XML elements from a WordprocessingML body so callers can reach paragraphs, their
 * runs, their hyperlinks and the text nodes inside them. BaseXElement holds one element and
 * searches all of its descendants, not just its direct children, by XName. ParagraphElement builds
 * its WrapRunElement and HyperLinkElement wrappers on first access and then caches them.
 * HyperLinkElement likewise caches a wrapper around its first run. The wrappers keep references to
 * nodes in the tree they were built from, so setting TextValue edits that tree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    #region BaseXElement
    public class BaseXElement
    {
        private XElement m_element;

        public BaseXElement(XElement element)
        {            
            m_element = element;
        }
        public XElement Element { get { return m_element; } }

        /// <summary>
        /// Returns the first match in document order among all descendants, or null when there is
        /// none.
        /// </summary>
        public XElement GetSingleElement(XName xName)
        {
            return Element.Descendants(xName).FirstOrDefault();
        }

        public List<XElement> GetElements(XName xName)
        {
            return Element.Descendants(xName).ToList();
        }

    }
    #endregion

    #region WrapRunElement
    public class WrapRunElement : BaseXElement
    {
        public WrapRunElement(XElement runElement)
            : base(runElement)
        {
        }

        public XElement TextElement
        {
            get
            {
                // A null Element gives null here instead of throwing. HyperLinkElement produces a
                // null Element when its hyperlink holds no run.
                if (Element != null)
                    return Element.Descendants(Text.t).FirstOrDefault();
                return null;
            }
        }

        public XElement RunElement
        {
            get
            {
                return Element;
            }
        }

        public XElement RunPropertiesElement
        {
            get
            {
                return Element.Descendants(Run.rPr).FirstOrDefault();
            }
        }      

        /// <summary>
        /// Reads and writes only the first w:t under the run, so a run with several text nodes
        /// exposes just that one. A run without any w:t has no TextElement to read or write
        /// through.
        /// </summary>
        public string TextValue
        {
            get
            {
                return TextElement.Value;
            }
            set
            {
                TextElement.Value = value;
            }
        }
    }
    #endregion

    #region ParagraphElement
    public class ParagraphElement : BaseXElement
    {
        private List<WrapRunElement> m_runElements;

        private List<BaseXElement> m_hyperLinkElements;
        public ParagraphElement(XElement element)
            : base(element)
        {

        }

        /// <summary>
        /// Built once on first read and then cached, so runs added to or removed from the paragraph
        /// later do not appear. Descendants also finds runs nested inside hyperlinks or content
        /// controls, so those runs are listed here as well as under HyperLinkElements.
        /// </summary>
        public List<WrapRunElement> RunElements
        {
            get
            {
                if (m_runElements == null)
                {
                    m_runElements = new List<WrapRunElement>();

                    foreach (var paragraphElement in Element.Descendants(Run.r))
                    {
                        WrapRunElement wrelement = new WrapRunElement(paragraphElement);
                        m_runElements.Add(wrelement);
                    }
                }
                return m_runElements;
            }
        }

        /// <summary>
        /// Holds HyperLinkElement instances typed as BaseXElement, so callers cast to reach
        /// RunElement. It is cached the same way as RunElements.
        /// </summary>
        public List<BaseXElement> HyperLinkElements
        {
            //Hyperlink
            get
            {
                if (m_hyperLinkElements == null)
                {
                    m_hyperLinkElements = new List<BaseXElement>();

                    foreach (var paragraphElement in GetElements(OpenXMLTags.Hyperlink))
                    {
                        HyperLinkElement hyperLinkElement = new HyperLinkElement(paragraphElement);
                        m_hyperLinkElements.Add(hyperLinkElement);
                    }
                }
                return m_hyperLinkElements;
            }
        }
    }
    #endregion

    #region HyperLinkElement
    public class HyperLinkElement : BaseXElement
    {
        private WrapRunElement m_wrapRunElement;
        public HyperLinkElement(XElement element)
            : base(element)
        {

        }

        /// <summary>
        /// Wraps the hyperlink's first descendant run. When there is no run, the wrapper holds null
        /// and is still cached.
        /// </summary>
        public WrapRunElement RunElement
        {
            get
            {
                if (m_wrapRunElement == null)
                {
                    XElement runElement = GetSingleElement(Run.r);
                    m_wrapRunElement = new WrapRunElement(runElement);
                }
                return m_wrapRunElement;
            }
        }
    }
    #endregion
}

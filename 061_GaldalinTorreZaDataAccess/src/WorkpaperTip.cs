/*
 * Keeps a tip's category, help file and HTML link both in fields and in attributes of a tip XML
 * element, and each setter writes through to XmlNodeData. One constructor creates a new element in
 * the given document; the other wraps an existing node and reads it through ReadFromXML. Both
 * constructors leave the help file and the chm attribute empty.
 */
using System;
using System.Xml;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Provides basic support for a work paper tip.
	/// </summary>
	/// <remarks>
	/// A work paper tip is an object (such as an icon) that, when
	/// opened in the work paper interface, causes some help (such as a
	/// help file chapter or topic) to display.
	/// </remarks>
    public class WorkpaperTip : WorkpaperBaseObject
    {
        #region Member Variables

        private string m_strCategory = String.Empty;
        private string m_strHelpFile = String.Empty;
        private string m_strHtml = String.Empty;

        #endregion

        #region Properties

        public string Category
        {
            get
            {
                return m_strCategory;
            }
            set
            {
                m_strCategory = value;
                // The attribute must already exist on XmlNodeData; otherwise GetNamedItem returns
                // null and the assignment throws. The same holds for the chm and html setters.
                XmlNodeData.Attributes.GetNamedItem("category").Value = value;
            }
        }

        public string HelpFile
        {
            get
            {
                return m_strHelpFile;
            }
            set
            {
                m_strHelpFile = value;
                XmlNodeData.Attributes.GetNamedItem("chm").Value = value;
            }
        }

        public string HtmlLink
        {
            get
            {
                return m_strHtml;
            }
            set
            {
                m_strHtml = value;
                XmlNodeData.Attributes.GetNamedItem("html").Value = value;
            }
        }

        public WorkpaperTipsCollection TipsCollection
        {
            // The as cast returns null when the parent is not a WorkpaperTipsCollection.
            get { return this.Parent as WorkpaperTipsCollection; }
            set { Parent = value; }
        }

		#endregion

		#region Constructors

		public WorkpaperTip(ref XmlDocument xmlDoc, string strCategory, string strHelpFile, string strHtmlPage, WorkpaperBaseObject objParent) : base(objParent)
        {
            // CreateElement only creates the element; it does not insert it into xmlDoc.
            XmlElement xmlTip = xmlDoc.CreateElement("tip");
            m_strCategory = strCategory;
            xmlTip.SetAttribute("category", strCategory);
            m_strHtml = strHtmlPage;
            xmlTip.SetAttribute("html", strHtmlPage);
            m_strHelpFile = "";
            xmlTip.SetAttribute("chm", "");
 
            // The setters need XmlNodeData, so the attributes are written straight onto the
            // element before it is stored here.
            XmlNodeData = xmlTip;
        }

        public WorkpaperTip(ref XmlNode nodeTip, WorkpaperBaseObject objParent)
            : base(ref nodeTip, objParent)
        {
            ReadFromXML();
        }
        #endregion

        protected override void ReadFromXML()
        {
			try
			{ 
				Category = XmlNodeData.Attributes.GetNamedItem("category").Value;
				HtmlLink = XmlNodeData.Attributes.GetNamedItem("html").Value;
				// Adds a leading slash to a non-empty link that lacks one, so "help.htm" becomes
				// "/help.htm", while an empty link stays empty. Because this goes through the
				// setter, the node's html attribute is rewritten too.
				if(!this.HtmlLink.StartsWith("/") && this.HtmlLink != (string.Empty))
				{
					this.HtmlLink = "/" + this.HtmlLink;
				}
				// Through the setter, this clears the wrapped node's chm attribute whatever it
				// held, and it throws if the node has no chm attribute.
				HelpFile = "";
			}
			catch(Exception exp)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
				throw;
			}
        }
    }
}

/*
 * Wraps workpaper XML elements as objects: a collection of tips and a cross-workpaper reference.
 * Each object keeps its element in XmlNodeData. It is built either by creating a new element in a
 * given document or by wrapping an existing node, in which case ReadFromXML fills its fields from
 * the attributes. The tips collection keeps its list of WorkpaperTip objects in step with the
 * child tip elements. On removal it tears down each tip before it tells the shared
 * WorkpaperDataAccess instance and then its base. Errors are traced and rethrown, except in
 * InsertTip, which returns null.
 */
using System;
using System.Xml;
using System.Collections;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    #region Class WorkpaperTipsCollection

    public class WorkpaperTipsCollection : WorkpaperBaseObject
    {
        #region Member Variables

        private string m_strBookmark = String.Empty;
        /// <summary>
        /// True when the collection belongs to a table; such collections write no bookmark
        /// attribute.
        /// </summary>
        private bool m_bBelongToTable;
        /// <summary>
        /// Holds WorkpaperTip objects in the same order as their tip elements.
        /// </summary>
        private ArrayList m_arrTips;

        #endregion

        #region Properties

        public bool IsBelongToTable
        {
            get { return m_bBelongToTable; }
            set { m_bBelongToTable = value; }
        }

        public String Bookmark
        {
            get { return m_strBookmark; }
            set { m_strBookmark = value; }
        }

        public ArrayList Tips
        {
            get { return m_arrTips; }
            set { m_arrTips = value; }
        }

        public WorkpaperRow Row
        {
            get
            {
                // Returns null when the parent is not a WorkpaperRow.
                return Parent as WorkpaperRow;
            }

            set
            {
                Parent = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a bare "tips" element with no bookmark, leaving the table flag false and the
        /// bookmark empty; the element is not attached to any parent here.
        /// </summary>
        public WorkpaperTipsCollection(XmlDocument xmlDoc)
        {
            m_arrTips = new ArrayList();
            XmlElement eleTips = xmlDoc.CreateElement("tips");
            XmlNodeData = eleTips;
        }

        public WorkpaperTipsCollection(XmlDocument xmlDoc, String strBookmark, Boolean bBelongToTable, WorkpaperBaseObject objParent)
            : base(objParent)
        {
            m_strBookmark = strBookmark;
            m_bBelongToTable = bBelongToTable;
            m_arrTips = new ArrayList();

            XmlElement eleTips = xmlDoc.CreateElement("tips");
            // The attribute's presence is what ReadFromXML later uses to restore the flag:
            // bookmark "B1" with bBelongToTable false gives <tips bookmark="B1"/>, which reads
            // back as false and "B1".
            if (!bBelongToTable)
                eleTips.SetAttribute("bookmark", strBookmark);

            XmlNodeData = eleTips;
        }

        public WorkpaperTipsCollection(ref XmlNode nodeTip, WorkpaperBaseObject objParent)
            : base(ref nodeTip, objParent)
        {
            ReadFromXML();
        }

        #endregion

        #region Methods

        protected override void ReadFromXML()
        {
            try
            {
                // The table flag comes only from this attribute; in the table case the bookmark
                // keeps its empty initial value.
                XmlAttribute attrBookmark = ((XmlAttribute)XmlNodeData.Attributes.GetNamedItem("bookmark"));
                if (attrBookmark != null)
                {
                    m_bBelongToTable = false;
                    m_strBookmark = attrBookmark.Value;
                }
                else
                {
                    m_bBelongToTable = true;
                }

                // Selects only direct tip children.
                XmlNodeList nodelist = XmlNodeData.SelectNodes("./tip");
                // On the first read the list is null, so it is sized to the number of tips found.
                if (m_arrTips == null)
                    m_arrTips = new ArrayList(nodelist.Count);
                else
                    m_arrTips.Clear();

                for (int i = 0; i < nodelist.Count; ++i)
                {
                    XmlNode nodeTip = nodelist.Item(i);
                    WorkpaperTip tip = new WorkpaperTip(ref nodeTip, this);
                    // Each tip gets this collection both as its parent and as its TipsCollection.
                    tip.TipsCollection = this;
                    m_arrTips.Add(tip);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates the tip in the document that owns this element and appends its element here, so
        /// the XML and the list both gain the tip; on any exception it traces and returns null, so
        /// callers must check the result.
        /// </summary>
        public WorkpaperTip InsertTip(String strCategory, String strHelpFile, String strHtmlPage)
        {
            try
            {
                XmlDocument xmlDoc = XmlNodeData.OwnerDocument;
                WorkpaperTip tip = new WorkpaperTip(
                            ref xmlDoc, strCategory, strHelpFile, strHtmlPage, this);
                XmlNodeData.AppendChild(tip.XmlNodeData);
                tip.TipsCollection = this;

                m_arrTips.Add(tip);

                return tip;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        internal override void RemoveChild(WorkpaperBaseObject objChild)
        {
            try
            {
                // The exact type must match, so objects of a type derived from WorkpaperTip are
                // not removed; only the list entry is dropped, and the XML element is left as it
                // is.
                if (objChild.GetType() == typeof(WorkpaperTip))
                    m_arrTips.Remove((WorkpaperTip)objChild);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        internal override void InternalRemove()
        {
            try
            {
                // Tips are torn down front to back; each tip's InternalRemove runs before it is
                // dropped from the list, and the loop ends once the list is empty.
                while (m_arrTips.Count > 0)
                {
                    WorkpaperTip tip = (WorkpaperTip)m_arrTips[0];
                    tip.InternalRemove();
                    m_arrTips.RemoveAt(0);
                }

                // Only collections with a bookmark, that is, those outside a table, ask the data
                // access layer to remove their tip entry by bookmark.
                if (!m_bBelongToTable)
                    WorkpaperDataAccess.WorkpaperDAInstance.RemoveTipNotInTable(m_strBookmark);

                // Base removal runs last, after all child tips are gone.
                base.InternalRemove();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion
    }

    #endregion

    #region Class WorkpaperReference

    /// <summary>
    /// Reference to another workpaper, identified by its Guid, with a bookmark, a related flag and
    /// a display text, each mirrored in an attribute of the same name.
    /// </summary>
    public class WorkpaperReference : WorkpaperBaseObject
    {
        private String m_strBookmark = String.Empty;
        private Guid m_guidWorkpaper = Guid.Empty;
        private Boolean m_bRelated;
        private String m_strText = String.Empty;

        #region Properties

        public String Bookmark
        {
            get { return m_strBookmark; }
            // Each setter writes both the field and the existing attribute; if the attribute is
            // absent, GetNamedItem returns null and the write throws.
            set
            {
                m_strBookmark = value;
                XmlNodeData.Attributes.GetNamedItem("bookmark").Value = value;
            }
        }

        public Guid Workpaper
        {
            get { return m_guidWorkpaper; }
            set
            {
                m_guidWorkpaper = value;
                // The default Guid format (32 hex digits with hyphens) is what the Guid
                // constructor in ReadFromXML parses back.
                XmlNodeData.Attributes.GetNamedItem("workpaper").Value = value.ToString();
            }
        }

        public Boolean Related
        {
            get { return m_bRelated; }
            set
            {
                m_bRelated = value;
                // Stores "True" or "False", which Convert.ToBoolean reads back.
                XmlNodeData.Attributes.GetNamedItem("related").Value = value.ToString();
            }
        }

        public String Text
        {
            get { return m_strText; }
            set
            {
                m_strText = value;
                XmlNodeData.Attributes.GetNamedItem("text").Value = value;
            }
        }

        #endregion

        #region Constructors

        public WorkpaperReference(XmlDocument xmlDoc, String strBookmark, Guid guidWorkpaper, Boolean bRelated, String strText)
        {
            using (FunctionTimer ft = new FunctionTimer(5u, strBookmark + " : " + strText))
            {
                m_strBookmark = strBookmark;
                m_guidWorkpaper = guidWorkpaper;
                m_bRelated = bRelated;
                m_strText = strText;

                XmlElement eleRef = xmlDoc.CreateElement("reference");
                eleRef.SetAttribute("bookmark", strBookmark);
                eleRef.SetAttribute("workpaper", guidWorkpaper.ToString());
                eleRef.SetAttribute("related", bRelated.ToString());
                eleRef.SetAttribute("text", strText);
                XmlNodeData = eleRef;
            }
        }

        /// <summary>
        /// Wraps an existing node with no parent object, then loads the four attributes.
        /// </summary>
        public WorkpaperReference(ref XmlNode nodeReference)
            : base(ref nodeReference, null)
        {
            using (FunctionTimer ft = new FunctionTimer(5u, "XmlNode"))
            {
                ReadFromXML();
            }
        }

        #endregion

        #region Methods

        protected override void ReadFromXML()
        {
            using (FunctionTimer ft = new FunctionTimer(5u, this.XmlNodeData.OuterXml))
            {
                try
                {
                    // Reading goes through the property setters, so each attribute is written back
                    // in normalized form; for example, related="true" becomes "True", and a Guid
                    // in braces is rewritten without them.
                    this.Bookmark = ((XmlAttribute)this.XmlNodeData.Attributes.GetNamedItem("bookmark")).Value;
                    this.Workpaper = new Guid(((XmlAttribute)this.XmlNodeData.Attributes.GetNamedItem("workpaper")).Value);
                    // Convert.ToBoolean accepts "true" or "false" in any case; any other text
                    // throws FormatException, which is traced and rethrown.
                    this.Related = Convert.ToBoolean(((XmlAttribute)this.XmlNodeData.Attributes.GetNamedItem("related")).Value);
                    this.Text = ((XmlAttribute)this.XmlNodeData.Attributes.GetNamedItem("text")).Value;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        internal override void InternalRemove()
        {
            using (FunctionTimer ft = new FunctionTimer(5u, m_strBookmark))
            {
                try
                {
                    // The data access layer drops the reference by bookmark before the base
                    // removal runs; if that call throws, the base step is skipped.
                    WorkpaperDataAccess.WorkpaperDAInstance.RemoveWorkpaperReference(m_strBookmark);
                    base.InternalRemove();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion
    }

    #endregion
}

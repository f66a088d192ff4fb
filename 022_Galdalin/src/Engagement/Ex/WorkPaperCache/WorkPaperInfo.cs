using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Ex.WorkPaperCache
{
    /// <summary>
    /// Base entry type. Subclasses decide which attributes go into a cache node and how they are
    /// read back.
    /// </summary>
    [Guid("F08CE619-6CE7-49b9-8BB0-790589048996")]
    public class WorkPaperInfo
    {
        #region construtor/destructors
		/// <summary>
		///	Class WorkPaperInfo
		///
		///	Purpose: Constructor
		///
		/// </summary>
        public WorkPaperInfo()
        {
        }
        #endregion

        #region Public Methods
		/// <summary>
		///	Function AddAttributes	(domDocument, node, )
		///
		///	Purpose: Fills the node with the appropriate values
		///
		///	Arguments:	1.	domDocument	:	XML Document
		///				2.	node		:	XML Node
		///
		///	Return Values:  	nothing
		///
		///	Setting Values :	nothing
		///
		/// </summary>
        public virtual void AddAttributes(XmlDocument domDocument, XmlNode node)
        { 
        }

		/// <summary>
		///	Function ReadAttributes	(node,)
		///
		///	Purpose: Extracts the values from the XML
		///
		///	Arguments:	1.	node		:	XML Node
		///
		///	Return Values:  	nothing
		///
		///	Setting Values :	nothing
		///
		/// </summary>
        public virtual void ReadAttributes(XmlNode node)
        { 
        }
        #endregion
    }

    //------------------------------------------------------------

    [Guid("8435034A-37FB-496c-AA9D-92D3752FCAF4")]
    public class KTWorkPaperInfo : WorkPaperInfo
    {
        #region private readonly properties

        /// <summary>
        /// Attribute name that holds the template id; it must match between AddAttributes and
        /// ReadAttributes.
        /// </summary>
        private readonly String	ATTRIBUTE_TEMPLATEGUID	=	"TEMPLATEGUID";
        #endregion

        #region Private member fields

        private String	m_TemplateGUID	=	String.Empty;
        #endregion

        #region construtor/destructors
		/// <summary>
		///	Class KTWorkPaperInfo
		///
		///	Purpose: Constructor
		///
		/// </summary>
        public KTWorkPaperInfo()
        {
        }
        #endregion

        #region Properties

		/// <summary>
		///	Property TemplateGUID	
		///
		///	Purpose: Gets or sets the Template GUID for the workpaper
		///
		/// </summary>
        public String TemplateGUID
        {
            get
            {
                return m_TemplateGUID;
            }
            set
            {
                m_TemplateGUID = value;
            }
        }
        #endregion

        #region Public methods and overridden methods

		/// <summary>
		///	Function AddAttributes	(domDocument, node, )
		///
		///	Purpose: Fills the node with the appropriate values
		///
		///	Arguments:	1.	domDocument	:	XML Document
		///				2.	node		:	XML Node
		///
		///	Return Values:  nothing
		///
		///	Setting Values :  nothing
		///
		/// </summary>
        public override void AddAttributes(XmlDocument domDocument, XmlNode node)
        {
            XmlAttribute xmlAttrib;
            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    // Written even when empty, so every entry this type creates carries the
                    // attribute.
                    xmlAttrib = domDocument.CreateAttribute(ATTRIBUTE_TEMPLATEGUID);
                    xmlAttrib.Value = m_TemplateGUID;
                    node.Attributes.Append(xmlAttrib);
                }
                catch (Exception exp)
                {
					GaldalinTrace.WriteException(exp);
                }
            }
        }

		/// <summary>
		///	Function ReadAttributes	(node,)
		///
		///	Purpose: Extracts the values from the XML
		///
		///	Arguments:	1.	node		:	XML Node
		///
		///	Return Values:  	nothing
		///
		///	Setting Values :	nothing
		///
		/// </summary>
        public override void ReadAttributes(XmlNode node)
        {
			using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    // A node without this attribute throws here; the error is logged and the
                    // template id keeps its previous value.
                    m_TemplateGUID = node.Attributes[ATTRIBUTE_TEMPLATEGUID].Value;
                }
                catch (Exception exp)
                {
					GaldalinTrace.WriteException(exp);
                }
            }
        }
        #endregion
    }

}

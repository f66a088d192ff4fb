/*
 * Holds one row definition read from XML: its row type, parsed ignoring case, whether tips are
 * allowed and whether merging is allowed. Flags that are not read from the node keep their false
 * defaults.
 */
using System;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;
using System.Xml;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for TaxonomyRowType.
	/// </summary>
	public class TaxonomyRowType
	{
		private RowType   m_typeRow								= RowType.Undefined;
		private bool	  m_bAllowTip									= false;
        private bool      m_bAllowMerge                               = false;
        private bool	  m_bContainIndustryList						= false;
		private bool	  m_bContainEngTypeList						= false;

		/// <summary>
		/// Leaves the row Undefined with every flag false; Type can be set afterwards through its
		/// setter.
		/// </summary>
		public TaxonomyRowType()
		{
		}

		public TaxonomyRowType(XmlNode	xmlNodeObject)
		{
			try
			{
				string			strRowType;
				strRowType					= xmlNodeObject.Attributes.GetNamedItem("rowType").Value;
				m_typeRow					= (RowType)Enum.Parse(typeof(RowType), strRowType, true);
				// allowTip is required. A missing attribute, or any value other than true or false
				// in any letter case, throws, and the exception is traced and rethrown.
				m_bAllowTip					= bool.Parse(xmlNodeObject.Attributes.GetNamedItem("allowTip").Value);
				
                XmlAttribute xAttributeObject;
                // allowMerge is optional: an absent or empty attribute leaves merging off, while a
                // non-empty value must still parse as a bool.
                xAttributeObject = (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("allowMerge");
                if (xAttributeObject != null)
                {
                    string val = xAttributeObject.Value;
                    if (!string.IsNullOrEmpty(val))
                    {
                        m_bAllowMerge = bool.Parse(val);
                    }
                }
            }
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public RowType Type
		{
			get
			{	
				return m_typeRow;
			}
			set
			{
				m_typeRow = value;
			}
		}

		public bool IsAllowTip
		{
			get
			{	
				return m_bAllowTip;
			}
		}

        public bool IsAllowMerge
        {
            get
            {
                return m_bAllowMerge;
            }
        }

        public bool ContainIndustryList
		{
			get
			{
				return m_bContainIndustryList;
			}
		}

		public bool ContainEngTypeList
		{
			get
			{
				return m_bContainEngTypeList;
			}
		}
	}
}

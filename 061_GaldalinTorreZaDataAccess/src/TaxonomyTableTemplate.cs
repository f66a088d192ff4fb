/*
 * Reads a table template from XML. It first reads the optional name, Word table autoformat and
 * table type attributes. It then reads child elements that name the default column and row
 * templates, resolving each against the maps of already-built templates. Anything missing keeps
 * its default: empty strings, TableType.Undefined and null templates.
 */
using System;
using System.Collections;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;
using System.Xml;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for TaxonomyTableTemplate.
	/// </summary>
	public class TaxonomyTableTemplate
	{
		private TableType							m_TableType = TableType.Undefined;
		private string								m_strName = string.Empty;
		private string								m_strTableAutoFormat = string.Empty;

		/// <summary>
		/// Stays null when the node has no columnTemplateDefault child; the same holds for the row
		/// template below.
		/// </summary>
		private TaxonomyColumnTemplate				m_DefaultColTemplate = null;
		private TaxonomyRowTemplate					m_DefaultRowTemplate = null;

		public TaxonomyTableTemplate(XmlNode	xmlNodeObject									, 
									System.Collections.Generic.SortedList<string, TaxonomyColumnTemplate> mapColTemplate,
									System.Collections.Generic.SortedList<string, TaxonomyRowTemplate>	mapRowTemplate	)
		{
			try
			{
				XmlAttribute xAttributeObject;
				xAttributeObject		= (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("name");
				if (xAttributeObject != null)  m_strName						= xAttributeObject.Value;

				xAttributeObject		= (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("wordTableAutoformat");
				if (xAttributeObject != null)  m_strTableAutoFormat				= xAttributeObject.Value;

				xAttributeObject		= (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("tableType");
				if(xAttributeObject!=null)
				{
					string				strTableType;
					strTableType		= xAttributeObject.Value;
					// Parsed ignoring case; a name that is not a TableType member throws and the
					// constructor fails.
					m_TableType			= (TableType)Enum.Parse(typeof(TableType), strTableType, true);
				}

				if(xmlNodeObject.HasChildNodes) 
				{
					for (XmlNode xnode = xmlNodeObject.FirstChild;  xnode != null; xnode = xnode.NextSibling)
					{
						// Children are matched on local name, so a namespace prefix does not
						// matter. Other child names are skipped, and when a name repeats, the last
						// one wins.
						if(xnode.LocalName.CompareTo("columnTemplateDefault") == 0)
						{
							// The columnTemplate attribute must be present and name a key in
							// mapColTemplate; otherwise the lookup throws and the exception is
							// traced and rethrown.
							m_DefaultColTemplate	=	(TaxonomyColumnTemplate)mapColTemplate[xnode.Attributes.GetNamedItem("columnTemplate").Value];
						}
						else if(xnode.LocalName.CompareTo("rowTemplateDefault") == 0)
						{
							m_DefaultRowTemplate	=	(TaxonomyRowTemplate)mapRowTemplate[xnode.Attributes.GetNamedItem("rowTemplate").Value];
						}
					}
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public TableType TableType
		{
			get
			{	
				return m_TableType;
			}
		}

		public string Name
		{
			get
			{	
				return m_strName;
			}
		}

		public string TableAutoFormat
		{
			get
			{	
				return m_strTableAutoFormat;
			}
		}

		public TaxonomyColumnTemplate DefaultColumnTemplate
		{
			get
			{
				return m_DefaultColTemplate;
			}
		}

		public TaxonomyRowTemplate DefaultRowTemplate
		{
			get
			{
				return m_DefaultRowTemplate;
			}
		}
	}
}

/*
 * Turns one XML rule node into a read-only description of a taxonomy table row. The constructor
 * reads every value from the node's attributes: the row type, the minimum and maximum counts, four
 * add and delete permission flags, and up to two required column types. The properties then only
 * hand those values back. Nothing changes after construction, except through the ArrayList that
 * ColumnRequired returns, which is the live list itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.TorreZa.DataAccess
{
	public class TaxonomyTableRowRule
	{
		#region Properties
		public TaxonomyRowType RowType				
		{
			get
			{
				return m_RowType;
			}
		}

		public int MinOccurs						
		{
			get
			{
				return m_nMinOccurs;
			}
		}

		public int MaxOccurs						
		{
			get
			{
				return m_nMaxOccurs;
			}
		}

		public bool CanBuilderAdd						
		{
			get
			{
				return m_bBuilderAdd;
			}
		}

		public bool CanBuilderDelete						
		{
			get
			{
				return m_bBuilderDelete;
			}
		}

		public bool CanUserAdd						
		{
			get
			{
				return m_bUserAdd;
			}
		}

		public bool CanUserDelete						
		{
			get
			{
				return m_bUserDelete;
			}
		}

		public ArrayList ColumnRequired				
		{
			get
			{
				return m_arrColRequired;
			}
		}
		#endregion

		#region private variables
		private TaxonomyRowType m_RowType;
		private int m_nMinOccurs;
		private int m_nMaxOccurs;
		private bool m_bBuilderAdd;
		private bool m_bBuilderDelete;
		private bool m_bUserAdd;
		private bool m_bUserDelete;
		private ArrayList m_arrColRequired;
		#endregion

		#region Ctor
		/// <summary>
		/// The attributes rowType, minOccurs, maxOccurs, builderAdd, builderDelete, userAdd and
		/// userDelete must all be present. A missing one makes GetNamedItem return null, and the
		/// Value access then throws. A non-numeric count or a flag other than "true"/"false" (in
		/// any case) throws a FormatException. Every such failure is traced and rethrown.
		/// </summary>
		public TaxonomyTableRowRule(XmlNode xmlNodeObject, SortedList<RowType, TaxonomyRowType> mapRowType)
		{
			try
			{
				string strEnumRepresentation = xmlNodeObject.Attributes.GetNamedItem("rowType").Value;
				RowType retObject = (RowType)Enum.Parse(typeof(RowType), strEnumRepresentation, true);						
				// The rowType text is parsed with case ignored, then translated through
				// mapRowType. A RowType that has no entry in the map throws a
				// KeyNotFoundException.
				m_RowType = mapRowType[retObject];		

				m_nMinOccurs = Convert.ToInt32(xmlNodeObject.Attributes.GetNamedItem("minOccurs").Value);
				m_nMaxOccurs = Convert.ToInt32(xmlNodeObject.Attributes.GetNamedItem("maxOccurs").Value);
				
				m_bBuilderAdd = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("builderAdd").Value);
				m_bBuilderDelete = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("builderDelete").Value);
				m_bUserAdd = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("userAdd").Value);
				m_bUserDelete = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("userDelete").Value);

				if (m_arrColRequired == null)
				{
					m_arrColRequired = new ArrayList(2);
				}
				else
				{
					m_arrColRequired.Clear();
				}

				// Both column attributes are optional. The list keeps them in order, so a node
				// with only columnRequired2 still yields a one-element list.
				XmlAttribute xmlAttr = (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("columnRequired1");
				if (xmlAttr != null)
				{
					strEnumRepresentation = xmlAttr.Value;
					ColumnType retColType = (ColumnType)Enum.Parse(typeof(ColumnType), strEnumRepresentation, true);
					m_arrColRequired.Add(retColType);
				}
				xmlAttr = (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("columnRequired2");
				if (xmlAttr != null)
				{
					strEnumRepresentation = xmlAttr.Value;
					ColumnType retColType = (ColumnType)Enum.Parse(typeof(ColumnType), strEnumRepresentation, true);
					m_arrColRequired.Add(retColType);
				}
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		#endregion
	}
}

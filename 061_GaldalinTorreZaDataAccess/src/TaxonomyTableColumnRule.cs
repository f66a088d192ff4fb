/*
 * Describes one column rule of a table: how many times a column type may occur, and whether a
 * builder or a user may add or delete it. All seven values come from attributes of a single XML
 * node, and every attribute is required. The column type name is resolved through the caller's
 * map, so the rule shares that map's TaxonomyColumnType instance rather than creating its own. Any
 * failure is traced and rethrown.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Galdalin.TorreZa.DataAccess
{
    public class TaxonomyTableColumnRule
    {
        private TaxonomyColumnType		m_ColumnType;
		private int						m_nMinOccurs;
		private int						m_nMaxOccurs;
		private bool					m_bBuilderAdd;
		private bool					m_bBuilderDelete;
		private bool					m_bUserAdd;
		private bool					m_bUserDelete;

        #region Properties

        public TaxonomyColumnType ColumnType
        {
            get { return m_ColumnType; }
        }

        public int MinOccurs
        {
            get { return m_nMinOccurs; }
        }

        public int MaxOccurs
        {
            get { return m_nMaxOccurs; }
        }

        public bool CanBuilderAdd
        {
            get { return m_bBuilderAdd; }
        }

        public bool CanBuilderDelete
        {
            get { return m_bBuilderDelete; }
        }

        public bool CanUserAdd
        {
            get { return m_bUserAdd; }
        }

        public bool CanUserDelete
        {
            get { return m_bUserDelete; }
        }

        #endregion

		#region Constructor

        public TaxonomyTableColumnRule(XmlNode xmlNodeObject, SortedList<ColumnType, TaxonomyColumnType> mapColType)
        {
            try
            {
                string strType = xmlNodeObject.Attributes.GetNamedItem("columnType").Value;
				// Matching ignores case. A name that no member matches makes Enum.Parse throw, and
				// a member missing from mapColType makes the indexer throw KeyNotFoundException.
				ColumnType enumColumnType = (ColumnType)Enum.Parse(typeof(ColumnType), strType, true);
				m_ColumnType = mapColType[enumColumnType];
				// The text is converted to a number, so "2" gives 2 and non-numeric text throws
				// FormatException. The code does not check that MinOccurs is at most MaxOccurs.
				m_nMinOccurs = Convert.ToInt32(xmlNodeObject.Attributes.GetNamedItem("minOccurs").Value);
				m_nMaxOccurs = Convert.ToInt32(xmlNodeObject.Attributes.GetNamedItem("maxOccurs").Value);

				// bool.Parse accepts "true" or "false" in any case; any other text throws.
				m_bBuilderAdd = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("builderAdd").Value);
				m_bBuilderDelete = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("builderDelete").Value);
				m_bUserAdd = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("userAdd").Value);
				m_bUserDelete = bool.Parse(xmlNodeObject.Attributes.GetNamedItem("userDelete").Value);
            }
            catch (Exception exp)
            {
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
                throw;
            }
        }
		#endregion
    }
}

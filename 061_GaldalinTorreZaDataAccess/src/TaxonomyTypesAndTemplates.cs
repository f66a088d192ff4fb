/*
 * Builds in-memory taxonomy objects from XML nodes. TaxonomyTableType reads a table element's type
 * and Word autoformat attributes, then turns each child column rule and row rule into an object
 * keyed by its type. TaxonomyColumnTemplate reads a name, up to two excluded table types and one
 * column type per child node. Both constructors resolve types through lookup maps the caller
 * passes in, so those maps must already be filled before any table or template is parsed. Parse
 * errors are traced and rethrown unchanged. The other two classes only hold values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.DataAccess
{
    #region Class TaxonomyRowTemplateItem

    /// <summary>
    /// Plain pair of a row type and a repeating flag; nothing in this class sets or checks them.
    /// </summary>
    public class TaxonomyRowTemplateItem
    {
        private TaxonomyRowType m_RowType;
        private Boolean m_bRepeating;

        public TaxonomyRowType RowType
        {
            get { return m_RowType; }
            set { m_RowType = value; }
        }

        public Boolean IsRepeating
        {
            get { return m_bRepeating; }
            set { m_bRepeating = value; }
        }

        public TaxonomyRowTemplateItem()
        {
        }
    }

    #endregion

    #region Class TaxonomyTableType

    /// <summary>
    /// Parsed form of one table definition, built only by its constructor; the collections it
    /// exposes are the live lists, not copies.
    /// </summary>
    public class TaxonomyTableType
    {
        private TableType m_typeTable = TableType.Undefined;
        private String m_strTableAutoFormat = String.Empty;
        /// <summary>
        /// Keyed by column type, so a table holds at most one rule per column type, kept in sorted
        /// key order.
        /// </summary>
        private SortedList<ColumnType, TaxonomyTableColumnRule> m_sortedListColumnRules;
        private SortedList<RowType, TaxonomyTableRowRule> m_sortedListRowRules;

        public TableType Type
        {
            get { return m_typeTable; }
        }

        public String TableAutoFormat
        {
            get { return m_strTableAutoFormat; }
        }

        public SortedList<ColumnType, TaxonomyTableColumnRule> ColumnRules
        {
            get { return m_sortedListColumnRules; }
        }

        public SortedList<RowType, TaxonomyTableRowRule> RowRules
        {
            get { return m_sortedListRowRules; }
        }

        /// <summary>
        /// The element must carry both "tableType" and "wordTableAutoformat" attributes; if either
        /// is missing, reading its Value throws, and the constructor traces and rethrows.
        /// </summary>
        public TaxonomyTableType(XmlNode xmlNodeTable,
            SortedList<ColumnType, TaxonomyColumnType> mapColType,
            SortedList<RowType, TaxonomyRowType> mapRowType)
        {
            try
            {
                String str = xmlNodeTable.Attributes.GetNamedItem("tableType").Value;
                // Matching ignores case, so "Grid" and "grid" parse alike; a name that is not a
                // TableType member throws.
                m_typeTable = (TableType)Enum.Parse(typeof(TableType), str, true);
                m_strTableAutoFormat = xmlNodeTable.Attributes.GetNamedItem("wordTableAutoformat").Value;

                if (m_sortedListColumnRules == null)
                    m_sortedListColumnRules = new SortedList<ColumnType, TaxonomyTableColumnRule>();
                else
                    m_sortedListColumnRules.Clear();

                // Relative path that matches only columnRule elements under a direct columnRules
                // child; with none, the rule list stays empty.
                XmlNodeList nodeListColRules = xmlNodeTable.SelectNodes("./columnRules/columnRule");
                for (int i = 0; i < nodeListColRules.Count; ++i)
                {
                    XmlNode nodeColRule = nodeListColRules.Item(i);
                    TaxonomyTableColumnRule colRule = new TaxonomyTableColumnRule(nodeColRule, mapColType);
                    // A second rule resolving to the same column type makes Add throw, which
                    // aborts the whole table.
                    m_sortedListColumnRules.Add(colRule.ColumnType.Type, colRule);
                }

                if (m_sortedListRowRules == null)
                    m_sortedListRowRules = new SortedList<RowType, TaxonomyTableRowRule>();
                else
                    m_sortedListRowRules.Clear();

                XmlNodeList nodeListRowRules = xmlNodeTable.SelectNodes("./rowRules/rowRule");
                for (int i = 0; i < nodeListRowRules.Count; ++i)
                {
                    XmlNode nodeRowRule = nodeListRowRules.Item(i);
                    TaxonomyTableRowRule rowRule = new TaxonomyTableRowRule(nodeRowRule, mapRowType);
                    // As with columns, duplicate row types throw here.
                    m_sortedListRowRules.Add(rowRule.RowType.Type, rowRule);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // A bare throw keeps the original exception and stack trace after tracing.
                throw;
            }
        }
    }

    #endregion

    /// <summary>
    /// Value holder; the parameterless constructor sets empty strings and Undefined so that no
    /// property starts out null.
    /// </summary>
    public class WorkpaperCellRFInfo
    {
        #region Properties
        public string ID { get; set; }

        public string Guid { get; set; }

        public CellType Type { get; set; }

        public string AssociateListID { get; set; }
        #endregion

        #region Constructors
        public WorkpaperCellRFInfo()
        {
            this.ID = string.Empty;
            this.Guid = string.Empty;
            this.Type = CellType.Undefined;
            this.AssociateListID = string.Empty;
        }

        public WorkpaperCellRFInfo(string id, string guid, CellType type, string associateListID)
        {
            this.ID = id;
            this.Guid = guid;
            this.Type = type;
            this.AssociateListID = associateListID;
        }
        #endregion
    }

    #region class TaxonomyColumnTemplate

    public class TaxonomyColumnTemplate
    {
        private String m_strName = String.Empty;
        /// <summary>
        /// Holds boxed TableType values; this constructor adds at most two.
        /// </summary>
        private ArrayList m_arrExcludeTableTypes;
        /// <summary>
        /// Holds TaxonomyColumnType objects taken from the caller's map, in child order; the same
        /// type may appear more than once.
        /// </summary>
        private ArrayList m_arrTaxonomyColumnTypes;

        public String Name
        {
            get { return m_strName; }
        }

        public ArrayList ExcludeTableTypes
        {
            get { return m_arrExcludeTableTypes; }
        }

        public ArrayList TaxonomyColumnTypes
        {
            get { return m_arrTaxonomyColumnTypes; }
        }

        public TaxonomyColumnTemplate(XmlNode xmlNodeObject, SortedList<ColumnType, TaxonomyColumnType> mapColType)
        {
            try
            {
                if (m_arrExcludeTableTypes == null)
                    m_arrExcludeTableTypes = new ArrayList();
                else
                    m_arrExcludeTableTypes.Clear();

                // The "name" attribute is required; if it is missing, reading it throws.
                m_strName = xmlNodeObject.Attributes.GetNamedItem("name").Value;

                String str = string.Empty;
                // Both exclusion attributes are optional and read one after the other; for
                // example, with only "excludeTableType2" present, the list holds one entry.
                XmlAttribute attExclTableType = ((XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("excludeTableType"));
                if (attExclTableType != null)
                {
                    str = attExclTableType.Value;
                    m_arrExcludeTableTypes.Add((TableType)Enum.Parse(typeof(TableType), str, true));
                }

                attExclTableType = ((XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("excludeTableType2"));
                if (attExclTableType != null)
                {
                    str = attExclTableType.Value;
                    m_arrExcludeTableTypes.Add((TableType)Enum.Parse(typeof(TableType), str, true));
                }

                if (m_arrTaxonomyColumnTypes == null)
                    m_arrTaxonomyColumnTypes = new ArrayList();
                else
                    m_arrTaxonomyColumnTypes.Clear();

                if (xmlNodeObject.HasChildNodes)
                {
                    // Walks every child node, so each child must be an element with a "columnType"
                    // attribute for the lookup below to work.
                    for (XmlNode nodeColType = xmlNodeObject.FirstChild; nodeColType != null; nodeColType = nodeColType.NextSibling)
                    {
                        str = nodeColType.Attributes.GetNamedItem("columnType").Value;
                        ColumnType type = (ColumnType)Enum.Parse(typeof(ColumnType), str, true);
                        // The SortedList indexer throws KeyNotFoundException when the type is not
                        // in the map, so the map must cover every column type the template names.
                        m_arrTaxonomyColumnTypes.Add(mapColType[type]);
                    }
                }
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

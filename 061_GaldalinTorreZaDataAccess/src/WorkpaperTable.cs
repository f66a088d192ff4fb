/*
 * Holds a workpaper table as a "table" XML element plus in-memory lists of column and row objects.
 * The order of those lists mirrors the child nodes under "columns" and "rows". Loading parses the
 * element's attributes and builds one object per child node, and most property setters write both
 * the field and the matching attribute. Column and row insertion follow a fixed sequence: validate
 * against the taxonomy rules for this table type and the current mode, place the XML node and list
 * entry at the computed index, then create cells. Roll-forward settings stored on the table can
 * override the cell types and list IDs that a new row receives.
 */
using System;
using System.Collections;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.DataAccess
{

    /// <summary>
    /// Insertion gives each column the letter 'A' plus its list index. For that reason the column
    /// list order, each row's cell order and the column IDs must stay aligned. The insertion and
    /// ID-shifting methods below keep that alignment.
    /// </summary>
    public class WorkpaperTable : WorkpaperBaseObject
    {

        #region Private Fields

        /// <summary>
        /// Left Undefined by the parameterless constructor; the other constructors and ReadFromXML
        /// assign it.
        /// </summary>
        private TableType m_TableType = TableType.Undefined;
        private string m_strTableID = string.Empty;
        private string m_strTableAutoFormat = string.Empty;
        private bool m_bPublishToEngagement = false;
        private bool m_bPublishToStandAlone = false;
        private WorkpaperKnowledgeCoachTag m_wpKnowledgeCoachTag = null;
        /// <summary>
        /// Columns in display order. Insertion keeps index i paired with the letter 'A' + i, and
        /// each row's Cells list is indexed the same way.
        /// </summary>
        private ArrayList m_arrColumns;
        /// <summary>
        /// Rows in document order. Row IDs are numeric strings, which ValidateRowInsertion parses
        /// to find the next free ID.
        /// </summary>
        private ArrayList m_arrRows;
        /// <summary>
        /// Passed to WorkpaperDataAccess when the table is removed, and used to build the bookmark
        /// name; Guid.Empty yields an empty bookmark name.
        /// </summary>
        private Guid m_guidTable = Guid.Empty;

        /// <summary>
        /// Roll-forward cell data keyed by column reference, either a trimmed upper-case GUID or a
        /// letter ID (see m_IsApplyDeltaGuidBased). It is consulted only when
        /// m_IsInsertRowAffectedByRF is true.
        /// </summary>
        private WorkpaperRowRFInfo m_WorkpaperRowRFInfo;
        /// <summary>
        /// When true, ValidateRowInsertion skips the allowed-row check. New rows then take cell
        /// types and list IDs from m_WorkpaperRowRFInfo wherever it has an entry for the column.
        /// </summary>
        private bool m_IsInsertRowAffectedByRF;
        /// <summary>
        /// Chooses the key used for m_WorkpaperRowRFInfo lookups: the column GUID when true, the
        /// column letter ID when false.
        /// </summary>
        private bool m_IsApplyDeltaGuidBased;

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter changes only the field and does not rewrite the tableType attribute, so a
        /// later ReadFromXML brings back the attribute's value.
        /// </summary>
        public TableType Type
        {
            get { return m_TableType; }
            set { m_TableType = value; }
        }

        public string TableID
        {
            get { return m_strTableID; }
            // The tableID attribute must already exist, because GetNamedItem returns null for a
            // missing attribute and the assignment then throws. The parameterised constructors
            // create this attribute; the parameterless one creates an element with no attributes.
            set
            {
                m_strTableID = value;
                this.XmlNodeData.Attributes.GetNamedItem("tableID").Value = value;
            }
        }

        public string TableAutoFormat
        {
            get { return m_strTableAutoFormat; }
            set
            {
                m_strTableAutoFormat = value;
                this.XmlNodeData.Attributes.GetNamedItem("wordTableAutoformat").Value = value;
            }
        }

        public bool IsPublishToEngagement
        {
            get { return m_bPublishToEngagement; }
            // Writes lowercase "true"/"false". The eight-argument constructor writes
            // "True"/"False" via bool.ToString(), and Boolean.Parse in ReadFromXML accepts both
            // forms.
            set
            {
                m_bPublishToEngagement = value;
                this.XmlNodeData.Attributes.GetNamedItem("publishToEngagement").Value = (value ? "true" : "false");
            }
        }

        public bool IsPublishToStandAlone
        {
            get { return m_bPublishToStandAlone; }
            set
            {
                m_bPublishToStandAlone = value;
                this.XmlNodeData.Attributes.GetNamedItem("publishToStandalone").Value = (value ? "true" : "false");
            }
        }

        public string KnowledgeCoachTag
        {
            // Returns empty text when no tag element exists, so callers cannot tell a missing tag
            // from an empty one.
            get
            {
                if (m_wpKnowledgeCoachTag != null)
                {
                    return m_wpKnowledgeCoachTag.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Null or empty asks the existing tag to remove itself. This setter does not null
                // the field; RemoveChild is the method here that clears it for a tag object.
                if (string.IsNullOrEmpty(value))
                {
                    if (m_wpKnowledgeCoachTag != null)
                    {
                        m_wpKnowledgeCoachTag.InternalRemove();
                    }
                }
                else
                {
                    // The first non-empty value creates the tag in this table's owner document and
                    // appends its node as a child of the table element. Later values only update
                    // the existing tag.
                    if (m_wpKnowledgeCoachTag == null)
                    {
                        m_wpKnowledgeCoachTag = new WorkpaperKnowledgeCoachTag(this.XmlNodeData.OwnerDocument, value, this);
                        this.XmlNodeData.AppendChild(m_wpKnowledgeCoachTag.XmlNodeData);
                    }
                    else
                    {
                        m_wpKnowledgeCoachTag.Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// Like Type, this setter changes only the field. The tableGuid attribute keeps its old
        /// value, but CalculateBookmarkName and InternalRemove use the new one.
        /// </summary>
        public Guid TableGuid
        {
            get { return m_guidTable; }
            set { m_guidTable = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy. Changing it directly bypasses the XML node
        /// placement and ID shifting done by InsertColumn.
        /// </summary>
        public ArrayList Columns
        {
            get { return m_arrColumns; }
        }

        public int NumberOfColumns
        {
            get { return m_arrColumns.Count; }
        }

        public ArrayList Rows
        {
            get { return m_arrRows; }
        }

        public WorkpaperRowRFInfo WorkpaperRowRFInfo
        {
            get { return m_WorkpaperRowRFInfo; }
            set { m_WorkpaperRowRFInfo = value; }
        }

        public bool IsInsertRowAffectedByRF
        {
            get { return m_IsInsertRowAffectedByRF; }
            set { m_IsInsertRowAffectedByRF = value; }
        }

        public bool IsApplyDeltaGuidBased
        {
            get { return m_IsApplyDeltaGuidBased; }
            set { m_IsApplyDeltaGuidBased = value; }
        }

        public int NumberOfRows
        {
            get { return m_arrRows.Count; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds a detached element in a fresh XmlDocument that has empty columns and rows
        /// children but no attributes.
        /// </summary>
        public WorkpaperTable()
            : base()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                this.m_arrColumns = new ArrayList();
                this.m_arrRows = new ArrayList();

                //Create XML node data.
                this.XmlNodeData = new XmlDocument().CreateElement("table");

                XmlNode nodeColumns = this.XmlNodeData.OwnerDocument.CreateElement("columns");
                this.XmlNodeData.AppendChild(nodeColumns);

                XmlNode nodeRows = this.XmlNodeData.OwnerDocument.CreateElement("rows");
                this.XmlNodeData.AppendChild(nodeRows);
            }
        }

        /// <summary>
        /// Creates the element in the caller's document with every attribute ReadFromXML expects,
        /// using an empty auto-format and false publish flags. The element is not attached to any
        /// parent. No columns or rows child exists until the first insertion at index 0 into an
        /// empty list adds one.
        /// </summary>
        public WorkpaperTable(XmlDocument xmlDoc, string strID, string strTableID, TableType tableType, Guid guidTable)
            : base(strID, null)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                m_TableType = tableType;
                m_strTableID = strTableID;
                m_guidTable = guidTable;
                this.m_arrColumns = new ArrayList();
                this.m_arrRows = new ArrayList();

                //Create XML node data.
                XmlElement xmlElement = xmlDoc.CreateElement("table");
                xmlElement.SetAttribute("tableType", tableType.ToString());
                xmlElement.SetAttribute("tableID", strTableID);
                xmlElement.SetAttribute("wordTableAutoformat", "");
                xmlElement.SetAttribute("publishToEngagement", "false");
                xmlElement.SetAttribute("publishToStandalone", "false");
                // Stored in the braced, hyphenated "B" format in upper case; the Guid constructor
                // in ReadFromXML parses this form back.
                xmlElement.SetAttribute("tableGuid", guidTable.ToString("B").ToUpper());
                this.XmlNodeData = xmlElement;
            }
        }

        /// <summary>
        /// Same as the five-argument constructor, but the auto-format and publish flags come from
        /// the caller. The flags are written with bool.ToString(), which gives "True"/"False".
        /// </summary>
        public WorkpaperTable(XmlDocument xmlDoc, string strID, string strTableID, TableType tableType, string strTableAutoFormat, bool bPublishToEngagement, bool bPublishToStandAlone, Guid guidTable)
            : base(strID, null)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                m_TableType = tableType;
                m_strTableID = strTableID;
                m_strTableAutoFormat = strTableAutoFormat;
                m_bPublishToEngagement = bPublishToEngagement;
                m_bPublishToStandAlone = bPublishToStandAlone;
                m_guidTable = guidTable;
                this.m_arrColumns = new ArrayList();
                this.m_arrRows = new ArrayList();

                //Create XML node data.
                XmlElement xmlElement = xmlDoc.CreateElement("table");
                xmlElement.SetAttribute("tableType", tableType.ToString());
                xmlElement.SetAttribute("tableID", strTableID);
                xmlElement.SetAttribute("wordTableAutoformat", strTableAutoFormat);
                xmlElement.SetAttribute("publishToEngagement", bPublishToEngagement.ToString());
                xmlElement.SetAttribute("publishToStandalone", bPublishToStandAlone.ToString());
                xmlElement.SetAttribute("tableGuid", guidTable.ToString("B").ToUpper());
                this.XmlNodeData = xmlElement;
            }
        }

        /// <summary>
        /// Wraps an existing table node and loads fields, columns and rows from it at once; any
        /// parse failure propagates out of the constructor.
        /// </summary>
        public WorkpaperTable(ref XmlNode nodeTable)
            : base(ref nodeTable, null)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                this.ReadFromXML();
            }
        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Every attribute read here must be present, because a missing one makes GetNamedItem
        /// return null and the .Value access throw. An unknown tableType name or a malformed GUID
        /// also throws, from Enum.Parse or the Guid constructor. All failures are traced and
        /// rethrown, and base members are read last.
        /// </summary>
        protected override void ReadFromXML()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                try
                {
                    //Read from XML.
                    string strTableType = this.XmlNodeData.Attributes.GetNamedItem("tableType").Value;
                    m_TableType = (TableType)Enum.Parse(typeof(TableType), strTableType);
                    m_strTableID = this.XmlNodeData.Attributes.GetNamedItem("tableID").Value;
                    m_strTableAutoFormat = this.XmlNodeData.Attributes.GetNamedItem("wordTableAutoformat").Value;
                    m_bPublishToEngagement = Boolean.Parse(this.XmlNodeData.Attributes.GetNamedItem("publishToEngagement").Value);
                    m_bPublishToStandAlone = Boolean.Parse(this.XmlNodeData.Attributes.GetNamedItem("publishToStandalone").Value);
                    m_guidTable = new Guid(this.XmlNodeData.Attributes.GetNamedItem("tableGuid").Value);

                    // The tag element is optional; when it is absent the field keeps whatever it
                    // held.
                    XmlNode nodeKnowledgeCoach = this.XmlNodeData.SelectSingleNode("KnowledgeCoachTag");
                    if (nodeKnowledgeCoach != null)
                    {
                        m_wpKnowledgeCoachTag = new WorkpaperKnowledgeCoachTag(ref nodeKnowledgeCoach, this);
                    }

                    //Read all columns.
                    XmlNodeList nodeColumnList = this.XmlNodeData.SelectNodes("./columns/column");

                    // The lists are null when this runs from the node constructor, because those
                    // fields have no initializers. On a reload they are cleared first, so objects
                    // from an earlier read do not remain.
                    if (this.m_arrColumns == null)
                    {
                        this.m_arrColumns = new ArrayList(nodeColumnList.Count);
                    }
                    else
                    {
                        this.m_arrColumns.Clear();
                    }

                    // Column objects are created in document order, so each list index matches the
                    // node's position among the column elements.
                    for (int i = 0; i < nodeColumnList.Count; i++)
                    {
                        XmlNode nodeColumn = nodeColumnList.Item(i);
                        WorkpaperColumn workpaperColumn = new WorkpaperColumn(ref nodeColumn, this);
                        this.m_arrColumns.Add(workpaperColumn);
                    }

                    //Read all rows.
                    XmlNodeList nodeRowList = this.XmlNodeData.SelectNodes("./rows/row");

                    if (this.m_arrRows == null)
                    {
                        this.m_arrRows = new ArrayList(nodeRowList.Count);
                    }
                    else
                    {
                        this.m_arrRows.Clear();
                    }

                    // Row objects are built the same way, so row list order follows the row nodes
                    // under rows.
                    for (int i = 0; i < nodeRowList.Count; i++)
                    {
                        XmlNode nodeRow = nodeRowList.Item(i);
                        WorkpaperRow workpaperRow = new WorkpaperRow(ref nodeRow, this);
                        this.m_arrRows.Add(workpaperRow);
                    }

                    //Read base members.
                    base.ReadFromXML();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Detaches a child from this table's bookkeeping by exact runtime type, so instances of
        /// classes derived from these types are not matched. ArrayList.Remove does nothing if the
        /// object is not in the list.
        /// </summary>
        internal override void RemoveChild(WorkpaperBaseObject objChild)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (objChild.GetType() == typeof(WorkpaperColumn))
                    {
                        this.m_arrColumns.Remove(objChild);
                    }
                    else if (objChild.GetType() == typeof(WorkpaperRow))
                    {
                        this.m_arrRows.Remove(objChild);
                    }
                    else if (objChild.GetType() == typeof(WorkpaperKnowledgeCoachTag))
                    {
                        m_wpKnowledgeCoachTag = null;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tears down children before the table itself: rows first, then columns, then the table's
        /// entry in WorkpaperDataAccess by GUID, and finally the base members. Errors are traced
        /// and rethrown.
        /// </summary>
        internal override void InternalRemove()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Remove all child rows.
                    while (this.m_arrRows.Count > 0)
                    {
                        // Always takes the first row; each pass lets the row tear itself down and
                        // then drops index 0 until the list is empty.
                        WorkpaperRow wpRow = (WorkpaperRow)this.m_arrRows[0];
                        wpRow.InternalRemove();
                        this.m_arrRows.RemoveAt(0);
                    }

                    //Remove columns starting at the end because the table doesn't adjust
                    //the lower indexes on removal from the ArrayList.
                    while (this.m_arrColumns.Count > 0)
                    {
                        // The last column is taken out of the list before its own InternalRemove
                        // runs.
                        WorkpaperColumn wpColumn = (WorkpaperColumn)this.m_arrColumns[this.m_arrColumns.Count - 1];
                        m_arrColumns.RemoveAt(this.m_arrColumns.Count - 1);
                        wpColumn.InternalRemove();
                    }

                    // Runs only after every row and column has been removed.
                    WorkpaperDataAccess.WorkpaperDAInstance.RemoveTable(m_guidTable);

                    //Remove base class members.
                    base.InternalRemove();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Null wpColumnAfter inserts at the front through the BEGIN_COL marker. The new column's
        /// letter is 'A' plus its index: inserting after column B (index 1) gives index 2 and ID
        /// "C". ShiftColumnIDs must run before the insert, while column and cell indexes still
        /// match, so that the old C and later columns move up a letter and the new "C" stays
        /// unique.
        /// </summary>
        public WorkpaperColumn InsertColumn(ColumnType colType, WorkpaperColumn wpColumnAfter)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Validate insertion.
                    string strColID = "BEGIN_COL";
                    if (wpColumnAfter != null)
                    {
                        strColID = wpColumnAfter.ID;
                    }

                    int nIndex = this.ValidateColumnInsertion(colType, strColID);

                    //Calculate column ID.
                    char chColID = 'A';
                    // Adding the index to 'A' stays within A to Z, because ValidateColumnInsertion
                    // refuses tables that already have 26 columns.
                    chColID += (char)nIndex;

                    this.ShiftColumnIDs(nIndex, true);
                    string strNewColID = chColID.ToString();

                    //Insert column.
                    WorkpaperColumn wpColumn = this.InsertColumnInternal(colType, nIndex, strNewColID);

                    //Process post column insertion.
                    this.PostColumnInsertion(colType, nIndex, strNewColID, wpColumn.GUID);

                    return wpColumn;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the index the new column will occupy. It throws a GaldalinApplicationException
        /// when the taxonomy has no table of this type, the column type is forbidden in the current
        /// mode, the table is full, the type has reached its maximum count, or the after-column ID
        /// is unknown.
        /// </summary>
        private int ValidateColumnInsertion(ColumnType colType, string strAfterColID)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    TaxonomyTableType taxonomyTableType = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(Type);
                    if (taxonomyTableType == null)
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.UndefinedTable, "Unable to retrieve Taxonomy Table Object.");
                    }

                    //Get the matching column rule for this column type.
                    TaxonomyTableColumnRule taxColumnRule = taxonomyTableType.ColumnRules[colType];
                    // The mode string is parsed case-insensitively, and an unrecognised value
                    // makes Enum.Parse throw.
                    WorkpaperMode wpMode = (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode),
                        WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STMode, true);

                    // A rule with both occurrence limits at zero forbids the type outright. Beyond
                    // that, Build mode checks CanBuilderAdd and Use mode checks CanUserAdd; any
                    // other mode skips both flags.
                    if ((taxColumnRule.MinOccurs == 0 && taxColumnRule.MaxOccurs == 0) ||
                        (wpMode == WorkpaperMode.Build && taxColumnRule.CanBuilderAdd == false) ||
                        (wpMode == WorkpaperMode.Use && taxColumnRule.CanUserAdd == false))
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.NotAllowed, "Column is not allowed.");
                    }

                    //Count number of columns in the table.
                    if (this.m_arrColumns.Count > 25)
                    {
                        // Refused once 26 columns exist. With at most 25 existing, the largest
                        // possible index is 25 and the new letter is at most 'Z'.
                        throw new GaldalinApplicationException(GaldalinExceptionCode.NotAllowed, "This table contains maximum number of columns allowance.");
                    }

                    int nIndex = 0;
                    int nCurrentOccurrencies = 0;
                    int nIndexAfterColID = -1;
                    foreach (WorkpaperColumn wpColumn in this.m_arrColumns)
                    {
                        //Calculate number of occurance.  If exceed maximum allowed we will need to reject insertion.
                        if (wpColumn.Type == colType)
                        {
                            ++nCurrentOccurrencies;
                            // Rejects the insert once the existing count of this type reaches
                            // MaxOccurs. With MaxOccurs 2 and two such columns present, the second
                            // match makes the count 2 and the insert throws; with only one
                            // present, it goes ahead.
                            if (nCurrentOccurrencies >= taxColumnRule.MaxOccurs)
                            {
                                throw new GaldalinApplicationException(GaldalinExceptionCode.DuplicateColumn, "Duplicate column found.");
                            }
                        }

                        if (wpColumn.ID == strAfterColID)
                        {
                            // If several columns share the ID, the last match wins.
                            nIndexAfterColID = nIndex;
                        }

                        ++nIndex;
                    }

                    //Verify after column ID.  Make sure it's valid.
                    if (strAfterColID != "BEGIN_COL" && nIndexAfterColID == -1)
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.ColumnIDNotFound, "AfterColumnID is not found.");
                    }

                    // Inserting after the column at index k yields k + 1; BEGIN_COL yields 0.
                    return strAfterColID == "BEGIN_COL" ? 0 : nIndexAfterColID + 1;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Places the new column's XML node and list entry at nIndex, keeping both orders in step.
        /// Exceptions are traced and null is returned rather than rethrown.
        /// </summary>
        internal WorkpaperColumn InsertColumnInternal(ColumnType colType, int nIndex, string strColID)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Create new XML column node.
                    XmlDocument doc = this.XmlNodeData.OwnerDocument;
                    WorkpaperColumn wpNewColumn = new WorkpaperColumn(ref doc, strColID, colType, this);

                    if (nIndex == 0)
                    {
                        // With no existing column there is no anchor node, so a columns container
                        // is appended to the table element to hold the first column.
                        if (this.m_arrColumns.Count == 0)
                        {
                            XmlNode nodeColumns = doc.CreateElement("columns");
                            this.XmlNodeData.AppendChild(nodeColumns);
                            nodeColumns.AppendChild(wpNewColumn.XmlNodeData);

                            this.m_arrColumns.Add(wpNewColumn);
                        }
                        else
                        {
                            // Otherwise the new node goes before the first column, inside the same
                            // container.
                            WorkpaperColumn wpFirstColumn = (WorkpaperColumn)this.m_arrColumns[0];
                            XmlNode nodeColumns = wpFirstColumn.XmlNodeData.ParentNode;
                            nodeColumns.InsertBefore(wpNewColumn.XmlNodeData, wpFirstColumn.XmlNodeData);
                            this.m_arrColumns.Insert(0, wpNewColumn);
                        }
                    }
                    else
                    {
                        // For nIndex from 1 to Count, the column just before the target slot is
                        // the anchor, and its parent supplies the columns container.
                        WorkpaperColumn wpColumn = (WorkpaperColumn)this.m_arrColumns[nIndex - 1];
                        XmlNode nodeColumns = wpColumn.XmlNodeData.ParentNode;
                        nodeColumns.InsertAfter(wpNewColumn.XmlNodeData, wpColumn.XmlNodeData);
                        this.m_arrColumns.Insert(nIndex, wpNewColumn);
                    }

                    return wpNewColumn;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Adds one cell for the new column to every existing row, at the same index. The cell type
        /// is the first choice flagged IsDefault in the matrix junction for the row's type; if no
        /// choice is flagged, the cell is inserted as Undefined.
        /// </summary>
        private void PostColumnInsertion(ColumnType insertedColumnType, int nIndex, string strNewColumnID, string strColGUID)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    TaxonomyRowColumnMatrix rowColMatrix =
                        TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(insertedColumnType);

                    //Go through all our children rows.
                    foreach (WorkpaperRow wpRow in this.m_arrRows)
                    {
                        // The junction is looked up for each row, because the allowed cell choices
                        // depend on the row type as well as the inserted column type.
                        TaxonomyRowColumnJunction junction = rowColMatrix.Junction[wpRow.Type];

                        //Add a column with a matching type.
                        //Calculate best cell type for this column.
                        CellType cellDefaultType = CellType.Undefined;
                        // Choices are scanned in Values order, so if more than one is flagged
                        // default, the first one wins.
                        for (int i = 0; i < junction.JunctionCellConstraint.MapOfCellChoice.Count; ++i)
                        {
                            TaxonomyCellChoice cellChoice = junction.JunctionCellConstraint.MapOfCellChoice.Values[i];
                            if (cellChoice.IsDefault)
                            {
                                //The cell type we want to use.
                                cellDefaultType = cellChoice.TypeCell.Type;
                                break;
                            }
                        }

                        wpRow.InsertCell(cellDefaultType, nIndex, strNewColumnID, strColGUID);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves by one letter each column's ID from nIndex onward, together with the ID and
        /// bookmark of the cell at the same index in every row. On insertion it walks from the last
        /// column down to nIndex, adding one; otherwise it walks from nIndex up to the end,
        /// subtracting one. Only the first character of an ID is read.
        /// </summary>
        internal void ShiftColumnIDs(int nIndex, bool bInsertion)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Adjust column IDs.
                    int nCount = bInsertion ? this.m_arrColumns.Count - 1 : nIndex;
                    // Example for an insertion with columns A, B, C, D and nIndex 2: nCount starts
                    // at 3, D becomes E, then C becomes D, and the loop stops at nCount 1. Walking
                    // downward means each target letter is already vacated. When nIndex equals
                    // Count, the loop does not run.
                    while (nCount >= nIndex && nCount < this.m_arrColumns.Count)
                    {
                        WorkpaperColumn wpColumn = (WorkpaperColumn)this.m_arrColumns[nCount];

                        //Calculate new column ID.
                        char chColID = wpColumn.ID[0];
                        if (bInsertion)
                        {
                            ++chColID;
                        }
                        else
                        {
                            --chColID;
                        }

                        string strNewColumnID = chColID.ToString();

                        //Apply
                        wpColumn.ID = strNewColumnID;

                        //Adjust bookmarks for all cells... also adjust the cell ID property.

                        for (int i = 0; i < this.m_arrRows.Count; ++i)
                        {
                            WorkpaperRow wpRow = (WorkpaperRow)this.m_arrRows[i];
                            // Requires every row to have a cell at this column index. The shift
                            // runs before new cells are added, so the pairing still holds.
                            WorkpaperCell wpCell = (WorkpaperCell)wpRow.Cells[nCount];

                            // The old bookmark entry is dropped while the cell still carries its
                            // old ID, and a new one is added once the ID and name are recomputed.
                            wpCell.DeleteBookmarkFromDictionary();

                            wpCell.ID = strNewColumnID;
                            wpCell.BookmarkName = wpCell.CalculateBookmarkName();

                            wpCell.AddBookmarkToDictionary();
                        }

                        if (bInsertion)
                        {
                            --nCount;
                        }
                        else
                        {
                            ++nCount;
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

        /// <summary>
        /// Null wpRowAfter inserts at the front through BEGIN_ROW. The new row takes the next free
        /// numeric ID, is placed in the XML and the list, and then PostRowInsertion gives it one
        /// cell per column.
        /// </summary>
        public WorkpaperRow InsertRow(RowType rowType, WorkpaperRow wpRowAfter)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Calculate inserting index.
                    string strRowID = "BEGIN_ROW";
                    if (wpRowAfter != null)
                    {
                        strRowID = wpRowAfter.ID;
                    }

                    string strNextAvailableID = null;

                    // Passing false means a Generic row is not exempt from the allowed-row check.
                    int nIndex = this.ValidateRowInsertion(rowType, strRowID, false, out strNextAvailableID);

                    //Insert row.
                    WorkpaperRow wpRow = this.InsertRowInternal(rowType, nIndex, strNextAvailableID);

                    //Preserve the appropriate cells as well... also check for any linkable behaviors.
                    this.PostRowInsertion(wpRow);

                    return wpRow;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts a row of the source row's type after wpRowAfter and copies the source's cell
        /// types column by column; this method copies no cell contents.
        /// </summary>
        public WorkpaperRow CopyRow(WorkpaperRow wpRowAfter, WorkpaperRow wpRowSource)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Calculate inserting index.
                    string strRowID = "BEGIN_ROW";
                    if (wpRowAfter != null)
                    {
                        strRowID = wpRowAfter.ID;
                    }

                    //Get the next available unique ID so we can insert it as a "child" type of itself.
                    string strNextAvailableID = null;

                    // Passing true lets a Generic source row be copied even where its rule forbids
                    // adding that type.
                    int nIndex = this.ValidateRowInsertion(wpRowSource.Type, strRowID, true, out strNextAvailableID);

                    //Insert row.
                    WorkpaperRow wpRow = this.InsertRowInternal(wpRowSource.Type, nIndex, strNextAvailableID);

                    //Preserve the appropriate cells as well... also check for any linkable behaviors.
                    this.PostRowCopy(wpRow, wpRowSource);

                    return wpRow;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the insertion index, and through strNextAvailableID returns one more than the
        /// largest numeric row ID present. It throws for an unknown table type, a forbidden row
        /// type, a type at its maximum count, or an unknown after-row ID.
        /// </summary>
        private int ValidateRowInsertion(RowType insertRowType, string strAfterRowID, bool bCopyRow, out string strNextAvailableID)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    TaxonomyTableType taxonomyTableType = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(Type);
                    if (taxonomyTableType == null)
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.UndefinedTable, "Unable to retrieve Taxonomy Table Object.");
                    }

                    //See if we can insert this type for this type of table.
                    TaxonomyTableRowRule taxRowRule = taxonomyTableType.RowRules[insertRowType];
                    WorkpaperMode wpMode = (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STMode, true);
                    // Roll-forward inserts skip this allowance check entirely, but the
                    // maximum-count check below still applies.
                    if (this.IsInsertRowAffectedByRF == false)
                    {
                        // Because && binds tighter than ||, a row is refused when both limits are
                        // zero, or when the mode is Use and CanUserAdd is false. Build mode is not
                        // checked against any flag. A copied Generic row bypasses this check.
                        if ((bCopyRow == false || insertRowType != RowType.Generic) &&
                            (taxRowRule.MinOccurs == 0 && taxRowRule.MaxOccurs == 0 ||
                             wpMode == WorkpaperMode.Use && taxRowRule.CanUserAdd == false))
                        {
                            throw new GaldalinApplicationException(GaldalinExceptionCode.NotAllowed, "Row is not allowed.");
                        }
                    }

                    int nIndex = 0;
                    int nCurrentOccurrencies = 0;
                    int nIndexAfterRowID = -1;
                    int nNextAvailableID = -1;

                    foreach (WorkpaperRow wpRow in this.m_arrRows)
                    {
                        //Calculate number of occurance.  If exceed maximum allowed we will need to reject insertion.
                        if (wpRow.Type == insertRowType)
                        {
                            ++nCurrentOccurrencies;
                            // Uses the same limit logic as columns: once the count of existing
                            // rows of this type reaches MaxOccurs, the insert is rejected.
                            if (nCurrentOccurrencies >= taxRowRule.MaxOccurs)
                            {
                                throw new GaldalinApplicationException(GaldalinExceptionCode.DuplicateColumn, "Duplicate column found.");
                            }
                        }

                        //Check to see if the after row ID exists.
                        if (wpRow.ID == strAfterRowID)
                        {
                            nIndexAfterRowID = nIndex;
                        }

                        //Check to see what the next available ID is... It will be +1 of the greatest ID.
                        int nRowID = Convert.ToInt32(wpRow.ID);
                        // Row IDs must parse as Int32; a non-numeric ID makes Convert.ToInt32
                        // throw, which is traced and rethrown. Example: IDs 0, 3 and 1 give a
                        // maximum of 3 and a new ID of "4".
                        if (nRowID > nNextAvailableID)
                        {
                            nNextAvailableID = nRowID;
                        }

                        ++nIndex;
                    }

                    //Check to see if the after row ID exists.  If not we will throw an exception.
                    if (strAfterRowID != "BEGIN_ROW" && nIndexAfterRowID == -1)
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.ColumnIDNotFound, "AfterRowID is not found.");
                    }

                    // With no rows the maximum stays -1, so the first row gets ID "0".
                    ++nNextAvailableID;

                    strNextAvailableID = nNextAvailableID.ToString();

                    // Inserting after the row at index k yields k + 1; BEGIN_ROW yields 0.
                    return strAfterRowID == "BEGIN_ROW" ? 0 : nIndexAfterRowID + 1;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Mirrors InsertColumnInternal for rows, creating a rows container when the table has
        /// none, and then registers the new row's bookmark. Exceptions are traced and null is
        /// returned rather than rethrown.
        /// </summary>
        internal WorkpaperRow InsertRowInternal(RowType rowType, int nIndex, string strNewRowID)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Create new XML row node.
                    XmlDocument doc = this.XmlNodeData.OwnerDocument;
                    WorkpaperRow wpNewRow = new WorkpaperRow(ref doc, strNewRowID, rowType, this);

                    if (nIndex == 0)
                    {
                        if (this.m_arrRows.Count == 0)
                        {
                            XmlNode nodeRows = doc.CreateElement("rows");
                            this.XmlNodeData.AppendChild(nodeRows);
                            nodeRows.AppendChild(wpNewRow.XmlNodeData);

                            this.m_arrRows.Add(wpNewRow);
                        }
                        else
                        {
                            WorkpaperRow wpFirstRow = (WorkpaperRow)this.m_arrRows[0];
                            XmlNode nodeRows = wpFirstRow.XmlNodeData.ParentNode;
                            nodeRows.InsertBefore(wpNewRow.XmlNodeData, wpFirstRow.XmlNodeData);
                            this.m_arrRows.Insert(0, wpNewRow);
                        }
                    }
                    else
                    {
                        WorkpaperRow wpRow = (WorkpaperRow)this.m_arrRows[nIndex - 1];
                        XmlNode nodeRows = wpRow.XmlNodeData.ParentNode;
                        nodeRows.InsertAfter(wpNewRow.XmlNodeData, wpRow.XmlNodeData);
                        this.m_arrRows.Insert(nIndex, wpNewRow);
                    }

                    // Registered only after the node sits in its final place in the table.
                    wpNewRow.AddBookmarkToDictionary();

                    return wpNewRow;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Gives the new row one cell per column, in column order, then applies roll-forward list
        /// IDs. Nothing is caught here, so a column type without a matrix propagates to InsertRow,
        /// which traces and rethrows; by then the row node is already in the table.
        /// </summary>
        private void PostRowInsertion(WorkpaperRow wpNewRow)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                //Insert all cells base on matrix data.
                int nIndex = 0;
                string strColumnReferenceID = string.Empty;
                foreach (WorkpaperColumn wpColumn in this.m_arrColumns)
                {
                    TaxonomyRowColumnMatrix rowColMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(wpColumn.Type);
                    if (rowColMatrix == null)
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.UndefinedRowColummnMatrix, "Undefined matrix object for given column type.");
                    }

                    TaxonomyRowColumnJunction junction = rowColMatrix.Junction[wpNewRow.Type];
                    // The key must match how WorkpaperCellRFInfos is keyed: the trimmed upper-case
                    // GUID or letter ID of the column.
                    strColumnReferenceID = this.IsApplyDeltaGuidBased ? wpColumn.GUID.Trim().ToUpper() : wpColumn.ID.Trim().ToUpper();
                    CellType cellDefaultType = CellType.Undefined;
                    for (int i = 0; i < junction.JunctionCellConstraint.MapOfCellChoice.Count; ++i)
                    {
                        TaxonomyCellChoice cellChoice = junction.JunctionCellConstraint.MapOfCellChoice.Values[i];
                        // The roll-forward test sits inside the choice loop, so it takes effect
                        // only when the junction has at least one choice; with an empty choice map
                        // the cell is Undefined even if roll-forward data exists. When the test
                        // applies, it wins over the default choice on the first pass.
                        if (this.IsInsertRowAffectedByRF && this.WorkpaperRowRFInfo != null && this.WorkpaperRowRFInfo.WorkpaperCellRFInfos.ContainsKey(strColumnReferenceID))
                        {
                            //The cell type we want to use.
                            cellDefaultType = this.WorkpaperRowRFInfo.WorkpaperCellRFInfos[strColumnReferenceID].Type;
                            break;
                        }
                        else if (cellChoice.IsDefault)
                        {
                            //The cell type we want to use.
                            cellDefaultType = cellChoice.TypeCell.Type;
                            break;
                        }
                    }
                    // Cells are inserted with ascending nIndex, so each one lands after the
                    // previous one.
                    wpNewRow.InsertCell(cellDefaultType, nIndex, wpColumn.ID, wpColumn.GUID);
                    ++nIndex;
                }
                // Runs after every cell exists, since it walks the row's cells.
                AssociateListIDToCellForRollforward(wpNewRow);
            }
        }

        /// <summary>
        /// Chooses a type for each cell already in the row. The five editable field types keep
        /// their type if the junction offers it, otherwise they fall back to the default choice;
        /// all other types take the default. The column is found by the cell's position, so the
        /// row's cells must line up with the column list.
        /// </summary>
        private void PostRowInsertionNew(WorkpaperRow wpNewRow)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                int nIndex = 0;

                foreach (WorkpaperCell wpCell in wpNewRow.Cells)
                {
                    WorkpaperTable wpTable = this;
                    WorkpaperColumn wpColumn = (WorkpaperColumn)wpTable.Columns[nIndex];

                    TaxonomyRowColumnMatrix rowColMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(wpColumn.Type);
                    if (rowColMatrix == null)
                    {
                        throw new GaldalinApplicationException(GaldalinExceptionCode.UndefinedRowColummnMatrix, "Undefined matrix object for given column type.");
                    }

                    TaxonomyRowColumnJunction junction = rowColMatrix.Junction[wpNewRow.Type];
                    TaxonomyCellChoice taxonomyCellChoice = null;
                    switch (wpCell.Type)
                    {
                        case (CellType.TextField):
                        case (CellType.SignoffField):
                        case (CellType.RadioField):
                        case (CellType.CheckboxField):
                        case (CellType.DropdownField):
                            taxonomyCellChoice = this.CalculatePreserveCellType(junction, wpCell);
                            break;
                        default:
                            taxonomyCellChoice = this.CalculateDefaultCellType(junction, wpCell);
                            break;
                    }

                    // If neither helper finds a choice, the cell is inserted as Undefined.
                    CellType cellDefaultType = CellType.Undefined;
                    if (taxonomyCellChoice != null)
                    {
                        cellDefaultType = taxonomyCellChoice.TypeCell.Type;
                    }
                    wpNewRow.InsertCell(cellDefaultType, nIndex, wpColumn.ID, wpColumn.GUID);

                    ++nIndex;
                }
            }
        }

        /// <summary>
        /// Unlike PostRowInsertion, this needs no taxonomy lookup. Each cell takes the source row's
        /// cell type at the same index unless roll-forward data for that column overrides it. The
        /// source row needs a cell for every table column, or indexing its Cells throws.
        /// </summary>
        private void PostRowCopy(WorkpaperRow wpNewRow, WorkpaperRow wpSourceRow)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                //Insert all cells base on matrix data.
                int nIndex = 0;
                string strColumnReferenceID = string.Empty;
                foreach (WorkpaperColumn wpColumn in this.m_arrColumns)
                {
                    CellType cellDefaultType = CellType.Undefined;
                    strColumnReferenceID = this.IsApplyDeltaGuidBased ? wpColumn.GUID.Trim().ToUpper() : wpColumn.ID.Trim().ToUpper();
                    if (this.WorkpaperRowRFInfo != null && this.IsInsertRowAffectedByRF &&
                        this.WorkpaperRowRFInfo.WorkpaperCellRFInfos.ContainsKey(strColumnReferenceID))
                    {
                        cellDefaultType = this.WorkpaperRowRFInfo.WorkpaperCellRFInfos[strColumnReferenceID].Type;
                    }
                    else
                    {
                        cellDefaultType = (wpSourceRow.Cells[nIndex] as WorkpaperCell).Type;
                    }
                    
                    wpNewRow.InsertCell(cellDefaultType, nIndex, wpColumn.ID, wpColumn.GUID);
                    ++nIndex;
                }
                AssociateListIDToCellForRollforward(wpNewRow);
            }
        }

        /// <summary>
        /// Copies AssociateListID from roll-forward data onto each cell of the new row whose column
        /// key is present, keyed by the cell's ColumnGUID or ID according to IsApplyDeltaGuidBased.
        /// It does nothing unless roll-forward mode is on and data is set. Errors are traced but
        /// not rethrown, so the insert still returns the row.
        /// </summary>
        private void AssociateListIDToCellForRollforward(WorkpaperRow wpNewRow)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    string strColumnReferenceID = string.Empty;
                    if (this.WorkpaperRowRFInfo != null && this.IsInsertRowAffectedByRF)
                    {
                        foreach (WorkpaperCell wpCell in wpNewRow.Cells)
                        {
                            strColumnReferenceID = this.IsApplyDeltaGuidBased ? wpCell.ColumnGUID.Trim().ToUpper() : wpCell.ID.Trim().ToUpper();
                            if (this.WorkpaperRowRFInfo.WorkpaperCellRFInfos.ContainsKey(strColumnReferenceID))
                            {
                                //The list ID we want to use.
                                wpCell.AssociatedListID = this.WorkpaperRowRFInfo.WorkpaperCellRFInfos[strColumnReferenceID].AssociateListID;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the first choice whose cell type equals the cell's current type, or the default
        /// choice when the junction does not offer that type.
        /// </summary>
        private TaxonomyCellChoice CalculatePreserveCellType(TaxonomyRowColumnJunction taxJunction, WorkpaperCell wpCell)
        {
            for (int i = 0; i < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; ++i)
            {
                TaxonomyCellChoice cellChoice = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
                if (cellChoice.TypeCell.Type == wpCell.Type)
                {
                    return cellChoice;
                }
            }

            //Probably un-available.  Pick default.
            return CalculateDefaultCellType(taxJunction, wpCell);
        }

        /// <summary>
        /// Returns the first choice flagged IsDefault, or null if none is flagged;
        /// PostRowInsertionNew turns null into CellType.Undefined.
        /// </summary>
        private TaxonomyCellChoice CalculateDefaultCellType(TaxonomyRowColumnJunction taxJunction, WorkpaperCell wpCell)
        {
            for (int i = 0; i < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; ++i)
            {
                TaxonomyCellChoice cellChoice = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[i];
                if (cellChoice.IsDefault)
                {
                    return cellChoice;
                }
            }

            //Shouldn't be reaching here.  This should not happen.
            return null;
        }

        /// <summary>
        /// Builds "PST_TBL_" followed by the table GUID as 32 upper-case hex digits, with no braces
        /// or hyphens. An empty GUID yields an empty name, and an empty name is also returned if
        /// formatting throws.
        /// </summary>
        internal override string CalculateBookmarkName()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                string strBookmark = string.Empty;
                try
                {
                    if (this.m_guidTable != Guid.Empty)
                    {
                        strBookmark = "PST_TBL_" + this.m_guidTable.ToString("N").ToUpper();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    strBookmark = string.Empty;
                }

                return strBookmark;
            }
        }

        #endregion

    }
}

using System;
using System.Collections;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// This class is used to handle the table properties on the selected table
    /// </summary>
    public  class TableProperties
    {
        #region Properties

        // Data objects
        private WorkpaperTable m_wpTable;
        /// <summary>
        /// The range that was selected at Initialize; SaveTableProperties refuses to act if the
        /// live selection no longer matches it.
        /// </summary>
        private Range m_wdRange;
        /// <summary>
        /// Gets the Workpaper Table object for the current Word Table
        /// </summary>
        public WorkpaperTable WpTable
        {
            get { return m_wpTable; }
        }

        /// <summary>
        /// The table tag type of the specified table
        /// </summary>
        public string TableType
        {
            get
            {
                if (m_wpTable != null)
                {
                    // Gives the enum name, which is the same text TableTypeList compares against.
                    return m_wpTable.Type.ToString();
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// The table tag applies to (To which module Knowledge Coach will do knowledge push)
        /// </summary>
        public string TableAppliesTo
        {
            get
            {
                // With neither publish flag set, this returns empty, which matches no entry of
                // TableAppliesToList.
                if (m_wpTable != null)
                {
                    if (m_wpTable.IsPublishToEngagement && m_wpTable.IsPublishToStandAlone)
                        return "Both Modules";
                    if (m_wpTable.IsPublishToEngagement)
                        return "Engagement only";
                    if (m_wpTable.IsPublishToStandAlone)
                        return "Stand Alone only";
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// The knowledge coach tag of the specified table
        /// </summary>
        public string KnowledgeCoachTag
        {
            get
            {
                if (m_wpTable != null)
                {
                    return m_wpTable.KnowledgeCoachTag;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Get the all the table types list that can be found in the Table Types node of the document's custom XML Property.
        /// </summary>
        public ArrayList TableTypeList
        {
            get 
            {
                // Return all Table types list
                if (m_wpTable == null)
                {
                    ////Inside Doc Custom Property of the document
                    return Globals.ThisDocument.KTDataAccess.GetAllTableTypes();
                }
                else //return the selected one and the remove all table tags options
                {
                    // For a table that is already tagged, the type is not offered for change here:
                    // only its current type and the removal option are listed.
                    ArrayList tmpList = Globals.ThisDocument.KTDataAccess.GetAllTableTypes();
                    ArrayList list = new ArrayList();
                    foreach (Object obj in tmpList)
                    {
                        if (obj.ToString() == m_wpTable.Type.ToString())
                            list.Add(obj);
                    }

                    // This text must match the check in SaveTableProperties exactly, or removal is
                    // taken as a table type and Enum.Parse throws.
                    list.Add("Remove all TorreZa tags");
                    return list;
                }
            }
        }

        /// <summary>
        /// Get the all the table applies to list
        /// </summary>
        public ArrayList TableAppliesToList
        {
            get
            {
                ArrayList list = new ArrayList();
                // These strings must match the switch cases in SaveTableProperties; any other
                // value saves both flags as false.
                list.Add("Both Modules");
                list.Add("Engagement only");
                list.Add("Stand Alone only");
                return list;
            }
        }

        #endregion //Properties

        #region Constructors

        public TableProperties()
        {
            using(FunctionTimer f = new FunctionTimer())
            {
            }
        }

        #endregion //Constructors

        #region Methods

        public void Initialize(SelectionSnapshot snap)
        {
            try
            {
                // Kept so a later save can detect that the user moved the selection in the
                // meantime.
                m_wdRange = snap.Selection.Range;
                m_wpTable = snap.WpTable;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex); throw;
            }
        }

        /// <summary>
        /// Save table properties on Word table and underlying document
        /// </summary>
        /// <param name="strTableType">Torreza table type</param>
        /// <param name="strTableAppliesTo">To which module Knowledge Coach will do knowledge push</param>
        /// <param name="strKnowledgeCoachTag">Knowledge coach tag of this table</param>
        public void SaveTableProperties(string strTableType, string strTableAppliesTo, string strKnowledgeCoachTag)
        {
            using(FunctionTimer f = new FunctionTimer())
            {
                using (KTCriticalAction action = new KTCriticalAction())
                {
                    try
                    {

                        // Stops when the selection's start or end changed since Initialize, so
                        // tags never land on a different table than the one shown.
                        if (Globals.ThisDocument.ThisApplication.Selection.Range.Start != m_wdRange.Start || Globals.ThisDocument.ThisApplication.Selection.Range.End != m_wdRange.End)
                        {
                            WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_RangeLost);
                            return;
                        }


                        // Acts only when exactly one table is in range; otherwise nothing changes
                        // and no message is shown.
                        if (m_wdRange.Tables.Count == 1)
                        {
                            Table wd_Table = m_wdRange.Tables[1];

                            if (strTableType == "Remove all TorreZa tags")
                            {
                                //Case 1: Workpaper Table is not null, also remove the custom XML properties. Remove all ports in the DC.s
                                if (m_wpTable != null)
                                {
                                    // This guy removes the max ticks
                                    TipIndicator.RemoveAllFromTaggedTable(m_wpTable);
                                    // Tip indicators are removed and tips converted back to
                                    // bookmarks while m_wpTable still exists, since both calls
                                    // read it before Remove deletes it.
                                    TipAssociationConvert.ConvertToBookmarkTip(wd_Table, m_wpTable);

                                    m_wpTable.Remove();
                                    m_wpTable = null;
                                }

                                //Remove bookmarks
                                BookmarkManager.RemoveBookmarks(wd_Table);

                                // Editor permissions are cleared only when multiple-editor
                                // protection is in use.
                                if (DocumentProtectionMultipleEditors.IsUsed)
                                {
                                    DocumentProtectionMultipleEditors.RemoveEditors(wd_Table);
                                }
                            }
                            else
                            {
                                //Don't change any properties, if the table has merged cells
                                if (WordLibrary.IsTableHasVerticalMergedCells(wd_Table))
                                {
                                    // Merged cells are rejected before any change, because the tag
                                    // setup below maps rows and cells one to one.
                                    WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_TableVerticalMergedCells);
                                    return;
                                }

                                if (WordLibrary.IsTableHasHorizontalMergedCells(wd_Table))
                                {
                                    WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_TableHortizontalMergedCells);
                                    return;
                                }

                                //get the table type
                                TableType _TableType = (TableType)Enum.Parse(typeof(TableType), strTableType);

                                //compute the boolean value for the table
                                bool toEngagement = false, toStandAlone = false;
                                switch (strTableAppliesTo)
                                {
                                    case "Both Modules":
                                        toEngagement = true;
                                        toStandAlone = true;
                                        break;
                                    case "Engagement only":
                                        toEngagement = true;
                                        break;
                                    case "Stand Alone only":
                                        toStandAlone = true;
                                        break;
                                }

                                // An already tagged table only has its properties updated; its
                                // bookmarks and rows are left unchanged.
                                if (m_wpTable != null)
                                {
                                    //Only add the custom XML properties.
                                    m_wpTable.Type = _TableType;
                                    m_wpTable.IsPublishToEngagement = toEngagement;
                                    m_wpTable.IsPublishToStandAlone = toStandAlone;
                                    m_wpTable.KnowledgeCoachTag = strKnowledgeCoachTag;
                                }
                                else
                                {
                                    //Remove the custom XML properties if any
                                    BookmarkManager.RemoveBookmarks(wd_Table);

                                    // Old bookmarks are removed first so the hosted bookmarks made
                                    // next do not clash with them. The new table is sized from the
                                    // Word table's current rows and columns.
                                    m_wpTable = Globals.ThisDocument.KTDataAccess.InsertWorkpaperTable(_TableType, wd_Table.Columns.Count, wd_Table.Rows.Count, toEngagement, toStandAlone);

                                    // this will create all Hosted cells, rows and columns for the WpTable
                                    BookmarkManager.CreateHostedBookmarks(m_wpTable, wd_Table, true);

                                    // This will set the Row Type to 'Unknown' until hitting 'Apply Table Tags' button
                                    int cntRows = 0;
                                    // Walks up from the last row and stops at the first row whose
                                    // cell count differs from the column count. Example: 5 rows
                                    // where row 4 has fewer cells gives cntRows 4, so rows 0 to 3
                                    // are set to Unknown.
                                    cntRows = wd_Table.Rows.Count;
                                    for (; cntRows > 0; cntRows--)
                                    {
                                        if (wd_Table.Rows[cntRows].Cells.Count != wd_Table.Columns.Count)
                                            break;
                                    }

                                    for (int i = 0; i < cntRows; i++)
                                    {
                                        // Rows index from zero here, while Word rows index from
                                        // one.
                                        WorkpaperRow _Row = m_wpTable.Rows[i] as WorkpaperRow;
                                        _Row.Type = RowType.Unknown;
                                    }

                                    foreach (WorkpaperRow _Row in m_wpTable.Rows)
                                    {
                                        // Applied to every row, including rows whose type was not
                                        // reset above.
                                        ColumnRowProperties.ApplyCellStyleNew(DataAccessToWord.GetWordRow(_Row), m_wpTable);
                                    }

                                    // convert
                                    TipAssociationConvert.ConvertToTableTip(wd_Table, m_wpTable);


                                    if (DocumentProtectionMultipleEditors.IsUsed)
                                    {
                                        // Editors are added only after the table and its bookmarks
                                        // exist.
                                        DocumentProtectionMultipleEditors.AddEditors(m_wpTable);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex); throw;
                    }
                }
            }
        }

        #endregion //Methods
    }
}

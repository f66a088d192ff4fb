/*
 * Holds the workpaper table, rows, columns and cells captured from a Word selection, and exposes
 * them as the values a cell-properties dialog reads and writes. Initialize must run first, because
 * every other member reads the fields it fills and they stay null until then. The read properties
 * report a value only when all selected cells share one type; they then read the first cell, and
 * otherwise fall back to empty or default values. SaveCellProperties writes the chosen settings to
 * each cell, syncs text between the data layer and Word, and reapplies style, bookmarks and
 * editors, using the taxonomy lookup methods to pick the style. Those lookups query
 * Globals.ThisDocument.KTDataAccess by column type, row type and cell type.
 */
namespace Galdalin.TorreZa.Word.BusinessLogic
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Galdalin.CommonLibrary.Globalization;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary.WindowsInteropServices;
    using Galdalin.TorreZa.Common;
    using Galdalin.TorreZa.CCW;
    using Galdalin.TorreZa.DataAccess;
    using Galdalin.TorreZa.Word.Common;
    using Galdalin.TorreZa.Word.Helper.Messages;
    using Galdalin.TorreZa.Word.UserInterface;
    using Microsoft.Office.Interop.Word;
    using Range = Microsoft.Office.Interop.Word.Range;
    
    /// <summary>
    /// Represents the properties of a cell
    /// </summary>
    internal class CellProperties
    {
        /// <summary>
        /// Set only by Initialize from the snapshot; the per-cell taxonomy lookups index its
        /// Columns by a cell's position in its row.
        /// </summary>
        private WorkpaperTable m_wpTable = null;
        private List<WorkpaperRow> m_wpRows = null;
        private List<WorkpaperColumn> m_wpColumns = null;
        private List<WorkpaperCell> m_wpCells = null;
        /// <summary>
        /// The Word range that was selected at Initialize time; SaveCellProperties compares it with
        /// the live selection before changing anything.
        /// </summary>
        private Microsoft.Office.Interop.Word.Range m_wdRange= null;
        /// <summary>
        /// Initializes a new instance of the CellProperties class.
        /// </summary>
        public CellProperties()
        {
            // The timer scope only traces the call; the constructor sets no state, so the object
            // is unusable until Initialize runs.
            using (FunctionTimer tracer = new FunctionTimer())
            {
            }
        }
        
       /// <summary>
        /// Initializes the cell properties from a selection snapshot.
        /// </summary>
        public void Initialize(SelectionSnapshot snap)
        {
            using (FunctionTimer tracer = new FunctionTimer())
            {
                try
                {
                    // Copies references from the snapshot, so the properties and the save see the
                    // rows, columns and cells exactly as selected at this moment.
                    m_wpTable = snap.WpTable;
                    m_wpRows = snap.WpRows;
                    m_wpColumns = snap.WpColumns;
                    m_wpCells = snap.WpCells;
                    m_wdRange = snap.Selection.Range;
                }
                catch (Exception ex)
                {
                    // Traced and rethrown, so the caller still sees the failure and the fields may
                    // be left partly assigned.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the CellType of the cell
        /// </summary>
        public string CellTypeName
        {
            get
            {
                // A single cell reports its own type; with several, the name is returned only if
                // every cell has the same type.
                if (m_wpCells.Count == 1)
                {
                    return m_wpCells[0].Type.ToString();
                }
                else if (m_wpCells.Count > 1)
                {
                    // Compares neighbouring pairs, which is enough to prove all types are equal;
                    // for types A, A, B the pair at i = 1 differs and the result is empty.
                    for (int i = 0; i < m_wpCells.Count - 1; i++)
                    {
                        if (m_wpCells[i].Type != m_wpCells[i + 1].Type)  
                        {
                            return string.Empty;
                        }
                    }
                    return m_wpCells[0].Type.ToString();
                }
                else
                {
                    // No cells selected also gives an empty name, which every property below
                    // treats as "no common type".
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the enabled state of the cell
        /// </summary>
        public bool CellEnabled
        {
            get
            {
                // Reads only the first cell's flag, so with several cells of one type the dialog
                // shows the first cell's enabled state.
                return CellTypeName != string.Empty && m_wpCells[0].IsEnabled;
            }
        }

        /// <summary>
        /// Returns if the cell should retain value
        /// </summary>
        public bool RetainValue
        {
            get
            {
                // True only when the common type exists and the first cell's retention is YES; a
                // NO value or a mixed selection both give false.
                return CellTypeName != string.Empty && m_wpCells[0].RetainValue == ValueRetention.YES;
            }
        }

        /// <summary>
        /// Returns the action cell takes when reset
        /// </summary>
        public ResetBehavior BehaviorOnReset
        {
            get
            {
                if (CellTypeName != string.Empty)
                {
                    return m_wpCells[0].BehaviorOnReset;
                }
                
                // ORIGINAL is the fallback shown when the cells have no common type.
                return ResetBehavior.ORIGINAL;
            }
        }

        /// <summary>
        /// Returns the cell's default value
        /// </summary>
        public ArrayList DefaultValue
        {
            get
            {  
                ArrayList arr = new ArrayList();
 
                if (CellTypeName != string.Empty)
                {
                    CellType type = m_wpCells[0].Type;

                    // A list association cell keeps its whole ArrayList as the default; the as
                    // cast gives null if the stored value is some other type.
                    if (type == CellType.LISTASSOCIATION)
                    {
                        return m_wpCells[0].DefaultValue as ArrayList;
                    }

                    if (m_wpCells[0].DefaultValue != null)
                    {
                        // Other types store one value, wrapped here as a one-element list of its
                        // string form.
                        arr.Add(m_wpCells[0].DefaultValue.ToString());
                        return arr;
                    }
                }

                // Empty or mixed selections, and cells without a default, still get a list holding
                // one empty string, so callers can read element 0.
                arr.Add("");
                return arr;
            }
        }

        /// <summary>
        /// Returns the cell's list association ID
        /// </summary>
        public string ListAssociationID
        {
            get
            {
                if (CellTypeName != string.Empty)
                {
                    return m_wpCells[0].AssociatedListID;
                }
                else 
                {
                    return "";
                }       
            }
        }

        /// <summary>
        /// Gets the cell types that are valid for a cell
        /// </summary>
        public ArrayList CellTypeList
        {
            get
            {
               
                
                // The allowed types depend on the first selected column and row; with either list
                // empty there is nothing to look up.
                if (m_wpColumns.Count > 0 && m_wpRows.Count > 0)
                {
                    ArrayList types = Globals.ThisDocument.KTDataAccess.GetAvailableCellTypes(m_wpColumns[0].Type, m_wpRows[0].Type, out bool freeEntryAllowed);
                    // The name round-trips through Enum.Parse because it came from the enum's
                    // ToString; free typing space is offered only when the current common type
                    // already is that type.
                    if (CellTypeName != string.Empty && (CellType)Enum.Parse(typeof(CellType), CellTypeName) != CellType.FREETYPINGSPACE)
                    {
                        // ArrayList.Remove drops only the first matching entry and does nothing if
                        // the type is not in the list.
                        types.Remove(CellType.FREETYPINGSPACE);
                    }
                    return types;
                }

                return new ArrayList();
                
            }
        }

        /// <summary>
        /// Gets a list names to be used as a list association
        /// </summary>
        public ArrayList ListAssociationList
        {
            get
            {               
                return Globals.ThisDocument.KTDataAccess.GetAllListNames();
            }
        }

        /// <summary>
        /// Save cell properties
        /// </summary>
        public void SaveCellProperties(string strCellType, bool bEnabled, bool bRetainValue, 
        ResetBehavior eResetBehavior, ArrayList arrDefaultValues, string strListAssociationID)
        {
            using (FunctionTimer tracer = new FunctionTimer())
            {
                // The whole save runs inside one critical-action scope around all cells.
                using (KTCriticalAction crit = new KTCriticalAction())
                {
                    try
                    {
 
                        // The selection must still cover exactly the range from Initialize; if
                        // either its start or its end has moved, an error is shown and no cell is
                        // changed.
                        if (Globals.ThisDocument.ThisApplication.Selection.Range.Start != m_wdRange.Start ||
                            Globals.ThisDocument.ThisApplication.Selection.Range.End != m_wdRange.End)
                        {
                            WordMessageBox.ShowError(global::Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_RangeLost);
                            return;
                        }
                        foreach (WorkpaperCell wpCell in m_wpCells)
                        {
                            Microsoft.Office.Interop.Word.Cell wdCell = DataAccessToWord.GetWordCell(wpCell);
 
                            // Cells with no matching Word cell are skipped entirely, including
                            // style and bookmarks.
                            if (wdCell == null) continue;
                            // Parsed once per cell; an unknown type name throws, which is traced
                            // and rethrown by the catch below.
                            wpCell.Type = (CellType)(System.Enum.Parse(typeof(CellType), strCellType));

                            switch (wpCell.Type)
                            {
                                case CellType.FREEENTRY:
                                case CellType.FREETYPING:
                                case CellType.LISTASSOCIATION:
                                case CellType.PERIODCOVEREDBY:
                                case CellType.PERIODENDINGYEARLY:
                                    // Editable types take every setting from the dialog.
                                    wpCell.IsEnabled = bEnabled;
                                    wpCell.RetainValue = bRetainValue ? ValueRetention.YES : ValueRetention.NO;
                                    wpCell.BehaviorOnReset = eResetBehavior;
                                    wpCell.AssociatedListID = strListAssociationID;

                                    if (wpCell.Type == CellType.LISTASSOCIATION)
                                    {
                                        // A list association keeps the whole list of defaults;
                                        // every other type keeps only the first element, so
                                        // arrDefaultValues needs at least one entry.
                                        wpCell.DefaultValue = arrDefaultValues;
                                    }
                                    else
                                    {
                                        wpCell.DefaultValue = arrDefaultValues[0];
                                    }

                                    if (wpCell.Type == CellType.LISTASSOCIATION ||
                                        wpCell.Type == CellType.PERIODENDINGYEARLY ||
                                        wpCell.Type == CellType.PERIODCOVEREDBY )
                                    {
                                        // For list and period types the data layer value wins and
                                        // is written into the Word cell.
                                        CellValues.SetCellText(wdCell, CellValues.GetCellText(wpCell), 3);
                                    }
                                    else if (wpCell.Type == CellType.FREETYPING || 
                                        wpCell.Type == CellType.FREEENTRY )
                                    {
                                        // For free entry and free typing the direction is
                                        // reversed: the text now in Word is stored into the data
                                        // layer.
                                        CellValues.StoreCellTextInDAL(wpCell, wdCell.Range.Text);
                                    }
                                    break;
                                case CellType.FIXEDTEXT:
                                    // Fixed text takes only the enabled flag; its other settings
                                    // and text are left as they were.
                                    wpCell.IsEnabled = bEnabled;
                                    break;

                                case CellType.NONE:
                                    // A NONE cell keeps the list ID and has its Word text
                                    // rewritten from the data layer; types not listed get no field
                                    // changes but still go through styling below.
                                    wpCell.AssociatedListID = strListAssociationID;
                                    CellValues.SetCellText(wdCell, CellValues.GetCellText(wpCell), 3);
                                    break;
                            }


                            TaxonomyCellChoice taxonomyCellChoice = GetTaxomonyCellChoice(wpCell);
                            TaxonomyCellType taxonomyCellType = GetTaxomonyInfoFromCell(wpCell);

                            // An override style from the taxonomy choice is used when present;
                            // otherwise the default style of the cell's taxonomy type applies, so
                            // a missing choice falls back to the default.
                            if (taxonomyCellChoice == null || string.IsNullOrEmpty(taxonomyCellChoice.OverrideWordStyle))
                            {
                                WordLibrary.SetStyle(wdCell.Range, taxonomyCellType.DefaultWordStyle);
                            }
                            else if (taxonomyCellChoice != null)
                            {
                                WordLibrary.SetStyle(wdCell.Range, taxonomyCellChoice.OverrideWordStyle);
                            }
                            // Bookmarks are rebuilt after the type and text change, then editors
                            // are added only when multiple-editor protection is in use.
                            BookmarkManager.CreateHostedBookmarks(wpCell, wdCell, false);

                            if (DocumentProtectionMultipleEditors.IsUsed)
                            {
                                DocumentProtectionMultipleEditors.AddEditors(wpCell);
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
        }

        /// <summary>
        ///  Gets the TaxonomyCellType based on the cell type.
        /// </summary>
        /// <param name="wpCellType">Current workpaper cell type</param>
        public TaxonomyCellType GetTaxomonyInfoFromCellType(CellType wpCellType)
        {
            using (FunctionTimer tracer = new FunctionTimer())
            {
                try
                {
                    // Uses the first selected row and column, not a specific cell, so it answers
                    // for the selection as a whole.
                    WorkpaperRow wpRow = m_wpRows[0];
                    WorkpaperColumn wpColumn = m_wpColumns[0];

                    // The freeEntryAllowed output is not used by this method.
                    return Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, wpRow.Type, wpCellType, out bool freeEntryAllowed);
                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        ///  Gets the TaxonomyCellType based on the cell.
        /// </summary>
        /// <param name="wpCell">Current workpaper cell</param>
        public TaxonomyCellType GetTaxomonyInfoFromCell(WorkpaperCell wpCell)
        {
            using (FunctionTimer tracer = new FunctionTimer())
            {
                try
                {

                    // The column is found by position: a cell third in its row has index 2, so
                    // Columns[2] is used.
                    WorkpaperRow wpRow = wpCell.Row;
                    // The as cast yields null if that column entry is not a WorkpaperColumn.
                    WorkpaperColumn wpColumn = m_wpTable.Columns[wpRow.Cells.IndexOf(wpCell)] as WorkpaperColumn;
                    return Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, wpRow.Type, wpCell.Type, out bool freeEntryAllowed);

                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get TaxonomyCell Choice
        /// </summary>
        public TaxonomyCellChoice GetTaxomonyCellChoice(WorkpaperCell wpCell)
        {
            using (FunctionTimer tracer = new FunctionTimer())
            {
                try
                {

                    WorkpaperRow wpRow = wpCell.Row;
                    WorkpaperColumn wpColumn = m_wpTable.Columns[wpRow.Cells.IndexOf(wpCell)] as WorkpaperColumn;
                    // Same column lookup as GetTaxomonyInfoFromCell, but returns the taxonomy
                    // choice, which SaveCellProperties allows to be null.
                    return Globals.ThisDocument.KTDataAccess.GetTaxonomyCellChoice(wpColumn.Type, wpRow.Type, wpCell.Type, out bool freeEntryAllowed);

                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

        }
    }
}

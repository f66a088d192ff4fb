/*
 * Classifies the active Word selection once and loads the workpaper records behind it on demand.
 * The constructor resets all state and stores the application's current Selection. It then
 * classifies how the selection relates to tables. Only when the selection touches a table does it
 * classify tagged and untagged table coverage, and only for a single tagged table does it go on to
 * classify column, row and cell coverage. The enum values are fixed at construction, while the
 * workpaper table, columns, rows and cells are fetched through the data-access layer on first
 * property access and cached in fields, so later reads reuse that first result.
 */
using System;
using System.Collections.Generic;
using GaldalinWord = Microsoft.Office.Interop.Word;
using GaldalinWordCommon = Galdalin.TorreZa.Word.Common;

using GaldalinLog = Galdalin.CommonLibrary.Tracing;
using GaldalinDa = Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
   // Note: OverviewSelectionType.OutsideTable must be in sync with TableSelectionType.NoTable.
   // In other words TableSelectionType.NoTable implies OutsideTable and vice versa.
   public class SelectionSnapshot
   {
      #region Fields

      //------------------------
      // State/Category Fields
      //------------------------

      private OverviewSelectionType          m_eOverviewSelectionType;
      /// <summary>
      /// Classification of selected tables that are not tagged. It is set independently of the
      /// tagged classification, so a selection over mixed tables can have both set.
      /// </summary>
      private TableSelectionType             m_eUntaggedTableSelectionType;
      /// <summary>
      /// Classification of tagged tables, as reported by BookmarkManager. The workpaper table
      /// lookup and the column, row and cell classifications only happen when this is
      /// SingleTableEntire or SingleTablePartial.
      /// </summary>
      private TableSelectionType             m_eSTTableSelectionType;
      /// <summary>
      /// Column, row and cell classifications stay at their No* values unless the selection lies
      /// wholly inside a single tagged table.
      /// </summary>
      private ColumnSelectionType            m_eSTColumnSelectionType;
      private RowSelectionType               m_eSTRowSelectionType;
      private CellSelectionType              m_eSTCellSelectionType;

      //---------------------
      // Name/Identity Fields
      //---------------------

      private string m_strTableBookmarkName = string.Empty;

      //-------------
      // Misc Fields
      //-------------

      private GaldalinWord.Selection     m_objSelection;
      /// <summary>
      /// Cached lookup result that may legitimately be null, which is why a separate accessed flag
      /// is kept instead of testing this field for null.
      /// </summary>
      private GaldalinDa.WorkpaperTable  m_WpTable;
      /// <summary>
      /// Set once GetWpTable has run without throwing, so a null table is not looked up again.
      /// </summary>
      private bool                  m_bWpTableAccessed;
      /// <summary>
      /// The lists stay null until first requested. After that they are always non-null, because
      /// failures and selections that do not qualify both yield an empty list.
      /// </summary>
      private List<GaldalinDa.WorkpaperColumn>  m_WpColumns;
      private List<GaldalinDa.WorkpaperRow>     m_WpRows;
      private List<GaldalinDa.WorkpaperCell>    m_WpCells;

      #endregion

      #region Properties

      //------------------------
      // State/Category Fields
      //------------------------

      public OverviewSelectionType OverviewSelectionType
      {
         get { return m_eOverviewSelectionType; }
      }

      public TableSelectionType UntaggedTableSelectionType
      {
         get { return m_eUntaggedTableSelectionType; }
      }

      public TableSelectionType STTableSelectionType
      {
         get { return m_eSTTableSelectionType; }
      }

      public ColumnSelectionType STColumnSelectionType
      {
         get { return m_eSTColumnSelectionType; }
      }

      public RowSelectionType STRowSelectionType
      {
         get { return m_eSTRowSelectionType; }
      }

      public CellSelectionType STCellSelectionType
      {
         get { return m_eSTCellSelectionType; }
      }

      //---------------------
      // Name/Identity Fields
      //---------------------

      public bool HasTaggedTable
      {
         // Reset and CaptureTableSelectionType set the bookmark name to null. After construction
         // this is therefore true only when BookmarkManager.ContainsTaggedTable reported a tagged
         // table.
         get { return TableLevelBookmark != null; }
      }

      /// <summary>
      /// For a selection spanning several tables, this holds only the first tagged bookmark found.
      /// </summary>
      public string TableLevelBookmark
      {
         get { return m_strTableBookmarkName; }
      }

      //-------------
      // Misc Fields
      //-------------

      public GaldalinWord.Selection Selection
      {
         // The Selection object stored at capture time. The lazy Wp* lookups read its Cells when
         // they are first accessed, not at construction.
         get { return m_objSelection; }
      }

      /// <summary>
      /// Runs a data-access query on first read and afterwards returns the cached value, which may
      /// be null.
      /// </summary>
      public GaldalinDa.WorkpaperTable WpTable
      {
         get { return GetWpTable(); }
      }

      /// <summary>
      /// The single-item properties return the first element of the matching list, or null when
      /// that list is empty.
      /// </summary>
      public GaldalinDa.WorkpaperColumn WpColumn
      {
         get { return GetWpColumn(); }
      }

      public List<GaldalinDa.WorkpaperColumn> WpColumns
      {
         get { return GetWpColumns(); }
      }

      public GaldalinDa.WorkpaperRow WpRow
      {
         get { return GetWpRow(); }
      }

      public List<GaldalinDa.WorkpaperRow> WpRows
      {
         get { return GetWpRows(); }
      }

      public GaldalinDa.WorkpaperCell WpCell
      {
         get { return GetWpCell(); }
      }

      public List<GaldalinDa.WorkpaperCell> WpCells
      {
         get { return GetWpCells(); }
      }

      #endregion

      #region Constructors and Destructors

      //-----------------------------
      // Constructor
      //-----------------------------

      public SelectionSnapshot()
      {
         // All classification happens here, so a snapshot reflects the selection at the moment of
         // construction. Seeing a changed selection needs a new instance.
         CaptureCurrentSelection();
      }

      #endregion

      #region Methods

      #region Gets - (SelectionSnapshot Instantiation)

      //-----------------------------
      // Get - Reset
      //-----------------------------

      private void Reset()
      {
         // Returns every field except the overview type to its empty state;
         // CaptureOverviewSelectionType assigns that one on every path right after this call.
         using (new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               m_objSelection             = null;

               m_eUntaggedTableSelectionType   = TableSelectionType.NoTable;
               m_eSTTableSelectionType   = TableSelectionType.NoTable;
               m_eSTColumnSelectionType   = ColumnSelectionType.NoColumn;
               m_eSTRowSelectionType      = RowSelectionType.NoRow;
               m_eSTCellSelectionType     = CellSelectionType.NoCell;

               // HasTaggedTable tests only for null, so this reset is what makes a fresh capture
               // report no tagged table.
               m_strTableBookmarkName     = null;

               // Clearing the flag and the caches makes the lazy getters query again for this
               // capture.
               m_bWpTableAccessed         = false;
               m_WpTable                  = null;
               m_WpColumns                = null;
               m_WpRows                   = null;
               m_WpCells                  = null;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - CaptureCurrentSelection
      //-----------------------------

      private void CaptureCurrentSelection()
      {
         using (new GaldalinLog.FunctionTimer())
         {
            try
            {
               // Sequencing of these particular method calls is IMPORTANT
               Reset();

               // Must be stored before the Capture* calls below, because they all evaluate
               // m_objSelection.
               m_objSelection = Globals.ThisDocument.ThisApplication.Selection;

               // Each step reads state set by the earlier ones. Table classification depends on
               // the overview type, and the column, row and cell steps rely on the bookmark set by
               // CaptureTableSelectionType through HasTaggedTable.
               CaptureOverviewSelectionType();
               // For an OutsideTable selection, the table, column, row and cell types keep the No*
               // values set by Reset, which keeps OutsideTable and NoTable in step.
               if (this.OverviewSelectionType != OverviewSelectionType.OutsideTable)
               {
                  CaptureTableSelectionType();
                  // Only a single tagged table goes further. Multi-table and untagged selections
                  // leave the column, row and cell types at their No* values.
                  if (this.STTableSelectionType == TableSelectionType.SingleTableEntire || this.STTableSelectionType == TableSelectionType.SingleTablePartial)
                  {
                     CaptureColumnSelectionType();
                     CaptureRowSelectionType();
                     CaptureCellSelectionType();
                  }
               }

               // Traces the final classification, one value per line, after all capture steps are
               // done.
               GaldalinLog.GaldalinTrace.WriteLine("OverviewSelectionType  " + OverviewSelectionType.ToString());
               GaldalinLog.GaldalinTrace.WriteLine("HasTaggedTable         " + HasTaggedTable.ToString());
               GaldalinLog.GaldalinTrace.WriteLine("STTableSelectionType   " + STTableSelectionType.ToString());
               GaldalinLog.GaldalinTrace.WriteLine("STColumnSelectionType  " + STColumnSelectionType.ToString());
               GaldalinLog.GaldalinTrace.WriteLine("STRowSelectionType     " + STRowSelectionType.ToString());
               GaldalinLog.GaldalinTrace.WriteLine("STCellSelectionType    " + STCellSelectionType.ToString());
               GaldalinLog.GaldalinTrace.WriteLine("UntaggedTableSelection " + UntaggedTableSelectionType.ToString());
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }

      }

      //-----------------------------
      // Get - CaptureOverviewSelectionType
      //-----------------------------

      private void CaptureOverviewSelectionType()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               // NoSelection is only a starting value; every branch below replaces it with one of
               // the other four types.
               m_eOverviewSelectionType = OverviewSelectionType.NoSelection;

               // The checks run from broadest to narrowest: multiple tables wins over
               // inside-table, and a selection touching one table without lying within it becomes
               // InsideAndOutsideTable.
               if (GaldalinWordCommon.WordSelectionEval.IsAnyTableSelected(m_objSelection) == true)
               {
                  if (GaldalinWordCommon.WordSelectionEval.IsMultipleTableSelected(m_objSelection) == true)
                  {
                     m_eOverviewSelectionType = OverviewSelectionType.MultipleTables;
                  }
                  else if (GaldalinWordCommon.WordSelectionEval.IsSelectionWithinTable(m_objSelection) == true)
                  {
                     m_eOverviewSelectionType = OverviewSelectionType.InsideTable;
                  }
                  else
                  {
                     m_eOverviewSelectionType = OverviewSelectionType.InsideAndOutsideTable;
                  }
               }
               else
               {
                  // No table is touched at all, which later keeps every table-level type at its
                  // No* value.
                  m_eOverviewSelectionType = OverviewSelectionType.OutsideTable;
               }
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------------
      // Get - CaptureTableSelectionType
      //-----------------------------------

      private void CaptureTableSelectionType()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               // Cleared again so this method classifies from scratch, whatever ran before.
               m_strTableBookmarkName     = null;
               m_eSTTableSelectionType    = TableSelectionType.NoTable;
               m_eUntaggedTableSelectionType    = TableSelectionType.NoTable;

               // The count decides the branch: more than one table, exactly one, or zero. Zero
               // leaves both table types at NoTable.
               int nSelectedTableCount = m_objSelection.Tables.Count;

               if (nSelectedTableCount > 1)
               {
                  // Example: 3 selected tables with 1 tagged give 1 tagged and 2 untagged, so both
                  // the tagged and the untagged types become MultiTablesPartialOrEntire.
                  int nTaggedTableCount = BookmarkManager.CountTaggedTables(m_objSelection);
                  int nNonTaggedTableCount = nSelectedTableCount - nTaggedTableCount;

                  if (nTaggedTableCount > 0)
                  {
                     m_eSTTableSelectionType = TableSelectionType.MultiTablesPartialOrEntire;

                     string strFirstBookmark = string.Empty;

                     // Although, we probably don't support multiple tables, we may yet in the future.
                     // Therefore, let's just pick out the first bookmark and capture it.
      
                     if (BookmarkManager.ContainsTaggedTable(m_objSelection, out strFirstBookmark) == true)
                     {
                        m_strTableBookmarkName = strFirstBookmark;
                     }
                  }
                  // Evaluated independently of the tagged check, so a selection mixing tagged and
                  // untagged tables sets both types.
                  if (nNonTaggedTableCount > 0)
                  {
                     m_eUntaggedTableSelectionType = TableSelectionType.MultiTablesPartialOrEntire;
                  }
               }
               else if (nSelectedTableCount == 1)
               {
                  string strBookmark = string.Empty;

                  // A tagged single table fills the tagged type and the bookmark. An untagged one
                  // fills only the untagged type, so HasTaggedTable stays false.
                  if (BookmarkManager.ContainsTaggedTable(m_objSelection, out strBookmark) == true)
                  {
                     m_strTableBookmarkName = strBookmark;

                     // Entire versus partial is decided by the same WordSelectionEval test in both
                     // branches.
                     if (GaldalinWordCommon.WordSelectionEval.IsEntireTableSelected(m_objSelection))
                        m_eSTTableSelectionType = TableSelectionType.SingleTableEntire;
                     else
                        m_eSTTableSelectionType = TableSelectionType.SingleTablePartial;
                  }
                  else
                  {
                     if (GaldalinWordCommon.WordSelectionEval.IsEntireTableSelected(m_objSelection))
                        m_eUntaggedTableSelectionType = TableSelectionType.SingleTableEntire;
                     else
                        m_eUntaggedTableSelectionType = TableSelectionType.SingleTablePartial;
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - CaptureColumnSelectionType
      //-----------------------------

      private void CaptureColumnSelectionType()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               // Set to NoColumn first, so an early return still leaves a defined value.
               m_eSTColumnSelectionType = ColumnSelectionType.NoColumn;

               // Requires the selection to lie wholly within the tagged table, so a single tagged
               // table reached with InsideAndOutsideTable keeps NoColumn. The row and cell methods
               // apply the same guard.
               if (HasTaggedTable == false || OverviewSelectionType != OverviewSelectionType.InsideTable)
                  return;

               // Order matters. Any hit on the multiple-column test counts as MultiColumnsEntire;
               // then the single entire and single partial tests run, and whatever falls through
               // all three is MultiColumnsPartial.
               if (GaldalinWordCommon.WordSelectionEval.IsMultipleColumnSelected(m_objSelection))
               {
                  m_eSTColumnSelectionType = ColumnSelectionType.MultiColumnsEntire;
               }
               else if (GaldalinWordCommon.WordSelectionEval.IsSingleEntireColumnSelection(m_objSelection))
               {
                  m_eSTColumnSelectionType = ColumnSelectionType.SingleColumnEntire;
               }
               else if (GaldalinWordCommon.WordSelectionEval.IsSinglePartialColumnSelection(m_objSelection))
               {
                  m_eSTColumnSelectionType = ColumnSelectionType.SingleColumnPartial;
               }
               else
               {
                  m_eSTColumnSelectionType = ColumnSelectionType.MultiColumnsPartial;
               }
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - CaptureRowSelectionType
      //-----------------------------

      private void CaptureRowSelectionType()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               m_eSTRowSelectionType = RowSelectionType.NoRow;

               if (HasTaggedTable == false || m_eOverviewSelectionType != OverviewSelectionType.InsideTable)
                  return;

               // Either the selection lies within a single row or it spans multiple rows.
               if (GaldalinWordCommon.WordSelectionEval.IsSelectionWithinRow(m_objSelection) == true)
               {
                  // Within one row, the entire-row test decides between the two single-row values.
                  if (GaldalinWordCommon.WordSelectionEval.IsSingleEntireRowSelection(m_objSelection))
                  {
                     m_eSTRowSelectionType = RowSelectionType.SingleRowEntire;
                  }
                  else
                  {
                     m_eSTRowSelectionType = RowSelectionType.SingleRowPartial;
                  }
               }
               else if (GaldalinWordCommon.WordSelectionEval.IsMultipleRowSelected(m_objSelection))
               {
                  // For a selection spanning rows, a hit on IsMultipleRowSelected counts as whole
                  // rows, and anything else spanning rows is MultiRowsPartial.
                  m_eSTRowSelectionType = RowSelectionType.MultiRowsEntire;
               }
               else 
               {
                  m_eSTRowSelectionType = RowSelectionType.MultiRowsPartial;
               }
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }      

      //-----------------------------
      // Get - CaptureCellSelectionType
      //-----------------------------

      private void CaptureCellSelectionType()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               m_eSTCellSelectionType = CellSelectionType.NoCell;

               if (HasTaggedTable == false || OverviewSelectionType != OverviewSelectionType.InsideTable)
                  return;

               // A selection spanning more than one cell is MultiCells, with no entire-or-partial
               // distinction, unlike columns and rows.
               if (GaldalinWordCommon.WordSelectionEval.IsSelectionWithinCell(m_objSelection) == true)
               {
                  if (GaldalinWordCommon.WordSelectionEval.IsSingleEntireCellSelection(m_objSelection))
                  {
                     m_eSTCellSelectionType = CellSelectionType.SingleCellEntire;
                  }
                  else
                  {
                     m_eSTCellSelectionType = CellSelectionType.SingleCellPartial;
                  }
               }
               else
               {
                  m_eSTCellSelectionType = CellSelectionType.MultiCells;
               }
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - GetWpTable
      //-----------------------------

      private GaldalinDa.WorkpaperTable GetWpTable()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               // The accessed flag, not a null check, guards the lookup, so a table that resolves
               // to null is cached too. If the lookup throws, the flag stays false and the next
               // access tries again.
               if (m_bWpTableAccessed == false)
               {
                  // Only single tagged tables have a bookmark to resolve; all other table types
                  // leave m_WpTable null.
                  switch (this.STTableSelectionType)
                  {
                     case TableSelectionType.SingleTablePartial:
                     case TableSelectionType.SingleTableEntire:
                     // The bookmark name is parsed as a Guid. A name not in Guid format makes the
                     // Guid constructor throw, and that exception is logged and rethrown.
                     m_WpTable = Globals.ThisDocument.KTDataAccess.GetWorkpaperTable(new Guid(this.TableLevelBookmark));
                     break;
                  }

                  m_bWpTableAccessed = true;
               }
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
            return m_WpTable;
         }
      }

      //-----------------------------
      // Get - GetWpColumn
      //-----------------------------

      private GaldalinDa.WorkpaperColumn GetWpColumn()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               GaldalinDa.WorkpaperColumn dbColumn = null;
               // WpColumns always returns a list, so Count can be read directly; the first column
               // stands for the selection.
               if (this.WpColumns.Count > 0)
               {
                  dbColumn = WpColumns[0];
               }
               return dbColumn;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }


      //-----------------------------
      // Get - GetWpColumns
      //-----------------------------

      private List<GaldalinDa.WorkpaperColumn> GetWpColumns()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               if (m_WpColumns == null)
               {
                  // Columns are looked up only when the selection lies wholly within a table;
                  // every other overview type gets an empty list.
                  if (this.OverviewSelectionType == OverviewSelectionType.InsideTable)
                  {
                     try
                     {
                        // WpTable is null here when the surrounding table is untagged, and the
                        // value is passed on unchanged.
                        m_WpColumns = WordToDataAccess.GetWorkpaperColumns(this.Selection.Cells, this.WpTable);
                     }
                     catch (Exception ex)
                     {
                        GaldalinLog.GaldalinTrace.WriteException(ex);
                        // A failed lookup is logged and replaced by an empty list, so the property
                        // does not throw and the lookup is not retried for this snapshot.
                        m_WpColumns = new List<GaldalinDa.WorkpaperColumn>();
                     }
                  }
                  else
                  {
                     m_WpColumns = new List<GaldalinDa.WorkpaperColumn>();
                  }

                  // Logged once, when the list is first built.
                  GaldalinLog.GaldalinTrace.WriteLine(1u, "WpColumns: count=" + m_WpColumns.Count);
               }
               return m_WpColumns;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - GetWpRow
      //-----------------------------

      private GaldalinDa.WorkpaperRow GetWpRow()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               GaldalinDa.WorkpaperRow dbRow = null;
               if (this.WpRows.Count > 0)
               {
                  dbRow = WpRows[0];
               }
               return dbRow;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }


      //-----------------------------
      // Get - GetWpRows
      //-----------------------------

      private List<GaldalinDa.WorkpaperRow> GetWpRows()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               if (m_WpRows == null)
               {
                  // Rows are gated on a resolved workpaper table rather than on the overview type.
                  // They can therefore also load when a single tagged table is selected together
                  // with text outside it.
                  if (this.WpTable != null)
                  {
                     try
                     {
                        // Failures fall back to an empty cached list, as they do for columns and
                        // cells.
                        m_WpRows = WordToDataAccess.GetWorkpaperRows(this.Selection.Cells, this.WpTable);
                     }
                     catch (Exception ex)
                     {
                        GaldalinLog.GaldalinTrace.WriteException(ex);
                        m_WpRows = new List<GaldalinDa.WorkpaperRow>();
                     }
                  }
                  else
                  {
                     m_WpRows = new List<GaldalinDa.WorkpaperRow>();
                  }

                  GaldalinLog.GaldalinTrace.WriteLine(1u, "WpRows: count=" + m_WpRows.Count);
               }
               return m_WpRows;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - GetWpCell
      //-----------------------------

      private GaldalinDa.WorkpaperCell GetWpCell()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               GaldalinDa.WorkpaperCell dbCell = null;
               if (this.WpCells.Count > 0)
               {
                  dbCell = WpCells[0];
               }
               return dbCell;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      //-----------------------------
      // Get - GetWpCells
      //-----------------------------

      private List<GaldalinDa.WorkpaperCell> GetWpCells()
      {
         using (GaldalinLog.FunctionTimer log = new GaldalinLog.FunctionTimer(4u))
         {
            try
            {
               if (m_WpCells == null)
               {
                  // Follows the same rules as GetWpColumns: only InsideTable selections are looked
                  // up, and failures turn into an empty cached list.
                  if (this.OverviewSelectionType == OverviewSelectionType.InsideTable)
                  {
                     try
                     {
                        m_WpCells = WordToDataAccess.GetWorkpaperCells(this.Selection.Cells, this.WpTable);
                     }
                     catch (Exception ex)
                     {
                        GaldalinLog.GaldalinTrace.WriteException(ex);
                        m_WpCells = new List<GaldalinDa.WorkpaperCell>();
                     }
                  }
                  else
                  {
                     m_WpCells = new List<GaldalinDa.WorkpaperCell>();
                  }

                  GaldalinLog.GaldalinTrace.WriteLine(1u, "WpCells: count=" + m_WpCells.Count);
               }
               return m_WpCells;
            }
            catch (Exception ex)
            {
               GaldalinLog.GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      #endregion


      #endregion
   }
}

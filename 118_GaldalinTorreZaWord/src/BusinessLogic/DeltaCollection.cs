/*
 * Holds the customization deltas found for Word tables, rows and cells, and tracks one of them as
 * the current item for step-by-step navigation in the open document. Lookups by a Word table, row
 * or cell scan the list and match on the object's range, returning the first delta of that kind.
 * MovePrevious and MoveNext shift the current item by list position and then select it in Word, so
 * the order set by the two sort methods decides the navigation order. The class is its own
 * comparer: each sort method stores a mode in a field and then sorts with this instance, and
 * Compare reads that mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Dialogs;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Implements IComparer&lt;BaseDelta&gt; so that Sort(this) can order the list by the mode held
    /// in m_iSortType.
    /// </summary>
    internal class DeltaCollection : BaseDeltaList, IComparer<BaseDelta>
    {
        #region Member Variable
        /// <summary>
        /// Delta that navigation and selection work from; null means nothing is current, and the
        /// next MoveNext or MovePrevious then starts at the first or last item.
        /// </summary>
        private BaseDelta m_objCurrent = null;
        /// <summary>
        /// Sort mode read by Compare: 1 orders row deltas by AbsolutePositionIndex, 2 by Word row
        /// index. It starts at -1, which no case in Compare handles, so every pair compares equal
        /// until a sort method sets it, and it keeps its last value after sorting.
        /// </summary>
        private int m_iSortType = -1;
        #endregion

        #region Constructor
        public DeltaCollection(IObjectCreator objCreator)
            : base(objCreator)
        {
        }
        #endregion

        #region Public Method
        /// <summary>
        /// The indexers keyed by Word objects delegate to the Get...Delta scans and return null
        /// when no delta of that kind matches or the scan throws.
        /// </summary>
        public BaseDelta this[Row wdRow]
        {
            get
            {
                return this.GetRowDelta(wdRow);
            }
        }

        public BaseDelta this[Table wdTable]
        {
            get
            {
                return this.GetTableDelta(wdTable);
            }
        }

        public BaseDelta this[Cell wdCell]
        {
            get
            {
                return this.GetCellDelta(wdCell);
            }
        }

        /// <summary>
        /// Scans in list order and returns the first cell delta whose Word cell range compares
        /// equal to the given cell's range, skipping deltas whose WordCell is null. Any exception,
        /// such as one raised while reading a range from Word, is traced and the result is null, so
        /// callers get the same answer as for no match.
        /// </summary>
        private CustomizedCellDelta GetCellDelta(Cell objCell)
        {
            try
            {
                foreach (BaseDelta objDelta in this)
                {
                    if (objDelta is CustomizedCellDelta)
                    {
                        CustomizedCellDelta objCellDelta = objDelta as CustomizedCellDelta;
                        if (objCellDelta.WordCell != null && WordLibrary.CompareRange(objCell.Range, objCellDelta.WordCell.Range))
                        {
                            return objCellDelta;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetCellDelta, for table deltas compared on the whole table range.
        /// </summary>
        private CustomizedTableDelta GetTableDelta(Table objTable)
        {
            try
            {
                foreach (BaseDelta objDelta in this)
                {
                    if (objDelta is CustomizedTableDelta)
                    {
                        CustomizedTableDelta objTableDelta = objDelta as CustomizedTableDelta;
                        if (objTableDelta.WordTable != null && WordLibrary.CompareRange(objTable.Range, objTableDelta.WordTable.Range))
                        {
                            return objTableDelta;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Same scan for row deltas; HasCustomization(Row) repeats this test but only reports
        /// whether a match exists.
        /// </summary>
        private CustomizedRowDelta GetRowDelta(Row objRow)
        {
            try
            {
                foreach (BaseDelta objDelta in this)
                {
                    if (objDelta is CustomizedRowDelta)
                    {
                        CustomizedRowDelta objRowDelta = objDelta as CustomizedRowDelta;
                        if (objRowDelta.WordRow != null && WordLibrary.CompareRange(objRow.Range, objRowDelta.WordRow.Range))
                        {
                            return objRowDelta;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Sets mode 1 before calling Sort, since Compare reads the field on every comparison.
        /// </summary>
        public void SortByRowAbsolutePosition()
        {
            try
            {
                this.m_iSortType = 1;
                this.Sort(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Mode 2 orders row deltas by the Index of their Word rows, read from Word during the
        /// sort.
        /// </summary>
        public void SortByRowWordPosition()
        {
            try
            {
                this.m_iSortType = 2;
                this.Sort(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Public Properties
        public BaseDelta Current
        {
            get
            {
                return this.m_objCurrent;
            }
            set
            {
                this.m_objCurrent = value;
            }
        }
        #endregion

        #region Overrided Method
        /// <summary>
        /// Removes the delta only if present and reports whether it did; the cast makes the call
        /// bind to List&lt;BaseDelta&gt;.Remove rather than to this method. An exception is traced
        /// and gives false.
        /// </summary>
        public bool Remove(BaseDelta objDelta)
        {
            try
            {
                if (this.Contains(objDelta))
                {
                    ((List<BaseDelta>)this).Remove(objDelta);
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Steps the current item one place toward the start of the list. With no current item it
        /// starts at the last element; at index 0 it stays on the first element and, when asked,
        /// warns that the start was reached; a current item no longer in the list is cleared. For
        /// example, with three items and the current at index 1, iPreIndex becomes 0 and the first
        /// item becomes current.
        /// </summary>
        public BaseDelta MovePrevious(Boolean bShowMessage)
        {
            try
            {
                if (this.m_objCurrent == null)
                {
                    if (this.Count > 0)
                    {
                        this.m_objCurrent = this[this.Count - 1];
                    }
                }
                else if (this.Contains(this.m_objCurrent))
                {
                    int iPreIndex = this.IndexOf(this.m_objCurrent);
                    iPreIndex--;
                    this.m_objCurrent = null;
                    if (iPreIndex >= 0)
                    {
                        this.m_objCurrent = this[iPreIndex];
                    }
                    else if (this.Count > 0)
                    {
                        // Clamped at the first element rather than wrapping around to the end.
                        this.m_objCurrent = this[0];
                        if (bShowMessage)
                        {
                            WordMessageBox.Show(Galdalin_TorreZa_Word_MessageResources.Msg_CustomizationNavigation_ReachedFirst, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    // A current delta that was removed from the list has no position, so
                    // navigation resets and the next call starts again from an end.
                    this.m_objCurrent = null;
                }
                // Selects the new current item, or nothing if it is null, and passes false so the
                // window is not scrolled to it.
                this.SelectInWordDocument(false);
                return this.m_objCurrent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Any failure returns null after tracing; Current keeps whatever value it held
                // when the exception was raised.
                return null;
            }
        }

        /// <summary>
        /// Mirror of MovePrevious toward the end of the list: with no current item it starts at
        /// index 0, and past the last element it stays on the last one and can show the
        /// reached-last warning. Example: with three items and the current at index 2, iPreIndex
        /// becomes 3, which is not below Count, so the item at index 2 stays current.
        /// </summary>
        public BaseDelta MoveNext(Boolean bShowMessage)
        {
            try
            {
                if (this.m_objCurrent == null)
                {
                    if (this.Count > 0)
                    {
                        this.m_objCurrent = this[0];
                    }
                }
                else if (this.Contains(this.m_objCurrent))
                {
                    int iPreIndex = this.IndexOf(this.m_objCurrent);
                    iPreIndex++;
                    this.m_objCurrent = null;
                    if (iPreIndex < this.Count)
                    {
                        this.m_objCurrent = this[iPreIndex];
                    }
                    else if (this.Count > 0)
                    {
                        this.m_objCurrent = this[this.Count - 1];
                        if (bShowMessage)
                        {
                            WordMessageBox.Show(Galdalin_TorreZa_Word_MessageResources.Msg_CustomizationNavigation_ReachedLast, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    this.m_objCurrent = null;
                }
                this.SelectInWordDocument(false);
                return this.m_objCurrent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }
        #endregion

        #region Hepler Method
        /// <summary>
        /// Selects the Word cell, row or table behind the current delta and keeps its range for
        /// scrolling. The three type checks run in cell, row, table order and each one that matches
        /// overwrites objSelectedRange. Nothing is selected when the current item is null or its
        /// Word object is null.
        /// </summary>
        public void SelectInWordDocument(Boolean bScrollToView)
        {
            try
            {
                Range objSelectedRange = null;
                if (this.m_objCurrent != null)
                {
                    if (this.m_objCurrent is CustomizedCellDelta)
                    {
                        if ((this.m_objCurrent as CustomizedCellDelta).WordCell != null)
                        {
                            (this.m_objCurrent as CustomizedCellDelta).WordCell.Select();
                            objSelectedRange = (this.m_objCurrent as CustomizedCellDelta).WordCell.Range;
                        }
                    }

                    if (this.m_objCurrent is CustomizedRowDelta)
                    {
                        if ((this.m_objCurrent as CustomizedRowDelta).WordRow != null)
                        {
                            (this.m_objCurrent as CustomizedRowDelta).WordRow.Select();
                            objSelectedRange = (this.m_objCurrent as CustomizedRowDelta).WordRow.Range;
                        }
                    }

                    if (this.m_objCurrent is CustomizedTableDelta)
                    {
                        if ((this.m_objCurrent as CustomizedTableDelta).WordTable != null)
                        {
                            (this.m_objCurrent as CustomizedTableDelta).WordTable.Select();
                            objSelectedRange = (this.m_objCurrent as CustomizedTableDelta).WordTable.Range;
                        }
                    }
                }
                // Scrolling needs a range, so it is skipped when nothing was selected; true is
                // passed as Word's Start argument to ScrollIntoView.
                if (bScrollToView)
                {
                    if (objSelectedRange != null)
                    {
                        object oStart = true;
                        Globals.ThisDocument.ActiveWindow.ScrollIntoView(objSelectedRange, ref oStart);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Points Current at the delta matching the given Word object, or clears it when none
        /// matches; nothing is selected in Word.
        /// </summary>
        public void SetCurrentFromSelection(Table wdTable)
        {
            this.m_objCurrent = this[wdTable];
        }
        public void SetCurrentFromSelection(Row wdRow)
        {
            this.m_objCurrent = this[wdRow];
        }
        public void SetCurrentFromSelection(Cell wdCell)
        {
            this.m_objCurrent = this[wdCell];
        }
        #endregion

        #region Inquiry
        /// <summary>
        /// True if any row in the collection has a matching row delta. Word collections are
        /// 1-based, so the loop runs from 1 to Count inclusive; a null collection or an exception
        /// gives false.
        /// </summary>
        public Boolean HasCustomization(Rows wdRows)
        {
            try
            {
                if (wdRows == null)
                {
                    return false;
                }
                for (int i = 1; i <= wdRows.Count; i++)
                {
                    Row wdRow = wdRows[i];
                    if (this.HasCustomization(wdRow))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Same range test as GetRowDelta, returning only whether a row delta matches.
        /// </summary>
        public Boolean HasCustomization(Row objRow)
        {
            try
            {
                foreach (BaseDelta objDelta in this)
                {
                    if (objDelta is CustomizedRowDelta)
                    {
                        CustomizedRowDelta objRowDelta = objDelta as CustomizedRowDelta;
                        if (objRowDelta.WordRow != null && WordLibrary.CompareRange(objRow.Range, objRowDelta.WordRow.Range))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Tests every table against every table delta and stops at the first match, so the work
        /// grows with tables times deltas; null input or an exception gives false.
        /// </summary>
        public Boolean HasCustomization(Tables wdTables)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    if (wdTables == null)
                    {
                        return false;
                    }
                    foreach (Table wdTable in wdTables)
                    {
                        foreach (BaseDelta objDelta in this)
                        {
                            if (objDelta is CustomizedTableDelta)
                            {
                                CustomizedTableDelta objTableDelta = objDelta as CustomizedTableDelta;
                                if (objTableDelta.WordTable != null && WordLibrary.CompareRange(wdTable.Range, objTableDelta.WordTable.Range))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Comparer used by Sort; m_iSortType chooses the key. Example in mode 1: row deltas with
        /// AbsolutePositionIndex 4 and 7 give a negative result, putting 4 first. In mode 2 both
        /// Word rows must be non-null, otherwise the pair falls through to the shared result below.
        /// </summary>
        public Int32 Compare(BaseDelta objBaseDeltaX, BaseDelta objBaseDeltaY)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    switch (this.m_iSortType)
                    {
                        case 1:
                            if (objBaseDeltaX is CustomizedRowDelta && objBaseDeltaY is CustomizedRowDelta)
                            {
                                return ((CustomizedRowDelta)objBaseDeltaX).AbsolutePositionIndex.CompareTo(((CustomizedRowDelta)objBaseDeltaY).AbsolutePositionIndex);
                            }
                            break;

                        case 2:
                            if (objBaseDeltaX is CustomizedRowDelta && objBaseDeltaY is CustomizedRowDelta)
                            {
                                if (((CustomizedRowDelta)objBaseDeltaX).WordRow != null && ((CustomizedRowDelta)objBaseDeltaY).WordRow != null)
                                {
                                    return ((CustomizedRowDelta)objBaseDeltaX).WordRow.Index.CompareTo(((CustomizedRowDelta)objBaseDeltaY).WordRow.Index);
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Pairs that are not both row deltas, rows with no Word row, or an unknown mode
                // all compare as equal, so the order of such items is not guaranteed.
                return 0;
            }
        }
        #endregion
    }
}

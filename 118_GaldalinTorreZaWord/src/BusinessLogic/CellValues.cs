/*
 * Keeps workpaper cells in the data layer and their Word table cells in step, and drives tab
 * navigation and answer resets between them. GetCellText builds the display string for a cell from
 * its type and value. RefreshContentsOfWordCell writes that string into the Word cell through
 * SetCellText and, when the text changed, clears Word's undo stack either at once or after a
 * shared count of changed cells. StoreOrRefreshCellText and StoreCellTextInDAL work the other way,
 * copying typed bookmark text into the cell value. The reset methods change only data values, so
 * callers such as ResetAnswerInFloaties follow them with a refresh; bulk work switches Word
 * settings off through disposable helpers that restore them when the using block ends.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.DataAccess;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper;
using Galdalin.TorreZa.Word.Helper.Custom;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Holds no state apart from the undo counter below. Most methods wrap their work in a
    /// FunctionTimer and log any exception through GaldalinTrace before rethrowing it, so callers
    /// still see every failure.
    /// </summary>
    static class CellValues
    {
        const int MAX_CELLS_REFRESHED_WITHOUT_UNDO_CLEAR = 5;
        /// <summary>
        /// Counts changed cells since the last undo clear triggered by RefreshContentsOfWordCell
        /// with a nonzero defer value. Because it is static, the count carries over between calls
        /// and between cells, and it returns to zero whenever that method clears the undo stack.
        /// </summary>
        static int m_nCellsRefreshedSinceUndoClear = 0;

        public static string GetCellText(WorkpaperCell wpCell)
        {
            // Dispatches on cell type to one formatter that appends into sbText, then normalises
            // the result. FormulatedNumber, TickMark and None are not formatted here, so they
            // leave the builder empty and give an empty string.
            using (FunctionTimer functionTimer = new FunctionTimer(4u))
            {
                try
                {
                    StringBuilder sbText = new StringBuilder();
                    switch (wpCell.Type)
                    {
                        case CellType.WholeNumber:
                        case CellType.PlainText:
                            FormatTextFieldText(wpCell, ref sbText);
                            break;
                        case CellType.DropdownList:       // The others; checkbox and radio button are handled the same at this time.
                        case CellType.RadioButton:
                        case CellType.CheckboxList:
                            FormatFloatieFieldText(wpCell, ref sbText);
                            break;
                        case CellType.SignOff:
                            FormatSignoffFieldText(wpCell, ref sbText);
                            break;
                        case CellType.None:
                            break;
                    }
                    // Trailing line breaks are stripped only when there is non-whitespace text. A
                    // string of only spaces, such as the single space a cleared sign-off appends,
                    // skips this branch and is returned untrimmed.
                    if (sbText.ToString().Trim().Length > 0)
                        sbText = new StringBuilder(WordLibrary.RemoveLastLineBreaks(sbText.ToString().Trim()));
                    // Sign-off entries each end with ", ", and after Trim the last one becomes a
                    // bare comma, which this step removes. Example: "\nAB d1, \nCD d2, " trims to
                    // "AB d1, \nCD d2," and leaves here as "AB d1, \nCD d2".
                    if (sbText.ToString().EndsWith(","))
                        sbText = sbText.Remove(sbText.Length - 1, 1);
                    return sbText.ToString();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Appends the value's string form for plain text and whole number cells. A null value
        /// leaves the builder unchanged, so the Word cell ends up empty.
        /// </summary>
        static void FormatTextFieldText(WorkpaperCell wpCell, ref StringBuilder sbText)
        {
            try
            {
                if (wpCell.Value != null)
                    sbText.Append(wpCell.Value.ToString());
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Handles the list-style cells. Checkbox lists go to FormatCheckboxFieldText. Radio
        /// buttons and dropdowns show their single chosen value, or the choose-an-item prompt from
        /// the message resources when the value is null or empty. That prompt text is what gets
        /// written into the Word cell.
        /// </summary>
        static void FormatFloatieFieldText(WorkpaperCell wpCell, ref StringBuilder sbText)
        {
            try
            {
                if (wpCell.Type == CellType.CheckboxList)
                {
                    FormatCheckboxFieldText(wpCell, ref sbText);
                }
                else if (wpCell.Type == CellType.RadioButton || wpCell.Type == CellType.DropdownList)
                {
                    if (wpCell.Value != null && wpCell.Value.ToString() != "") sbText.Append(wpCell.Value.ToString());
                    else sbText.Append(Galdalin_TorreZa_Word_MessageResources.Msg_Floatie_ChooseAnItem);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Writes each selected checkbox item on its own line, with a newline before every item
        /// after the first, so items A, B, C give "A\nB\nC". A value that is not an ArrayList, is
        /// null, or is empty produces the choose-all-that-apply prompt instead.
        /// </summary>
        static void FormatCheckboxFieldText(WorkpaperCell wpCell, ref StringBuilder sbText)
        {
            try
            {
                ArrayList al = wpCell.Value as ArrayList;
                if (al != null && al.Count != 0)
                {
                    for (int i = 0; i < al.Count; i++)
                    {
                        if (i == 0) sbText.AppendFormat("{0}", al[i].ToString());
                        else sbText.AppendFormat("\n{0}", al[i].ToString());
                    }
                }
                else sbText.Append(Galdalin_TorreZa_Word_MessageResources.Msg_Floatie_ChooseAllThatApply);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        static void FormatSignoffFieldText(WorkpaperCell wpCell, ref StringBuilder sbText)
        {
            try
            {
                // Each WorkpaperSignoff in the list adds one entry, chosen in priority order: a
                // cleared sign-off, then an N/A mark, then a normal sign-off. Dates are converted
                // to local time and formatted with the current culture's short date pattern, but
                // only when the SignoffOptions flags ask for them. Items that are not sign-offs,
                // and a value that is not a list, add nothing.
                ArrayList arrSignoffs = wpCell.Value as ArrayList;
                string strDTFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                if (arrSignoffs != null)
                {
                    for (int i = 0; i < arrSignoffs.Count; i++)
                    {
                        WorkpaperSignoff wpSignoff = arrSignoffs[i] as WorkpaperSignoff;
                        if (wpSignoff != null)
                        {
                            // A non-empty ClearBy wins over any N/A or sign-off data on the same
                            // entry and adds only a space, with no initials or date.
                            if (!string.IsNullOrEmpty(wpSignoff.ClearBy))
                                sbText.Append(" ");
                            else if (wpSignoff.MarkedNABy.ToString() != string.Empty)
                            {
                                // An N/A entry starts on a new line with either the marker's
                                // initials or the literal "N/A". It then takes a space and the
                                // date if ShowDateWithNAMark is set. Either way it ends with ", ",
                                // the separator GetCellText strips from the last entry.
                                if (SignoffOptions.ShowUserInitialsWithNAMark) sbText.Append("\n" + wpSignoff.MarkedNABy);
                                else sbText.Append("\n" + "N/A");
                                if (SignoffOptions.ShowDateWithNAMark) sbText.AppendFormat(" {0}, ", wpSignoff.MarkedNADT.ToLocalTime().ToString(strDTFormat));
                                else sbText.Append(", ");
                            }
                            // i.e. show initials, show dates
                            else if (SignoffOptions.ShowDateWithUserInitials) sbText.AppendFormat("\n{0} {1}, ", wpSignoff.SignoffBy, wpSignoff.SignoffDT.ToLocalTime().ToString(strDTFormat));
                            // i.e. show initials, hide dates
                            else sbText.AppendFormat("\n{0}, ", wpSignoff.SignoffBy);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Decides which way to sync one cell. An enabled plain text or whole number cell counts as
        /// user-edited: its bookmark text is copied into the data layer and Word is left alone, and
        /// with a null bookmark nothing is stored but the refresh is still skipped. A formulated
        /// number is never touched. A disabled text cell, a tick mark and every other type are
        /// rewritten from the data layer. A null cell does nothing.
        /// </summary>
        public static void StoreOrRefreshCellText(WorkpaperCell wpCell, Bookmark wdBkmkCell)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (wpCell != null)
                    {
                        bool bRefresh = true;
                        switch (wpCell.Type)
                        {
                            case CellType.WholeNumber:
                            case CellType.PlainText:
                                if (wpCell.IsEnabled)
                                {
                                    if (wdBkmkCell != null)
                                        StoreCellTextInDAL(wpCell, wdBkmkCell.Range.Text);
                                    bRefresh = false;
                                }
                                break;
                            case CellType.FormulatedNumber:
                                bRefresh = false;
                                break;
                            case CellType.TickMark:
                                break;
                        }
                        if (bRefresh) RefreshContentsOfWordCell(wpCell);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public static void StoreCellTextInDAL(WorkpaperCell wpCell, string strContents)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // Customized cells keep their value, as do types other than plain text and
                    // whole number. Otherwise the raw string replaces the value, so a whole number
                    // cell also holds a string after this call.
                    if (wpCell != null && !wpCell.HasCustomization)
                    {
                        switch (wpCell.Type)
                        {
                            case CellType.WholeNumber:
                            case CellType.PlainText:
                                wpCell.Value = strContents; // could check max length here...
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Rewrites cells of every workpaper table from the data layer. Only sign-off, radio, whole
        /// number, dropdown and checkbox cells are refreshed, so plain text and tick mark cells
        /// keep their Word content. Only cells whose value retention is Yes are refreshed, unless
        /// bIgnoreValueRetention is true.
        /// </summary>
        public static void RefreshContentsOfWordCells(bool bIgnoreValueRetention)
        {

            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // Screen updating and alerts are off for the whole pass, and the
                    // OffNow_RestoreWhenDisposed setting brings them back when the helper is
                    // disposed.
                    using (UsingHelper suppressDialogs = new UsingHelper(new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed), new WordDisplayAlerts(TempSetting.OffNow_RestoreWhenDisposed)))
                    {
                        foreach (WorkpaperTable wpTable in Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection().Values)
                        {
                            // M000000057869: If a document becomes inactive here, clicking ok in the msgbox will cause it to become active again, preventing 
                            //  exceptions later from actions undone here.
                            Globals.ThisDocument.ReactivateIfNotActive();
                            WorkpaperRow wpRow;
                            foreach (WorkpaperRow wpRowEnum in wpTable.Rows)
                            {
                                wpRow = (WorkpaperRow)wpRowEnum;
                                foreach (WorkpaperCell wpCell in wpRow.Cells)
                                {
                                    // The row type is the same for every cell of a row. For Action
                                    // and Contents rows this break leaves on the first cell, so
                                    // the whole row is skipped.
                                    if (wpRow.Type != RowType.Action && wpRow.Type != RowType.Contents)
                                    {
                                        if (wpCell.Type == CellType.SignOff || wpCell.Type == CellType.RadioButton ||
                                            wpCell.Type == CellType.WholeNumber || wpCell.Type == CellType.DropdownList || wpCell.Type == CellType.CheckboxList)
                                        {
                                            // Passes a defer count of 0, so every cell whose text
                                            // actually changes clears the undo stack at once.
                                            if (bIgnoreValueRetention || wpCell.RetainValue == ValueRetention.Yes)
                                                RefreshContentsOfWordCell(wpCell, null, 0, 4u);
                                        }
                                    }
                                    else
                                        break;
                                }
                            }
                        }
                        // Runs once after all tables, whether or not any cell changed.
                        WordLibrary.UndoClear();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
        /// <summary>
        /// Looks the Word cell up from the data cell and traces at level 3.
        /// </summary>
        public static bool RefreshContentsOfWordCell(WorkpaperCell wpCell)
        {
            return RefreshContentsOfWordCell(wpCell, null, 0, 3u);
        }

        /// <summary>
        /// nDeferUndoClear lets a caller batch undo clears; the counting rule is in the
        /// four-argument overload.
        /// </summary>
        public static bool RefreshContentsOfWordCell(WorkpaperCell wpCell, int nDeferUndoClear)
        {
            return RefreshContentsOfWordCell(wpCell, null, nDeferUndoClear, 3u);
        }

        /// <summary>
        /// Formats the data value, finds the Word cell when none is passed, and returns true only
        /// if the Word content changed. A data cell with no matching Word cell returns false
        /// without error.
        /// </summary>
        public static bool RefreshContentsOfWordCell(WorkpaperCell wpCell, Cell wdCell, int nDeferUndoClear, uint uTraceLevel)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(uTraceLevel))
            {
                bool bChanged = false;
                try
                {
                    // The text is built before the Word cell is looked up, so a formatting
                    // exception is raised even for a cell with no Word counterpart.
                    string strText = GetCellText(wpCell);
                    if (wdCell == null) wdCell = DataAccessToWord.GetWordCell(wpCell);
                    if (wdCell != null)
                    {
                        // M000000095968(a/c): Not updating the tick mark cells will produce incorrect IDs in the cells
                        // C000000011451
                        if (wpCell.Type == CellType.TickMark)
                            bChanged = TipIndicator.RefreshTipCell(wpCell, wdCell);
                        else
                            bChanged = SetCellText(wdCell, strText, uTraceLevel);
                        // With nDeferUndoClear 0 the stack is cleared on every change, and
                        // short-circuiting leaves the counter alone. With 5, changes one to five
                        // raise the counter to 5 without clearing. The sixth change makes it 6,
                        // which exceeds 5, so the stack is cleared and the counter returns to 0.
                        if (bChanged)
                        {
                            // M000000095967: Use a counter now that repeating this causes the message box to show over and over
                            if (nDeferUndoClear == 0 || ++m_nCellsRefreshedSinceUndoClear > nDeferUndoClear)
                            {
                                Globals.ThisDocument.UndoClear();
                                m_nCellsRefreshedSinceUndoClear = 0;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
                return bChanged;
            }
        }

        /// <summary>
        /// Writes strText into the Word cell only when it differs from the current content, and
        /// returns true in that case. Revision tracking and document protection are off during the
        /// write, so the change is neither tracked nor blocked, and the helper restores both
        /// afterwards.
        /// </summary>
        public static bool SetCellText(Cell cell, string strText, uint uTraceLevel)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(uTraceLevel))
            {
                bool bChanged = false;
                try
                {
                    string strCurrentText = strText;
                    // Only the Word side passes through RemoveLastLineBreaks here. strText is
                    // compared as given, and text from GetCellText has already been normalised
                    // that way.
                    string strOriginalText = WordLibrary.RemoveLastLineBreaks(cell.Range.Text);
                    if (strCurrentText != strOriginalText)
                    {
                        using (UsingHelper suppressDialogs = new UsingHelper(new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed), new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No, DocumentProtectionMultipleEditors.IsUsed)))
                        {
                            bChanged = true; // Change detected; contents will be replaced.
                            object oStart, oEnd;
                            oStart = cell.Range.Start;
                            // End - 1 leaves out the cell's last position, the end-of-cell mark,
                            // so r spans only the existing content and deleting it keeps the cell
                            // itself.
                            oEnd = cell.Range.End - 1;
                            Range r = Globals.ThisDocument.Range(ref oStart, ref oEnd);
                            // The new text goes in before the old content is deleted. r was fixed
                            // over the old content before the insert, so emptying it afterwards
                            // removes what was there before. An empty target skips the insert and
                            // just clears the cell.
                            if (strCurrentText.Length > 0)
                            {
                                GaldalinTrace.WriteLine("Updating text in cell...");
                                cell.Range.InsertAfter(strCurrentText);
                            }
                            else GaldalinTrace.WriteLine("Clearing text in cell...");
                            r.Text = "";
                        }

                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
                return bChanged;
            }
        }

        /// <summary>
        /// Resets values in the data layer only; the Word document is not refreshed here.
        /// bClearSignOff matches cells by type. bClearAnswer and bClearComment match by the kind
        /// WorkpaperCell.GetCellKind derives from row type, column type and cell type.
        /// </summary>
        public static void ResetDataInDataIsland(bool bClearAnswer, bool bClearComment, bool bClearSignOff, bool bIgnoreValueRetention)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    SortedList<Guid, WorkpaperTable> wpTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();
                    CellKind ck = CellKind.Other;
                    WorkpaperCell wpCell = null;
                    foreach (WorkpaperTable wpTable in wpTables.Values)
                    {
                        foreach (WorkpaperRow wpRow in wpTable.Rows)
                        {
                            // Action, Contents, Header, Regular and NothingFlow rows are skipped
                            // entirely, so only rows of other types can be reset.
                            if (wpRow.Type != RowType.Action && wpRow.Type != RowType.Contents && wpRow.Type != RowType.Header && wpRow.Type != RowType.Regular && wpRow.Type != RowType.NothingFlow)
                            {
                                for (int i = 0; i < wpRow.Cells.Count; i++)
                                {
                                    wpCell = wpRow.Cells[i] as WorkpaperCell;
                                    // Cell i is paired with column i, so each row's Cells list
                                    // must line up one to one with the table's Columns.
                                    ck = WorkpaperCell.GetCellKind(wpRow.Type, ((WorkpaperColumn)wpTable.Columns[i]).Type, wpCell.Type);
                                    if ((bClearSignOff && wpCell.Type == CellType.SignOff) || (bClearAnswer && ck == CellKind.Answer) || (bClearComment && ck == CellKind.Comment))
                                    {
                                        // Without bIgnoreValueRetention, only cells whose
                                        // RetainValue is Yes are reset, the same rule
                                        // RefreshContentsOfWordCells uses.
                                        if (bIgnoreValueRetention || wpCell.RetainValue == ValueRetention.Yes)
                                            wpCell.ResetCellValue(4u);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }


        public static bool ResetAnswer(WorkpaperCell wpCell) { return ResetAnswer(wpCell, false); }
        /// <summary>
        /// Resets only enabled whole number, dropdown, checkbox and radio cells. Plain text,
        /// sign-off and other types are left untouched and return false. The flag comes from
        /// ResetCellValue, and ResetAnswerInFloaties uses it to decide whether the Word cell needs
        /// a refresh.
        /// </summary>
        public static bool ResetAnswer(WorkpaperCell wpCell, bool bIgnoreEqualityTest)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    bool bChanged = false;
                    switch (wpCell.Type)
                    {
                        case CellType.WholeNumber:
                        case CellType.DropdownList:
                        case CellType.CheckboxList:
                        case CellType.RadioButton:
                            if (wpCell.IsEnabled)
                                bChanged = wpCell.ResetCellValue(4u, bIgnoreEqualityTest);
                            break;
                    }
                    return bChanged;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets to null the value of each enabled plain text or whole number cell that is not
        /// already null, and returns those cells in input order so the caller knows which ones
        /// changed. A null list gives an empty list. Word is not updated here.
        /// </summary>
        public static List<WorkpaperCell> ClearEnabledTextCells(List<WorkpaperCell> wpCells)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                List<WorkpaperCell> alChangedCells = new List<WorkpaperCell>();
                try
                {
                    if (wpCells != null)
                    {
                        foreach (WorkpaperCell wpCell in wpCells)
                        {
                            switch (wpCell.Type)
                            {
                                case CellType.PlainText:
                                case CellType.WholeNumber:
                                    if (wpCell.IsEnabled && wpCell.Value != null)
                                    {
                                        wpCell.Value = null;
                                        alChangedCells.Add(wpCell);
                                    }
                                    break;
                            }
                        }
                    }
                    return alChangedCells;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves the insertion point to the start of the cell's Word range, and only when this
        /// document is active; otherwise it does nothing. The selection is collapsed, so no text
        /// becomes selected.
        /// </summary>
        public static void SetFocusToCell(WorkpaperCell wpCell)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        object missingValue = System.Reflection.Missing.Value;
                        Cell wdCell = DataAccessToWord.GetWordCell(wpCell);
                        try
                        {
                            // M000000102891: Need to "scroll into view" here first since moving the cursor to the start of the  
                            // cell content doesn't fix the view if the cell item is too high/low to make visible.
                            Globals.ThisDocument.ActiveWindow.ScrollIntoView(wdCell.Range, ref missingValue);
                        }
                        catch (Exception e)
                        {
                            // A failed scroll is logged and ignored, so the cursor still moves.
                            GaldalinTrace.WriteException(e);
                        }
                        // This moves, but does not put focus on text until clicked:
                        int iLoc = wdCell.Range.Start;
                        Globals.ThisDocument.ThisApplication.Selection.SetRange(iLoc, iLoc);
                        try
                        {
                            // M000000102891: Now verify after moving the cursor that the cell item is visible in the 'window'.  Note that 
                            // this must be done after the cursor is moved, i.e. not before.
                            Globals.ThisDocument.ActiveWindow.ScrollIntoView(wdCell.Range, ref missingValue);
                        }
                        catch (Exception e)
                        {
                            // A failed second scroll is only logged, because the selection has
                            // already moved.
                            GaldalinTrace.WriteException(e);
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }

        }

        public static void SetFocusToPreviousTabbableField(WorkpaperCell wpCellCurrent)
        {
            /* M000000067485: Find the "previous" cell to currently selected cell based on various settings and actual 
             * document contents.  Find the first selectable cell in any tables that precede it upward from here.  
             * Focus it.
             * First cell to the left in the curent row.
             * Last cell in the first row above.  Stop at top of table.
             * Last cell bottom right in the tables preceding the current table.
             */

            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // Each candidate is checked through GetCellConstriants with its column type,
                    // row type and cell type. The first one whose constraint has CanTab gets focus
                    // and the method returns, so a later phase runs only when the earlier ones
                    // found nothing. A null constraint just skips the cell, and bFoundMatchingCell
                    // is not consulted.
                    WorkpaperRow wpRow = wpCellCurrent.Row;
                    WorkpaperTable wpTable = wpRow.Table;
                    int nCell = wpRow.Cells.IndexOf(wpCellCurrent);
                    // Phase one walks left from the current cell, so from index 3 it tests cells
                    // 2, 1 and 0. A cell not found in its row gives IndexOf -1, and this loop does
                    // not run.
                    for (int nPrevCell = nCell - 1; nPrevCell > -1; nPrevCell--)
                    {
                        WorkpaperCell wpCell = wpRow.Cells[nPrevCell] as WorkpaperCell;
                        WorkpaperColumn wpColumn = wpTable.Columns[nPrevCell] as WorkpaperColumn;
                        bool bFoundMatchingCell = false;
                        TaxonomyCellType tct = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, wpRow.Type, wpCell.Type, out bFoundMatchingCell);
                        if (tct != null && tct.CanTab)
                        {
                            SetFocusToCell(wpCell);
                            return;
                        }
                    }
                    // First, look at the current table and search upwards
                    int nRow = wpTable.Rows.IndexOf(wpRow);
                    // Phase two walks the rows above from nearest to topmost, each from its last
                    // cell to its first.
                    for (int nPrevRow = nRow - 1; nPrevRow > -1; nPrevRow--)
                    {
                        WorkpaperRow prevWPRow = wpTable.Rows[nPrevRow] as WorkpaperRow;
                        for (int nPrevCell = prevWPRow.Cells.Count - 1; nPrevCell > -1; nPrevCell--)
                        {
                            WorkpaperColumn wpColumn = wpTable.Columns[nPrevCell] as WorkpaperColumn;
                            WorkpaperCell wpCell = prevWPRow.Cells[nPrevCell] as WorkpaperCell;
                            bool bFoundMatchingCell = false;
                            TaxonomyCellType tct = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, prevWPRow.Type, wpCell.Type, out bFoundMatchingCell);
                            if (tct != null && tct.CanTab)
                            {
                                SetFocusToCell(wpCell);
                                return;
                            }
                        }
                    }
                    object oStart = Globals.ThisDocument.Content.Start;
                    // The range runs from the document start to the end of the current table, so
                    // the current table is the last one in r.Tables.
                    object oEnd = DataAccessToWord.GetWordTable(wpTable).Range.End;
                    // Go through the set of tables that remain and test for first match.
                    Range r = Globals.ThisDocument.Range(ref oStart, ref oEnd);
                    int iCount = r.Tables.Count;
                    // Word's Tables collection is 1-based. The loop starts at Count - 1, just
                    // before the current table, and visits down to index 1.
                    for (int iHwm = r.Tables.Count - 1; iHwm >= 1; iHwm--)
                    {
                        Table wdTable = (Table)r.Tables[iHwm];
                        WorkpaperTable aWSTable = WordToDataAccess.GetWorkpaperTable(wdTable);
                        // Word tables with no workpaper table behind them are skipped. If no
                        // tabbable cell is found anywhere above, focus stays where it was.
                        if (aWSTable != null)
                        {
                            for (int nPrevRow = aWSTable.Rows.Count - 1; nPrevRow > -1; nPrevRow--)
                            {
                                WorkpaperRow prevWPRow = aWSTable.Rows[nPrevRow] as WorkpaperRow;
                                for (int nPrevCell = prevWPRow.Cells.Count - 1; nPrevCell > -1; nPrevCell--)
                                {
                                    WorkpaperColumn wpColumn = aWSTable.Columns[nPrevCell] as WorkpaperColumn;
                                    WorkpaperCell wpCell = prevWPRow.Cells[nPrevCell] as WorkpaperCell;
                                    bool bFoundMatchingCell = false;
                                    TaxonomyCellType tct = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, prevWPRow.Type, wpCell.Type, out bFoundMatchingCell);
                                    if (tct != null && tct.CanTab)
                                    {
                                        SetFocusToCell(wpCell);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
            return;

        }

        public static void SetFocusToNextTabbableField(WorkpaperCell wpCellCurrent)
        {
            /* M000000067485: Find the "next" cell to currently selected cell based on various settings and actual
             * document contents.  Find the first selectable cell in any tables that follow downward from here.  
             * Focus it.
             * First cell to the right in the curent row.
             * First cell in the first row below.  Stop at bottom of table.
             * First cell top left in the tables following the current table.
             */

            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    WorkpaperRow wpRow = wpCellCurrent.Row;
                    WorkpaperTable wpTable = wpRow.Table;
                    // Mirrors the previous-field search in the opposite direction, with the same
                    // CanTab test and return at the first match. It checks the rest of the row,
                    // then the rows below, then the later tables.
                    int nCell = wpRow.Cells.IndexOf(wpCellCurrent);
                    // M000000069274: Do not store a temp cell; use a flag instead to avoid caching wrong cells.
                    WorkpaperCell wpCell;
                    WorkpaperColumn wpColumn;
                    // Pt 1: Search the row to the right
                    for (int nNextCell = nCell + 1; nNextCell < wpRow.Cells.Count; nNextCell++)
                    {
                        // From index 1 in a row of four cells, cells 2 and 3 are tested.
                        wpCell = wpRow.Cells[nNextCell] as WorkpaperCell;
                        wpColumn = wpTable.Columns[nNextCell] as WorkpaperColumn;
                        bool bFoundMatchingCell = false;
                        TaxonomyCellType tct = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, wpRow.Type, wpCell.Type, out bFoundMatchingCell);
                        if (tct != null && tct.CanTab)
                        {
                            SetFocusToCell(wpCell);
                            return;
                        }
                    }
                    // M000000069274: N.B. this is very inefficient because up to the entirety of the table over and over can be enumerated to find next selectable cell
                    int nRow = wpTable.Rows.IndexOf(wpRow);
                    // Pt 2: Search the Current Active Table All Following Rows to the Bottom
                    for (int nNextRow = nRow + 1; nNextRow < wpTable.Rows.Count; nNextRow++)
                    {
                        WorkpaperRow nextWPRow = wpTable.Rows[nNextRow] as WorkpaperRow;
                        for (int nNextCell = 0; nNextCell < nextWPRow.Cells.Count; nNextCell++)
                        {
                            wpColumn = wpTable.Columns[nNextCell] as WorkpaperColumn;
                            wpCell = nextWPRow.Cells[nNextCell] as WorkpaperCell;
                            bool bFoundMatchingCell = false;
                            TaxonomyCellType tct = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, nextWPRow.Type, wpCell.Type, out bFoundMatchingCell);
                            if (tct != null && tct.CanTab)
                            {
                                SetFocusToCell(wpCell);
                                return;
                            }
                        }
                    }
                    // Pt 3: Search Following Tables from all rows to the bottom
                    object oStart = DataAccessToWord.GetWordTable(wpTable).Range.Start;
                    // The range starts at the current table, so that table is number 1 in the
                    // 1-based r.Tables and the scan below begins at 2. Each later table up to the
                    // document end is read top row first, left to right.
                    object oEnd = Globals.ThisDocument.Content.End;
                    // Go through the set of tables that remain and test for first match.
                    Range r = Globals.ThisDocument.Range(ref oStart, ref oEnd);
                    // iTop is read once before the loop starts. Unmapped Word tables are skipped,
                    // and with no match the cursor does not move.
                    for (int iLwm = 2, iTop = r.Tables.Count; iLwm <= iTop; iLwm++)
                    {
                        Table wdTable = (Table)r.Tables[iLwm];
                        WorkpaperTable aWPTable = WordToDataAccess.GetWorkpaperTable(wdTable);
                        if (aWPTable != null)
                        {
                            foreach (WorkpaperRow nextWPRow in aWPTable.Rows)
                            {
                                for (int nNextCell = 0; nNextCell < nextWPRow.Cells.Count; nNextCell++)
                                {
                                    wpColumn = aWPTable.Columns[nNextCell] as WorkpaperColumn;
                                    wpCell = nextWPRow.Cells[nNextCell] as WorkpaperCell;
                                    bool bFoundMatchingCell = false;
                                    TaxonomyCellType tct = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, nextWPRow.Type, wpCell.Type, out bFoundMatchingCell);
                                    if (tct != null && tct.CanTab)
                                    {
                                        SetFocusToCell(wpCell);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Resets the Word Document cell content in the cells enclosing the current selection.
        /// </summary>
        public static void ResetAnswerInSelectedFloaties()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // When several editors are in use and some table is unprotected, the reset is
                    // refused with an error message and nothing changes.
                    if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsAnyTableUnprotected)
                    {
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_Reset_Answer);
                        return;
                    }
                    // Takes the workpaper cells covered by the current selection. With none, no
                    // prompt appears, and the reset runs only after the user confirms with OK.
                    SelectionSnapshot ss = new SelectionSnapshot();
                    if (ss.WpCells.Count > 0)
                    {
                        DialogResult dr = WordMessageBox.ShowOKCancel(Galdalin_TorreZa_Word_MessageResources.Msg_Floatie_ResetAnswer, MessageBoxIcon.Exclamation);
                        if (dr == DialogResult.OK)
                            ResetAnswerInFloaties(ss.WpCells);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Resets and redraws the answer cells among wpCells. Screen updating, alerts, revision
        /// tracking and protection all stay off until the outer using block ends.
        /// </summary>
        static void ResetAnswerInFloaties(List<WorkpaperCell> wpCells)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    using (UsingHelper suppressDialogs = new UsingHelper(new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed), new WordDisplayAlerts(TempSetting.OffNow_RestoreWhenDisposed), new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
                        new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No, DocumentProtectionMultipleEditors.IsUsed)))
                    {
                        WorkpaperCell wpCellForFocus = null;
                        try
                        {
                            foreach (WorkpaperCell wpCell in wpCells)
                            {
                                if (wpCell != null)
                                {
                                    // Only checkbox, dropdown, radio and whole number cells are
                                    // handled, and the equality test is skipped. A cell is redrawn
                                    // only when ResetAnswer reports a change, and each redraw
                                    // clears undo. wpCellForFocus ends as the last handled cell,
                                    // whether or not it changed.
                                    if (wpCell.Type == CellType.CheckboxList || wpCell.Type == CellType.DropdownList || wpCell.Type == CellType.RadioButton || wpCell.Type == CellType.WholeNumber)
                                    {
                                        if (ResetAnswer(wpCell, true)) RefreshContentsOfWordCell(wpCell);
                                        wpCellForFocus = wpCell;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            GaldalinTrace.WriteException(e);
                            throw;
                        }
                        finally
                        {
                            // The undo stack is cleared even when a reset throws, before the
                            // exception is passed on.
                            WordLibrary.UndoClear();
                        }
                        // Focus moves to the next tabbable field only when the last handled cell
                        // is list-style; after a whole number cell the cursor stays put. This
                        // happens before the settings above are restored.
                        if (wpCellForFocus != null)
                            if (wpCellForFocus.Type == CellType.CheckboxList || wpCellForFocus.Type == CellType.DropdownList || wpCellForFocus.Type == CellType.RadioButton)
                                SetFocusToNextTabbableField(wpCellForFocus);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
    }
}

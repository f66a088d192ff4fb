using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.VstoFacade;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    // WordLibrary's helpers that its callers use but that are declared nowhere in the tree, written in the manner of the
    // neighbouring helpers (bookmark prefixes, content-control lock handling, selection ids).
    public static partial class WordLibrary
    {
        /// <summary>Moves Word's selection to the named bookmark of the document and returns that bookmark (null when
        /// the document has none of that name).</summary>
        public static Bookmark GoToBookmark(Microsoft.Office.Interop.Word.Document document, string bookmarkName)
        {
            Bookmark bookmark = document.Bookmarks.GetBookmark(bookmarkName);
            if (bookmark != null)
                document.Application.Selection.GoTo(WdGoToItem.wdGoToBookmark, Type.Missing, Type.Missing, bookmarkName);
            return bookmark;
        }

        /// <summary>Unlocks every content control in the range and returns their lock states, in range order, for
        /// RestoreControlStateInRange.</summary>
        public static List<ControlLockState> UnlockContentControlInRange(Range range)
        {
            List<ControlLockState> states = new List<ControlLockState>();
            try
            {
                int index = 0;
                foreach (ContentControl cc in range.ContentControls)
                {
                    index++;
                    states.Add(new ControlLockState { ControlId = cc.ID, Index = index, IsContentLocked = cc.LockContents, IsControlLocked = cc.LockContentControl });
                    cc.LockContentControl = false;
                    cc.LockContents = false;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return states;
        }

        /// <summary>Puts back the lock states UnlockContentControlInRange took; controls are matched by id (controls
        /// added since keep their state).</summary>
        public static void RestoreControlStateInRange(Range range, List<ControlLockState> states)
        {
            if (states == null)
                return;
            try
            {
                foreach (ContentControl cc in range.ContentControls)
                {
                    ControlLockState state = states.FirstOrDefault(s => s.ControlId == cc.ID);
                    if (state != null)
                    {
                        cc.LockContents = state.IsContentLocked;
                        cc.LockContentControl = state.IsControlLocked;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>The content control the selection is in (the first one it covers), or null.</summary>
        public static ContentControl SelectedContentControl(Selection selection)
        {
            try
            {
                Range range = selection.Range;
                if (range.ContentControls != null && range.ContentControls.Count > 0)
                    return range.ContentControls.OfType<ContentControl>().First();
                return range.ParentContentControl;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>The table, row and cell the selection is in: a cell's content control gives all three, otherwise
        /// the table and row come from the selection's bookmarks.</summary>
        public static ElementSelection GetElementSelectionIDs(Selection selection, FacadeWord facadeWord)
        {
            try
            {
                ContentControl control = SelectedContentControl(selection);
                if (control != null)
                    return new CellElementSelection(control, facadeWord);

                ElementSelection elementSelection = new ElementSelection();
                elementSelection.TableBookMarkID = selection.Bookmarks.GetTableBookmarkIDFromSelection();
                elementSelection.RowBookMarkID = selection.Bookmarks.GetRowBookmarkIDFromSelection();
                elementSelection.TableID = GetUIElementIdFromBookmarkName(elementSelection.TableBookMarkID, UIElementType.WorkpaperTable);
                elementSelection.RowID = GetUIElementIdFromBookmarkName(elementSelection.RowBookMarkID, UIElementType.WorkpaperRow);
                return elementSelection;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>The table and row ids of the selection, with the binder and workpaper instance of its document and
        /// the cell id of the content control the selection is in (the sign-off cell).</summary>
        public static void GetSelectedItemIds(Selection selection, ref string tableID, ref string rowId, out string binderID, out string workPaperID, out string cellID)
        {
            selection.GetSelectedItemIds(ref tableID, ref rowId);
            binderID = selection.Document.GetBinderIdFromDocument();
            workPaperID = selection.Document.GetWorkpaperInstanceId();
            ContentControl control = SelectedContentControl(selection);
            cellID = control == null ? string.Empty : GetCellDataIdFromCellControlTagName(control.Tag);
        }

        /// <summary>The table, row and cell ids of the selection (empty where it has none).</summary>
        public static void GetSelectedElementIDS(Selection selection, FacadeWord facadeWord, out string tableID, out string rowID, out string cellID)
        {
            tableID = rowID = cellID = string.Empty;
            ElementSelection elementSelection = GetElementSelectionIDs(selection, facadeWord);
            if (elementSelection != null)
            {
                tableID = elementSelection.TableID;
                rowID = elementSelection.RowID;
                cellID = elementSelection.CellID;
            }
        }

        /// <summary>Writes an answer into a cell's content control: a drop-down selects the entry of that text, any
        /// other control takes the text; the control's locks are lifted for the write and put back.</summary>
        public static void SetValueToTextRange(ContentControl control, FacadeWord facadeWord, string text)
        {
            List<ControlLockState> states = UnlockContentControlInRange(control.Range);
            try
            {
                if (control.Type == WdContentControlType.wdContentControlDropdownList)
                    control.SelectDropDownValue(text);
                else
                    control.Range.SetText(text);
            }
            finally
            {
                RestoreControlStateInRange(control.Range, states);
            }
        }

        /// <summary>Selects the next (or previous) content control of the control's table, as Tab and Shift+Tab do in
        /// a form; at either end of the table the selection stays.</summary>
        public static void FocusToNextTableField(ContentControl control, bool forward)
        {
            try
            {
                if (control == null || control.Range.Tables.Count == 0)
                    return;
                List<ContentControl> fields = control.Range.Tables[1].Range.ContentControls.OfType<ContentControl>().ToList();
                int index = fields.FindIndex(cc => cc.ID == control.ID) + (forward ? 1 : -1);
                if (index >= 0 && index < fields.Count)
                    fields[index].Range.Select();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>After a floatie answer: the key that closed the floatie leaves the caret in the answered cell, from
        /// where FocusToNextTableField moves on.</summary>
        public static void ProcessKeyboardShortCuts(ContentControl control, Keys keyData)
        {
            try
            {
                if (keyData != Keys.None)
                    control.Range.Cells[1].Range.Select();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>The name of the bookmark of the element type (table, row, ...) that covers the control's row.</summary>
        private static string GetRowBookmarkId(ContentControl contentControl, UIElementType elementType)
        {
            string prefix = GetPrefixStringByElementType(elementType);
            Bookmark bookmark = contentControl.Range.Rows[1].Range.Bookmarks.OfType<Bookmark>()
                .FirstOrDefault(b => b.Name.Trim().ToUpper().StartsWith(prefix.ToUpper()));
            return bookmark == null ? string.Empty : bookmark.Name;
        }
    }
}

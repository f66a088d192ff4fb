/*
 * Static Word-interop helpers that let the add-in find, read and change its own elements inside
 * Word documents. Tables, rows, paragraphs and tips are found by bookmark name prefixes ("TD_",
 * "TH_", "TP_", "PR_", and "T" for rows), and GetBookmarkNameFromUIElementId and
 * GetUIElementIdFromBookmarkName convert between element IDs and those names by swapping '-' and
 * '_'. Cells are content controls whose tag is the cell data ID, and many edits unlock those
 * controls first and lock them again afterwards. Drill-down runs from ExecuteDrillDownAction
 * through target selection, then finds or opens the target document by its custom instance and
 * binder properties, then selects the target bookmark or control. Paste settings are switched and
 * restored through shared static state in WordAppPasteFormatOptions.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.BusinessServices;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Common.UI.ContentLibrary;
using Galdalin.KnowledgeCoach.VstoFacade;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Word.UI;
using Galdalin.KnowledgeCoach.Common.UI;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Word.BusinessLogic.ContentLibrary;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.Linq;
#endregion

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public static partial class WordLibrary
    {
        #region Public Static Functions
        /// <summary>
        /// Finds the row bookmark among the bookmarks that touch a selection. A name qualifies
        /// when, trimmed and upper-cased, it starts with "T" and not with the table, header or tip
        /// prefixes "TD_", "TH_" or "TP_". Of "TD_5_3" and "T1_5_3", only "T1_5_3" is returned. No
        /// match and any exception both yield an empty string, and the exception is only traced, so
        /// callers test for empty rather than catch.
        /// </summary>
        public static string GetRowBookmarkIDFromSelection(this Microsoft.Office.Interop.Word.Bookmarks bookmarks)
        {
            try
            {
                // The collection is read in its own order and the first qualifying name wins, so
                // when several row bookmarks overlap the selection only one of them is reported.
                Bookmark bookmarkTbl = bookmarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name.Trim().ToUpper().StartsWith("T") && !pred.Name.Trim().ToUpper().StartsWith("TD_") && !pred.Name.Trim().ToUpper().StartsWith("TH_") && !pred.Name.Trim().ToUpper().StartsWith("TD_") && !pred.Name.Trim().ToUpper().StartsWith("TP_"); });
                if (bookmarkTbl != null)
                    return bookmarkTbl.Name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the name of the first bookmark whose trimmed, upper-cased name starts with
        /// "TD_", the table prefix. Like the row lookup it never throws: a failure is traced and
        /// returns an empty string. IsKCArea and the selection ID helpers rely on that empty result
        /// to mean the selection lies outside any table bookmark.
        /// </summary>
        public static string GetTableBookmarkIDFromSelection(this Microsoft.Office.Interop.Word.Bookmarks bookmarks)
        {
            try
            {
                Bookmark bookmarkTbl = bookmarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name.Trim().ToUpper().StartsWith("TD_"); });
                if (bookmarkTbl != null)
                    return bookmarkTbl.Name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same search for the "TP_" tip prefix. This one is a plain static method rather than an
        /// extension, so it is called with the bookmarks collection as an ordinary argument.
        /// </summary>
        public static string GetTipBookmarkIDFromSelection(Microsoft.Office.Interop.Word.Bookmarks bookmarks)
        {
            try
            {
                Bookmark bookmarkTbl = bookmarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name.Trim().ToUpper().StartsWith("TP_"); });
                if (bookmarkTbl != null)
                    return bookmarkTbl.Name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the Id from the Bookmarks for a given type respectively.
        /// </summary>
        /// <param name="bookMarks">Word Bookmarks</param>
        /// <param name="elementType">UI Element type which is used as a dynamic prefix to search the bookmark collection.</param>
        /// <returns>The Unique Element ID for the given element type from the respective Bookmark Object.</returns>
        public static string GetElementIDFromSelection(this Microsoft.Office.Interop.Word.Bookmarks bookMarks, UIElementType elementType)
        {
            // Only the paragraph, table and tip element types have a case; every other type leaves
            // the bookmark null and an empty string comes back. The value returned is the whole
            // bookmark name, prefix included, so callers that need the element ID pass it through
            // GetUIElementIdFromBookmarkName. Unlike the three dedicated lookups above, an
            // exception here is traced and then rethrown.
            try
            {
                Bookmark bookmarkTbl = null;
                switch (elementType)
                {
                    //Get paragraph id
                    case UIElementType.WorkpaperParagraphElement:
                        bookmarkTbl = bookMarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name.Trim().ToUpper().StartsWith("PR_"); });
                        break;

                    //Get table id
                    case UIElementType.WorkpaperTable:
                        bookmarkTbl = bookMarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name.Trim().ToUpper().StartsWith("TD_"); });
                        break;

                    //Get tip id
                    case UIElementType.TipTableElement:
                        bookmarkTbl = bookMarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name.Trim().ToUpper().StartsWith("TP_"); });
                        break;
                }

                if (bookmarkTbl != null)
                    return bookmarkTbl.Name;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the bookmark for the present bookmarcollection based on the name
        /// </summary>
        /// <param name="bookmarks">Bookmarks collection</param>
        /// <param name="name">Bookmark name</param>
        /// <returns></returns>
        public static Bookmark GetBookmarkbyName(this Microsoft.Office.Interop.Word.Bookmarks bookmarks, string name)
        {
            // Exact, case-sensitive match on the whole name, returning null when no bookmark has
            // that name. GetBookmark below does the same search while ignoring case.
            try
            {
                return bookmarks.OfType<Bookmark>().FirstOrDefault(pred => { return pred.Name == name; });
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Both names are upper-cased before comparing, so "td_5_3" finds a bookmark named
        /// "TD_5_3". The table, row and row-delete helpers that follow resolve their bookmark names
        /// through this lookup.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Bookmark GetBookmark(this Microsoft.Office.Interop.Word.Bookmarks bookmarks, string bookmarkName)
        {
            try
            {
                return bookmarks.OfType<Bookmark>().FirstOrDefault(p => p.Name.ToUpper() == bookmarkName.ToUpper());
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Resolves a bookmark name, ignoring case, to the first table inside the bookmark's range.
        /// Null comes back when the bookmark does not exist or its range contains no table, and COM
        /// errors are traced and rethrown.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Table GetTableFromBookMarkID(this Microsoft.Office.Interop.Word.Bookmarks bookmarks, string bookmarkID)
        {
            try
            {
                Bookmark bkmark = bookmarks.GetBookmark(bookmarkID);
                if (bkmark != null && bkmark.Range.Tables != null)
                    return bkmark.Range.Tables.OfType<Microsoft.Office.Interop.Word.Table>().FirstOrDefault();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Resolves a bookmark name, ignoring case, to the first row its range covers. Null is
        /// returned when the bookmark is missing, and errors are traced and rethrown.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Row GetRowFromBookMarkID(this Microsoft.Office.Interop.Word.Bookmarks bookmarks, string bookmarkID)
        {
            try
            {
                Bookmark bkmark = bookmarks.GetBookmark(bookmarkID);
                if (bkmark != null && bkmark.Range.Rows != null)
                    return bkmark.Range.Rows.OfType<Microsoft.Office.Interop.Word.Row>().FirstOrDefault();
                return null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes the first row covered by the named bookmark. If there is no such bookmark or
        /// row, nothing happens.
        /// </summary>
        public static void DeleteRowByBookMarkID(this Microsoft.Office.Interop.Word.Bookmarks bookmarks, string bookmarkID)
        {
            try
            {
                Microsoft.Office.Interop.Word.Row row = bookmarks.GetRowFromBookMarkID(bookmarkID);
                if (row != null)
                {
                    // Every content control in the row is unlocked first, because a control with
                    // LockContentControl set cannot be deleted and removing the row would remove
                    // it too.
                    UnLockAllContentControls(row.Range);
                    row.Delete();
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Scans for the first bookmark whose name starts with "TD_" exactly as written, without
        /// trimming or upper-casing, unlike GetTableBookmarkIDFromSelection. A null collection or
        /// no match gives null.
        /// </summary>
        public static Bookmark GetTableBookMark(this Microsoft.Office.Interop.Word.Bookmarks bookmarks)
        {
            try
            {
                if (bookmarks != null)
                {
                    foreach (Bookmark bmark in bookmarks)
                    {
                        if (bmark.Name.StartsWith("TD_"))
                            return bmark;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return null;
        }

        /// <summary>
        /// Replaces a bookmark's content with a block of Word XML while keeping the bookmark around
        /// the new content. The steps are to give the bookmark some content, insert the XML at its
        /// start, remove the old characters, and then trim one character off the end. Errors from
        /// these steps are traced and rethrown, except for the old-content removal, whose failures
        /// are ignored.
        /// </summary>
        public static void InsertXML(this Bookmark ElementBookmark, FacadeWord facadeWord, string xml)
        {
            try
            {
                // Missing.Value fills the optional arguments of Range.InsertXML and Range.Delete.
                object bmWRange = System.Reflection.Missing.Value;
                // An empty bookmark first gets a single space through InsertText, so that it has
                // content to be replaced and a start position to insert at.
                if (ElementBookmark.Empty)
                {
                    ElementBookmark.InsertText(facadeWord, " ");
                }
                //Insert the data after the bookmark
                Range range = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, ElementBookmark.Range.Start, ElementBookmark.Range.Start);
                Range bmRange = ElementBookmark.Range;
                // The old content length is captured before inserting. For example, a bookmark
                // spanning 100 to 103 holds three characters, so icount is 3.
                int icount = bmRange.End - bmRange.Start;

                range.InsertXML(xml, ref bmWRange);
                try
                {
                    if (icount > 0)
                    {
                        // After insertion, the span of icount characters that ends at bmRange.End
                        // is deleted, using the length measured before the XML went in. With
                        // icount 3 and bmRange.End at 160, that is 157 to 160. A failure of this
                        // cleanup is swallowed so the end-trimming below still runs.
                        Range dummyRange = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, (bmRange.End - icount), bmRange.End);
                        dummyRange.Delete(ref bmWRange, ref bmWRange);
                    }
                }
                catch (Exception)// Ignore;
                { }

                // The bookmark end is pulled back by one, and then the character just past the new
                // end is deleted. For example, a bookmark ending at 161 now ends at 160, and the
                // span 160 to 161 is removed.
                ElementBookmark.End = ElementBookmark.End - 1;

                //Delete the data inserted after the bookmark
                Range rgDelete = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, ElementBookmark.End, ElementBookmark.End + 1);
                rgDelete.Delete(ref bmWRange, ref bmWRange);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Sets a bookmark's text through the VSTO host-control wrapper for the same name, then
        /// evens out the spacing between bookmarks in its first paragraph. Errors are traced and
        /// rethrown.
        /// </summary>
        public static void InsertText(this Microsoft.Office.Interop.Word.Bookmark ElementBookmark, FacadeWord facadeWord, string text)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookM;
                // An existing host control with the bookmark's name is reused. Otherwise
                // AddBookmark wraps the interop bookmark under the same name, so repeated calls do
                // not register a second control with that name.
                if (facadeWord.WorkPaperDocument.Controls.Contains(ElementBookmark.Name))
                {
                    bookM = facadeWord.WorkPaperDocument.Controls[ElementBookmark.Name] as Microsoft.Office.Tools.Word.Bookmark;
                }
                else
                {
                    bookM = facadeWord.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, ElementBookmark.Name);
                }
                
                bookM.Text = text;
                // After the text is set, AddDoubleSpaceBetweenBookmark scans the first paragraph
                // of the bookmark and inserts a space wherever two bookmarks are separated by
                // nothing or by a single space.
                AddDoubleSpaceBetweenBookmark(bookM.Paragraphs[1], facadeWord);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Gets a content control from collection by tag
        /// </summary>
        /// <param name="controls">Content controls collection</param>
        /// <param name="tag">string representation of the tag value</param>
        /// <returns>Content control Instance</returns>
        public static ContentControl GetContentControlByTag(this Microsoft.Office.Interop.Word.ContentControls controls, string tag)
        {
            try
            {
                // Returns the first control whose tag matches according to IsStringEqual, or null
                // when none does; errors are traced and rethrown. DeleteElementTipControls and
                // SelectContentControlByTag look controls up through this.
                return controls.OfType<ContentControl>().FirstOrDefault(p => { return p.Tag.IsStringEqual(tag); });
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// UnLock Content controls
        /// </summary>
        /// <param name="controls">Content controls collection</param>
        public static void UnLock(this Microsoft.Office.Interop.Word.ContentControls controls)
        {
            // Clears both lock flags on every control in the collection. An exception is traced
            // and not rethrown, and it also ends the loop, so controls after the failing one stay
            // as they were.
            try
            {
                foreach (ContentControl cc in controls)
                {
                    if (cc != null)
                    {
                        cc.LockContentControl = false;
                        cc.LockContents = false;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Lock Content controls
        /// </summary>
        /// <param name="controls">Content controls collection</param>
        public static void LockControls(this Microsoft.Office.Interop.Word.ContentControls controls)
        {
            // Sets only LockContentControl, so each control is protected against deletion while
            // LockContents is not touched and contents stay editable if they were unlocked. The
            // table numbering methods pair this call with UnLock around their list changes.
            try
            {
                foreach (ContentControl cc in controls)
                {
                    if (cc != null)
                    {
                        cc.LockContentControl = true;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        //Selects the another dropdown entry based on the name
        public static void SelectDropDownValue(this Microsoft.Office.Interop.Word.ContentControl control, string value)
        {
            // Selects the drop-down entry whose display text equals value exactly, with case
            // counting. Nothing happens when the control is not a drop-down list or no entry
            // matches; exceptions are traced and rethrown.
            try
            {
                //Check if the control type is drop down
                if (control.Type == WdContentControlType.wdContentControlDropdownList)
                {
                    ContentControlListEntry entry = control.DropdownListEntries.OfType<ContentControlListEntry>().FirstOrDefault(p => { return p.Text == value; });
                    if (entry != null)
                        entry.Select();
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        //Efficient way to check if the content control is deleted or not
        public static bool IsDeleted(this Microsoft.Office.Interop.Word.ContentControl control)
        {
            // Any exception while reading Range is taken to mean the control has been deleted, and
            // true is returned; a successful read returns false.
            try
            {
                Range range = control.Range;
                return false;
            }
            catch (System.Exception)
            {
                return true;
            }
        }

        public static string RowBookMarkID(this Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            // Delegates to the Range overload below, which returns the first row bookmark in the
            // control's range. Errors are traced and give an empty string.
            try
            {
                return contentControl.Range.RowBookMarkID();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return string.Empty;
        }

        public static string TableBookmarkID(this Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            // Delegates to the Range overload that returns the first "TD_" bookmark in the
            // control's range; errors are traced and give an empty string.
            try
            {
                return contentControl.Range.TableBookmarkID();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Retrieves Region type info for Picture cellform Picture content control
        /// </summary>
        /// <param name="contentControl">Content control of type picture</param>
        /// <returns>Region type info</returns>
        public static RegionTypeInfo GetPictureRegionInfo(this Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            // The control must be a picture content control; anything else, or null, throws
            // ArgumentException before any work is done.
            if (contentControl == null || contentControl.Type != WdContentControlType.wdContentControlPicture)
                throw new ArgumentException("Proper content control is not passed!");

            RegionTypeInfo regInfo = null;

            try
            {
                // The tag holds an ID and an action name separated by a comma. For example,
                // "C12,Tip" gives ID "C12" and Type ActionType.Tip, parsed without regard to case.
                // A tag with no comma gives null, and an action name that is not an ActionType
                // member makes Enum.Parse throw, which propagates to the caller.
                string value = contentControl.Tag;

                char[] delemit = new char[] { ',' };
                string[] par = value.Split(delemit);

                if (par != null && par.Length > 1)
                {
                    regInfo = new RegionTypeInfo();
                    regInfo.ID = par[0];
                    regInfo.Type = (ActionType)Enum.Parse(typeof(ActionType), par[1], true);
                }
            }
            catch
            {
                throw;
            }

            return regInfo;
        }
        
        /// <summary>
        /// Clears both locks on a single control; failures are traced and swallowed.
        /// DeleteElementTipControls calls this before deleting a tip control.
        /// </summary>
        public static void UnLock(this Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            try
            {
                contentControl.LockContents = false;
                contentControl.LockContentControl = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads a control's text. If the control's range contains content controls, slashes are
        /// trimmed from both ends, inner slashes become spaces and whitespace is trimmed, so
        /// "/12/03/" becomes "12/03" and then "12 03". Otherwise the raw range text is returned
        /// untrimmed. Errors are traced and give an empty string.
        /// </summary>
        public static string GetValueFromTextRange(this Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            try
            {
                string retValue = string.Empty;
                if (contentControl.Range.ContentControls != null && contentControl.Range.ContentControls.Count > 0)
                {
                    string value = contentControl.Range.Text.Trim("/".ToCharArray());
                    if (value.Contains('/'))
                        value = value.Replace('/', ' ');

                    retValue = value.Trim();
                }
                else
                {
                    retValue = contentControl.Range.Text;
                }

                return retValue;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return string.Empty;
        }

        /// <summary>
        /// Call this method after applying cell shading as per new user entry.
        /// On accpting user entry, the word will remove diagnosting shading and we need to check if the 
        /// result is computed with diagnostic.
        /// </summary>
        /// <param name="outerContentControl">content conrtol for the Cell.</param>
        /// <param name="cellData">The Cell data object.</param>
        public static void ApplyCellFormatting(this Microsoft.Office.Interop.Word.ContentControl outerContentControl, CellData cellData)
        {
            // Shades the cell containing the control according to cellData.HasDiagnostic: a
            // diagonal-up texture in light blue when a diagnostic exists, and no texture with
            // automatic color otherwise. Null arguments make the call do nothing, and there is no
            // exception handling here, so COM errors reach the caller.
            if (cellData != null && outerContentControl != null)
            {
                Microsoft.Office.Interop.Word.Cell mCell = outerContentControl.Range.Cells[1];
                if (mCell != null)
                {
                    if (cellData.HasDiagnostic)
                    {
                        mCell.Shading.Texture = WdTextureIndex.wdTextureDiagonalUp;
                        mCell.Shading.ForegroundPatternColor = WdColor.wdColorLightBlue;
                    }
                    else
                    {
                        mCell.Shading.Texture = WdTextureIndex.wdTextureNone;
                        mCell.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                    }
                }
            }
        }

        public static string GetSelectedElementId(this ContentControl contentControl, UIElementType elementType)
        {
            // A null control throws ArgumentNullException before anything else.
            if (contentControl == null)
                throw new ArgumentNullException("contentControl");

            string elementId = string.Empty;

            try
            {
                // Only a control that sits in a table row yields an ID; outside a table the result
                // stays empty. The row's bookmark name comes from GetRowBookmarkId and is
                // converted to an element ID, so for the row type "T1_5_3" becomes "5-3". Errors
                // are traced and rethrown.
                if (contentControl.Range.Rows != null && contentControl.Range.Rows.Count > 0)
                {
                    string elementName = GetRowBookmarkId(contentControl, elementType);
                    elementId = GetUIElementIdFromBookmarkName(elementName, elementType);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

            return elementId;
        }

        /// <summary>
        /// Places the cursor at the end of a content control, unless the current selection already
        /// contains non-blank text, in which case the selection is left alone. Errors are traced
        /// and swallowed.
        /// </summary>
        public static void SelectInsideContentControl(this ContentControl contentControl, FacadeWord facadeWord)
        {
            try
            {
                if (facadeWord.WorkPaperDocument.Application.Selection != null &&
                    facadeWord.WorkPaperDocument.Application.Selection.Range != null &&
                    facadeWord.WorkPaperDocument.Application.Selection.Range.Text != null &&
                    facadeWord.WorkPaperDocument.Application.Selection.Range.Text.Trim().Length > 0)
                    return;

                string text = contentControl.Range.Text;
                if (text != null)
                {
                    //On new blank documemnts the trim() method throws a null reference exception, hence added this now.
                    if (text.Trim() == string.Empty && !contentControl.LockContents)
                        contentControl.Range.Text = " ";
                }

                // The collapsed range at the control's End becomes the new selection.
                object endPos = contentControl.Range.End;
                Range range = facadeWord.WorkPaperDocument.Range(ref endPos, ref endPos);
                range.Select();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes every field inside the control's range whose trimmed field code starts with
        /// "MACROBUTTON". Errors are traced and swallowed.
        /// </summary>
        public static void RemoveMacroButtons(this ContentControl contentControl)
        {
            try
            {
                if (contentControl.Range.Fields.Count > 0)
                {
                    // Fields are walked from the last index down to 1 because deleting a field
                    // renumbers the fields after it. With fields 1 to 3, deleting 3 and then 2
                    // leaves index 1 still valid. An exception ends the scan and is only traced.
                    for (int index = contentControl.Range.Fields.Count; index >= 1; index--)
                    {
                        Microsoft.Office.Interop.Word.Field field = contentControl.Range.Fields[index];
                        if (field.Code.Text.Trim().StartsWith("MACROBUTTON"))
                            field.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Public Extensioon Range Utilities

        /// <summary>
        /// Select the content control by TAG from range passed
        /// </summary>
        /// <param name="tag">Tag value of the content control</param>
        public static void SelectContentControlByTag(this Microsoft.Office.Interop.Word.Range range, string tag)
        {
            // Looks the tag up among the controls in this range only and selects the whole range
            // of the first match. No match does nothing, and errors are traced and rethrown.
            try
            {
                ContentControl cc = range.ContentControls.GetContentControlByTag(tag);
                if (cc != null)
                {
                    cc.Range.Select();
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// UnLockAllContentControls
        /// </summary>
        public static void UnLockAllContentControls(this Microsoft.Office.Interop.Word.Range range)
        {
            // Clears both lock flags on all controls in the range through
            // ToggleContentControlState(false); exceptions are traced and rethrown.
            try
            {
                range.ToggleContentControlState(false);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// DeleteAllContentControls
        /// </summary>
        public static void DeleteAllContentControls(this Microsoft.Office.Interop.Word.Range range)
        {
            // Removes every content control in the range together with its contents, since Delete
            // is called with true. The controls are unlocked first because a control locked
            // against deletion cannot be deleted. A range without controls is left alone.
            try
            {
                if (range.ContentControls != null && range.ContentControls.Count > 0)
                {
                    range.UnLockAllContentControls();
                    // The controls are copied into an array before deleting, so removing one does
                    // not disturb the collection being enumerated.
                    foreach (ContentControl contentControl in range.ContentControls.OfType<ContentControl>().ToArray())
                    {
                        contentControl.Delete(true);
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
        /// LockAllContentControls
        /// </summary>
        public static void LockAllContentControls(this Microsoft.Office.Interop.Word.Range range)
        {
            // Sets both lock flags on all controls in the range, unlike LockControls, which sets
            // only LockContentControl.
            try
            {
                range.ToggleContentControlState(true);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Controls the lock state of the content controls in the range passed
        /// </summary>
        public static void ToggleContentControlState(this Microsoft.Office.Interop.Word.Range range, bool state)
        {
            // Controls are copied to an array first, and each then receives the same value for
            // both LockContentControl and LockContents. An exception stops the loop and is traced
            // and rethrown.
            try
            {
                //Enumerate through the controls
                ContentControl[] ccArray = range.ContentControls.OfType<ContentControl>().ToArray();

                foreach (ContentControl cc in ccArray)
                {
                    cc.LockContentControl = state;
                    cc.LockContents = state;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Restarts list numbering by applying the range's own list template again with
        /// ContinuePreviousList set to false, applied to the whole list. A range with no list
        /// template is left unchanged. Table.RestartNumbering calls this on the table's first list
        /// paragraph.
        /// </summary>
        public static void RestartNumbering(this Range range)
        {
            try
            {
                ListTemplate lt = range.ListFormat.ListTemplate;
                if (lt != null)
                {
                    object combineWithExisting = false;
                    object missing = System.Reflection.Missing.Value;
                    object applyTo = WdListApplyTo.wdListApplyToWholeList;
                    range.ListFormat.ApplyListTemplate(lt, ref combineWithExisting, ref applyTo, ref missing);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Unprotects the range
        /// </summary>
        public static void Unprotect(this Microsoft.Office.Interop.Word.Range range, FacadeWord facadeWord)
        {
            // Makes the range editable for everyone inside a protected document by selecting it
            // and adding the Everyone editor to the selection. This moves the user's selection to
            // the range. DeleteRollForwardEditableRanges removes such permissions again.
            try
            {
                range.Select();
                object oWdEditor = WdEditorType.wdEditorEveryone;
                facadeWord.WorkPaperDocument.Application.Selection.Editors.Add(ref oWdEditor);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Checks if the text is same.
        /// If not it sets the text.
        /// </summary>
        public static void SetText(this Microsoft.Office.Interop.Word.Range range, string text)
        {
            // Writes text only when it differs from the current text after both are trimmed and
            // upper-cased, so a range holding "Total " is left alone when the new text is "TOTAL".
            // A range whose Text is null is written straight away. Exceptions, including the COM
            // error described below, are traced and swallowed.
            try
            {
                /*
                 * This exception can be ignored
                 * Exception - System.Runtime.InteropServices.COMException (0x800A13F7): 
                 * Word cannot get the range position. 
                 * at Microsoft.Office.Interop.Word.RangeClass.get_Start()
                 * at Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.SetText(Range range, String text)
                 */

                if (range.Text == null)
                {
                    range.Text = text;
                    return;
                }

                if (range.Text.Trim().ToUpper() != text.Trim().ToUpper())
                    range.Text = text;
                else
                    GaldalinTrace.WriteLine(" <======  Text was same, did not set text to the range! =========>");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Uses the same comparison as SetText but does not write: trimmed, case-insensitive
        /// equality. A null range or null range text returns false, and any exception, such as one
        /// from a null text argument, is traced and returns false.
        /// </summary>
        public static bool IsSameRangeText(this Microsoft.Office.Interop.Word.Range range, string text)
        {
            try
            {
                if (range == null || range.Text == null)
                    return false;

                return string.Equals(range.Text.Trim().ToUpper(), text.Trim().ToUpper());
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return false;
        }

        /// <summary>
        /// Returns the first bookmark in the range whose name passes IsBookMarkNameRowBookmark, or
        /// an empty string. Errors are traced and also give an empty string.
        /// </summary>
        public static string RowBookMarkID(this Microsoft.Office.Interop.Word.Range range)
        {
            try
            {
                if (range.Bookmarks != null && range.Bookmarks.Count > 0)
                {
                    foreach (Bookmark bMark in range.Bookmarks)
                    {
                        if (IsBookMarkNameRowBookmark(bMark.Name))
                            return bMark.Name;
                    }
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the first bookmark in the range whose name starts with "TD_", compared as
        /// written without trimming or upper-casing, or an empty string when none or on error.
        /// </summary>
        public static string TableBookmarkID(this Microsoft.Office.Interop.Word.Range range)
        {
            try
            {
                if (range.Bookmarks != null && range.Bookmarks.Count > 0)
                {
                    foreach (Bookmark bMark in range.Bookmarks)
                    {
                        if (bMark.Name.StartsWith("TD_"))
                            return bMark.Name;
                    }
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds a Word comment over the range when commentText is not null or empty, timed by
        /// FunctionTimer. Errors are traced and not rethrown.
        /// </summary>
        public static void AddCommentToRange(this Microsoft.Office.Interop.Word.Range range, FacadeWord facadeWord, string commentText)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!string.IsNullOrEmpty(commentText))
                    {
                        object missing = System.Reflection.Missing.Value;
                        object commentobj = commentText;

                        //Unlock content controls in the range in case of choice content controls
                        List<ControlLockState> lockStatusList = UnlockContentControlInRange(range);
                        // The lock states returned by UnlockContentControlInRange are handed to
                        // RestoreControlStateInRange once the comment has been added, so the
                        // controls' earlier states can be reapplied.
                        facadeWord.WorkPaperDocument.Comments.Add(range, ref commentobj);
                        RestoreControlStateInRange(range, lockStatusList);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        #endregion

        #region Public Extensioon Document Utilities

        /// <summary>
        /// Applies Read only protection. Call this method from document startup event.
        /// </summary>
        public static void ApplyReadonlyProtection(this Microsoft.Office.Tools.Word.DocumentBase Document, FacadeWord facadeWord)
        {
            // Protects the document as read-only only when it has no protection yet; an already
            // protected document is left as it is.
            try
            {
                if (Document.ProtectionType == WdProtectionType.wdNoProtection)
                {
                    object objProtectionType = Missing.Value;
                    // The password is the string form of the hash code of the workpaper instance
                    // ID. RemoveReadonlyProtection derives it the same way, so both methods must
                    // keep the same derivation or unprotecting will fail.
                    int instanceIDHashCode = facadeWord.WorkpaperInstanceId.GetHashCode();
                    object hashCode = instanceIDHashCode.ToString();
                    Document.Protect(Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyReading, ref objProtectionType, ref hashCode, ref objProtectionType, ref objProtectionType);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
        
        /// <summary>
        /// Removes the Readonly protection on the document.
        /// </summary>
        public static void RemoveReadonlyProtection(this Microsoft.Office.Tools.Word.DocumentBase Document, FacadeWord facadeWord)
        {
            try
            {
                // Only a protected document is unprotected, using a password derived from the
                // instance ID exactly as ApplyReadonlyProtection does.
                if (Document.ProtectionType != WdProtectionType.wdNoProtection)
                {
                    int instanceIDHashCode = facadeWord.WorkpaperInstanceId.GetHashCode();
                        object hashCode = instanceIDHashCode.ToString();
                    Document.Unprotect(ref hashCode);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Removes every editable range granted to the Everyone editor, the kind that Unprotect
        /// adds. Errors are traced and rethrown.
        /// </summary>
        public static void DeleteRollForwardEditableRanges(this Microsoft.Office.Tools.Word.DocumentBase Document)
        {
            try
            {
                object type = WdEditorType.wdEditorEveryone;
                Document.DeleteAllEditableRanges(ref type);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /*
         * Wrote this method to avoid the Compiler warnings from using deprecated 
         * measthods from Microsoft.Office.Tools.Word.DocumentBase class.
        */
        /// <summary>
        /// Wraps Word Interop.Document's Range method and returns the Range's object.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Range CreateRange(this Microsoft.Office.Tools.Word.DocumentBase document, int start, int end)
        {
            // The integers are boxed into objects because the interop Range method takes its
            // positions by reference. Equal start and end give a collapsed insertion point, which
            // several callers here rely on.
            try
            {
                object startObj = start;
                object endObj = end;
                return document.Range(ref startObj, ref endObj);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        #endregion

        #region Public Static Extensioon Functions

        /// <summary>
        /// Reads the binder ID from the custom document property named by
        /// CustomDocProperties.CDP_BinderID. A null document throws, but a missing property or any
        /// other failure is swallowed and gives an empty string, so such documents simply fail the
        /// binder match in GetOpenedDocument.
        /// </summary>
        public static string GetBinderIdFromDocument(this Microsoft.Office.Interop.Word.Document doc)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");

            string binderID = string.Empty;
            try
            {
                object cdp = CustomDocProperties.CDP_BinderID;
                DocumentProperties prop = (DocumentProperties)doc.CustomDocumentProperties;
                binderID = prop[cdp].Value.ToString();
            }
            catch
            {

            }
            return binderID;
        }

        /// <summary>
        /// Retrieves the workpaper instance id from the opened Word document
        /// </summary>
        /// <param name="doc">Document object to check for the workpaper instance id</param>
        /// <returns></returns>
        public static string GetWorkpaperInstanceId(this Microsoft.Office.Interop.Word.Document doc)
        {
            // A null document throws ArgumentNullException.
            if (doc == null)
                throw new ArgumentNullException("doc");

            string workpaperInstanceID = string.Empty;
            try
            {
                //Fetch the WorkPaper DocIndex from the current document properties collection
                object cdp = CustomDocProperties.CDP_WorkpaperInstanceID;
                DocumentProperties prop = (DocumentProperties)doc.CustomDocumentProperties;
                // Unlike the binder ID, a missing instance ID property is traced and rethrown.
                // GetOpenedDocument relies on that exception to skip documents that are not
                // workpapers.
                workpaperInstanceID = prop[cdp].Value.ToString();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return workpaperInstanceID;
        }

        /// <summary>
        /// Helpful to drill down. This method is used to locate the content control inside a table row
        /// that needs to be opened during drill down navigation and selects that content for the user
        /// </summary>
        /// <param name="doc">Document which should contain the content control</param>
        /// <param name="elementId">element id of the cell data where the content control sits</param>
        /// <param name="rowRange">Row which contains the content control</param>
        public static void GotoContentControl(this Microsoft.Office.Interop.Word.Document doc, FacadeWord facadeWord, string elementId, Range rowRange)
        {
            // Only the first control in the row whose tag equals elementId is handled, and the
            // loop stops after it. If no tag matches, nothing is selected.
            try
            {
                GaldalinTrace.WriteLine("Drill Down :  Excecution got into GotoContentControl() to select cell!!!");

                //iterate thru the content control in the row 
                foreach (ContentControl control in rowRange.ContentControls)
                {
                    //if the content control tag matches with the cell data id, we know that this cell needs to be opened and selected
                    if (control.Tag == elementId)
                    {
                        //select this cell/content control
                        control.Range.Select();

                        //check the content control is opened this way (instead of going thru the CC OnEnter()
                        string wpInstanceId = doc.GetWorkpaperInstanceId();
                        // The facade's own instance ID is compared, trimmed and
                        // case-insensitively, with the instance ID of the document being drilled
                        // into. When they differ, SelectInsideContentControlForDrill handles the
                        // control. When they are the same, the document's OnEnter handler runs as
                        // if the user had entered the control.
                        if (facadeWord.m_WorkpaperInstanceId.Trim().ToUpper() != wpInstanceId.Trim().ToUpper())
                        {
                            facadeWord.SelectInsideContentControlForDrill(control);
                        }
                        else
                        {
                            facadeWord.WorkPaperDocument_ContentControlOnEnter(control);
                        }

                        break;
                    }
                }
            }
            catch
            {
                throw;
            }

            return;
        }

        /// <summary>
        /// Puts a collapsed selection at the start of the first paragraph. A document without
        /// paragraphs is left unchanged, and errors are only traced.
        /// </summary>
        public static void SelectFirstRange(this Microsoft.Office.Tools.Word.DocumentBase document)
        {
            try
            {
                if (document.Paragraphs.Count > 0)
                {
                    object start = document.Paragraphs[1].Range.Start;
                    document.Range(ref start, ref start).Select();
                }
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);                
            }            
        }

        /// <summary>
        /// Gets the list value of the first cell in the row, or -1 if the row is not numbered.
        /// </summary>
        public static int GetRowListLevel(this Microsoft.Office.Interop.Word.Row wordRow)
        {
            // Returns the list number Word shows for the row's first cell, for example 3 for a row
            // numbered "3.", or -1 when neither the cell range nor its first paragraph has a list
            // template. A null row throws inside the try, so it is traced and gives -1 rather than
            // an exception.
            try
            {
                if (wordRow == null)
                    throw new ArgumentNullException("wordRow");

                int listLevel = -1;
                if (wordRow.Cells != null && wordRow.Cells.Count > 0)
                {
                    if ((wordRow.Cells[1].Range.ListFormat != null && wordRow.Cells[1].Range.ListFormat.ListTemplate != null) ||
                        (wordRow.Cells[1].Range.Paragraphs[1].Range.ListFormat != null && wordRow.Cells[1].Range.Paragraphs[1].Range.ListFormat.ListTemplate != null))
                    {
                        // Either template test is enough, but the value is always read from the
                        // whole first-cell range.
                        listLevel = wordRow.Cells[1].Range.ListFormat.ListValue;
                    }
                }
                return listLevel;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return -1;
            }
        }

        /// <summary>
        /// Walks upward from currentRowIndex, including that row, and returns the first row whose
        /// GetRowListLevel is not -1, that is, the nearest numbered row. For example, starting from
        /// row 5 with rows 5 and 4 unnumbered and row 3 numbered, row 3 is returned. An index
        /// beyond the row count, or no numbered row, gives null. A null table throws and is
        /// rethrown.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Row GetPreviousRowWithSameLevel(this Microsoft.Office.Interop.Word.Table table, int currentRowIndex, int currentRowLevel)
        {
            try
            {
                if (table == null)
                    throw new ArgumentNullException("table");

                Microsoft.Office.Interop.Word.Row previousRow = null;
                if (table.Rows.Count >= currentRowIndex)
                {
                    for (int index = currentRowIndex; index > 0; index--)
                    {
                        if (table.Rows[index].GetRowListLevel() != -1)
                        {
                            previousRow = table.Rows[index];
                            break;
                        }
                    }
                }
                return previousRow;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Restarts a table's list numbering when its first list paragraph shows a value other than
        /// 0 or 1. That paragraph is split into its own list with SeparateList while the table's
        /// controls are unlocked, and LockControls then relocks them against deletion. Errors from
        /// SeparateList are swallowed, other COM errors are traced with a note that they can be
        /// ignored, and anything else is traced too.
        /// </summary>
        public static void RestartNumberingStartup(this Microsoft.Office.Interop.Word.Table vstoTable)
        {
            try
            {
                try
                {
                    if (vstoTable.Range.ListParagraphs != null && vstoTable.Range.ListParagraphs.Count > 0)
                    {
                        Paragraph firstListParagraph = vstoTable.Range.ListParagraphs[1];
                        if (firstListParagraph.Range.ListFormat.ListValue != 1 && firstListParagraph.Range.ListFormat.ListValue != 0)
                        {
                            vstoTable.Range.ContentControls.UnLock();
                            try
                            {
                                firstListParagraph.SeparateList();
                            }
                            catch
                            {
                            }
                            vstoTable.Range.ContentControls.LockControls();
                        }
                    }
                }
                catch (System.Runtime.InteropServices.COMException comException)
                {
                    GaldalinTrace.WriteException(comException);
                    GaldalinTrace.WriteLine("This exception can be ignored /n Word cannot restart numbering when it has already restrated for that row.");
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Restarts a table's numbering in two steps. If the first list paragraph shows a value
        /// other than 0 or 1, its list template is applied again through Range.RestartNumbering. If
        /// the value is still not 0 or 1 after that, SeparateList is tried as in
        /// RestartNumberingStartup. For example, a first paragraph showing 4 that becomes 1 after
        /// the first step skips the second. Controls are unlocked around each step and relocked
        /// with LockControls.
        /// </summary>
        public static void RestartNumbering(this Microsoft.Office.Interop.Word.Table vstoTable)
        {
            try
            {
                try
                {
                    if (vstoTable.Range.ListParagraphs != null && vstoTable.Range.ListParagraphs.Count > 0)
                    {
                        Paragraph firstListParagraph = vstoTable.Range.ListParagraphs[1];
                        if (firstListParagraph != null && firstListParagraph.Range.ListFormat.ListValue != 1 && firstListParagraph.Range.ListFormat.ListValue != 0)
                        {
                            vstoTable.Range.ContentControls.UnLock();
                            firstListParagraph.Range.RestartNumbering();
                            vstoTable.Range.ContentControls.LockControls();
                        }

                        if (firstListParagraph.Range.ListFormat.ListValue != 1 && firstListParagraph.Range.ListFormat.ListValue != 0)
                        {
                            vstoTable.Range.ContentControls.UnLock();
                            try
                            {
                                firstListParagraph.SeparateList();
                            }
                            catch
                            {
                            }
                            vstoTable.Range.ContentControls.LockControls();
                        }
                    }
                }
                catch (System.Runtime.InteropServices.COMException comException)
                {
                    GaldalinTrace.WriteException(comException);
                    GaldalinTrace.WriteLine("This exception can be ignored /n Word cannot restart numbering when it has already restrated for that row.");
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Runs RestartNumberingStartup on every table from the last to the first, clearing the
        /// facade's undo options after each one. The loop is timed under "Performance", and an
        /// exception stops the remaining tables and is only traced.
        /// </summary>
        public static void RestartNumberingStartup(this Microsoft.Office.Interop.Word.Tables tables, FacadeWord facadeWord)
        {
            using (new FunctionTimer("Performance"))
            {
                try
                {
                    for (int index = tables.Count; index > 0; index--)
                    {
                        tables[index].RestartNumberingStartup();
                        facadeWord.ClearUndoOptions();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Fills tableID and rowID from the table and row bookmarks that touch the selection,
        /// converting each name to an element ID: "TD_5" gives "5" and "T1_5_3" gives "5-3". A
        /// missing bookmark gives an empty ID. Errors are traced and may leave the ref arguments
        /// unchanged.
        /// </summary>
        public static void SelectedItemIds(this Microsoft.Office.Interop.Word.Selection selection, ref string tableID, ref string rowID)
        {
            try
            {
                string tableBookmarkId = selection.Bookmarks.GetTableBookmarkIDFromSelection();
                string rowBookmarkId = selection.Bookmarks.GetRowBookmarkIDFromSelection();
                tableID = GetUIElementIdFromBookmarkName(tableBookmarkId, UIElementType.WorkpaperTable);
                rowID = GetUIElementIdFromBookmarkName(rowBookmarkId, UIElementType.WorkpaperRow);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// True when the selection touches at least one bookmark and one of them carries the "TD_"
        /// table prefix. A selection outside every table bookmark gives false.
        /// </summary>
        public static bool IsKCArea(this Microsoft.Office.Interop.Word.Selection selection)
        {
            if (selection.Bookmarks != null && selection.Bookmarks.Count > 0 && !string.IsNullOrEmpty(selection.Bookmarks.GetTableBookmarkIDFromSelection()))
                return true;

            return false;
        }

        /// <summary>
        /// Produces the same result as SelectedItemIds, filling the table and row element IDs from
        /// the selection's bookmarks.
        /// </summary>
        public static void GetSelectedItemIds(this Microsoft.Office.Interop.Word.Selection selection, ref string tableID, ref string rowId)
        {
            try
            {
                string tableBookmarkId = selection.Bookmarks.GetTableBookmarkIDFromSelection();
                string rowBookmarkId = selection.Bookmarks.GetRowBookmarkIDFromSelection();
                tableID = GetUIElementIdFromBookmarkName(tableBookmarkId, UIElementType.WorkpaperTable);
                rowId = GetUIElementIdFromBookmarkName(rowBookmarkId, UIElementType.WorkpaperRow);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Also returns the raw row bookmark name in selectedRowBookmarkID, as it was before being
        /// converted into rowId.
        /// </summary>
        public static void GetSelectedItemIds(this Microsoft.Office.Interop.Word.Selection selection, ref string tableID, ref string rowId, ref string selectedRowBookmarkID)
        {
            try
            {
                string tableBookmarkId = selection.Bookmarks.GetTableBookmarkIDFromSelection();
                selectedRowBookmarkID = selection.Bookmarks.GetRowBookmarkIDFromSelection();
                tableID = GetUIElementIdFromBookmarkName(tableBookmarkId, UIElementType.WorkpaperTable);
                rowId = GetUIElementIdFromBookmarkName(selectedRowBookmarkID, UIElementType.WorkpaperRow);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Adds a space between adjacent bookmarks in the paragraph when they are separated by nothing or a single space.
        /// </summary>
        public static void AddDoubleSpaceBetweenBookmark(this Paragraph para, FacadeWord facadeWord)
        {
            // Visits the paragraph's bookmarks in collection order, pairing each one with the
            // bookmark before it. When the text between the previous bookmark's end and the next
            // one's start is empty or a single space, one space is inserted at the previous end. A
            // bookmark ending at 50 followed by one starting at 50 gets a space at 50, and a gap
            // of one space becomes two spaces. Wider gaps are left alone, and errors are only
            // traced.
            try
            {
                Bookmark previousBookmark = null;
                foreach (Bookmark bookmark in para.Range.Bookmarks.OfType<Bookmark>())
                {
                    if (previousBookmark != null)
                    {
                        object start = previousBookmark.End;
                        object end = bookmark.Start;
                        Range betweenRange = facadeWord.WorkPaperDocument.Range(ref start, ref end);
                        if (betweenRange.Text == "" || betweenRange.Text == " ")
                        {
                            facadeWord.WorkPaperDocument.Range(ref start, ref start).Text = " ";
                        }
                    }
                    previousBookmark = bookmark;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Sets the view zoom to 100 percent and maximizes the window; failures are traced.
        /// </summary>
        public static void SetupWindowAndZoomState(this Microsoft.Office.Interop.Word.Window activeWindow)
        {
            try
            {
                activeWindow.View.Zoom.Percentage = 100;
                activeWindow.WindowState = WdWindowState.wdWindowStateMaximize;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Switches Word's paste options to text only, remembering the previous settings.
        /// </summary>
        public static void SetPasteFormatOptions(this Microsoft.Office.Interop.Word.Application application)
        {
            // For each of the three paste settings that is not already text only, the current
            // value is saved in the static WordAppPasteFormatOptions, the setting is switched to
            // text only, and a flag records the change. A setting already at text only is neither
            // saved nor flagged, so a second call before ResetPasteFormatOptions keeps the first
            // saved values.
            try
            {
                if (application.Options.PasteFormatBetweenDocuments != WdPasteOptions.wdKeepTextOnly)
                {
                    WordAppPasteFormatOptions.BetweenDocument = application.Options.PasteFormatBetweenDocuments;
                    application.Options.PasteFormatBetweenDocuments = WdPasteOptions.wdKeepTextOnly;
                    WordAppPasteFormatOptions.SetBetweenDocument = true;
                }

                if (application.Options.PasteFormatWithinDocument != WdPasteOptions.wdKeepTextOnly)
                {
                    WordAppPasteFormatOptions.WithinDocument = application.Options.PasteFormatWithinDocument;
                    application.Options.PasteFormatWithinDocument = WdPasteOptions.wdKeepTextOnly;
                    WordAppPasteFormatOptions.SetWithinDocument = true;
                }

                if (application.Options.PasteFormatFromExternalSource != WdPasteOptions.wdKeepTextOnly)
                {
                    WordAppPasteFormatOptions.BetweenPrograms = application.Options.PasteFormatFromExternalSource;
                    application.Options.PasteFormatFromExternalSource = WdPasteOptions.wdKeepTextOnly;
                    WordAppPasteFormatOptions.SetBetweenPrograms = true;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Restores the paste options saved by SetPasteFormatOptions.
        /// </summary>
        public static void ResetPasteFormatOptions(this Microsoft.Office.Interop.Word.Application application)
        {
            // Puts back only the settings whose flag SetPasteFormatOptions set, then clears each
            // flag, so a second reset changes nothing. Because the saved values live in static
            // state, one save and restore cycle is shared across the whole process.
            try
            {
                if (WordAppPasteFormatOptions.SetBetweenDocument)
                {
                    application.Options.PasteFormatBetweenDocuments = WordAppPasteFormatOptions.BetweenDocument;
                    WordAppPasteFormatOptions.SetBetweenDocument = false;
                }

                if (WordAppPasteFormatOptions.SetWithinDocument)
                {
                    application.Options.PasteFormatWithinDocument = WordAppPasteFormatOptions.WithinDocument;
                    WordAppPasteFormatOptions.SetWithinDocument = false;
                }

                if (WordAppPasteFormatOptions.SetBetweenPrograms)
                {
                    application.Options.PasteFormatFromExternalSource = WordAppPasteFormatOptions.BetweenPrograms;
                    WordAppPasteFormatOptions.SetBetweenPrograms = false;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion

        #region Public Static Utilities

        /// <summary>
        /// Returns the number after the last underscore of a bookmark name, for example 6 for
        /// "T_1_R_2_6". It returns -1 when the name has no underscore or ends with one. A last part
        /// that is not a number makes int.Parse throw.
        /// </summary>
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static int GetRowIndexFromBookmarkID(string rowBookmarkId)
        {
            int rowIndex = -1;
            if (rowBookmarkId.Contains('_'))
            {
                string[] splittedItems = rowBookmarkId.Split(new char[] { '_' });
                if (splittedItems.Length >= 0)
                {
                    string lastString = splittedItems.LastOrDefault<string>();
                    if (!string.IsNullOrEmpty(lastString))
                        rowIndex = int.Parse(lastString);
                }
            }

            return rowIndex;
        }

        /// <summary>
        /// Get index for a row by its pattern.  Grabs the second characters if its _R.
        /// </summary>
        /// <param name="rowBookMarkId"></param>
        /// <returns></returns>
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static int GetRowIndexFromBookmarkIDNew(string rowBookmarkId)
        {
            // Picks the second underscore-separated part when the first part is "T" in any case,
            // and otherwise the first part, then parses it. "T_1_R_2_6" gives 1 and "4_7" gives 4.
            // A name without an underscore returns -1, and a part that is not a number throws
            // after being traced.
            int rowIndex = -1;
            if (rowBookmarkId.Contains('_'))
            {
                string[] splittedItems = rowBookmarkId.Split(new char[] { '_' });
                int index = 0;
                try
                {
                    if (splittedItems.Length > 1)
                        index = splittedItems[0].ToUpper() == "T" ? index + 1 : index;
                    else
                        index = 0;

                    rowIndex = int.Parse(splittedItems[index]);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
            return rowIndex;
        }

        /*
        On Row add:
        Row_Index = 2
        Row_Index reset because of split table scenario and drilldown
        Row's element id = 2.6, row's table index =1
        Row's bookmark = T_1_R_2_6 
        For Bookmark to element Id conversion the index is 3 and rest two are the table index and element index.
        */
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static int GetTableIndexFromBookmarkID(string rowBookmarkId)
        {
            // Parses the second underscore-separated part with TryParse, giving 1 for "T_1_R_2_6".
            // When that part is not a number, TryParse sets tableIndex to 0, so the result is 0
            // rather than -1. Only a name with no underscore returns -1.
            int tableIndex = -1;
            if (rowBookmarkId.Contains('_'))
            {
                string[] splittedItems = rowBookmarkId.Split(new char[] { '_' });
                if (splittedItems.Length >= 1)
                {
                    int.TryParse(splittedItems[1], out tableIndex);
                }
            }
            return tableIndex;
        }

        #endregion

        #region Private Utilities

        /// <summary>
        /// Gets the bookmark id based on the selected element
        /// </summary>
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static string GetBookmarkNameFromUIElementId(string elementId, UIElementType type, int tableType)
        {
            // Builds a bookmark name from an element ID: the prefix for the element type, then for
            // rows the table type and an underscore, then the ID with each '-' turned into '_'.
            // Element "5-3" as a row with tableType 1 gives "T1_5_3", and as a table gives
            // "TD_5_3". An empty or null ID gives an empty string, and a type without a prefix
            // gives just the converted ID.
            string bookmarkId = string.Empty;
            string prefixString = GetPrefixStringByElementType(type);
            try
            {
                if (!string.IsNullOrEmpty(elementId))
                {
                    bookmarkId = prefixString;

                    // Include Table Type here for making unique bookmark for Row bookmark of
                    // any extra row with normal table row or header table row.
                    if (type == UIElementType.WorkpaperRow)
                        bookmarkId += tableType.ToString() + "_";

                    bookmarkId += elementId.Replace('-', '_');
                }
                return bookmarkId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses table type 0, so a row ID "5-3" becomes "T0_5_3".
        /// </summary>
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static string GetBookmarkNameFromUIElementId(string elementId, UIElementType type)
        {
            return GetBookmarkNameFromUIElementId(elementId, type, 0);
        }

        /// <summary>
        /// Reverses GetBookmarkNameFromUIElementId. For rows, everything after the first underscore
        /// is kept, which drops both the "T" and the table type, so "T1_5_3" gives "5-3". For other
        /// types, every occurrence of the prefix is removed, so "TD_5_3" gives "5-3". Remaining
        /// underscores then become dashes, and an empty name gives an empty string.
        /// </summary>
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static string GetUIElementIdFromBookmarkName(string bookmarkName, UIElementType type)
        {
            string uiElementID = string.Empty;
            string prefixString = GetPrefixStringByElementType(type);
            try
            {
                if (!string.IsNullOrEmpty(bookmarkName))
                {
                    // Elementid contain _ seperator for table and row type. Bookmark name contain those id.
                    if (type == UIElementType.WorkpaperRow)
                    {
                        uiElementID = bookmarkName.Substring(bookmarkName.IndexOf("_") + 1);
                        uiElementID = uiElementID.Replace('_', '-');
                    }
                    else
                    {
                        uiElementID = bookmarkName.Replace(prefixString, "");
                        uiElementID = uiElementID.Replace('_', '-');
                    }
                }
                return uiElementID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps each element type to its bookmark prefix, with an empty prefix for unlisted types.
        /// Because the row prefix is the single letter "T", a row name is any "T" name that is not
        /// "TD_", "TH_" or "TP_", which is the test IsBookMarkNameRowBookmark applies.
        /// </summary>
        [Obsolete("This method has been replaced by the Bookmarks extension methods!", false)]
        public static string GetPrefixStringByElementType(UIElementType type)
        {
            string retString;
            try
            {
                switch (type)
                {
                    case UIElementType.WorkpaperRow:
                        retString = "T";
                        break;

                    case UIElementType.WorkpaperTable:
                        retString = "TD_";
                        break;

                    case UIElementType.WorkpaperThTable:
                        retString = "TH_";
                        break;

                    case UIElementType.ExcelRange:
                        retString = "ER_";
                        break;

                    case UIElementType.WorkpaperParagraphElement:
                        retString = "PR_";
                        break;

                    case UIElementType.TipTableElement:
                        retString = "TP_";
                        break;

                    default:
                        retString = string.Empty;
                        break;
                }
            }
            catch
            {
                throw;
            }

            return retString;
        }
        #endregion

        #region Bookmark <-> UI Element Id utilities

        /// <summary>
        /// Cell content control tags and cell data IDs are the same string; this only rejects a
        /// null or empty ID with ArgumentNullException.
        /// </summary>
        public static String GetCellControlTagNamefromCellDataId(String cellDataId)
        {
            if (String.IsNullOrEmpty(cellDataId))
                throw new ArgumentNullException("cellDataId");

            return cellDataId;
        }

        /// <summary>
        /// The inverse mapping, also an identity apart from rejecting a null or empty tag.
        /// </summary>
        public static String GetCellDataIdFromCellControlTagName(String cellControlTagName)
        {
            if (String.IsNullOrEmpty(cellControlTagName))
                throw new ArgumentNullException("cellControlTagName");

            return cellControlTagName;
        }

        /// <summary>
        /// This is the row-bookmark test used by Range.RowBookMarkID: the trimmed name starts with
        /// "T" but not with "TH_", "TD_" or "TP_". Unlike GetRowBookmarkIDFromSelection, the name
        /// is not upper-cased, so a name beginning with a lower-case "t" is rejected. A null name
        /// throws inside the try and returns false.
        /// </summary>
        public static Boolean IsBookMarkNameRowBookmark(String bookMarkName)
        {
            try
            {
                if (bookMarkName.Trim().StartsWith("T") && !bookMarkName.Trim().StartsWith("TH_") &&
                            !bookMarkName.Trim().StartsWith("TD_") && !bookMarkName.Trim().StartsWith("TP_") && !bookMarkName.Trim().StartsWith("TD_"))
                    return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Converts the template's ItemIndexNumber to TemplateTableType by parsing its decimal
        /// text, so 2 maps to the enum value 2. Enum.Parse accepts numeric strings even without a
        /// matching named member. Only a failure, such as a null template, returns None.
        /// </summary>
        public static TemplateTableType GetTabletemplateType(BaseTableTemplate tabletemplate)
        {
            try
            {
                Type t = typeof(TemplateTableType);
                return (TemplateTableType)Enum.Parse(t, ((BaseElementTemplate)tabletemplate).ItemIndexNumber.ToString());
            }
            catch
            {
                return TemplateTableType.None;
            }
        }

        #endregion

        #region Execute Action

        /// <summary>
        /// Handles a drill-down action on a cell, and only DrillDownActionData with at least one
        /// target does anything. A single target is used directly, while several are offered in a
        /// selection dialog, and a cancelled dialog yields null so nothing more happens. A null
        /// actionData throws before the timer starts; later errors are traced and swallowed.
        /// </summary>
        public static void ExecuteDrillDownAction(FacadeWord facadeWord, String cellDataTokenId, BaseActionData actionData)
        {
            if (actionData == null)
                throw new ArgumentNullException("actionData");

            using (new FunctionTimer())
            {
                try
                {
                    DrillDownActionData drillData = actionData as DrillDownActionData;
                    if (drillData != null && drillData.DrillDownInfoList.Count > 0)
                    {
                        DrillDownInfo selectedTarget = null;

                        if (drillData.DrillDownInfoList.Count == 1)
                        {
                            selectedTarget = drillData.DrillDownInfoList[0];
                        }
                        else
                        {
                            selectedTarget = ExecuteDrillDownInfoSelection(facadeWord, drillData);
                        }

                        // If selectedTarget == null, User has canceled the target selection. Do nothing
                        if (selectedTarget != null)
                        {
                            ExecuteDrillDownAction(facadeWord, cellDataTokenId, selectedTarget);
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Passes a tip action to the tip pane. The text and category are stored in the facade's
        /// shared m_InfoToTipPane first. The pane is then shown when needRefresh is set and
        /// refreshed otherwise, while an empty text stores the values but neither shows nor
        /// refreshes. Other action data types are ignored, and errors are only traced.
        /// </summary>
        public static void ExecuteTipAction(FacadeWord facadeWord, String strCellTokenID, BaseActionData actionData)
        {
            if (actionData == null)
                throw new ArgumentNullException("actionData");

            using (new FunctionTimer())
            {
                try
                {
                    TipActionData tipActionData = actionData as TipActionData;
                    if (tipActionData != null)
                    {
                        facadeWord.m_InfoToTipPane.TipExpression = tipActionData.Text;
                        facadeWord.m_InfoToTipPane.TipCategrory = tipActionData.TipCategory;

                        //if needrefresh flag is true then open the tippane
                        if (tipActionData.needRefresh && !string.IsNullOrEmpty(tipActionData.Text))
                        {
                            facadeWord.TipPaneController.ShowTipActionPane();
                        }                            //check if the Tippane refresh is needed during cell value click
                        else if (!string.IsNullOrEmpty(tipActionData.Text))
                        {
                            facadeWord.TipPaneController.RefreshTips();
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Drills down to a single target: find or open the target workpaper, bring it to the
        /// front, refresh the target's IDs when needed, then select the bookmark or content control
        /// the target names. Errors are traced together with the target details and not rethrown.
        /// </summary>
        public static void ExecuteDrillDownAction(FacadeWord facadeWord, String cellDataTokenId, DrillDownInfo drillDownInfo)
        {
            if (drillDownInfo == null)
                throw new ArgumentNullException("drillDownInfo");

            try
            {
                // The current instance ID and the IDs of the current selection are read before the
                // target document is activated, because Application.Selection follows the active
                // document afterwards.
                string currentWPInstanceID = facadeWord.WorkpaperInstanceId;
                ElementSelection elementSelected = GetElementSelectionIDs(facadeWord.WorkPaperDocument.Application.Selection, facadeWord);
                // Null here means the workpaper is neither open nor opened at the user's request,
                // and the call ends without further action.
                Microsoft.Office.Interop.Word.Document docToDrillDown = GetDocumentToDrillDown(facadeWord, drillDownInfo.WorkpaperInstanceId);
                if (docToDrillDown != null)
                {
                    docToDrillDown.Activate();
                    docToDrillDown.Application.Activate();

                    docToDrillDown.ActiveWindow.WindowState = WdWindowState.wdWindowStateMaximize;

                    //Ignore fetching the table ID for TickMark drill down items as they will not have table and row values.
                    if (
                          (drillDownInfo.TargetType != DrillDownTargetType.Tickmark) &&
                          (drillDownInfo.TargetType != DrillDownTargetType.Parameter)
                       )
                    {
                        // Tickmark and Parameter targets are skipped here. For the other types, an
                        // empty TableId causes the cell's tokens to be fetched again, and a
                        // matching target found there replaces drillDownInfo for the navigation
                        // below.
                        if (String.IsNullOrEmpty(drillDownInfo.TableId))
                        {
                            DrillDownInfo foundInfo = GetUpdatedDrillDownInfo(facadeWord, cellDataTokenId, drillDownInfo, elementSelected, currentWPInstanceID);
                            if (foundInfo != null)
                            {
                                drillDownInfo = foundInfo;
                            }
                        }
                    }

                    switch (drillDownInfo.TargetType)
                    {
                        case DrillDownTargetType.Cell:
                            // For a cell target, the row bookmark name is built from RowId and
                            // TableIndex, so row "5-3" in table 1 gives "T1_5_3". Inside that row,
                            // the control tagged with CellId is selected through
                            // GotoContentControl.
                            string targetRowBookmarkId = GetBookmarkNameFromUIElementId(drillDownInfo.RowId, UIElementType.WorkpaperRow, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(targetRowBookmarkId))
                                GaldalinTrace.WriteLine("Row Bookmark Name: " + targetRowBookmarkId);
                            Bookmark rowBookmark = GoToBookmark(docToDrillDown, targetRowBookmarkId);

                            docToDrillDown.GotoContentControl(facadeWord, drillDownInfo.CellId, rowBookmark.Range);
                            break;

                        case DrillDownTargetType.WPRow:
                            // For a row target, the same row bookmark is located and selected as a
                            // whole.
                            string rowBookmarkId = GetBookmarkNameFromUIElementId(drillDownInfo.RowId, UIElementType.WorkpaperRow, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(rowBookmarkId))
                                GaldalinTrace.WriteLine("Row Bookmark Id: " + rowBookmarkId);
                            rowBookmark = GoToBookmark(docToDrillDown, rowBookmarkId);
                            rowBookmark.Select();
                            break;

                        case DrillDownTargetType.Table:
                            // For a table target, TableId gets the "TD_" prefix; TableIndex does
                            // not affect names of this type.
                            string tableBookmarkId = GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.WorkpaperTable, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(tableBookmarkId))
                                GaldalinTrace.WriteLine("Table Bookmark Id: " + tableBookmarkId);
                            Bookmark tableRowBookmark = GoToBookmark(docToDrillDown, tableBookmarkId);
                            tableRowBookmark.Select();
                            break;
                        case DrillDownTargetType.Parameter:
                            // For a parameter target, TableId is used with the paragraph prefix
                            // "PR_", giving "PR_7" for "7". Tickmark targets match no case, so for
                            // them only the activation above takes place.
                            string paraId = GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.WorkpaperParagraphElement, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(paraId))
                                GaldalinTrace.WriteLine("Para Bookmark Id: " + paraId);
                            Bookmark paraBookmark = GoToBookmark(docToDrillDown, paraId);
                            paraBookmark.Select();
                            break;
                    }

                    // The target details are written to the trace after a successful navigation as
                    // well as in the failure path.
                    LogDataToTrace(drillDownInfo);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLine("Executing Drill Down : Failed");
                GaldalinTrace.WriteException(e);
                LogDataToTrace(drillDownInfo);
            }
        }

        /// <summary>
        /// Writes the drill-down target to the trace between a header line and a footer line.
        /// Exceptions are traced so that logging cannot disturb the caller's own error handling.
        /// </summary>
        public static void LogDataToTrace(DrillDownInfo drillDownInfo)
        {
            try
            {
                GaldalinTrace.WriteLine("======== Drill Down Info ===========");
                if (drillDownInfo != null)
                {
                    if (string.IsNullOrEmpty(drillDownInfo.WorkpaperInstanceId))
                        GaldalinTrace.WriteLine("WP Instance ID: " + drillDownInfo.WorkpaperInstanceId);
                    if (string.IsNullOrEmpty(drillDownInfo.WorkpaperName))
                        GaldalinTrace.WriteLine("WP Name: " + drillDownInfo.WorkpaperName);
                    if (string.IsNullOrEmpty(drillDownInfo.TargetType.ToString()))
                        GaldalinTrace.WriteLine("Target Type: " + drillDownInfo.TargetType.ToString());
                    if (string.IsNullOrEmpty(drillDownInfo.TableId))
                        GaldalinTrace.WriteLine("Table ID: " + drillDownInfo.TableId);
                    if (string.IsNullOrEmpty(drillDownInfo.RowId))
                        GaldalinTrace.WriteLine("Row ID: " + drillDownInfo.RowId);
                    if (string.IsNullOrEmpty(drillDownInfo.CellId))
                        GaldalinTrace.WriteLine("Cell ID: " + drillDownInfo.CellId);
                }
                GaldalinTrace.WriteLine("====================================");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Fetches the cell's current data tokens from the service for the workpaper, table, row
        /// and cell of the selection. It then looks for a target that matches drillDownInfo on
        /// workpaper instance, row and cell, compared trimmed and case-insensitively, and returns
        /// the first match. No match, no selection, no facade cell data, or an error gives null.
        /// </summary>
        public static DrillDownInfo GetUpdatedDrillDownInfo(FacadeWord facadeWord, String cellDataTokenId, DrillDownInfo drillDownInfo, ElementSelection elementSelection, string strWorkPaperInstanceID)
        {
            try
            {
                if (elementSelection != null)
                {
                    CellDataTokenList tokenList = null;
                    if (facadeWord.m_CellData != null)
                    {
                        tokenList = ClientServices.GetCellDataTokenList(facadeWord.BinderId, strWorkPaperInstanceID,
                                             elementSelection.TableID, elementSelection.RowID, elementSelection.CellID);
                    }

                    if (tokenList != null)
                    {
                        // here the tokenList, returned from service call, doesn't have tableId and many other element Ids. Need to update CellDtaa Tokenlist with ids from the global CellData object. 
                        CellDataToken token = tokenList[cellDataTokenId];
                        if (facadeWord.m_CellData != null)
                        {
                            // As a side effect, the fetched list replaces the token list held in
                            // the facade's cell data, so later reads see the refreshed tokens.
                            facadeWord.m_CellData.CellDataTokens = tokenList;
                        }

                        if (token.CellRegionAction != null &&
                            token.CellRegionAction.ActionData != null &&
                            token.CellRegionAction.ActionData is DrillDownActionData)
                        {
                            foreach (DrillDownInfo info in ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList)
                            {
                                if (info.WorkpaperInstanceId.Trim().ToUpper().Equals(drillDownInfo.WorkpaperInstanceId.Trim().ToUpper()) &&
                                    info.RowId.Trim().ToUpper().Equals(drillDownInfo.RowId.Trim().ToUpper()) &&
                                    info.CellId.Trim().ToUpper().Equals(drillDownInfo.CellId.Trim().ToUpper())
                                    )
                                {
                                    return info;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>
        /// Shows the target selection dialog modally with the binder ID and the target list. Only
        /// an OK result returns the chosen target. Any other result returns null, which
        /// ExecuteDrillDownAction treats as a cancellation.
        /// </summary>
        public static DrillDownInfo ExecuteDrillDownInfoSelection(FacadeWord facadeWord, DrillDownActionData drillDownActionData)
        {
            if (drillDownActionData == null)
                throw new ArgumentNullException("drillDownActionData");

            DrillDownInfo selectedDrillDownInfo = null;

            try
            {
                // Show the target selection UI.
                DrillDwonTargetSelectionUI targetSelectionUI = new DrillDwonTargetSelectionUI();
                targetSelectionUI.BinderID = facadeWord.BinderId;
                targetSelectionUI.ShowDrillDownTargets(drillDownActionData.DrillDownInfoList);

                if (targetSelectionUI.ShowDialog() == DialogResult.OK)
                {
                    selectedDrillDownInfo = targetSelectionUI.SelectedDrillDwonInfo;
                }
            }
            catch
            {
                throw;
            }

            return selectedDrillDownInfo;
        }

        /// <summary>
        /// Returns the open document for the workpaper instance in the current binder. If none is
        /// open, the user is asked. On Yes, the binder service opens the workpaper and the search
        /// is repeated, which can still return null; on No, null is returned. An empty instance ID
        /// throws ArgumentNullException.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Document GetDocumentToDrillDown(FacadeWord facadeWord, String workpaperInstanceId)
        {
            if (String.IsNullOrEmpty(workpaperInstanceId))
                throw new ArgumentNullException("workpaperInstanceId");

            Microsoft.Office.Interop.Word.Document openedWorkpaper = null;

            try
            {
                // Check if the WP is already opened in same binder
                openedWorkpaper = GetOpenedDocument(facadeWord, facadeWord.m_BinderID, workpaperInstanceId);
                if (openedWorkpaper == null)
                {
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_DrillDwn_OpenWpConfirmation"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        BinderServices binder = new BinderServices();
                        binder.OpenWorkPaperInstance(facadeWord.m_BinderID, workpaperInstanceId, null);

                        openedWorkpaper = GetOpenedDocument(facadeWord, facadeWord.m_BinderID, workpaperInstanceId);
                    }
                }

            }
            catch
            {
                throw;
            }

            return openedWorkpaper;
        }

        /// <summary>
        /// Searches every document open in Word for one whose instance ID and binder ID both equal
        /// the requested ones, trimmed and case-insensitive. Documents without an instance ID
        /// property throw from GetWorkpaperInstanceId and are skipped. A missing binder ID comes
        /// back empty and fails the match. An empty instance ID throws inside the try, so it is
        /// traced and returns null like any other failure.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Document GetOpenedDocument(FacadeWord facadeWord, string binderId, string workpaperInstanceId)
        {
            try
            {
                if (String.IsNullOrEmpty(workpaperInstanceId))
                    throw new ArgumentNullException("workpaperInstanceId");

                Microsoft.Office.Interop.Word.Document openedWorkpaper = null;

                foreach (Microsoft.Office.Interop.Word.Document openDoc in facadeWord.WorkPaperDocument.Application.Documents)
                {
                    string workpaperInstId;
                    try
                    {
                        workpaperInstId = openDoc.GetWorkpaperInstanceId();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    string binder = openDoc.GetBinderIdFromDocument();

                    if (!String.IsNullOrEmpty(workpaperInstId) && workpaperInstId.Trim().ToUpper().Equals(workpaperInstanceId.Trim().ToUpper()) &&
                         (binder.Trim().ToUpper().Equals(binderId.Trim().ToUpper())))
                    {
                        openedWorkpaper = openDoc;
                        break;
                    }
                }

                return openedWorkpaper;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return null;
        }

        #endregion

        #region Helper Utility Methods

        /// <summary>
        /// This is the string form of the picture-tag parser: "C12,Tip" gives ID "C12" and Type
        /// Tip. An empty tag throws ArgumentNullException, a tag without a comma returns null, and
        /// an unknown action name makes Enum.Parse throw.
        /// </summary>
        public static RegionTypeInfo GetPictureRegionInfo(String tagValue)
        {
            if (String.IsNullOrEmpty(tagValue))
                throw new ArgumentNullException("tagValue");

            RegionTypeInfo regInfo = null;

            try
            {
                char[] delemit = new char[] { ',' };
                String[] par = tagValue.Split(delemit);

                if (par != null && par.Length > 1)
                {
                    regInfo = new RegionTypeInfo();
                    regInfo.ID = par[0];
                    regInfo.Type = (ActionType)Enum.Parse(typeof(ActionType), par[1], true);
                }
            }
            catch
            {
                throw;
            }

            return regInfo;
        }

        /// <summary>
        /// Two tables are the same when the first "TD_" bookmark in each range has the same
        /// trimmed, upper-cased name. If neither table has such a bookmark, both names are empty
        /// and the tables compare equal. Errors return false.
        /// </summary>
        public static Boolean IsSameTable(this Microsoft.Office.Interop.Word.Table xTable, Microsoft.Office.Interop.Word.Table yTable)
        {
            try
            {
                if (xTable.Range.Bookmarks.GetElementIDFromSelection(UIElementType.WorkpaperTable).Trim().ToUpper() == yTable.Range.Bookmarks.GetElementIDFromSelection(UIElementType.WorkpaperTable).Trim().ToUpper())
                    return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Restarts numbering of the first table in the element's bookmark range through
        /// Table.RestartNumbering; errors are traced.
        /// </summary>
        public static void RestartNumberingForTable(WordTable wordTable)
        {
            try
            {
                wordTable.ElementBookmark.Range.Tables[1].RestartNumbering();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// A table counts as an RF table when any row holds row data with IsCustomizationChanged
        /// set. A table without rows gives false.
        /// </summary>
        public static Boolean IsRFTable(WorkpaperTable table)
        {
            foreach (RowContainer row in table.Rows)
            {
                if (row.RowDataList.FirstOrDefault<RowData>(p => p.IsCustomizationChanged) != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the macro named "CreateWPNote" in Word, passing Missing.Value for the optional
        /// macro arguments. Errors are traced and not rethrown.
        /// </summary>
        public static void CreateWPnote(FacadeWord facadeWord)
        {
            using (new FunctionTimer())
            {
                try
                {
                    object ignorWP;
                    ignorWP = Missing.Value;
                    facadeWord.WorkPaperDocument.Application.Run("CreateWPNote", ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP,
                        ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP,
                        ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP,
                        ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Runs the macro named "OpenWPRef" the same way, with Missing.Value for the optional
        /// arguments. Errors are traced and not rethrown.
        /// </summary>
        public static void OpenWPReferenceMacro(FacadeWord facadeWord)
        {
            using (new FunctionTimer())
            {
                try
                {
                    object ignorWP;
                    ignorWP = Missing.Value;
                    facadeWord.WorkPaperDocument.Application.Run("OpenWPRef", ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP,
                        ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP,
                        ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP,
                        ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP, ref ignorWP);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Returns the resolved rolled-forward item whose ElementId equals the row's Id. The loop
        /// does not stop at a match, so when several items share the ID the last one is returned,
        /// and none gives null.
        /// </summary>
        public static RolledForwardItemInfo GetResolvedRolledForwardItem(FacadeWord facadeWord, RowContainer row)
        {
            try
            {
                RolledForwardItemInfo resRFInfoItem = null;
                foreach (RolledForwardItemInfo rfInfoItem in facadeWord.ResolvedRolledForwardItemList)
                {
                    if (rfInfoItem.ElementId == row.Id)
                        resRFInfoItem = rfInfoItem;
                }
                return resRFInfoItem;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>
        /// Validates a cell entry through the client service, which returns a serialized ErrorInfo
        /// that is empty when the entry is acceptable. An empty result or ErrorType.None returns
        /// true. RangeInError asks the user and returns true only on Yes, and RangeOutOfError shows
        /// the message and returns false. Other error types show the message and still return true,
        /// and any exception returns false.
        /// </summary>
        public static Boolean ValidateUserEntry(string binderId, string workpaperId, string tableId, string rowId, string cellContentId, string updatingText)
        {
            try
            {
                string errorObjectString = Galdalin.KnowledgeCoach.Services.ClientServices.ValidateCellEntry(binderId, workpaperId, tableId, rowId, cellContentId, updatingText);
                if (!string.IsNullOrEmpty(errorObjectString))
                {
                    ErrorInfo info = new ErrorInfo();

                    info.DeSerialize(errorObjectString);

                    if (info.ErrorType != ErrorType.None)
                    {
                        // MSG_CONFIRM_RANGE_REPLACEMENT_WARN
                        if (info.ErrorType == ErrorType.RangeInError)
                        {
                            if (MessageBox.Show(info.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo, info.ErrorMessageIcon) == DialogResult.Yes)
                            {
                                return true;

                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (info.ErrorType == ErrorType.RangeOutOfError)
                        {
                            // Show diff msg since option to override is not available here.
                            // MSG_INVALID_VALUE
                            MessageBox.Show(info.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, info.ErrorMessageIcon);
                            return false;
                        }
                        else
                        {
                            MessageBox.Show(info.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, info.ErrorMessageIcon);
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// Asks the binder service to refresh diagnostics in the binder frame for the facade's
        /// binder; errors are traced.
        /// </summary>
        public static void RefreshBinderFrame(FacadeWord facadeWord)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderServices binderService = new BinderServices();
                    binderService.RefreshDiagnosticsInBinderFrame(facadeWord.BinderId);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Returns the named COM add-in only when it is connected. A disconnected add-in is
        /// switched on and checked again. If it still is not connected, or any step fails, the COM
        /// object is released, null is returned and iserror is true. A name that is not found also
        /// sets iserror and returns null.
        /// </summary>
        public static Microsoft.Office.Core.COMAddIn GetActiveCOMAddIn(FacadeWord facadeWord, string name, out bool iserror)
        {
            using (new FunctionTimer(name))
            {
                COMAddIn addin = null;
                iserror = false;

                bool isconnected = false;

                try
                {
                    object so = name;
                    addin = facadeWord.WorkPaperDocument.Application.COMAddIns.Item(ref so);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                if (addin != null)
                {
                    try
                    {
                        isconnected = addin.Connect;

                        if (!isconnected)
                        {
                            using (new ScopeTimer(name + " is installed but not active; attempting to activate..."))
                            {
                                try
                                {
                                    addin.Connect = true;
                                }
                                catch (Exception e)
                                {
                                    GaldalinTrace.WriteException(e);
                                    throw;
                                }
                            }

                            using (new ScopeTimer(name + " status is being rechecked..."))
                            {
                                try
                                {
                                    isconnected = addin.Connect;
                                }
                                catch (Exception e)
                                {
                                    GaldalinTrace.WriteException(e);
                                    throw;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                        isconnected = false;
                    }
                    finally
                    {
                        // This finally block runs on both the success and failure paths, so a
                        // disconnected add-in is released before null is returned.
                        if (isconnected == false)
                        {
                            iserror = true;
                            try
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(addin);
                            }
                            catch (Exception e)
                            {
                                GaldalinTrace.WriteException(e);
                            }
                            addin = null;
                        }
                    }
                }
                else
                {
                    iserror = true;
                }

                return addin;
            }
        }

        /// <summary>
        /// Finds the content control for a cell. The row bookmark name is built from row.Id and the
        /// table template's ItemIndexNumber, and inside that bookmark the first control whose tag
        /// equals the cell data ID is returned, or null. A null table, row or cell data throws
        /// NullReferenceException.
        /// </summary>
        public static ContentControl GetContentControlForUpdateCell(FacadeWord facadeWord, WorkpaperTable table, RowContainer row, CellData cellData)
        {
            if (table != null && row != null && cellData != null)
            {
                Bookmark rowBookMark = GetBookmarkbyName(facadeWord.WorkPaperDocument.Bookmarks, GetBookmarkNameFromUIElementId(row.Id, UIElementType.WorkpaperRow, table.TableTemplate.ItemIndexNumber));
                ContentControl cc = null;
                string tag = GetCellControlTagNamefromCellDataId(cellData.Id);
                foreach (ContentControl c in rowBookMark.Range.ContentControls)
                {
                    if (c.Tag == tag)
                    {
                        cc = c;
                        break;
                    }
                }
                return cc;
            }
            throw new NullReferenceException("Null encountered while GetContentControlForUpdateCell");
        }


        /// <summary>
        /// Removes a table's tip control, tagged with the table's element ID and "Tip" separated by
        /// a comma, such as "5,Tip", which is the format GetPictureRegionInfo parses. The control
        /// is unlocked and then deleted with its contents. A missing control is ignored, and errors
        /// are traced.
        /// </summary>
        public static void DeleteElementTipControls(FacadeWord facadeWord, WorkpaperTable wpTable)
        {
            try
            {
                string erToken = wpTable.ElementId + "," + ActionType.Tip.ToString();
                ContentControl erControl = facadeWord.WorkPaperDocument.ContentControls.GetContentControlByTag(erToken);
                if (erControl != null)
                {
                    erControl.UnLock();
                    erControl.Delete(true);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Regenerates the table's XML into the facade's DocumentOpenXml through the workpaper
        /// helper, then inserts that XML at a collapsed range at startRange.Start. A failed
        /// insertion is traced and the range is still returned, so callers receive a range even
        /// when nothing was inserted.
        /// </summary>
        public static Range RefreshAndInsertXML(FacadeWord facadeWord, WorkpaperTable table, Range startRange, int bookmarkCount)
        {
            try
            {
                object missing = System.Reflection.Missing.Value;

                facadeWord.WorkpaperHelper.RefreshTableInDocument(table, facadeWord.DocumentOpenXml, bookmarkCount);
                object startRangePosition = startRange.Start;
                Range apRange = facadeWord.WorkPaperDocument.Range(ref startRangePosition, ref startRangePosition);
                try
                {
                    apRange.InsertXML(facadeWord.DocumentOpenXml.ToString(), ref missing);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    GaldalinTrace.WriteLine("Error! ***** Not able to insert xml for table " + table.ElementId + " In range");
                }
                return apRange;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns a new range spanning the same start and end as the bookmark; errors are traced
        /// and rethrown.
        /// </summary>
        public static Range GetBookmarkRange(FacadeWord facadeWord, Bookmark selectedBookmark)
        {
            try
            {
                return WordLibrary.CreateRange(facadeWord.WorkPaperDocument, selectedBookmark.Range.Start, selectedBookmark.Range.End);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Adds a row bookmark named by GetBookmarkNameFromUIElementId for the row and the table
        /// template's ItemIndexNumber. The bookmark spans from the start of the row after wordRow
        /// to the end of the table's last row, so with wordRow at index 2 in a five-row table it
        /// covers rows 3 to 5.
        /// </summary>
        public static Bookmark AddRowBookmark(FacadeWord facadeWord, RowContainer row, WorkpaperTable table, Microsoft.Office.Interop.Word.Row wordRow, Microsoft.Office.Interop.Word.Table wordTable)
        {
            try
            {
                Microsoft.Office.Interop.Word.Row lastRow = wordTable.Rows.Last;
                object bmarkRange = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, wordRow.Next.Range.Start, lastRow.Range.End);
                string bmark = GetBookmarkNameFromUIElementId(row.Id, Galdalin.KnowledgeCoach.Interface.UIElementType.WorkpaperRow, table.TableTemplate.ItemIndexNumber);
                return facadeWord.WorkPaperDocument.Bookmarks.Add(bmark, ref bmarkRange);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns a range from the start of the last row in the bookmark to the end of the row
        /// after it, or to the end of that same row when it is the table's last row. The last
        /// bookmarked row 3 in a five-row table gives rows 3 and 4, while row 5 gives row 5 alone.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Range GetLockRangeForRowInsertion(FacadeWord facadeWord, Bookmark selectedBookmark)
        {
            try
            {
                Microsoft.Office.Interop.Word.Row selectedRow = selectedBookmark.Range.Rows.Last;

                Microsoft.Office.Interop.Word.Row nextRow = selectedRow;
                if (selectedRow.Index < selectedBookmark.Range.Tables[1].Rows.Count)
                    nextRow = selectedBookmark.Range.Tables[1].Rows[selectedRow.Index + 1];

                return WordLibrary.CreateRange(facadeWord.WorkPaperDocument, selectedRow.Range.Start, nextRow.Range.End);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds a row's table from a template. The row's Word XML is turned into new table XML
        /// by the workpaper helper and inserted in a new paragraph after the current table, and the
        /// text between the two tables is then deleted. The undo history is cleared at the end.
        /// Null row arguments throw, and other errors are only traced.
        /// </summary>
        public static void AssignValueToWordGenericRow(FacadeWord facadeWord, WorkpaperTable table, Microsoft.Office.Interop.Word.Row wordRow, RowContainer row, bool hasTableSplit)
        {
            using (new FunctionTimer())
            {
                if (wordRow == null)
                    throw new ArgumentNullException("wordRow");

                if (row == null)
                    throw new ArgumentNullException("row");

                try
                {
                    object missing = System.Reflection.Missing.Value;
                    Range wordRowRange = wordRow.Range;
                    // The current row's XML is passed to GetOpenXMLRowForRowTemplateID together
                    // with the document's current bookmark count.
                    string wordOpenXml = wordRowRange.WordOpenXML;

                    Microsoft.Office.Interop.Word.Table currentTableInRow = wordRowRange.Tables[1];
                    string result = facadeWord.WorkpaperHelper.GetOpenXMLRowForRowTemplateID(table, row, wordOpenXml, facadeWord.WorkPaperDocument.Bookmarks.Count);

                    int insertAt = currentTableInRow.Range.End;

                    wordRowRange = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, currentTableInRow.Range.End, currentTableInRow.Range.End);
                    // A paragraph is added after the table, and the collapsed range at the end of
                    // the extended range becomes the insertion point for the new XML.
                    wordRowRange.InsertParagraphAfter();


                    int clearFrom = wordRowRange.End;

                    Range newPara = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, wordRowRange.End, wordRowRange.End);
                    // When the table has been split, a second paragraph is added as well.
                    if (hasTableSplit)
                        wordRowRange.InsertParagraphAfter();

                    newPara.Select();
                    // newPara is selected before the XML is inserted, which moves the user's
                    // selection.
                    newPara.InsertXML(result, ref missing);

                    Microsoft.Office.Interop.Word.Table insertedTable = newPara.Tables[1];

                    // Everything from the original table's end to the inserted table's start,
                    // which includes the paragraphs added above, is deleted.
                    Range clearRange = WordLibrary.CreateRange(facadeWord.WorkPaperDocument, currentTableInRow.Range.End, insertedTable.Range.Start);
                    clearRange.Delete(ref missing, ref missing);

                    // UndoClear drops the undo history, so these insertion and deletion steps
                    // cannot be undone individually.
                    facadeWord.WorkPaperDocument.UndoClear();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Shows the resource string for messageID in Word's status bar. There is no exception
        /// handling here, so errors reach the caller.
        /// </summary>
        public static void SetStatusBar(FacadeWord facadeWord, string messageID)
        {
            facadeWord.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(messageID);
        }

        /// <summary>
        /// Reads the "TableInfo" value under the key RegKeys.HKLM_WM, defaulting to "0". Only the
        /// exact value "1" returns true, and errors return false.
        /// </summary>
        public static Boolean IsTableInfoReg()
        {
            try
            {
                if (RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "TableInfo", "0") == "1")
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// A null table or missing template gives None; otherwise GetTabletemplateType converts the
        /// template's ItemIndexNumber.
        /// </summary>
        public static TemplateTableType GetTableType(WorkpaperTable refTable)
        {
            if (refTable != null && refTable.TableTemplate != null)
            {
                return WordLibrary.GetTabletemplateType(refTable.TableTemplate);
            }
            else
            {
                return TemplateTableType.None;
            }
        }

        #endregion
    }
}

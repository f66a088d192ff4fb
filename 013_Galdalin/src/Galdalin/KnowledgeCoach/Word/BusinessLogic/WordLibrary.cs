/*
 * Helpers for the workpaper add-in that find Word bookmarks, tables, rows and content controls by
 * name prefix, switch content-control locks, insert Open XML into bookmarked ranges, and drive
 * drill-down navigation between open workpaper documents. Element ids and bookmark names are
 * converted in both directions through a per-type prefix: GetBookmarkNameFromUIElementId builds
 * names and GetUIElementIdFromBookmarkName reverses them, turning hyphens into underscores and
 * back, so the two must stay symmetric. Many helpers work on Globals.WorkPaperDocument as the
 * shared current document. Paste settings saved in WordAppPasteFormatOptions by
 * SetPasteFormatOptions are put back only by a later ResetPasteFormatOptions call. Editing steps
 * usually unlock content controls before changing or deleting ranges and lock them again
 * afterwards. Errors go to GaldalinTrace; some helpers then rethrow, and others return
 * string.Empty, null, false or -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using DocumentBase = Microsoft.Office.Tools.Word.DocumentBase;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Word.OpenXmlAPI;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.UI;
using Galdalin.KnowledgeCoach.WordRenderer;
using Galdalin.CommonLibrary;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public static partial class WordLibrary
    {
        #region Bookmark And Range/Selection Helpers

        /// <summary>
        /// Gets the row bookmark id from selection.
        /// </summary>
        /// <param name="bookmarks">The bookmarks.</param>
        /// <returns></returns>
        public static string GetRowBookmarkIDFromSelection(this Bookmarks bookmarks)
        {
            try
            {
                // Takes the first bookmark, in the collection's enumeration order, whose trimmed
                // and upper-cased name starts with "T" but not with the table, header, description
                // or tip prefixes; whatever is left over is treated as a row bookmark. Because the
                // name is upper-cased first, a name beginning with a lower-case "t" also passes
                // the first test. IsBookMarkNameRowBookmark applies a similar test to a single
                // name without upper-casing it.
                Bookmark selectedBookmark = bookmarks.OfType<Bookmark>().FirstOrDefault(
                    pred => pred.Name.Trim().ToUpper().StartsWith("T")
                        && !pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTableBookMarkIDTag)
                        && !pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTableHeaderTag)
                        && !pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTableDescriptionTag)
                        && !pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTbleTip));

                // Only a match returns a name; when nothing matches, control falls through to the
                // string.Empty return below.
                if (selectedBookmark != null)
                    return selectedBookmark.Name;
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so this lookup never throws; the caller
                // cannot tell an error from "no row bookmark in the selection".
                GaldalinTrace.WriteException(ex);
            }
            // string.Empty rather than null, so callers can pass the result straight to
            // GetUIElementIdFromBookmarkName, which maps an empty name to an empty id.
            return string.Empty;
        }

        /// <summary>
        /// Gets the table bookmark id from selection.
        /// </summary>
        /// <param name="bookmarks">The bookmarks.</param>
        /// <returns></returns>
        public static string GetTableBookmarkIDFromSelection(this Bookmarks bookmarks)
        {
            try
            {
                // The first bookmark whose trimmed, upper-cased name starts with the table
                // bookmark prefix wins. If the selection touches two tables, only the first one in
                // enumeration order is reported.
                Bookmark selectedBookmark = bookmarks.OfType<Bookmark>().FirstOrDefault(
                    pred => pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTableBookMarkIDTag));

                // A missing table bookmark falls through to string.Empty, which IsKCArea reads as
                // "the selection is outside any table".
                if (selectedBookmark != null)
                    return selectedBookmark.Name;
            }
            catch (Exception ex)
            {
                // Logged and swallowed, the same as the row lookup, so SelectedItemIds and
                // GetSelectedItemIds can call both lookups without their own handling.
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Not declared as an extension method, so it is called as a plain static method with the
        /// bookmarks collection passed in. It finds the first bookmark starting with the tip prefix
        /// after trimming and upper-casing.
        /// </summary>
        public static string GetTipBookmarkIDFromSelection(Bookmarks bookmarks)
        {
            try
            {
                Bookmark selectedBookmark = bookmarks.OfType<Bookmark>().FirstOrDefault(
                    pred => pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTbleTip));

                if (selectedBookmark != null)
                    return selectedBookmark.Name;
            }
            catch (Exception ex)
            {
                // Errors are logged and the method returns string.Empty, exactly as when no tip
                // bookmark is present.
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the bookmark Id from selection.
        /// </summary>
        /// <param name="bookMarks"></param>
        /// <returns></returns>
        public static string GetElementIDFromSelection(this Bookmarks bookMarks, UIElementType elementType)
        {
            // Remains null for any element type without a case in the switch, Row for example, so
            // those types always end in string.Empty.
            Bookmark selectedBookmark = null;
            try
            {
                // Each case takes the first bookmark whose trimmed, upper-cased name starts with
                // the prefix for that type. These are the same prefixes that
                // GetPrefixStringByElementType returns for Tip, Paragraph and Table.
                switch (elementType)
                {
                    case UIElementType.Tip:
                        selectedBookmark = bookMarks.OfType<Bookmark>().FirstOrDefault(
                            pred => pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTbleTip));
                        break;
                    case UIElementType.Paragraph:
                        selectedBookmark = bookMarks.OfType<Bookmark>().FirstOrDefault(
                            pred => pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINParaTag));
                        break;
                    case UIElementType.Table:
                        selectedBookmark = bookMarks.OfType<Bookmark>().FirstOrDefault(
                            pred => pred.Name.Trim().ToUpper().StartsWith(WorkpaperConstants.GALDALINTableBookMarkIDTag));
                        break;
                }

                // With no match for the requested type, the method returns string.Empty rather
                // than null.
                if (selectedBookmark != null)
                    return selectedBookmark.Name;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike the three lookups above, this one rethrows after logging. IsSameTable
                // relies on its own catch to turn such a failure into false.
                throw;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the bookmark in this bookmarks by its name.
        /// </summary>
        /// <param name="bookmarks">this bookmarks</param>
        /// <param name="name">name of the bookmark that need to be looked into the this bookmark list.</param>
        /// <returns></returns>
        public static Bookmark GetBookmarkbyName(this Bookmarks bookmarks, string name)
        {
            try
            {
                // Exact, case-sensitive match on the untrimmed name; null when nothing matches.
                // GetBookmark does the case-insensitive version of this lookup.
                return bookmarks.OfType<Bookmark>().FirstOrDefault(pred => pred.Name == name);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static Bookmark GetBookmark(this Bookmarks bookmarks, string bookmarkName)
        {
            try
            {
                // Case-insensitive because both sides are upper-cased. A null bookmarkName raises
                // NullReferenceException inside the predicate, which is logged and rethrown.
                return bookmarks.OfType<Bookmark>().FirstOrDefault(p => p.Name.ToUpper() == bookmarkName.ToUpper());
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static Table GetTableFromBookMarkID(this Bookmarks bookmarks, string bookmarkID)
        {
            try
            {
                // The bookmark is found case-insensitively through GetBookmark, so the caller's id
                // does not need to match the stored name's casing.
                Bookmark bkmark = GetBookmark(bookmarks, bookmarkID);
                if ((bkmark != null) && (bkmark.Range.Tables != null))
                {
                    // Returns the first table the bookmark's range touches. The result is null
                    // when the bookmark is missing or its range covers no table.
                    return bkmark.Range.Tables.OfType<Table>().FirstOrDefault();
                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Retrieve a row form the given bookmark id
        /// </summary>
        /// <param name="bookmarks"></param>
        /// <param name="bookmarkID"></param>
        /// <returns></returns>
        public static Row GetRowFromBookMarkID(this Bookmarks bookmarks, string bookmarkID)
        {
            try
            {
                // Same case-insensitive lookup as GetTableFromBookMarkID, but the first row is
                // taken instead of the first table.
                Bookmark bkmark = GetBookmark(bookmarks, bookmarkID);
                if ((bkmark != null) && (bkmark.Range.Rows != null))
                {
                    // Only the top row of the bookmarked range is returned. A bookmark spanning
                    // several rows, as AddRowBookmark creates, yields just its first row.
                    return bkmark.Range.Rows.OfType<Row>().FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Deletes the row by book mark ID.
        /// </summary>
        /// <param name="bookmarks">The collection of bookmarks.</param>
        /// <param name="bookmarkID">The bookmark ID.</param>
        public static void DeleteRowByBookMarkID(this Bookmarks bookmarks, string bookmarkID)
        {
            try
            {
                // A missing bookmark or a range with no rows gives null, and the method then
                // deletes nothing.
                Row wordRow = GetRowFromBookMarkID(bookmarks, bookmarkID);
                if (wordRow != null)
                {
                    // Word will not delete a content control whose LockContentControl flag is set,
                    // so every control in the row is unlocked before the row goes. Nothing is
                    // relocked afterwards because the controls are deleted along with the row.
                    wordRow.Range.UnLockAllContentControls();
                    wordRow.Delete();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region Perform Control Related Actions...

        public static Bookmark GetTableBookMark(this Bookmarks bookmarks)
        {
            try
            {
                if (bookmarks != null)
                {
                    // Tests the raw name, case-sensitively and without trimming, against "TD_";
                    // the first match in enumeration order is returned.
                    foreach (Bookmark mark in bookmarks)
                    {
                        if (mark.Name.StartsWith("TD_"))
                        {
                            return mark;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reached when the collection is null or no bookmark name starts with "TD_".
            return null;
        }

        /// <summary>
        /// Inserts the xml in this bookmarks occupied area.
        /// </summary>
        /// <param name="ElementBookmark">bookmark in which xml should be inserted.</param>
        /// <param name="xml">XML that need to be inserted as this bookmarks occupied range</param>
        public static void InsertXML(this Bookmark ElementBookmark, string xml)
        {
            try
            {
                object oMissing = Type.Missing;
                // A bookmark with no content gives the replacement step nothing to measure, so one
                // space is written first through InsertText, which also keeps the bookmark around
                // that space.
                if (ElementBookmark.Empty)
                {
                    ElementBookmark.InsertText(" ");
                }

                // The XML goes into a zero-length range at the bookmark's start, so the old
                // content is pushed right and can be cut away by its length afterwards.
                var nextParaRange = WordLibrary.CreateRange(Globals.WorkPaperDocument, ElementBookmark.Range.Start, ElementBookmark.Range.Start);
                var currentContentRange = ElementBookmark.Range;
                // The old content's length is taken before the insert. currentContentRange is a
                // live Range, so its End moves right by the inserted length. Example: a bookmark
                // spanning 100 to 110 has length 10; after 40 characters of XML are inserted its
                // End is 150, and the range 140 to 150 is the old content.
                var currentLength = currentContentRange.End - currentContentRange.Start;

                nextParaRange.InsertXML(xml, ref oMissing);

                // A length of zero means nothing remains to remove. That cannot happen after the
                // space was added above, but the guard keeps the delete from running on an empty
                // span.
                if (currentLength > 0)
                {

                    var prevRange =
                        WordLibrary.CreateRange(Globals.WorkPaperDocument, currentContentRange.End - currentLength,
                                 currentContentRange.End);

                    // Deletes exactly the old content, leaving only the newly inserted XML under
                    // the bookmark.
                    prevRange.Delete(ref oMissing, ref oMissing);
                }

                // Adjust the bookmarks end to remove the extra space
                ElementBookmark.End = ElementBookmark.End - 1;

                // After the bookmark end has been pulled back by one, the span from the new End to
                // End + 1 is the single character that was just dropped from the bookmark.
                // Deleting it removes that character from the document as well.
                var range = WordLibrary.CreateRange(Globals.WorkPaperDocument, ElementBookmark.End, ElementBookmark.End + 1);
                range.Delete(ref oMissing, ref oMissing);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts the text in this bookmarks occupied area.
        /// </summary>
        /// <param name="ElementBookmark">bookmark in which xml should be inserted.</param>
        /// <param name="xml">Text that need to be inserted as this bookmarks occupied range</param>
        public static void InsertText(this Bookmark ElementBookmark, string text)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark newBookmark;
                // The Word bookmark is wrapped in a VSTO host bookmark so that setting Text keeps
                // the bookmark around the new text. An existing host control with this name is
                // reused, because adding a second control under the same name fails.
                if (Globals.WorkPaperDocument.Controls.Contains(ElementBookmark.Name))
                {
                    newBookmark = Globals.WorkPaperDocument.Controls[ElementBookmark.Name] as Microsoft.Office.Tools.Word.Bookmark;
                }
                else
                {
                    newBookmark = Globals.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, ElementBookmark.Name);
                }
                // Replaces the whole bookmarked content with the text. InsertXML passes a single
                // space here to give an empty bookmark some content.
                newBookmark.Text = text;
                // Word can leave two bookmarks touching after the text is set, so the first
                // paragraph of the bookmark is checked and a space is put between any bookmarks
                // that touch.
                newBookmark.Paragraphs[1].AddDoubleSpaceBetweenBookmark();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Get content control in the controls by tag.
        /// </summary>
        /// <param name="controls">controls</param>
        /// <param name="tag">tag</param>
        /// <returns>
        /// The ContentControl.
        /// </returns>
        public static ContentControl GetContentControlByTag(this ContentControls controls, string tag)
        {
            try
            {
                // Returns the first control whose Tag matches through IsStringEqual, or null when
                // none does. Exceptions, for example from a control that can no longer be read,
                // are logged and rethrown.
                return controls.OfType<ContentControl>().FirstOrDefault(
                    p => p.Tag.IsStringEqual(tag));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Resets locking on all in the row where the bokmark exist
        /// </summary>
        /// <param name="controls">word content controls</param>
        public static void UnLock(this ContentControls controls)
        {
            try
            {
                // Both the control lock and the contents lock are cleared on each control. Errors
                // are only logged, so a failure partway through leaves the remaining controls as
                // they were.
                foreach (ContentControl control in controls)
                {
                    if (control != null)
                    {
                        control.LockContentControl = false;
                        control.LockContents = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resets locking on all in the row where the bokmark exist
        /// </summary>
        /// <param name="controls">Controls in which locking state need to be resetted.</param>
        public static void LockControls(this ContentControls controls)
        {
            try
            {
                foreach (ContentControl control in controls)
                {
                    if (control != null)
                    {
                        // Only LockContentControl is set back; LockContents stays as it was. After
                        // an UnLock then LockControls pair, users can still edit the text inside
                        // the controls but cannot delete the controls themselves.
                        control.LockContentControl = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Selects the drop down value
        /// </summary>
        /// <param name="control">control</param>
        public static void SelectDropDownValue(this ContentControl control, string value)
        {
            try
            {
                // Only drop-down list controls are handled; combo boxes and other types are left
                // untouched.
                if (control.Type == WdContentControlType.wdContentControlDropdownList)
                {
                    // Entries are matched on exact, case-sensitive display text. Selecting an
                    // entry makes it the control's value, and an unknown value changes nothing.
                    var selectedValue = control.DropdownListEntries.OfType<ContentControlListEntry>().FirstOrDefault(
                        p => p.Text == value);
                    if (selectedValue != null)
                    {
                        selectedValue.Select();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Determines whether the supplied ContentControl has been deleted
        /// </summary>
        /// <param name="control">ContentControl to be checked</param>
        /// <returns>True if the ContentControl has been deleted; otherwise False</returns>
        public static bool IsDeleted(this ContentControl control)
        {
            try
            {
                // Reading Range on a control whose content has been removed from the document
                // raises a COM error. Any exception from this read is therefore taken to mean the
                // control is gone.
                Range range = control.Range;
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Retrieves the bookmark Id of the Row that is associated with the supplied word ContentControl
        /// </summary>
        /// <param name="contentControl">word content control</param>
        /// <returns>Bookmark Id of the row</returns>
        public static string RowBookMarkID(this ContentControl contentControl)
        {
            try
            {
                // Delegates to the Range overload, which returns the first bookmark in the
                // control's range that passes IsBookMarkNameRowBookmark.
                return RowBookMarkID(contentControl.Range);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Retrieves the bookmark Id of the Table that is associated with the supplied range 
        /// </summary>
        /// <param name="contentControl">word content control</param>
        /// <returns>Bookmark Id of the Table</returns>
        public static string TableBookmarkID(this ContentControl contentControl)
        {
            try
            {
                // Delegates to the Range overload, which matches the table bookmark prefix
                // case-sensitively. Errors from reading a gone control's Range come back as
                // string.Empty.
                return TableBookmarkID(contentControl.Range);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Retrieves the region type info from a content control
        /// </summary>
        /// <param name="contentControl">content control</param>
        /// <returns>RegionTypeInfo</returns>
        public static RegionTypeInfo GetPictureRegionInfo(this ContentControl contentControl)
        {
            // Only picture content controls are accepted. Null or any other control type is
            // rejected before the tag is read.
            if (contentControl == null || contentControl.Type != WdContentControlType.wdContentControlPicture)
            {
                throw new ArgumentException("Proper content control is not passed!");
            }

            RegionTypeInfo regionInfo = null;

            try
            {
                string tagValue = contentControl.Tag;
                // The tag is read as "id,actionType". For example "X1,TipAction" gives ID "X1" and
                // Type ActionType.TipAction. Parts after the second are ignored, and a tag without
                // a comma leaves regionInfo null.
                string[] pictureInfo = tagValue.Split(',');

                if (pictureInfo != null & pictureInfo.Length > 1)
                {
                    regionInfo = new RegionTypeInfo();
                    regionInfo.ID = pictureInfo[0];
                    // The action type is parsed case-insensitively. An unknown name makes
                    // Enum.Parse throw, and the bare catch passes that on to the caller.
                    regionInfo.Type = (ActionType)Enum.Parse(typeof(ActionType), pictureInfo[1], true);
                }
            }
            catch
            {
                throw;
            }

            return regionInfo;
        }

        public static void UnLock(this ContentControl contentControl)
        {
            try
            {
                // Clears the contents lock first and then the control lock. Errors, such as those
                // from a deleted control, are logged and swallowed so that callers like
                // DeleteElementTipControls can go on.
                contentControl.LockContents = false;
                contentControl.LockContentControl = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetValueFromTextRange(this ContentControl contentControl)
        {
            try
            {
                string cellValue = string.Empty;
                // When content controls are nested inside this control, leading and trailing
                // slashes are trimmed and any inner slashes become spaces. For example "/A/B/"
                // becomes "A B", and the result is trimmed. Without nested controls the raw range
                // text is returned untrimmed.
                if (contentControl.Range.ContentControls != null && contentControl.Range.ContentControls.Count > 0)
                {
                    string drillText = contentControl.Range.Text.Trim("/".ToCharArray());
                    if (drillText.Contains('/'))
                    {
                        drillText = drillText.Replace('/', ' ');
                    }
                    cellValue = drillText.Trim();
                }
                else
                {
                    cellValue = contentControl.Range.Text;
                }

                return cellValue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only when reading the range fails; the error is logged and the caller gets
            // an empty value.
            return string.Empty;
        }

        public static void ApplyCellFormatting(this ContentControl outerContentControl, CellData cellData)
        {
            if (cellData != null && outerContentControl != null)
            {
                // The control is expected to sit inside a table cell, because Cells[1] on a range
                // outside a table raises a COM error.
                Cell cell = outerContentControl.Range.Cells[1];

                if (cell != null)
                {
                    // Cells with a diagnostic get a light-blue diagonal-up pattern. All other
                    // cells have the texture and colour reset to none and automatic, so calling
                    // this again after the diagnostic clears removes the shading.
                    if (cellData.HasDiagnostic)
                    {
                        cell.Shading.Texture = WdTextureIndex.wdTextureDiagonalUp;
                        cell.Shading.ForegroundPatternColor = WdColor.wdColorLightBlue;
                    }
                    else
                    {
                        cell.Shading.Texture = WdTextureIndex.wdTextureNone;
                        cell.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                    }
                }
            }
        }

        public static string GetSelectedElementId(this ContentControl contentControl, UIElementType elementType)
        {
            if (contentControl == null)
            {
                throw new ArgumentNullException("contentControl");
            }

            string id = string.Empty;

            try
            {
                // Only controls inside a table row are resolved; anywhere else the id stays empty.
                if (contentControl.Range.Rows != null && contentControl.Range.Rows.Count > 0)
                {
                    string bookmarkName = GetRowBookmarkId(contentControl, elementType);
                    // The row's bookmark name is turned back into an element id for the requested
                    // type by stripping the prefix; see GetUIElementIdFromBookmarkName.
                    id = GetUIElementIdFromBookmarkName(bookmarkName, elementType);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return id;
        }

        /// <summary>
        /// Selects the word content control range minus endmark.
        /// </summary>
        /// <param name="contentControl">word content controls range</param>
        public static void SelectInsideContentControl(this ContentControl contentControl)
        {
            try
            {
                // If the user already has a selection with visible text, it is left in place and
                // nothing below runs.
                if (Globals.WorkPaperDocument.Application.Selection != null &&
                    Globals.WorkPaperDocument.Application.Selection.Range != null &&
                    Globals.WorkPaperDocument.Application.Selection.Range.Text != null &&
                    Globals.WorkPaperDocument.Application.Selection.Range.Text.Trim().Length > 0)
                {
                    return;
                }

                string currentSelectionText = contentControl.Range.Text;

                // A blank, unlocked control gets a single space so it has content to sit the caret
                // against. Controls with locked contents cannot be written to and are skipped.
                if (currentSelectionText != null && currentSelectionText.Trim() == string.Empty && contentControl.LockContents == false)
                {
                    contentControl.Range.Text = " ";
                }
                // The caret is placed as a zero-length range at the end of the control's range,
                // just after any text inside it, instead of selecting the whole content.
                object start = contentControl.Range.End;
                Range offSetStartRange = Globals.WorkPaperDocument.Range(ref start, ref start);
                offSetStartRange.Select();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed caret move never interrupts the
                // caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void RemoveMacroButtons(this ContentControl contentControl)
        {
            try
            {
                // Fields are walked from the last index down to 1 because deleting a field shifts
                // the indexes of the ones after it, and a forward loop would skip fields.
                if (contentControl.Range.Fields.Count > 0)
                {
                    for (int i = contentControl.Range.Fields.Count; i >= 1; i--)
                    {
                        Field field = contentControl.Range.Fields[i];
                        // Only fields whose trimmed code text starts with MACROBUTTON are removed;
                        // other fields in the control stay.
                        if (field.Code.Text.Trim().StartsWith("MACROBUTTON"))
                        {
                            field.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Perform Range related actions...

        /// <summary>
        /// Selects the word content control from given range using its tag value.
        /// </summary>
        /// <param name="range">word range</param>
        /// <param name="tag">tag value</param>
        public static void SelectContentControlByTag(this Range range, string tag)
        {
            try
            {
                // Searches only the controls inside the given range. When none has the tag, the
                // selection is left as it was.
                ContentControl contentControl = GetContentControlByTag(range.ContentControls, tag);
                if (contentControl != null)
                {
                    contentControl.Range.Select();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Resets locking on all in the row where the bokmark exist
        /// </summary>
        /// <param name="range">the range in which action need to be performed.</param>
        public static void UnLockAllContentControls(this Range range)
        {
            try
            {
                // Clears both LockContentControl and LockContents on every control in the range.
                // DeleteRowByBookMarkID and DeleteAllContentControls call this before deleting.
                range.ToggleContentControlState(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Resets locking on all in the row where the bokmark exist
        /// </summary>
        /// <param name="range">the range in which action need to be performed.</param>
        public static void DeleteAllContentControls(this Range range)
        {
            try
            {
                // A range without content controls is skipped outright.
                if (range.ContentControls != null && range.ContentControls.Count > 0)
                {
                    // Controls are unlocked first because Word refuses to delete a control whose
                    // LockContentControl flag is set.
                    range.UnLockAllContentControls();
                    // The controls are copied into a list before the loop, so it does not walk the
                    // live collection while deletions shrink it. Delete(true) removes each control
                    // together with its contents.
                    foreach (ContentControl control in range.ContentControls.OfType<ContentControl>().ToList())
                    {
                        control.Delete(true);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Resets locking on all in the row where the bokmark exist
        /// </summary>
        /// <param name="range">the range in which action need to be performed.</param>
        public static void LockAllContentControls(this Range range)
        {
            try
            {
                // Sets both lock flags to true, so the text inside the controls becomes read-only
                // as well; LockControls, by contrast, sets only the control lock.
                range.ToggleContentControlState(true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static void ToggleContentControlState(this Range range, bool state)
        {
            try
            {
                // Both lock flags are set to the same value on every control in the range. A
                // failure on one control stops the loop and is rethrown after logging.
                foreach (var control in range.ContentControls.OfType
                    <ContentControl>())
                {
                    control.LockContentControl = state;
                    control.LockContents = state;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Resets the numbering of rows beloging to the given range.
        /// </summary>
        /// <param name="range">The range for which numbering need to be reset</param>
        public static void RestartNumbering(this Range range)
        {
            try
            {
                // A range that is not in a list has no template and is left unchanged.
                ListTemplate template = range.ListFormat.ListTemplate;
                if (template != null)
                {
                    object missing = Missing.Value;
                    object applyTo = WdListApplyTo.wdListApplyToWholeList;
                    // Reapplying the range's own list template with ContinuePreviousList set to
                    // false makes Word start the whole list's numbering again from its first
                    // value.
                    range.ListFormat.ApplyListTemplate(template, false, ref applyTo, ref missing);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Removes reandonly protection for the range.
        /// </summary>
        /// <param name="range">The range for which readonly protection need to be renmoved</param>
        public static void Unprotect(this Range range)
        {
            try
            {
                // The range is selected first because editor permissions are added through
                // Selection.Editors. This moves the user's selection to the range.
                range.Select();
                object rangeEditorObj = WdEditorType.wdEditorEveryone;
                // Granting wdEditorEveryone marks the selected text as an editable range for
                // everyone while the document is protected. DeleteRollForwardEditableRanges
                // removes these grants again.
                Globals.WorkPaperDocument.Application.Selection.Editors.Add(ref rangeEditorObj);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the supplied text to word Range
        /// </summary>
        /// <param name="range">word Range</param>
        /// <param name="text">text</param>
        public static void SetText(this Range range, string text)
        {
            try
            {
                // A range with null text is always written.
                if (range.Text == null)
                {
                    range.Text = text;
                }
                else if (range.Text.Trim().ToUpper() != text.Trim().ToUpper())
                {
                    // Text is written only when it differs, ignoring case and surrounding
                    // whitespace. Example: a range holding "Total " is not rewritten with "TOTAL",
                    // so the existing contents are kept.
                    range.Text = text;
                }
                else
                {
                    GaldalinTrace.WriteLine(" <======  Text was same, did not set text to the range! =========>");
                }
            }
            catch (Exception ex)
            {
                // A null text argument throws inside the comparison, and that error is logged and
                // swallowed, so the range keeps its text.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Compare the text of the supplied range with the text passed
        ///  Return true if the text is same (Not Case sensitive)
        /// </summary>
        /// <param name="range">Word range</param>
        /// <param name="text">text to compare</param>
        /// <returns>Return true if textes are the same</returns>
        public static bool IsSameRangeText(this Range range, string text)
        {
            try
            {
                // A null range or null range text gives false rather than an error.
                if (range == null || range.Text == null)
                {
                    return false;
                }
                // Case-insensitive comparison after trimming both sides; for example " Net income"
                // matches "NET INCOME". A null text argument throws, is logged, and gives false.
                return string.Equals(range.Text.Trim().ToUpper(), text.Trim().ToUpper());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static string RowBookMarkID(this Range range)
        {

            try
            {
                if (range.Bookmarks != null && range.Bookmarks.Count > 0)
                {
                    // Returns the first bookmark in the range whose name IsBookMarkNameRowBookmark
                    // accepts, in the collection's enumeration order.
                    foreach (Bookmark bookmark in range.Bookmarks)
                    {
                        if (WordLibrary.IsBookMarkNameRowBookmark(bookmark.Name))
                        {
                            return bookmark.Name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;

            }
            return string.Empty;
        }

        public static string TableBookmarkID(this Range range)
        {
            try
            {
                if (range.Bookmarks != null && range.Bookmarks.Count > 0)
                {
                    foreach (Bookmark bookmark in range.Bookmarks)
                    {
                        // A case-sensitive, untrimmed prefix test, unlike
                        // GetTableBookmarkIDFromSelection, which upper-cases and trims the name
                        // first.
                        if (bookmark.Name.StartsWith(WorkpaperConstants.GALDALINTableBookMarkIDTag))
                        {
                            return bookmark.Name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;

            }
            return string.Empty;
        }


        /// <summary>
        /// Adds a comment(balloon) to any range of text in a document
        /// </summary>
        /// <param name="range"></param>
        /// <param name="commentText"></param>
        public static void AddCommentToRange(this Range range, string commentText)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Null or empty comment text adds nothing.
                    if (!string.IsNullOrEmpty(commentText))
                    {
                        object text = commentText;
                        // The lock states of controls in the range are saved while they are
                        // lifted, because a locked control can block adding the comment. The saved
                        // list is handed back afterwards so RestoreControlStateInRange can put
                        // each state back.
                        List<ControlLockState> stateList = range.UnlockContentControlInRange();
                        Globals.WorkPaperDocument.Comments.Add(range, ref text);
                        range.RestoreControlStateInRange(stateList);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// The Remove ReadonlyProtection
        /// </summary>
        /// <param name="document"></param>
        public static void RemoveReadonlyProtection(this DocumentBase Document)
        {
            try
            {
                // A document that has no protection is left as it is.
                if (Document.ProtectionType != WdProtectionType.wdNoProtection)
                {
                    // The password is the decimal string of GetHashCode on the workpaper instance
                    // id, so whatever protects the document must derive it the same way. The id is
                    // read from Globals.WorkPaperDocument, not from the Document argument.
                    int id = Globals.WorkPaperDocument.WorkpaperInstanceId.GetHashCode();
                    object obj = id.ToString();
                    Document.Unprotect(ref obj);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The Delete RollForward EditableRanges
        /// </summary>
        /// <param name="Document"></param>
        public static void DeleteRollForwardEditableRanges(this DocumentBase Document)
        {
            try
            {
                object objType = WdEditorType.wdEditorEveryone;
                // Removes every editable range granted to wdEditorEveryone in the document,
                // including the grants Unprotect(Range) adds.
                Document.DeleteAllEditableRanges(ref objType);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Create A Range
        /// </summary>
        /// <param name="document"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static Range CreateRange(this DocumentBase document, int start, int end)
        {
            try
            {
                // Document.Range takes its bounds by ref as object, so the ints are boxed into
                // locals first. Equal start and end give a collapsed insertion point, which
                // callers use to insert XML or to place the caret.
                object missing1 = start;
                object missing2 = end;
                return document.Range(ref missing1, ref missing2);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Document Related Action Methods

        /// <summary>
        /// Gets the custom document properties - BinderID
        /// </summary>
        /// <param name="doc">doc</param>
        /// <returns>string</returns>
        public static string GetBinderIdFromDocument(this Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            string binderId = string.Empty;

            try
            {
                object id = CustomDocProperties.CDP_BinderID;
                // Reads the binder id from the custom document properties. A missing property, or
                // any other failure, is swallowed and gives string.Empty, so GetOpenedDocument can
                // call this on any open document.
                binderId = ((DocumentProperties)doc.CustomDocumentProperties)[id].Value.ToString();
            }
            catch { }

            return binderId;
        }

        /// <summary>
        /// Drill downs the content control.
        /// </summary>
        /// <param name="doc">The active document.</param>
        /// <param name="elementId">The active element id.</param>
        /// <param name="rowRange">The row range.</param>
        public static void GotoContentControl(this Document doc, string elementId, Range rowRange)
        {
            try
            {
                GaldalinTrace.WriteLine("Drill Down :  Excecution got into GotoContentControl() to select cell!!!");
                // Controls in the row range are compared by exact, case-sensitive tag. Only the
                // first match is selected, then the loop ends.
                foreach (ContentControl cntrl in rowRange.ContentControls)
                {
                    if (cntrl.Tag == elementId)
                    {
                        cntrl.Range.Select();
                        // GetWorkpaperInstanceId throws when the document lacks the property, and
                        // the bare catch below passes that on.
                        string workpaperInstanceIdDocument = doc.GetWorkpaperInstanceId();
                        // When the globally tracked workpaper differs from the target document,
                        // compared trimmed and ignoring case, the caret is set with
                        // SelectInsideContentControlForDrill. When they are the same document, the
                        // content-control enter handler runs directly.
                        if (Globals.WorkPaperDocument.m_WorkpaperInstanceId.Trim().ToUpper()
                            != workpaperInstanceIdDocument.Trim().ToUpper())
                        {
                            Globals.WorkPaperDocument.SelectInsideContentControlForDrill(cntrl);
                        }
                        else
                        {
                            Globals.WorkPaperDocument.WorkPaperDocument_ContentControlOnEnter(cntrl);
                        }
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Selects the first range element in the supplied document.
        /// </summary>
        /// <param name="document">document</param>
        public static void SelectFirstRange(this DocumentBase document)
        {
            try
            {
                // An empty document is skipped.
                if (document.Paragraphs.Count > 0)
                {
                    // Collapses to the start of the first paragraph, moving the caret to the top
                    // of the document without selecting any text.
                    object start = document.Paragraphs[1].Range.Start;
                    Range firstRange = document.Range(ref start, ref start);
                    firstRange.Select();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the workpaper instance id from document.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static string GetWorkpaperInstanceId(this Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            string workpaperinstanceId = string.Empty;

            try
            {
                object id = CustomDocProperties.CDP_WorkpaperInstanceID;
                // Unlike GetBinderIdFromDocument, a missing property here is logged and rethrown.
                // GetOpenedDocument relies on that throw to skip documents that are not
                // workpapers.
                workpaperinstanceId = ((DocumentProperties)doc.CustomDocumentProperties)[id].Value.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return workpaperinstanceId;
        }

        #endregion

        #region Workpaper Table Related action Methods

        public static int GetRowListLevel(this Row wordRow)
        {
            try
            {
                if (wordRow == null)
                {
                    new ArgumentNullException("wordRow");
                }

                // -1 means the row's first cell carries no list numbering, and callers treat it as
                // "not a list row".
                int listLevel = -1;
                if (wordRow.Cells != null && wordRow.Cells.Count > 0)
                {

                    // A list template on either the whole first cell or its first paragraph is
                    // accepted, but the value is always read from the cell's range.
                    if ((wordRow.Cells[1].Range.ListFormat != null && wordRow.Cells[1].Range.ListFormat.ListTemplate != null)
                        || (wordRow.Cells[1].Range.Paragraphs[1].Range.ListFormat != null &&
                            wordRow.Cells[1].Range.Paragraphs[1].Range.ListFormat.ListTemplate != null))
                    {
                        // ListValue is the number shown for the list item, such as 3 for the third
                        // item, not an indent level.
                        listLevel = wordRow.Cells[1].Range.ListFormat.ListValue;
                    }
                }

                return listLevel;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Any failure also gives -1, so an unreadable row looks the same as a row with no
                // list.
                return -1;
            }
        }

        /// <summary>
        /// Gets the prev row with level.
        /// </summary>
        /// <param name="table">The workpaper table.</param>
        /// <param name="currentRowIndex">The row index.</param>
        /// <param name="currentRowLevel">The list level.</param>
        /// <returns></returns>
        public static Row GetPreviousRowWithSameLevel(this Table table, int currentRowIndex, int currentRowLevel)
        {
            try
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                Row tmpRow = null;
                // A start index beyond the table's row count skips the search and returns null.
                if (table.Rows.Count >= currentRowIndex)
                {
                    // The walk runs upward from currentRowIndex itself, inclusive, to row 1 and
                    // returns the first row that has list numbering. Example: starting at row 5,
                    // if rows 5 and 4 have no list and row 3 does, row 3 is returned. With no list
                    // rows at all the result is null.
                    for (; currentRowIndex > 0; currentRowIndex--)
                    {
                        int listFormat = table.Rows[currentRowIndex].GetRowListLevel();
                        if (listFormat != -1)
                        {
                            tmpRow = table.Rows[currentRowIndex];
                            break;
                        }
                    }
                }
                return tmpRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Restarts the numbering for this table.
        /// </summary>
        /// <param name="vstoTable">this table.</param>
        public static void RestartNumberingStartup(this Table vstoTable)
        {
            try
            {
                if (vstoTable.Range.ListParagraphs != null && vstoTable.Range.ListParagraphs.Count > 0)
                {
                    // Only the table's first list paragraph is examined. When its number is
                    // already 1 or 0, the table is left alone.
                    Paragraph para = vstoTable.Range.ListParagraphs[1];
                    if (para.Range.ListFormat.ListValue != 1 && para.Range.ListFormat.ListValue != 0)
                    {
                        // Controls are unlocked so the list can be changed, then relocked with
                        // LockControls, which sets only the control lock.
                        vstoTable.Range.ContentControls.UnLock();
                        try
                        {
                            // SeparateList splits the list at this paragraph so numbering starts
                            // over here. Its errors are ignored so the relock on the next line
                            // still runs.
                            para.SeparateList();
                        }
                        catch { }
                        vstoTable.Range.ContentControls.LockControls();
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                // A COM error is logged together with a note that Word refuses to restart
                // numbering that has already been restarted, and the method returns normally.
                GaldalinTrace.WriteException(comEx);
                GaldalinTrace.WriteLine(
                    "This exception can be ignored /n Word cannot restart numbering when it has already restrated for that row.");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Restarts the numbering for this table.
        /// </summary>
        /// <param name="vstoTable">this table.</param>
        public static void RestartNumbering(this Table vstoTable)
        {
            try
            {
                if (vstoTable.Range.ListParagraphs != null && vstoTable.Range.ListParagraphs.Count > 0)
                {
                    Paragraph para = vstoTable.Range.ListParagraphs[1];
                    // The first attempt reapplies the list template through
                    // RestartNumbering(Range) on the first list paragraph, with the controls
                    // unlocked for the change.
                    if (para != null && para.Range.ListFormat.ListValue != 1 && para.Range.ListFormat.ListValue != 0)
                    {
                        vstoTable.Range.ContentControls.UnLock();
                        RestartNumbering(para.Range);
                        vstoTable.Range.ContentControls.LockControls();
                    }
                    // ListValue is read again after that attempt. If the number is still neither 1
                    // nor 0, SeparateList is used as a fallback, with the same unlock and relock
                    // around it.
                    if (para.Range.ListFormat.ListValue != 1 && para.Range.ListFormat.ListValue != 0)
                    {
                        vstoTable.Range.ContentControls.UnLock();
                        try
                        {
                            para.SeparateList();
                        }
                        catch { }
                        vstoTable.Range.ContentControls.LockControls();
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                GaldalinTrace.WriteException(comEx);
                GaldalinTrace.WriteLine(
                    "This exception can be ignored /n Word cannot restart numbering when it has already restrated for that row.");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void RestartNumberingStartup(this Tables tables)
        {
            using (FunctionTimer ft = new FunctionTimer("Performance"))
            {
                try
                {
                    // Tables are processed from the last index down to 1, and ClearUndoOptions
                    // runs after each one. A failure ends the loop for the tables still left and
                    // is logged, not rethrown.
                    for (int tablenumber = tables.Count; tablenumber > 0; tablenumber--)
                    {
                        tables[tablenumber].RestartNumberingStartup();
                        Globals.WorkPaperDocument.ClearUndoOptions();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        #endregion

        #region Selection Related Methods

        public static void SelectedItemIds(this Selection selection, ref string tableID, ref string rowID)
        {
            try
            {
                // Both bookmark names come from the selection's bookmarks; a missing one comes
                // back as string.Empty.
                string tableBookmarkId = GetTableBookmarkIDFromSelection(selection.Bookmarks);
                string rowBookmarkId = GetRowBookmarkIDFromSelection(selection.Bookmarks);
                tableID = GetUIElementIdFromBookmarkName(tableBookmarkId, UIElementType.Table);
                // For a row name, the id is everything after the first underscore, which drops the
                // table-type part that GetBookmarkNameFromUIElementId inserts. If an error occurs,
                // ref arguments not yet assigned keep the values the caller passed.
                rowID = GetUIElementIdFromBookmarkName(rowBookmarkId, UIElementType.Row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static bool IsKCArea(this Selection selection)
        {
            // The selection counts only when it touches a bookmark with the table prefix. Unlike
            // the other selection helpers, this method has no catch of its own.
            if (selection.Bookmarks != null && selection.Bookmarks.Count > 0)
            {
                string tableBookmarkId = GetTableBookmarkIDFromSelection(selection.Bookmarks);

                if (string.IsNullOrEmpty(tableBookmarkId) == false)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Gets the selected item ids.
        /// </summary>
        /// <param name="selection">The selection.</param>
        /// <param name="tableID">The table ID.</param>
        /// <param name="rowId">The row id.</param>
        public static void GetSelectedItemIds(this Selection selection, ref string tableID, ref string rowId)
        {
            try
            {
                string tableBookmarkId = GetTableBookmarkIDFromSelection(selection.Bookmarks);
                string rowBookmarkId = GetRowBookmarkIDFromSelection(selection.Bookmarks);
                // Same conversion as SelectedItemIds: empty bookmark names yield empty ids, and
                // errors are logged without rethrowing.
                tableID = GetUIElementIdFromBookmarkName(tableBookmarkId, UIElementType.Table);
                rowId = GetUIElementIdFromBookmarkName(rowBookmarkId, UIElementType.Row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void GetSelectedItemIds(this Selection selection, ref string tableID, ref string rowId, ref string selectedRowBookmarkID)
        {
            try
            {
                string tableBookmarkId = GetTableBookmarkIDFromSelection(selection.Bookmarks);
                // The raw row bookmark name is handed back as well, so the caller can pass it to
                // GetBookmark or DeleteRowByBookMarkID without rebuilding it.
                selectedRowBookmarkID = GetRowBookmarkIDFromSelection(selection.Bookmarks);
                tableID = GetUIElementIdFromBookmarkName(tableBookmarkId, UIElementType.Table);
                rowId = GetUIElementIdFromBookmarkName(selectedRowBookmarkID, UIElementType.Row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Adds the double space after paragraph if the bookmarks are together., its an issue with word.
        /// </summary>
        /// <param name="para"></param>
        public static void AddDoubleSpaceBetweenBookmark(this Paragraph para)
        {
            try
            {
                Bookmark previousBookmark = null;
                // Bookmarks in the paragraph are visited in enumeration order, and each one is
                // compared with the one before it.
                foreach (Bookmark mark in para.Range.Bookmarks.OfType<Bookmark>())
                {
                    if (previousBookmark != null)
                    {
                        object start = previousBookmark.End;
                        object end = mark.Start;
                        Range range = Globals.WorkPaperDocument.Range(ref start, ref end);
                        // When the gap from the previous bookmark's End to this one's Start is
                        // empty or a single space, a space is inserted at the previous bookmark's
                        // end. Example: A ends at 20 and B starts at 20, so the gap is empty and a
                        // space goes in at 20; a gap of " " becomes two spaces.
                        if (range.Text == "" || range.Text == " ")
                        {
                            Range rnge = Globals.WorkPaperDocument.Range(ref start, ref start);
                            rnge.Text = " ";
                        }
                    }
                    previousBookmark = mark;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Setups the window and zoom state.
        /// </summary>
        /// <param name="activeWindow">The active window.</param>
        public static void SetupWindowAndZoomState(this Window activeWindow)
        {
            try
            {
                // Sets 100% zoom and maximizes the window. Errors are logged and swallowed.
                activeWindow.View.Zoom.Percentage = 100;
                activeWindow.WindowState = WdWindowState.wdWindowStateMaximize;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the paste format options.
        /// </summary>
        /// <param name="application"></param>
        public static void SetPasteFormatOptions(this Microsoft.Office.Interop.Word.Application application)
        {
            try
            {
                // Each of the three paste options is forced to keep-text-only. Its previous value
                // is saved and its flag set only when it was changed, so ResetPasteFormatOptions
                // restores just those options.
                if (application.Options.PasteFormatBetweenDocuments != WdPasteOptions.wdKeepTextOnly)
                {
                    WordAppPasteFormatOptions.BetweenDocument = application.Options.PasteFormatBetweenDocuments;
                    application.Options.PasteFormatBetweenDocuments = WdPasteOptions.wdKeepTextOnly;
                    // A second call before a reset finds keep-text-only already set, so the first
                    // saved value is not overwritten.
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resets the paste format options.
        /// </summary>
        /// <param name="application"></param>
        public static void ResetPasteFormatOptions(this Microsoft.Office.Interop.Word.Application application)
        {
            try
            {
                // Only options whose flag is set are restored, and each flag is cleared
                // afterwards, so a second reset does nothing.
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Creates the bookmark Id from element Id.
        /// </summary>
        /// <param name="elementId">The element id.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetBookmarkNameFromUIElementId(string elementId, UIElementType type, int tableType)
        {
            string name = string.Empty;
            // The prefix is chosen by element type; types without a mapping get string.Empty.
            string bookmarkIdentifierPrefix = GetPrefixStringByElementType(type);

            try
            {
                // A null or empty element id gives string.Empty.
                if (!string.IsNullOrEmpty(elementId))
                {
                    name = bookmarkIdentifierPrefix;
                    if (type == UIElementType.Row)
                    {
                        // Row names carry the table type and an underscore after the prefix, so
                        // the same row id in tables of different types gets distinct bookmark
                        // names.
                        name += tableType.ToString() + "_";
                    }
                    // Every hyphen becomes an underscore, since Word bookmark names allow only
                    // letters, digits and underscores. Example: Row, table type 2 and id "ab-12"
                    // give the row prefix followed by "2_ab_12".
                    name += elementId.Replace('-', '_');
                }
                return name;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static string GetBookmarkNameFromUIElementId(string elementId, UIElementType type)
        {
            // Uses table type 0, which matters only for Row names; for example, row id "x-1"
            // becomes the row prefix followed by "0_x_1".
            return GetBookmarkNameFromUIElementId(elementId, type, 0);
        }

        /// <summary>
        /// Creates the element id from bookmark name.
        /// </summary>
        /// <param name="bookmarkName">The bookmark id.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetUIElementIdFromBookmarkName(string bookmarkName, UIElementType type)
        {
            string elementId = string.Empty;
            string bookmarkIdentifierPrefix = GetPrefixStringByElementType(type);

            try
            {
                if (!string.IsNullOrEmpty(bookmarkName))
                {
                    if (type == UIElementType.Row)
                    {
                        // Rows keep everything after the first underscore. For a name built as the
                        // row prefix plus "2_ab_12", with no underscore in the prefix, this gives
                        // "ab_12" and then "ab-12".
                        elementId = bookmarkName.Substring(bookmarkName.IndexOf("_") + 1);
                        elementId = elementId.Replace('_', '-');
                    }
                    else
                    {
                        // Other types remove every occurrence of their prefix from the name and
                        // then turn underscores back into hyphens.
                        elementId = bookmarkName.Replace(bookmarkIdentifierPrefix, "");
                        elementId = elementId.Replace('_', '-');
                    }
                }
                return elementId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the prefix string by element type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetPrefixStringByElementType(UIElementType type)
        {
            string prefix;
            try
            {
                // Maps each element type to its bookmark-name prefix constant. Both name builders
                // and the selection lookups depend on these pairs matching.
                switch (type)
                {
                    case UIElementType.Table:
                        prefix = WorkpaperConstants.GALDALINTableBookMarkIDTag;
                        break;
                    case UIElementType.Row:
                        prefix = WorkpaperConstants.GALDALINRowTagPrefix;
                        break;
                    case UIElementType.TableHeader:
                        prefix = WorkpaperConstants.GALDALINTableHeaderTag;
                        break;
                    case UIElementType.EmptyRow:
                        prefix = WorkpaperConstants.GALDALINEmptyRowTag;
                        break;
                    case UIElementType.Paragraph:
                        prefix = WorkpaperConstants.GALDALINParaTag;
                        break;
                    case UIElementType.Tip:
                        prefix = WorkpaperConstants.GALDALINTbleTip;
                        break;
                    default:
                        // Any type not listed here gets no prefix, so names built for it are just
                        // the converted id.
                        prefix = string.Empty;
                        break;
                }
                return prefix;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the cell control tag name from cell data id.
        /// </summary>
        /// <param name="cellDataId">The cell data id.</param>
        /// <returns></returns>
        public static string GetCellControlTagNamefromCellDataId(string cellDataId)
        {
            // A cell's content-control tag is the cell data id unchanged. This method and
            // GetCellDataIdFromCellControlTagName only reject null or empty input.
            if (string.IsNullOrEmpty(cellDataId))
            {
                throw new ArgumentNullException("cellDataId");
            }
            return cellDataId;
        }

        /// <summary>
        /// Creates the cell data id from cell control tag name.
        /// </summary>
        /// <param name="cellControlTagName">Name of the cell control tag.</param>
        /// <returns></returns>
        public static string GetCellDataIdFromCellControlTagName(string cellControlTagName)
        {
            if (string.IsNullOrEmpty(cellControlTagName))
            {
                throw new ArgumentNullException("cellControlTagName");
            }
            return cellControlTagName;
        }

        /// <summary>
        /// Check whether the given book mark id is a row book mark
        /// </summary>
        /// <param name="bookMarkName"></param>
        /// <returns>Return true if the bookmark is a row book mark</returns>
        public static bool IsBookMarkNameRowBookmark(string bookMarkName)
        {

            try
            {
                // Case-sensitive test on the trimmed name: it must start with "T" and must not
                // start with the header, description, tip or table prefix. A null name throws
                // inside and gives false.
                if (bookMarkName.Trim().StartsWith("T")
                && !bookMarkName.Trim().StartsWith(WorkpaperConstants.GALDALINTableHeaderTag)
                && !bookMarkName.Trim().StartsWith(WorkpaperConstants.GALDALINTableDescriptionTag)
                && !bookMarkName.Trim().StartsWith(WorkpaperConstants.GALDALINTbleTip)
                        && !bookMarkName.Trim().StartsWith(WorkpaperConstants.GALDALINTableBookMarkIDTag))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;

        }

        public static TemplateTableType GetTabletemplateType(BaseTableTemplate tabletemplate)
        {
            TemplateTableType tempType;
            try
            {
                // ItemIndexNumber is parsed through its string form, so a number maps to the
                // member with that numeric value. Enum.Parse also accepts numbers that have no
                // named member and returns them unnamed.
                tempType = (TemplateTableType)Enum.Parse(typeof(TemplateTableType), tabletemplate.ItemIndexNumber.ToString());
            }
            catch
            {
                // Only a failed parse, for example from a null template, falls back to
                // StaticTable.
                tempType = TemplateTableType.StaticTable;
            }

            return tempType;
        }

        #endregion

        #region Action Methods..
        /// <summary>
        /// Executes the drill down action.
        /// </summary>
        /// <param name="actionData">The action data.</param>
        public static void ExecuteDrillDownAction(string cellDataTokenId, BaseActionData actionData)
        {
            if (actionData == null)
            {
                throw new ArgumentNullException("actionData");
            }
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    DrillDownActionData ddActionData = actionData as DrillDownActionData;
                    // Only DrillDownActionData with at least one target goes on; any other action
                    // data does nothing.
                    if (ddActionData != null && ddActionData.DrillDownInfoList.Count > 0)
                    {
                        DrillDownInfo info = null;

                        // One target is used directly. Several targets open the selection dialog,
                        // and cancelling it gives null, which ends the action.
                        if (ddActionData.DrillDownInfoList.Count == 1)
                        {
                            info = ddActionData.DrillDownInfoList[0];
                        }
                        else
                        {
                            info = ExecuteDrillDownInfoSelection(ddActionData);
                        }

                        if (info != null)
                        {
                            ExecuteDrillDownAction(cellDataTokenId, info);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, while a null actionData has already
                    // thrown before the timer started.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Executes the tip action.
        /// </summary>
        /// <param name="actionData">The action data.</param>
        public static void ExecuteTipAction(string strCellTokenID, BaseActionData actionData)
        {
            if (actionData == null)
            {
                throw new ArgumentNullException("actionData");
            }

            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    TipActionData tipActionData = actionData as TipActionData;
                    if (tipActionData != null)
                    {
                        // Text and category are stored on the shared tip-pane info object before
                        // deciding how to show them.
                        Globals.WorkPaperDocument.m_InfoToTipPane.TipExpression = tipActionData.Text;
                        Globals.WorkPaperDocument.m_InfoToTipPane.TipCategrory = tipActionData.TipCategory;

                        // With needRefresh set and text present, the tip pane is shown. With text
                        // but no refresh flag, the existing tips are refreshed. Empty text only
                        // updates the stored values.
                        if (tipActionData.needRefresh && string.IsNullOrEmpty(tipActionData.Text) == false)
                        {
                            Globals.WorkPaperDocument.TipPaneController.ShowTipActionPane();
                        }
                        else if (string.IsNullOrEmpty(tipActionData.Text) == false)
                        {
                            Globals.WorkPaperDocument.TipPaneController.RefreshTips();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region Drilldown..

        /// <summary>
        /// Executes the drill down action.
        /// </summary>
        /// <param name="drillDownInfo">The drill down info.</param>
        public static void ExecuteDrillDownAction(string cellDataTokenId, DrillDownInfo drillDownInfo)
        {
            if (drillDownInfo == null)
            {
                throw new ArgumentNullException("drillDownInfo");
            }

            try
            {
                // The source workpaper id and the selection's table, row and cell ids are captured
                // before the target document is activated, while Application.Selection still
                // belongs to the source document.
                string activeWPInstanceId = Globals.WorkPaperDocument.WorkpaperInstanceId;
                ElementSelection currentElementIDs = GetElementSelectionIDs(Globals.WorkPaperDocument.Application.Selection);

                // The target is looked up among the open documents. If it is not open, the user is
                // asked whether to open it, and declining leaves wordDocument null so nothing
                // further happens.
                Document wordDocument = GetDocumentToDrillDown(drillDownInfo.WorkpaperInstanceId);

                if (wordDocument != null)
                {
                    // The target document and Word itself are brought to the front and maximized
                    // before anything is selected.
                    wordDocument.Activate();
                    wordDocument.Application.Activate();
                    wordDocument.ActiveWindow.WindowState = WdWindowState.wdWindowStateMaximize;

                    if ((drillDownInfo.TargetType != DrillDownTargetType.BindingDocXDoc) ||
                        (drillDownInfo.TargetType != DrillDownTargetType.LinkedExcel))
                    {
                        // When the target has no table id, it is looked up again among the
                        // drill-down targets of the source cell's token. A match replaces
                        // drillDownInfo, otherwise the original is kept.
                        if (string.IsNullOrEmpty(drillDownInfo.TableId))
                        {
                            var updatedDrillDownInfo = GetUpdatedDrillDownInfo(cellDataTokenId, drillDownInfo,
                                            currentElementIDs, activeWPInstanceId);
                            if (updatedDrillDownInfo != null)
                            {
                                drillDownInfo = updatedDrillDownInfo;
                            }
                        }
                    }

                    switch (drillDownInfo.TargetType)
                    {
                        case DrillDownTargetType.OtherCell:
                            // Row bookmark names include the table type, so the target's
                            // TableIndex must match the value used when that row was bookmarked.
                            string bookmarkRowID = WordLibrary.GetBookmarkNameFromUIElementId(drillDownInfo.RowId, UIElementType.Row, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(bookmarkRowID))
                            {
                                GaldalinTrace.WriteLine("Row Bookmark Name: " + bookmarkRowID);
                            }
                            Bookmark rowBookmark = wordDocument.GoToBookmark(bookmarkRowID);
                            // OtherCell goes to the row bookmark and selects the control whose tag
                            // is the target cell id inside that row.
                            wordDocument.GotoContentControl(drillDownInfo.CellId, rowBookmark.Range);
                            break;
                        case DrillDownTargetType.OtherRow:
                            string bookmarkName = WordLibrary.GetBookmarkNameFromUIElementId(drillDownInfo.RowId, UIElementType.Row, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(bookmarkName))
                            {
                                GaldalinTrace.WriteLine("Row Bookmark Id: " + bookmarkName);
                            }
                            Bookmark bkmark = wordDocument.GoToBookmark(bookmarkName);
                            // OtherRow selects the whole row bookmark.
                            bkmark.Select();
                            break;
                        case DrillDownTargetType.OtherTable:
                            // TableIndex is passed but has no effect for Table names; only Row
                            // names carry the table type.
                            string bookmarkTableId = WordLibrary.GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.Table, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(bookmarkTableId))
                            {
                                GaldalinTrace.WriteLine("Table Bookmark Id: " + bookmarkTableId);
                            }
                            Bookmark bkmark1 = wordDocument.GoToBookmark(bookmarkTableId);
                            bkmark1.Select();
                            break;
                        case DrillDownTargetType.OtherParagraph:
                            // The paragraph bookmark name is built from TableId, which holds the
                            // paragraph element id for this target type.
                            string bookmarkParaId = WordLibrary.GetBookmarkNameFromUIElementId(drillDownInfo.TableId, UIElementType.Paragraph, drillDownInfo.TableIndex);
                            if (string.IsNullOrEmpty(bookmarkParaId))
                            {
                                GaldalinTrace.WriteLine("Para Bookmark Id: " + bookmarkParaId);
                            }
                            Bookmark bkmark2 = wordDocument.GoToBookmark(bookmarkParaId);
                            bkmark2.Select();
                            break;
                        default:
                            break;
                    }

                    // The drill-down details are traced after every completed attempt, not only
                    // after failures.
                    LogDataToTrace(drillDownInfo);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged together with the drill-down details and not rethrown, so
                // the source document stays usable.
                GaldalinTrace.WriteLine("Executing Drill Down : Failed");
                GaldalinTrace.WriteException(ex);
                LogDataToTrace(drillDownInfo);
            }
        }

        public static void LogDataToTrace(DrillDownInfo drillDownInfo)
        {
            try
            {
                // Writes a framed block of drill-down fields to the trace. A null info writes only
                // the two frame lines.
                GaldalinTrace.WriteLine("======== Drill Down Info ===========");
                if (drillDownInfo != null)
                {
                    if (string.IsNullOrEmpty(drillDownInfo.WorkpaperInstanceId))
                    {
                        GaldalinTrace.WriteLine("WP Instance ID: " + drillDownInfo.WorkpaperInstanceId);
                    }
                    if (string.IsNullOrEmpty(drillDownInfo.WorkpaperName))
                    {
                        GaldalinTrace.WriteLine("WP Name: " + drillDownInfo.WorkpaperName);
                    }
                    if (string.IsNullOrEmpty(drillDownInfo.TargetType.ToString()))
                    {
                        GaldalinTrace.WriteLine("Target Type: " + drillDownInfo.TargetType.ToString());
                    }
                    if (string.IsNullOrEmpty(drillDownInfo.TableId))
                    {
                        GaldalinTrace.WriteLine("Table ID: " + drillDownInfo.TableId);
                    }
                    if (string.IsNullOrEmpty(drillDownInfo.RowId))
                    {
                        GaldalinTrace.WriteLine("Row ID: " + drillDownInfo.RowId);
                    }
                    if (string.IsNullOrEmpty(drillDownInfo.CellId))
                    {
                        GaldalinTrace.WriteLine("Cell ID: " + drillDownInfo.CellId);
                    }
                }
                GaldalinTrace.WriteLine("====================================");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static DrillDownInfo GetUpdatedDrillDownInfo(string cellDataTokenId, DrillDownInfo drillDownInfo,
            ElementSelection elementSelection, string strWorkPaperInstanceID)
        {
            try
            {
                if (elementSelection != null)
                {
                    CellDataTokenList cdtList = null;
                    // The token list is fetched only when the document has cached cell data, using
                    // the binder id and the source selection's table, row and cell ids.
                    if (Globals.WorkPaperDocument.m_CellData != null)
                    {
                        cdtList = ClientServices.GetCellDataTokenList(Globals.WorkPaperDocument.BinderId,
                            strWorkPaperInstanceID, elementSelection.TableID, elementSelection.RowID, elementSelection.CellID);
                    }

                    if (cdtList != null)
                    {
                        // The token for the clicked cell is picked by cellDataTokenId.
                        CellDataToken cdt = cdtList[cellDataTokenId];

                        if (Globals.WorkPaperDocument.m_CellData != null)
                        {
                            // The fetched list also replaces the cached tokens on m_CellData, so
                            // later reads see the current server state.
                            Globals.WorkPaperDocument.m_CellData.CellDataTokens = cdtList;
                        }

                        // The token's action must be a drill-down action. Among its targets, the
                        // first whose workpaper instance, row and cell ids all match the given
                        // info, trimmed and ignoring case, is returned.
                        if (cdt.CellRegionAction != null &&
                            cdt.CellRegionAction.ActionData != null &&
                            cdt.CellRegionAction.ActionData is DrillDownActionData)
                        {
                            var drillDownInfoList = (cdt.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList;

                            foreach (var secondLevelDrillDownInfo in drillDownInfoList)
                            {
                                if (secondLevelDrillDownInfo.WorkpaperInstanceId.Trim().ToUpper().Equals(
                                                            drillDownInfo.WorkpaperInstanceId.Trim().ToUpper())
                                &&
                                secondLevelDrillDownInfo.RowId.Trim().ToUpper().Equals(
                                                            drillDownInfo.RowId.Trim().ToUpper())
                                 &&
                                    secondLevelDrillDownInfo.CellId.Trim().ToUpper().Equals(
                                                            drillDownInfo.CellId.Trim().ToUpper()))
                                {
                                    return secondLevelDrillDownInfo;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing token or null ids, is logged and gives null,
                // and the caller then keeps the original info.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Executes the drill down info selection.
        /// </summary>
        /// <param name="drillDownActionData">The drill down action data.</param>
        public static DrillDownInfo ExecuteDrillDownInfoSelection(DrillDownActionData drillDownActionData)
        {
            if (drillDownActionData == null)
            {
                throw new ArgumentNullException("drillDownActionData");
            }
            DrillDownInfo info = null;

            try
            {
                // A modal dialog lists the targets for the current binder. Only OK returns the
                // chosen target; any other result returns null.
                DrillDwonTargetSelectionUI selectionUI = new DrillDwonTargetSelectionUI();

                selectionUI.BinderID = Globals.WorkPaperDocument.BinderId;
                selectionUI.ShowDrillDownTargets(drillDownActionData.DrillDownInfoList);

                if (selectionUI.ShowDialog() == DialogResult.OK)
                {
                    info = selectionUI.SelectedDrillDwonInfo;
                }
            }
            catch
            {
                throw;
            }

            return info;
        }
        public static Document GetDocumentToDrillDown(string workpaperInstanceId)
        {
            if (string.IsNullOrEmpty(workpaperInstanceId))
            {
                throw new ArgumentNullException("workpaperInstanceId");
            }
            Document wordDocument = null;

            try
            {
                // Already open documents are searched first.
                wordDocument = GetOpenedDocument(Globals.WorkPaperDocument.m_BinderID, workpaperInstanceId);

                if (wordDocument == null)
                {
                    // Only when no open document matches is the user asked. On Yes, the instance
                    // is opened through BinderServices and the open documents are searched again.
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_DrillDwn_OpenWpConfirmation"),
                                        ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        BinderServices binderServices = new BinderServices();
                        binderServices.OpenWorkPaperInstance(Globals.WorkPaperDocument.m_BinderID, workpaperInstanceId,
                                                             null);
                        // If opening did not produce a matching document, wordDocument stays null
                        // and the caller does nothing.
                        wordDocument = GetOpenedDocument(Globals.WorkPaperDocument.m_BinderID, workpaperInstanceId);
                    }
                }
            }
            catch
            {
                throw;
            }

            return wordDocument;
        }

        public static Microsoft.Office.Interop.Word.Document GetOpenedDocument(string binderId, string workpaperInstanceId)
        {
            try
            {
                if (string.IsNullOrEmpty(workpaperInstanceId))
                {
                    throw new ArgumentNullException("workpaperInstanceId");
                }
                Microsoft.Office.Interop.Word.Document wordDocument = null;

                // Every open Word document is checked in turn.
                foreach (Microsoft.Office.Interop.Word.Document doc in Globals.WorkPaperDocument.Application.Documents)
                {
                    string workpaperinstanceIdDocument;
                    try
                    {
                        // Documents without a workpaper instance property throw here and are
                        // skipped.
                        workpaperinstanceIdDocument = doc.GetWorkpaperInstanceId();
                    }
                    catch
                    {
                        continue;
                    }
                    // A missing binder property gives string.Empty instead of throwing, so such a
                    // document simply fails the comparison below.
                    string binderIdDocument = doc.GetBinderIdFromDocument();

                    // A match needs both the instance id and the binder id to be equal after
                    // trimming and upper-casing; the first matching document is returned.
                    if (!string.IsNullOrEmpty(workpaperinstanceIdDocument)
                        && workpaperinstanceIdDocument.Trim().ToUpper() == workpaperInstanceId.Trim().ToUpper()
                        && binderIdDocument.Trim().ToUpper() == binderId.Trim().ToUpper())
                    {
                        wordDocument = doc;
                        break;
                    }
                }

                return wordDocument;
            }
            catch (Exception ex)
            {
                // Any other failure during the search ends it here with null.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Retrives the region info (region ID and type from the tag value)
        /// </summary>
        /// <param name="tagValue">tag value in a contentcontrol</param>
        /// <returns>RegionInfo</returns>
        public static RegionTypeInfo GetPictureRegionInfo(string tagValue)
        {
            // String version of the content-control overload, using the same "id,actionType" split
            // and case-insensitive parse. Here a null or empty tag throws ArgumentNullException,
            // and a tag without a comma returns null.
            if (string.IsNullOrEmpty(tagValue))
            {
                throw new System.ArgumentNullException("tagValue");
            }

            RegionTypeInfo regionInfo = null;

            try
            {
                string[] pictureInfo = tagValue.Split(',');

                if (pictureInfo != null & pictureInfo.Length > 1)
                {
                    regionInfo = new RegionTypeInfo();
                    regionInfo.ID = pictureInfo[0];
                    // An unknown action name makes Enum.Parse throw, and the bare catch passes
                    // that on unchanged.
                    regionInfo.Type = (ActionType)Enum.Parse(typeof(ActionType), pictureInfo[1], true);
                }
            }
            catch
            {
                throw;
            }

            return regionInfo;
        }
        #endregion

        #region Table Insertion/Refresh Representation And Partition...

        public static bool IsSameTable(this Table xTable, Table yTable)
        {
            try
            {
                // Two tables are the same when their table bookmarks resolve to equal names,
                // trimmed and ignoring case. Two tables with no table bookmark both give
                // string.Empty and so compare equal. Any exception gives false.
                if (xTable.Range.Bookmarks.GetElementIDFromSelection(UIElementType.Table).Trim().ToUpper() ==
                    yTable.Range.Bookmarks.GetElementIDFromSelection(UIElementType.Table).Trim().ToUpper())
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public static void RestartNumberingForTable(WordTable wordTable)
        {
            try
            {
                // Takes the first table under the word table's bookmark and restarts its
                // numbering. Errors, including a bookmark with no table, are logged and swallowed.
                Table vstoTable = wordTable.ElementBookmark.Range.Tables[1];
                RestartNumbering(vstoTable);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static bool IsRFTable(WorkpaperTable table)
        {
            RowData rowData;
            foreach (RowContainer row in table.Rows)
            {
                // Returns true as soon as any row holds row data with IsCustomizationChanged set.
                // A table with no rows, or with none flagged, gives false. There is no catch, so a
                // null table or row list throws.
                rowData = row.RowDataList.FirstOrDefault(p => p.IsCustomizationChanged);
                if (rowData != null)
                {
                    return true;
                }
            }
            return false;
        }

        public static void CreateWPnote()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    object oMissing = Type.Missing;
                    // Runs the CreateWPNote macro in Word. Application.Run takes thirty optional
                    // arguments by ref, and all of them are passed as Type.Missing. A missing
                    // macro or a macro error is logged and swallowed.
                    Globals.WorkPaperDocument.Application.Run("CreateWPNote", ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public static void OpenWPReferenceMacro()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    object oMissing = Type.Missing;
                    // Same pattern as CreateWPnote, but for the OpenWPRef macro, again with all
                    // thirty optional arguments passed as Type.Missing.
                    Globals.WorkPaperDocument.Application.Run("OpenWPRef", ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                                         ref oMissing, ref oMissing);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public static RolledForwardItemInfo GetResolvedRolledForwardItem(RowContainer row)
        {
            try
            {
                RolledForwardItemInfo info = null;
                // The whole resolved list is scanned without stopping early, so when several items
                // share the row's id the last one wins. No match gives null.
                foreach (RolledForwardItemInfo foundItem in Globals.WorkPaperDocument.ResolvedRolledForwardItemList)
                {
                    if (foundItem.ElementId == row.Id)
                    {
                        info = foundItem;
                    }
                }
                return info;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public static bool ValidateUserEntry(string binderId, string workpaperId,
            string tableId, string rowId, string cellContentId, string updatingText)
        {
            try
            {
                // The service validates the proposed cell text, and an empty reply means the entry
                // is valid.
                string errMessage = ClientServices.ValidateCellEntry(binderId,
                    workpaperId, tableId, rowId, cellContentId, updatingText);

                if (!string.IsNullOrEmpty(errMessage))
                {
                    ErrorInfo errInfo = new ErrorInfo();
                    // A non-empty reply is deserialized into ErrorInfo, and an ErrorType of None
                    // is still accepted.
                    errInfo.DeSerialize(errMessage);
                    if (errInfo.ErrorType != ErrorType.None)
                    {
                        // UserChoice asks Yes or No and accepts only on Yes. CanNotSave shows the
                        // message and rejects. Any other error type shows the message but still
                        // accepts the entry.
                        if (errInfo.ErrorType == ErrorType.UserChoice)
                        {
                            DialogResult result = MessageBox.Show(errInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                MessageBoxButtons.YesNo, errInfo.ErrorMessageIcon);

                            if (result == DialogResult.Yes)
                            {
                                return true;
                            }
                            return false;
                        }
                        else if (errInfo.ErrorType == ErrorType.CanNotSave)
                        {
                            MessageBox.Show(errInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                            MessageBoxButtons.OK, errInfo.ErrorMessageIcon);
                            return false;
                        }
                        else
                        {
                            MessageBox.Show(errInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                            MessageBoxButtons.OK, errInfo.ErrorMessageIcon);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failure during validation rejects the entry.
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public static void RefreshBinderFrame()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    BinderServices binderServices = new BinderServices();
                    // Asks the binder service to refresh diagnostics for the current binder.
                    // Errors are logged and swallowed.
                    binderServices.RefreshDiagnosticsInBinderFrame(Globals.WorkPaperDocument.BinderId);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Gets the active COM add in.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="iserror">to return whether there were any COM errors</param>
        /// <returns></returns>
        public static COMAddIn GetActiveCOMAddIn(string name, out bool iserror)
        {
            using (FunctionTimer ft = new FunctionTimer(name))
            {
                COMAddIn com = null;
                iserror = false;
                bool worked = false;
                try
                {
                    object arg = name;
                    // The add-in is looked up by name. A lookup failure is logged and leaves com
                    // null, which the else branch reports through iserror.
                    com = Globals.WorkPaperDocument.Application.COMAddIns.Item(ref arg);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                if (com != null)
                {
                    try
                    {
                        try
                        {
                            // An add-in that is installed but disconnected is connected and its
                            // state read again. If connecting or rereading throws, the outer catch
                            // logs it and treats the add-in as not working.
                            worked = com.Connect;
                            if (!worked)
                            {
                                using (ScopeTimer st = new ScopeTimer(
                                    name + " is installed but not active; attempting to activate..."))
                                {
                                    try
                                    {
                                        com.Connect = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                        throw;
                                    }
                                }
                                using (ScopeTimer st = new ScopeTimer(name + " status is being rechecked..."))
                                {
                                    try
                                    {
                                        worked = com.Connect;
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                        throw;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            worked = false;
                        }
                    }
                    finally
                    {
                        // The finally block releases the COM reference and returns null whenever
                        // the add-in is not connected. Callers therefore get either a connected
                        // add-in or null with iserror set.
                        if (!worked)
                        {
                            iserror = true;
                            try
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(com);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                            com = null;
                        }
                    }
                }
                else
                {
                    // An add-in that could not be found is also reported through iserror.
                    iserror = true;
                }
                return com;
            }
        }

        /// <summary>
        /// Gets the content controle word object
        /// </summary>
        /// <param name="table">this table.</param>
        /// <param name="row">row container.</param>
        /// <param name="cellData">cell data.</param>
        /// <returns></returns>
        public static ContentControl GetContentControlForUpdateCell(WorkpaperTable table, RowContainer row, CellData cellData)
        {
            if (table != null && row != null && cellData != null)
            {
                // The row bookmark name is rebuilt from the row id, with the template's
                // ItemIndexNumber as the table type, so it must match the name AddRowBookmark gave
                // the row.
                Bookmark rowBookmark = WordLibrary.GetBookMarkByName(Globals.WorkPaperDocument.Bookmarks,
                    WordLibrary.GetBookmarkNameFromUIElementId(row.Id, UIElementType.Row, table.TableTemplate.ItemIndexNumber));
                string tag = WordLibrary.GetCellControlTagNamefromCellDataId(cellData.Id);
                ContentControl outerControl = null;

                // Returns the first control in the row range whose tag equals the cell data id
                // exactly, or null when none matches.
                foreach (ContentControl outer in rowBookmark.Range.ContentControls)
                {
                    if (outer.Tag == tag)
                    {
                        outerControl = outer;
                        break;
                    }
                }

                return outerControl;
            }

            // Any null argument ends in NullReferenceException rather than ArgumentNullException.
            throw new NullReferenceException("Null encountered while GetContentControlForUpdateCell");
        }

        public static void DeleteElementTipControls(WorkpaperTable wpTable)
        {
            try
            {
                // The tip control's tag is the table's element id plus ",TipAction", the same
                // "id,actionType" form that GetPictureRegionInfo parses. The whole document is
                // searched.
                string tipCCTag = wpTable.ElementId + "," + ActionType.TipAction.ToString();
                ContentControl wordTipCC = WordLibrary.GetContentControlByTag(Globals.WorkPaperDocument.ContentControls, tipCCTag);
                if (wordTipCC != null)
                {
                    // The control is unlocked first because a locked control cannot be deleted,
                    // and Delete(true) also removes its contents.
                    WordLibrary.UnLock(wordTipCC);
                    wordTipCC.Delete(true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static Microsoft.Office.Interop.Word.Range RefreshAndInsertXML(WorkpaperTable table, Microsoft.Office.Interop.Word.Range startRange, int bookmarkCount)
        {
            try
            {
                object oMissing = Missing.Value;
                // RefreshTableInDocument regenerates the table into the shared DocumentOpenXml,
                // given the bookmarkCount argument. That XML is then inserted below.
                Globals.WorkPaperDocument.WorkpaperHelper.RefreshTableInDocument(table,
                                                                                 Globals.WorkPaperDocument.
                                                                                     DocumentOpenXml,
                                                                                 bookmarkCount);

                object objectStart = startRange.Start;
                // The XML goes into a collapsed range at startRange's start, so existing content
                // is pushed after it rather than replaced.
                Microsoft.Office.Interop.Word.Range addRange = Globals.WorkPaperDocument.Range(ref objectStart, ref objectStart);
                try
                {
                    // Insert the table from open Xml into the document at the start range
                    addRange.InsertXML(Globals.WorkPaperDocument.DocumentOpenXml.ToString(), ref oMissing);
                }
                catch (Exception ex)
                {
                    // An insert failure is logged with the table id, and the collapsed range is
                    // still returned.
                    GaldalinTrace.WriteException(ex);
                    GaldalinTrace.WriteLine("Error! ***** Not able to insert xml for table " + table.ElementId + " In range");
                }
                return addRange;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To Get the range of the particular row
        /// </summary>
        /// <param name="selectedBookmark"></param>
        /// <returns></returns>
        public static Range GetBookmarkRange(Bookmark selectedBookmark)
        {
            try
            {
                // Builds a fresh document Range over the bookmark's current start and end.
                return Globals.WorkPaperDocument.CreateRange(selectedBookmark.Range.Start, selectedBookmark.Range.End);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Add a bookmark for the row
        /// </summary>
        /// <param name="row"> row</param>
        /// <param name="table">Workpaper Table</param>
        /// <param name="wordRow">word row</param>
        /// <param name="wordTable">word table</param>
        /// <returns></returns>
        public static Bookmark AddRowBookmark(RowContainer row, WorkpaperTable table, Row wordRow, Table wordTable)
        {
            try
            {
                Row lastRow = wordTable.Rows.Last;
                // The bookmark spans from the row after wordRow through the table's last row.
                // Example: in a 10-row table with wordRow at index 4, rows 5 to 10 are covered.
                // When wordRow is the last row, Next is null and the error is logged and rethrown.
                object rowRange = Globals.WorkPaperDocument.CreateRange(wordRow.Next.Range.Start, lastRow.Range.End);

                string bookmarkName = WordLibrary.GetBookmarkNameFromUIElementId(row.Id, UIElementType.Row, table.TableTemplate.ItemIndexNumber);
                // Named from the row id with the template's ItemIndexNumber as the table type.
                // Adding a name that already exists moves that bookmark to the new range.
                return Globals.WorkPaperDocument.Bookmarks.Add(bookmarkName, ref rowRange);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// To Get the row range
        /// </summary>
        /// <param name="selectedBookmark"></param>
        /// <returns></returns>
        public static Range GetLockRangeForRowInsertion(Bookmark selectedBookmark)
        {
            try
            {
                Range bookmarkRange = null;
                Row lastSelectedRow = selectedBookmark.Range.Rows.Last;
                Row rowInCurrentIteration = lastSelectedRow;
                // When the bookmark's last row is not the table's last, the range reaches through
                // the next row. Example: a bookmark ending at row 6 of 9 gives rows 6 to 7, and
                // one ending at row 9 gives row 9 alone.
                if (lastSelectedRow.Index < selectedBookmark.Range.Tables[1].Rows.Count)
                {
                    //Select the rows till next row
                    rowInCurrentIteration = selectedBookmark.Range.Tables[1].Rows[lastSelectedRow.Index + 1];
                }
                bookmarkRange = Globals.WorkPaperDocument.CreateRange(lastSelectedRow.Range.Start,
                                                                      rowInCurrentIteration.Range.End);
                return bookmarkRange;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Assigns the value to word generic row.
        /// </summary>
        /// <param name="table">The workpaper table.</param>
        /// <param name="wordRow">The row.</param>
        /// <param name="row">The row data.</param>
        /// <param name="hasTableSplit">if set to <c>true</c> [has table split].</param>
        public static void AssignValueToWordGenericRow(WorkpaperTable table, Row wordRow, RowContainer row, bool hasTableSplit)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                if (wordRow == null)
                {
                    throw new ArgumentNullException("wordRow");
                }

                if (row == null)
                {
                    throw new ArgumentNullException("row");
                }

                try
                {
                    object missing = Missing.Value;
                    Range genericRowRange = wordRow.Range;

                    // The existing row's Open XML serves as the template, and
                    // GetOpenXMLRowForRowTemplateID fills it for the row data, together with the
                    // current bookmark count.
                    string openXmlRow = genericRowRange.WordOpenXML;
                    Table mainTable = genericRowRange.Tables[1];

                    string outputRow = Globals.WorkPaperDocument.WorkpaperHelper.GetOpenXMLRowForRowTemplateID(
                        table, row, openXmlRow, Globals.WorkPaperDocument.Bookmarks.Count);

                    // A paragraph is added right after the table, so the new row goes in as a
                    // separate table without touching the original.
                    var paraRange = Globals.WorkPaperDocument.CreateRange(mainTable.Range.End, mainTable.Range.End);
                    paraRange.InsertParagraphAfter();

                    var insertRange = Globals.WorkPaperDocument.CreateRange(paraRange.End, paraRange.End);

                    if (hasTableSplit)
                    {
                        // When hasTableSplit is true, a second paragraph is added after the first.
                        paraRange.InsertParagraphAfter();
                    }
                    //Insert the empty rowspace
                    insertRange.Select();
                    // The generated row XML is inserted at the collapsed range, which creates a
                    // new table below the original.
                    insertRange.InsertXML(outputRow, ref missing);

                    var tableAfterInsert = insertRange.Tables[1];

                    // Adjust the insert positions
                    var range = Globals.WorkPaperDocument.CreateRange(mainTable.Range.End, tableAfterInsert.Range.Start);
                    // Everything between the end of the original table and the start of the
                    // inserted table, meaning the helper paragraphs, is deleted, and Word then
                    // joins the new row onto the original table.
                    range.Delete(ref missing, ref missing);

                    // The undo stack is cleared so these intermediate edits cannot be undone one
                    // step at a time.
                    Globals.WorkPaperDocument.UndoClear();
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed. Null arguments are rejected before the try
                    // block.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public static void SetStatusBar(string messageID)
        {
            // Shows the localized string for the given resource id in Word's status bar.
            Globals.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(messageID);
        }

        public static bool IsTableInfoReg()
        {
            try
            {
                // Reads the TableInfo value under RegKeys.HKLM_WM, defaulting to "0". Only the
                // exact string "1" counts as enabled, and read errors give false.
                string regValue = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "TableInfo", "0");
                if(regValue == "1")
                    return true;
                return false;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;

        }

		#endregion
	}
}

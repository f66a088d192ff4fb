using System;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// The way back of WordToDataAccess (not in the tree): the Word table, row or cell of a workpaper object, through
    /// the bookmark the object is kept under (BookmarkName, the key of the data layer's bookmark dictionary). Null when
    /// the object has no bookmark in the document.
    /// </summary>
    internal static class DataAccessToWord
    {
        private static Range GetBookmarkRange(WorkpaperBaseObject wpObject)
        {
            try
            {
                if (wpObject == null || string.IsNullOrEmpty(wpObject.BookmarkName) || !Globals.ThisDocument.Bookmarks.Exists(wpObject.BookmarkName))
                    return null;
                object name = wpObject.BookmarkName;
                return Globals.ThisDocument.Bookmarks.Item(ref name).Range;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        public static Table GetWordTable(WorkpaperTable wpTable)
        {
            Range wdRange = GetBookmarkRange(wpTable);
            return wdRange == null || wdRange.Tables.Count == 0 ? null : wdRange.Tables[1];
        }

        public static Row GetWordRow(WorkpaperRow wpRow)
        {
            Range wdRange = GetBookmarkRange(wpRow);
            return wdRange == null || wdRange.Rows.Count == 0 ? null : wdRange.Rows[1];
        }

        public static Cell GetWordCell(WorkpaperCell wpCell)
        {
            Range wdRange = GetBookmarkRange(wpCell);
            return wdRange == null || wdRange.Cells.Count == 0 ? null : wdRange.Cells[1];
        }
    }
}

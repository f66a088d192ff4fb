using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    // Bookmark helpers that 118's files call and the tree declares nowhere.
    static internal partial class BookmarkManager
    {
        /// <summary>Removes the bookmark's host control (if the document has one) and the Word bookmark of this name.</summary>
        public static void RemoveBookmarkAndHostControl(string strBookmarkName)
        {
            try
            {
                if (Globals.ThisDocument.Controls.Contains(strBookmarkName))
                    Globals.ThisDocument.Controls.Remove(strBookmarkName);
                if (Globals.ThisDocument.Bookmarks.Exists(strBookmarkName))
                {
                    object name = strBookmarkName;
                    Globals.ThisDocument.Bookmarks.Item(ref name).Delete();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The host control of the document's existing bookmark of this name: the one already made, else a new one on
        /// the Word bookmark. Null when the document has no such bookmark.
        /// </summary>
        public static Microsoft.Office.Tools.Word.Bookmark AddHostControlToExistingBookmark(string strBookmarkName)
        {
            if (Globals.ThisDocument.Controls.Contains(strBookmarkName))
                return Globals.ThisDocument.Controls[strBookmarkName] as Microsoft.Office.Tools.Word.Bookmark;
            if (!Globals.ThisDocument.Bookmarks.Exists(strBookmarkName))
                return null;
            object name = strBookmarkName;
            return Globals.ThisDocument.Controls.AddBookmark(Globals.ThisDocument.Bookmarks.Item(ref name), strBookmarkName);
        }
    }
}

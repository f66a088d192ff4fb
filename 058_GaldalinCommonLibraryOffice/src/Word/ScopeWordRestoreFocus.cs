/*
 * Saves the current selection in the active Word document by placing a uniquely named bookmark
 * over it when the scope is created. RestoreFocus is set as the base class's dispose action: it
 * moves the selection back to that bookmark, then deletes the bookmark. Errors in either step are
 * swallowed.
 */
namespace Galdalin.CommonLibrary.Office.Word
{
    using System;
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    public class ScopeWordRestoreFocus : ScopeAction
    {
        private readonly _Application _word;
        /// <summary>
        /// Stays null when there was no active document or saving failed, and then RestoreFocus
        /// does nothing.
        /// </summary>
        private Bookmark _bookmark;

        public ScopeWordRestoreFocus(_Application word)
        {
            _word = word;
            SaveFocus();

            ActionOnDispose = RestoreFocus;
        }

        private void SaveFocus()
        {
            try
            {
                var document = _word.GetActiveDocumentSafely();
                if (document != null)
                {
                    // "B" plus 32 hyphen-free GUID hex digits gives a unique name that starts with
                    // a letter, as Word bookmark names require.
                    var newBookMark = String.Concat("B", Guid.NewGuid().ToString("N"));

                    _bookmark = document.Bookmarks.Add(newBookMark, _word.Selection.Range);

                    // The sorting and hidden-bookmark display settings are changed on the document
                    // and are not restored afterwards.
                    if (document.Bookmarks.DefaultSorting != WdBookmarkSortBy.wdSortByName)
                    {
                        document.Bookmarks.DefaultSorting = WdBookmarkSortBy.wdSortByName;
                    }
                    if (document.Bookmarks.ShowHidden == false)
                    {
                        document.Bookmarks.ShowHidden = true;
                    }
                }
            }
            catch(Exception)
            {
                // not a big deal
            }
        }

        private void RestoreFocus()
        {
            try
            {
                if (_word != null && _bookmark != null)
                {
                    object missingObj = System.Type.Missing;
                    // Type.Missing fills the optional Which and Count arguments, and the bookmark
                    // is chosen by its name.
                    _word.Selection.GoTo(WdGoToItem.wdGoToBookmark, missingObj, missingObj, _bookmark.Name);
                    _bookmark.Delete();
                }
            }
            catch(Exception)
            {
                // nothing here is really important. The focus might just be jumping around a little bit.
            }
        }
    }
}

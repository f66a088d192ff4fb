using System;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
    // Word helpers that 118's files call and the tree declares nowhere.
    internal static partial class WordLibrary
    {
        /// <summary>The bookmark of this name in the collection; null when there is none.</summary>
        public static Bookmark GetBookmarkFromName(Bookmarks wdBookmarks, string strName)
        {
            if (string.IsNullOrEmpty(strName) || !wdBookmarks.Exists(strName))
                return null;
            object name = strName;
            return wdBookmarks.Item(ref name);
        }

        /// <summary>Whether a cell of the range (e.g. a row) has the style, as CompareStyle(Table, string) asks of a table.</summary>
        public static bool CompareStyle(Range range, string Style)
        {
            try
            {
                foreach (Cell cell in range.Cells)
                {
                    if ((cell.Range.Style as Microsoft.Office.Interop.Word.Style).NameLocal.ToLower().Equals(Style.ToLower()))
                        return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>Whether the document has a style of this (local) name.</summary>
        public static bool IsStyleExist(string strStyle)
        {
            foreach (Style style in Globals.ThisDocument.Styles)
            {
                if (string.Compare(style.NameLocal, strStyle, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>Gives the range the style of this name; a style the document lacks is traced and left out.</summary>
        public static void SetStyle(Range wdRange, string strStyle)
        {
            try
            {
                wdRange.Style = strStyle;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}

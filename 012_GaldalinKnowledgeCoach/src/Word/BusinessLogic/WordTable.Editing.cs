using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using InteropWord = Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    // WordTable's members that its code calls but that are declared nowhere in the tree, written from their callers.
    public partial class WordTable
    {
        /// <summary>Builds the table's rows from the row bookmarks in its range (done once, before the first row
        /// change, and again after the table is re-inserted).</summary>
        private void Initialize()
        {
            Rows.Clear();
            foreach (InteropWord.Bookmark bookmark in ElementBookmark.Range.Bookmarks)
            {
                if (WordLibrary.IsBookMarkNameRowBookmark(bookmark.Name))
                {
                    WordRow wordRow = new WordRow(bookmark, WorkpaperUI);
                    wordRow.OnWordElementSelected += new WordElementSelected(Row_OnWordElementSelected);
                    wordRow.OnWordElementDeleted += new WordElementDeleted(Row_OnWordElementDeleted);
                    Rows.Add(wordRow);
                }
            }
        }

        /// <summary>The row bookmark a new row goes after: the row selected in the table, else the table's last row.</summary>
        private InteropWord.Bookmark GetSelectedBookmark(RowContainer row)
        {
            if (m_SelectedRow != null && Rows.Contains(m_SelectedRow))
                return m_SelectedRow.ElementBookmark;
            return Rows.Count > 0 ? Rows[Rows.Count - 1].ElementBookmark : ElementBookmark;
        }

        /// <summary>Deletes the tip content controls (tags ending ",Tip") left in the table's range.</summary>
        private void DeleteTipContentcontrolsIfAny()
        {
            try
            {
                string tipSuffix = "," + ActionType.Tip.ToString();
                foreach (InteropWord.ContentControl control in ElementBookmark.Range.ContentControls.OfType<InteropWord.ContentControl>().ToList())
                {
                    if (control.Tag != null && control.Tag.EndsWith(tipSuffix))
                    {
                        control.UnLock();
                        control.Delete(true);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>Adds an empty paragraph just before the table and hands back its range, where the table is
        /// inserted again, so the element bookmark cannot collapse onto a neighbouring one while the table is gone.</summary>
        private void AddPargraphToAvoidBookmarkSwap(out InteropWord.Range paragraphRange)
        {
            object start = ElementBookmark.Range.Start;
            Document.Range(ref start, ref start).InsertParagraph();
            object end = start;
            paragraphRange = Document.Range(ref start, ref end);
        }

        /// <summary>Deletes the table column whose cells carry the given cell ids (one id per row; the first one found
        /// in the table locates the column).</summary>
        public void DeleteColumn(WorkpaperTable table, List<string> cellIds)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            InteropWord.Table wordTable = ElementBookmark.Range.Tables[1];
            foreach (string cellId in cellIds)
            {
                InteropWord.ContentControl control = wordTable.Range.ContentControls.GetContentControlByTag(WordLibrary.GetCellControlTagNamefromCellDataId(cellId));
                if (control != null)
                {
                    WordLibrary.UnLockAllContentControls(wordTable.Range);
                    wordTable.Columns[control.Range.Cells[1].ColumnIndex].Delete();
                    return;
                }
            }
        }
    }
}

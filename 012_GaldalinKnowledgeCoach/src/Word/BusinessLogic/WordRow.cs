/*
 * Represents one table row marked by a bookmark and identified by that bookmark's name. Deleting
 * it unlocks the row's content controls, drops any VSTO control registered under that name, and
 * removes the table rows the bookmarked range spans.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using WdBookMark = Microsoft.Office.Interop.Word.Bookmark;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordRow : WordWorkpaperElement
    {
        private string m_RowId;
        public WordRow(WdBookMark rowBookmark, IWorkpaperUI workpaperUI)
            : base(rowBookmark, workpaperUI)
        {
            // The name is captured at construction; RowId returns this copy, not the live
            // bookmark's name.
            m_RowId = rowBookmark.Name;

        }


        public string RowId
        {
            get { return m_RowId; }
        }

        public override WordElementType Type
        {
            get { return WordElementType.Row; }
        }

        public override void Delete()
        {
            WordLibrary.UnLockAllContentControls(this.ElementBookmark.Range);

            // Start and end are read before the control is removed, so the range is rebuilt from
            // plain positions; every row that range covers is deleted.
            object start = this.ElementBookmark.Range.Start;
            object end = this.ElementBookmark.Range.End;
            if (Document.Controls.Contains(this.ElementBookmark.Name))
            {
                Document.Controls.Remove(this.ElementBookmark.Name);
            }
            Document.Range(ref start, ref end).Rows.Delete();
        }
    }
}

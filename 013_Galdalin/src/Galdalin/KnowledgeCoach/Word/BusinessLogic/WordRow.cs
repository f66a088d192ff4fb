/*
 * Represents a table row identified by its bookmark; RowId keeps the bookmark name taken at
 * construction. Delete unlocks the row's content controls, removes the tools control and deletes
 * the table rows the bookmark range covers. Unlike the base Delete it does not raise
 * OnWordElementDeleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Galdalin.CCW;
using System.Windows.Forms;
using Galdalin.CCW.BusinessLogic;
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordRow : WordWorkpaperElement
    {
        /// <summary>
        /// The two-argument base constructor is used, so a tools bookmark control with event
        /// forwarding is registered.
        /// </summary>
        public WordRow(Microsoft.Office.Interop.Word.Bookmark rowBookmark, IWorkpaperUI workpaperUI)
            : base(rowBookmark, workpaperUI)
        {
            // Fixed at construction; later changes to ElementBookmarkName are not reflected in
            // RowId.
            m_RowId = rowBookmark.Name;
        }

        #region public methods
        private string m_RowId;
        public string RowId
        {
            get {
                return m_RowId; }
        }

        public override WordElementType Type
        {
            get
            {
                return WordElementType.Row;
            }
        }
        #endregion end of public methods

        #region Edit content logic
        #region Delete Content
        public override void Delete()
        {
            // Locked content controls would block the row deletion below.
            WordLibrary.UnLockAllContentControls(this.ElementBookmark.Range);
            //Unlock the content controls before deleting.
            object s = ElementBookmark.Range.Start;
            object e = ElementBookmark.Range.End;
            //Remove the control.
            if(this.Document.Controls.Contains(this.ElementBookmark.Name))
                this.Document.Controls.Remove(this.ElementBookmark.Name);
            //Create a new range anyway.
            Microsoft.Office.Interop.Word.Range toDelete = this.Document.Range(ref s, ref e);
            // The positions were copied before the control was removed, so the range is built from
            // saved numbers; Rows.Delete removes every row the range touches, including partly
            // covered ones.
            toDelete.Rows.Delete();           
        }
        #endregion end of Delete content
        #endregion end of Edit content logic
    }
}

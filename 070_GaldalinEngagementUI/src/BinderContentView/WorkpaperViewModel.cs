using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.BinderContentView
{
    /// <summary>
    /// Grid row for one working paper; it acts as its own virtual data source, so the grid calls
    /// back into it for children and cell values.
    /// </summary>
    public class WorkpaperViewModel : IVirtualTreeListData
    {
        #region Properties

        public string Name { get; set; }

        public string IconType { get; set; }

        public string Index { get; set; }

        public WorkpaperGuid Id { get; set; }

        public string CurrentEditor { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public string Reviewed { get; set; }

        public string SecondReviewed { get; set; }

        public string ThirdReviewed { get; set; }

        public string ForthReviewed { get; set; }

        public string Prepared { get; set; }

        public bool Notes { get; set; }

        public List<IWorkpaperNoteEntity> NoteEntries { get; set; }

        public bool Frozen { get; set; }

        public bool Locked { get; set; }

        public TabViewModel Tab { get; set; }

        public TabGuid ParentId { get; set; }

        #endregion

        #region IVirtualTreeListData Interface implemantions

        /// <summary>
        /// Fires when the TreeList requests children nodes information
        /// </summary>
        /// <param name="info"> A <see cref="DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo"/> object that is the info object of the event. </param>
        public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Always a leaf. An empty array rather than null tells the grid there are no child
            // nodes to expand.
            info.Children = new object[0];
        }

        /// <summary>
        /// Fires when the TreeList requests a cell value
        /// </summary>
        /// <param name="info"> A <see cref="VirtualTreeGetCellValueInfo"/> object that is the info object of the event. </param>
        public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            // Values come from the node being asked about, not from this instance, so one instance
            // can answer for any row. A node of another type throws InvalidCastException here.
            var tab = (WorkpaperViewModel)info.Node;
            // Empty string is the fallback for an unmatched column or a null column, so such cells
            // show blank.
            info.CellData = string.Empty;
            if (info.Column == null)
                return;

            // Matched on the column's FieldName, case-sensitive. Several names differ from the
            // property names ("Modified Date", "2nd Reviewer", "3rd Reviewer", "4th Reviewer",
            // "Current Editor"), so renaming a column means changing its case label too.
            switch (info.Column.FieldName)
            {
                case "Name":
                    info.CellData = tab.Name;
                    break;
                case "Index":
                    info.CellData = tab.Index;
                    break;
                // Locked, Frozen and Notes are returned as bool and ModifiedDate as DateTime (null
                // when the workpaper has none, as for tabs), so the column editors must accept those
                // types.
                case "Locked":
                    info.CellData = tab.Locked;
                    break;
                case "Frozen":
                    info.CellData = tab.Frozen;
                    break;
                case "Notes":
                    info.CellData = tab.Notes;
                    break;
                case "Modified Date":
                    info.CellData = tab.ModifiedDate;
                    break;
                case "Prepared":
                    info.CellData = tab.Prepared;
                    break;
                case "Reviewed":
                    info.CellData = tab.Reviewed;
                    break;
                case "2nd Reviewer":
                    info.CellData = tab.SecondReviewed;
                    break;
                case "3rd Reviewer":
                    info.CellData = tab.ThirdReviewed;
                    break;
                case "4th Reviewer":
                    info.CellData = tab.ForthReviewed;
                    break;
                case "Current Editor":
                    info.CellData = tab.CurrentEditor;
                    break;
                case "IconType":
                    info.CellData = tab.IconType;
                    break;
                case "NoteEntries":
                    info.CellData = tab.NoteEntries;
                    break;
            }
        }

        /// <summary>
        /// Fires when the TreeList needs to set a cell value
        /// </summary>
        /// <param name="info"> A <see cref="VirtualTreeSetCellValueInfo"/> object that is the info object of the event. </param>
        public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            // Cancelling makes every grid edit fail, so changes must go through the properties
            // directly.
            info.Cancel = true;
            // no support for editing the data source
        }

        /// <summary>
        /// Overrides ToString() of WorkpaperViewModel
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Id is included but IconType, NoteEntries, Tab and ParentId are not.
            return string.Format("\r\nName: {0}\r\nIndex: {1}\r\nId: {2}\r\nLocked: {3}\r\nFrozen: {4}\r\nNotes: {5}\r\nModifiedDate: {6}\r\nPrepared: {7}\r\nReviewed: {8}\r\nSecondReviewed: {9}\r\nThirdReviewed: {10}\r\nForthReviewed: {11}\r\nCurrentEditor: {12}\r\n",
                Name, Index, Id, Locked, Frozen, Notes, ModifiedDate, Prepared, Reviewed, SecondReviewed, ThirdReviewed, ForthReviewed, CurrentEditor);
        }

        #endregion
    }
}

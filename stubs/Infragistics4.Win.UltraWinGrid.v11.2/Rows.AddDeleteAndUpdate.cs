// Stands in for more of Infragistics' UltraWinGrid rows (Infragistics4.Win.UltraWinGrid.v11.2), as 129's obsolete TB
// view setup dialog uses them: a band adds a new item to the bound list and answers its row, a row deletes its item
// from the bound list (after BeforeRowsDeleted, which may cancel), a row whose cells were written is updated when the
// grid's active row moves off it (AfterRowUpdate), the layout's rows and border, a column's text length limit, and a
// cell's text selected whole in its editor.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        public UltraGridRow AddNew()
        {
            var grid = Layout.Grid;
            var list = ListBindingHelper.GetList(grid.DataSource, grid.DataMember) as IBindingList;
            if (list == null || !list.AllowNew) return null;
            var item = list.AddNew();
            return grid.Rows.FirstOrDefault(r => Equals(r.ListObject, item));
        }
    }

    public partial class UltraGridRow
    {
        /// <summary>Set when a cell of the row is written; cleared when the grid raises AfterRowUpdate for it.</summary>
        public bool DataChanged { get; internal set; }

        public bool Delete(bool displayPrompt)
        {
            var grid = Band.Layout.Grid;
            if (grid is UltraGrid ultraGrid && !ultraGrid.OnBeforeRowsDeleted(this, displayPrompt)) return false;
            var list = ListBindingHelper.GetList(grid.DataSource, grid.DataMember) as IList;
            if (list == null || ListObject == null) return false;
            list.Remove(ListObject);
            return true;
        }
    }

    public partial class UltraGrid
    {
        public event RowEventHandler AfterRowUpdate;

        internal bool OnBeforeRowsDeleted(UltraGridRow row, bool displayPrompt)
        {
            var e = new BeforeRowsDeletedEventArgs(new[] { row }, displayPrompt);
            BeforeRowsDeleted?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>Raises AfterRowUpdate for a row whose cells were written, as the active row moves off it.</summary>
        internal void UpdateRow(UltraGridRow row)
        {
            if (row == null || !row.DataChanged) return;
            row.DataChanged = false;
            AfterRowUpdate?.Invoke(this, new RowEventArgs(row));
        }
    }

    public partial class UltraGridLayout
    {
        public RowsCollection Rows => Grid.Rows;

        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public partial class UltraGridColumn
    {
        public int MaxLength { get; set; }
    }

    public partial class UltraGridCell
    {
        public void SelectAll() => Editor?.SelectAll();
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; }
    }
}

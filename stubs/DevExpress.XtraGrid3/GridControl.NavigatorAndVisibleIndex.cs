// Stand-in for the vendor's grid library (DevExpress.XtraGrid): what the data grid control
// (060_GaldalinDataGridControl) calls besides GridControl.cs: the embedded navigator, a click on a button
// editor's cell, the columns' visible index and their filter and customization options. The shown table
// follows the view's columns: their order by visible index, and fields the view has no column for stay hidden.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private ControlNavigator _embeddedNavigator;
        private DataGridView _shownTable;

        /// <summary>The record navigator under the rows; the stand-in never shows it.</summary>
        public ControlNavigator EmbeddedNavigator
        {
            get { if (_embeddedNavigator == null) _embeddedNavigator = new ControlNavigator(); return _embeddedNavigator; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            DataGridView table = e.Control as DataGridView;
            if (table == null || _shownTable != null) return;
            _shownTable = table;
            table.CellClick += OnShownCellClick;
            table.DataBindingComplete += delegate { OrderShownColumns(); };
        }

        /// <summary>The row indexes selected in the shown table, lowest first.</summary>
        internal int[] GetSelectedTableRows()
        {
            List<int> rows = new List<int>();
            if (_shownTable != null) foreach (DataGridViewRow row in _shownTable.SelectedRows) rows.Add(row.Index);
            rows.Sort();
            return rows.ToArray();
        }

        private GridColumn ViewColumnOf(int shownColumnIndex)
        {
            ColumnView view = MainView as ColumnView;
            if (view == null || shownColumnIndex < 0) return null;
            return view.Columns[_shownTable.Columns[shownColumnIndex].DataPropertyName];
        }

        /// <summary>A click on a cell whose column uses a button editor clicks the editor's first button.</summary>
        private void OnShownCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            GridColumn column = ViewColumnOf(e.ColumnIndex);
            RepositoryItemButtonEdit item = column == null ? null : column.ColumnEdit as RepositoryItemButtonEdit;
            if (item == null) return;
            ((ColumnView)MainView).FocusedRowHandle = e.RowIndex;
            item.RaiseButtonClick(this, item.Buttons.Count > 0 ? item.Buttons[0] : null);
        }

        private void OrderShownColumns()
        {
            ColumnView view = MainView as ColumnView;
            if (view == null || view.Columns.Count == 0) return;
            List<DataGridViewColumn> placed = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn shown in _shownTable.Columns)
            {
                GridColumn column = view.Columns[shown.DataPropertyName];
                if (column == null) shown.Visible = false;
                else if (column.VisibleIndex >= 0) placed.Add(shown);
            }
            placed.Sort(delegate (DataGridViewColumn a, DataGridViewColumn b) { return view.Columns[a.DataPropertyName].VisibleIndex.CompareTo(view.Columns[b.DataPropertyName].VisibleIndex); });
            for (int i = 0; i < placed.Count; i++) placed[i].DisplayIndex = i;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        private int _visibleIndex = -1;

        public string Name { get; set; }

        /// <summary>The column's place among the visible columns; -1 hides the column, 0 or more shows it.</summary>
        public int VisibleIndex
        {
            get { return Visible ? _visibleIndex : -1; }
            set { _visibleIndex = value < 0 ? -1 : value; Visible = value >= 0; }
        }
    }

    public partial class OptionsColumn
    {
        private bool _showInCustomizationForm = true;
        public bool ShowInCustomizationForm { get { return _showInCustomizationForm; } set { _showInCustomizationForm = value; } }
    }

    public partial class OptionsColumnFilter
    {
        private bool _allowAutoFilter = true, _allowFilter = true;
        public bool AllowAutoFilter { get { return _allowAutoFilter; } set { _allowAutoFilter = value; } }
        public bool AllowFilter { get { return _allowFilter; } set { _allowFilter = value; } }
    }
}

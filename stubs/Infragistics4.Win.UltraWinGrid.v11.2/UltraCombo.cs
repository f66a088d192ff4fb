// Stands in for Infragistics' UltraCombo (Infragistics4.Win.UltraWinGrid.v11.2): a grid-backed drop-down whose rows
// come from its data source; the selected row gives the Value (its ValueMember cell) and the Text (its DisplayMember
// cell), setting Value selects the row holding it, and a change of selected row raises RowSelected. It draws nothing.
using System;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraCombo : UltraDropDownBase
    {
        private UltraGridRow _selectedRow;

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public UltraComboStyle DropDownStyle { get; set; }

        public event RowSelectedEventHandler RowSelected;

        public event System.ComponentModel.CancelEventHandler BeforeDropDown;

        public bool IsDroppedDown { get; private set; }

        /// <summary>Opens a closed list (unless a BeforeDropDown handler cancels) and closes an open one.</summary>
        public void ToggleDropdown()
        {
            if (!IsDroppedDown)
            {
                var e = new System.ComponentModel.CancelEventArgs();
                BeforeDropDown?.Invoke(this, e);
                if (e.Cancel) return;
            }

            IsDroppedDown = !IsDroppedDown;
        }

        public override UltraGridRow SelectedRow
        {
            get => _selectedRow;
            set
            {
                if (ReferenceEquals(_selectedRow, value)) return;
                var previous = _selectedRow;
                _selectedRow = value;
                if (previous != null) previous.Selected = false;
                if (value != null) value.Selected = true;
                base.Text = value == null ? string.Empty : CellText(value, DisplayMember);
                RowSelected?.Invoke(this, new RowSelectedEventArgs(value));
            }
        }

        public object Value
        {
            get => _selectedRow == null ? null : Cell(_selectedRow, ValueMember)?.Value;
            set => SelectedRow = Rows.FirstOrDefault(r => Equals(Cell(r, ValueMember)?.Value, value));
        }

        public bool IsItemInList() => _selectedRow != null;

        protected override void OnRowsLoaded(System.Collections.Generic.IEnumerable<UltraGridRow> removed)
        {
            if (_selectedRow != null && !Rows.Contains(_selectedRow)) SelectedRow = null;
        }

        private static UltraGridCell Cell(UltraGridRow row, string member)
        {
            var columns = row.Band.Columns;
            if (columns.Count == 0) return null;
            return string.IsNullOrEmpty(member) || !columns.Exists(member) ? row.Cells[0] : row.Cells[member];
        }

        private static string CellText(UltraGridRow row, string member) => Cell(row, member)?.Text ?? string.Empty;
    }

    public enum UltraComboStyle { DropDown, DropDownList }

    public delegate void RowSelectedEventHandler(object sender, RowSelectedEventArgs e);

    public class RowSelectedEventArgs : EventArgs
    {
        public RowSelectedEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; }
    }
}

// Stands in for more of Infragistics' UltraCombo (Infragistics4.Win.UltraWinGrid.v11.2), as 129's TB link insert dialog
// uses it: selecting one of the combo's rows (row.Selected = true) makes it the combo's selected row; unselecting the
// selected row leaves the combo with none.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraCombo
    {
        internal override void OnRowSelectedChanged(UltraGridRow row, bool selected)
        {
            if (selected) SelectedRow = row;
            else if (ReferenceEquals(SelectedRow, row)) SelectedRow = null;
        }
    }
}

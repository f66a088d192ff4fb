// Stands in for more of Infragistics' UltraWinGrid (Infragistics4.Win.UltraWinGrid.v11.2), as 129's views use it: the
// layout's scrollbars and appearance, the override's AllowUpdate, a column's click action and style, a column by
// position (null past the last), the grid's saved layouts and the reset of its display layout (a fresh band, so the
// columns of an earlier data source do not stay), the drop-down base of UltraCombo, a combo's drop-down width, and a row's
// position among the rows.
using System.Collections.ObjectModel;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        public DefaultableBoolean AllowUpdate { get; set; }
    }

    public partial class UltraGridColumn
    {
        public CellClickAction CellClickAction { get; set; }

        public ColumnStyle Style { get; set; }
    }

    public partial class UltraGridLayout
    {
        public Scrollbars Scrollbars { get; set; }

        public Appearance Appearance { get; set; } = new Appearance();
    }

    public partial class ColumnsCollection
    {
        public UltraGridColumn GetItem(int index) => index < Count ? this[index] : null;
    }

    public partial class UltraGrid
    {
        public LayoutsCollection Layouts { get; } = new LayoutsCollection();

        public void ResetDisplayLayout()
        {
            DisplayLayout.Bands.Set(new UltraGridBand("Band 0", -1));
            DisplayLayout.Scrollbars = Scrollbars.Default;
            DisplayLayout.Appearance = new Appearance();
        }
    }

    public class LayoutsCollection : Collection<UltraGridLayout>
    {
    }

    public abstract class UltraDropDownBase : UltraGridBase
    {
        public abstract UltraGridRow SelectedRow { get; set; }
    }

    public partial class UltraCombo
    {
        public int DropDownWidth { get; set; }
    }

    public partial class RowsCollection
    {
        public int IndexOf(UltraGridRow row) => _rows.IndexOf(row);
    }

    public enum Scrollbars { Default, None, Horizontal, Vertical, Both, Automatic }

    public enum ColumnStyle { Default, Edit, CheckBox, DropDown, DropDownList, Button }
}

// Stands in for more of Infragistics' UltraGrid layout (Infragistics4.Win.UltraWinGrid.v11.2) as the trial balance
// import wizard (009) sets it: the layout's load style and the override's appearance and sizing settings, the column header's
// appearance and column, a column's format and sort indicator, removing the unbound columns, the grid's update mode,
// its key action mappings (a key pressed in the state a mapping asks for performs the mapping's action) and its column
// scroll region (the grid draws nothing, so there is nothing to scroll).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum UpdateMode { OnRowChange, OnCellChange, OnUpdate, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }

    public enum SortIndicator { Default, None, Ascending, Descending, Disabled }

    public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }

    [Flags]
    public enum AutoResizeColumnWidthOptions { Default = 0, IncludeHeader = 1, IncludeCells = 2 }

    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }

    public enum TipStyle { Default, Show, Hide }

    /// <summary>The states of the grid a key action mapping can require or rule out.</summary>
    [Flags]
    public enum UltraGridState { Default = 0, Cell = 1, EditMode = 2 }

    public partial class UltraGridLayout
    {
        public LoadStyle LoadStyle { get; set; }

        public UltraGridUIElement UIElement { get; } = new UltraGridUIElement();
    }

    /// <summary>The grid's element: the element under the mouse when it last entered one (none while nothing is laid out).</summary>
    public class UltraGridUIElement : UIElement
    {
        public UIElement LastElementEntered { get; internal set; }
    }

    public partial class UltraGridOverride
    {
        public Appearance EditCellAppearance { get; set; } = new Appearance();

        public UIElementBorderStyle BorderStyleHeader { get; set; }

        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }

        public AutoResizeColumnWidthOptions AutoResizeColumnWidthOptions { get; set; }

        public HeaderClickAction HeaderClickAction { get; set; }

        public TipStyle TipStyleScroll { get; set; }
    }

    public partial class ColumnHeader
    {
        public UltraGridColumn Column { get; internal set; }

        public Appearance Appearance { get; set; } = new Appearance();
    }

    public partial class UltraGridColumn
    {
        public string Format { get; set; }

        public SortIndicator SortIndicator { get; set; }

        /// <summary>Sizes the column to its widest visible cell text and its caption.</summary>
        public void PerformAutoResize() => PerformAutoResize(PerformAutoSizeType.VisibleRows, true);
    }

    public partial class ColumnsCollection
    {
        /// <summary>Removes the columns not bound to the data source and renumbers the rest.</summary>
        public void ClearUnbound()
        {
            _columns.RemoveAll(c => !c.IsBound);
            for (int i = 0; i < _columns.Count; i++) _columns[i].Index = i;
        }
    }

    /// <summary>The filter row of a band (the grid shows none; rows of this kind are never made here).</summary>
    public class UltraGridFilterRow : UltraGridRow
    {
        internal UltraGridFilterRow(UltraGridBand band) : base(band, null) { }
    }

    public class ColScrollRegion
    {
        public void ScrollColIntoView(UltraGridColumn column, bool exitEditMode) { }
    }

    public abstract partial class UltraGridBase
    {
        public ColScrollRegion ActiveColScrollRegion { get; } = new ColScrollRegion();
    }

    /// <summary>A key that performs a grid action in the states and with the modifier keys given.</summary>
    public class GridKeyActionMapping
    {
        public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            KeyCode = keyCode;
            ActionCode = actionCode;
            StateDisallowed = stateDisallowed;
            StateRequired = stateRequired;
            SpecialKeysDisallowed = specialKeysDisallowed;
            SpecialKeysRequired = specialKeysRequired;
        }

        public Keys KeyCode { get; }
        public UltraGridAction ActionCode { get; }
        public UltraGridState StateDisallowed { get; }
        public UltraGridState StateRequired { get; }
        public SpecialKeys SpecialKeysDisallowed { get; }
        public SpecialKeys SpecialKeysRequired { get; }

        internal bool Matches(Keys keyData, UltraGridState state)
        {
            var special = ((keyData & Keys.Shift) != 0 ? SpecialKeys.Shift : 0) | ((keyData & Keys.Control) != 0 ? SpecialKeys.Ctrl : 0) | ((keyData & Keys.Alt) != 0 ? SpecialKeys.Alt : 0);
            return (keyData & Keys.KeyCode) == KeyCode && (state & StateRequired) == StateRequired && (state & StateDisallowed) == 0
                && (special & SpecialKeysRequired) == SpecialKeysRequired && (special & SpecialKeysDisallowed) == 0;
        }
    }

    public class GridKeyActionMappings : IEnumerable<GridKeyActionMapping>
    {
        private readonly List<GridKeyActionMapping> _mappings = new List<GridKeyActionMapping>();

        public int Count => _mappings.Count;

        public void Add(GridKeyActionMapping mapping) => _mappings.Add(mapping);

        public IEnumerator<GridKeyActionMapping> GetEnumerator() => _mappings.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class UltraGrid
    {
        public UpdateMode UpdateMode { get; set; }

        public GridKeyActionMappings KeyActionMappings { get; } = new GridKeyActionMappings();

        /// <summary>The grid's state: on a cell, and in edit mode.</summary>
        public UltraGridState CurrentState => ActiveCell == null ? UltraGridState.Default : ActiveCell.IsInEditMode ? UltraGridState.Cell | UltraGridState.EditMode : UltraGridState.Cell;

        /// <summary>Performs the action of the first mapping the key matches in the grid's state.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            foreach (var mapping in KeyActionMappings)
            {
                if (!mapping.Matches(e.KeyData, CurrentState)) continue;
                PerformAction(mapping.ActionCode);
                e.Handled = true;
                return;
            }
        }
    }
}

// Stands in for the edit-mode events of Infragistics' UltraGrid (Infragistics4.Win.UltraWinGrid.v11.2) that the trial
// balance UI's grouping list options dialog (129) handles: BeforeEnterEditMode and BeforeExitEditMode, raised by
// PerformAction when the active cell enters or leaves edit mode (a handler may cancel either), and the cell events
// AfterCellUpdate, CellChange and CellDataError with their arguments, there for handlers to attach to (the grid here
// takes no typing of its own). PerformAction (UltraGrid.PerformAction.cs) knows CommitRow but does not carry it out (false).
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; }
    }

    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);

    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
        public BeforeExitEditModeEventArgs(bool forceExit, bool cancellingEditOperation)
        {
            ForceExit = forceExit;
            CancellingEditOperation = cancellingEditOperation;
        }

        public bool ForceExit { get; }

        public bool CancellingEditOperation { get; }
    }

    public delegate void CellDataErrorEventHandler(object sender, CellDataErrorEventArgs e);

    public class CellDataErrorEventArgs : EventArgs
    {
        public CellDataErrorEventArgs(bool forceExit) { ForceExit = forceExit; StayInEditMode = !forceExit; }

        public bool ForceExit { get; }

        public bool RestoreOriginalValue { get; set; }

        public bool StayInEditMode { get; set; }

        public bool RaiseErrorEvent { get; set; } = true;
    }

    public partial class UltraGrid
    {
        public event CellEventHandler AfterCellUpdate;

        public event CellEventHandler CellChange;

        public event CancelEventHandler BeforeEnterEditMode;

        public event BeforeExitEditModeEventHandler BeforeExitEditMode;

        public event CellDataErrorEventHandler CellDataError;

        /// <summary>Asks the BeforeEnterEditMode handlers; true when one of them cancels.</summary>
        private bool CancelEnterEditMode()
        {
            var e = new CancelEventArgs();
            BeforeEnterEditMode?.Invoke(this, e);
            return e.Cancel;
        }

        /// <summary>Asks the BeforeExitEditMode handlers; true when one of them cancels (a forced exit cannot be).</summary>
        private bool CancelExitEditMode(bool forceExit, bool cancellingEditOperation)
        {
            var e = new BeforeExitEditModeEventArgs(forceExit, cancellingEditOperation);
            BeforeExitEditMode?.Invoke(this, e);
            return e.Cancel && !forceExit;
        }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    public enum ViewStyle { MultiBand, SingleBand }

    public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }

    public enum FixedHeaderIndicator { Default, Button, None, InSwapDropDown }

    public enum InvalidValueBehavior { Default, RetainValueAndFocus, RevertValue, RevertValueAndRetainFocus }

    public enum HeaderCheckBoxAlignment { Default, Left, Right, Center, Top, Bottom }

    public enum RowScrollAction { LineUp, LineDown, PageUp, PageDown, Top, Bottom }

    /// <summary>The images the row selectors show for a row's state (none of them drawn here).</summary>
    public class RowSelectorImages
    {
        public System.Drawing.Image ActiveAndAddNewRowImage { get; set; }
        public System.Drawing.Image ActiveAndDataChangedImage { get; set; }
        public System.Drawing.Image ActiveRowImage { get; set; }
        public System.Drawing.Image AddNewRowImage { get; set; }
        public System.Drawing.Image DataChangedImage { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>The grid's scroll region: the index of the first row shown, moved by scrolling or to the row brought into view.</summary>
    public class RowScrollRegion
    {
        private readonly UltraGrid _grid;

        internal RowScrollRegion(UltraGrid grid) { _grid = grid; }

        public int ScrollPosition { get; set; }

        public void ScrollRowIntoView(UltraGridRow row)
        {
            if (row != null && row.Index != ScrollPosition) ScrollPosition = row.Index;
        }

        public void Scroll(RowScrollAction action)
        {
            switch (action)
            {
                case RowScrollAction.Top: ScrollPosition = 0; break;
                case RowScrollAction.Bottom: ScrollPosition = Math.Max(0, _grid.Rows.Count - 1); break;
                case RowScrollAction.LineUp: case RowScrollAction.PageUp: ScrollPosition = Math.Max(0, ScrollPosition - 1); break;
                default: ScrollPosition = Math.Min(Math.Max(0, _grid.Rows.Count - 1), ScrollPosition + 1); break;
            }
        }
    }

    public partial class UltraGrid
    {
        private RowScrollRegion _activeRowScrollRegion;

        public RowScrollRegion ActiveRowScrollRegion => _activeRowScrollRegion ?? (_activeRowScrollRegion = new RowScrollRegion(this));

        public DefaultableBoolean UseOsThemes { get; set; }

        /// <summary>Binds as SetDataBinding(dataSource, dataMember) does; with hideNewColumns the columns the binding
        /// adds to the band (those not laid out before) are hidden.</summary>
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns)
        {
            var before = new System.Collections.Generic.HashSet<UltraGridColumn>(DisplayLayout.Bands[0].Columns);
            SetDataBinding(dataSource, dataMember);
            if (!hideNewColumns) return;
            foreach (var column in DisplayLayout.Bands[0].Columns)
                if (!before.Contains(column)) column.Hidden = true;
        }
    }

    public partial class UltraGridLayout
    {
        public RowSelectorImages RowSelectorImages { get; } = new RowSelectorImages();
        public bool UseFixedHeaders { get; set; }
        public ViewStyle ViewStyle { get; set; }
    }

    public partial class UltraGridOverride
    {
        public RowSizing RowSizing { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
    }

    public partial class UltraGridColumn
    {
        public int MinWidth { get; set; }
        public string MaskInput { get; set; }
        public char PromptChar { get; set; } = '_';
        public InvalidValueBehavior InvalidValueBehavior { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public DefaultableBoolean AutoSizeEdit { get; set; }
    }

    public partial class ColumnHeader
    {
        public HeaderCheckBoxAlignment CheckBoxAlignment { get; set; }
    }

    public partial class RowsCollection
    {
        /// <summary>Moves the row to the position and renumbers the rows.</summary>
        public void Move(UltraGridRow row, int index)
        {
            if (!_rows.Remove(row)) return;
            _rows.Insert(Math.Max(0, Math.Min(index, _rows.Count)), row);
            for (var i = 0; i < _rows.Count; i++) _rows[i].Index = i;
        }
    }

    public partial class UltraGridCell
    {
        /// <summary>The cell's editor, whether or not the cell is in edit mode.</summary>
        public EmbeddableEditorBase EditorResolved => _editor ?? (_editor = new EmbeddableEditorBase(this));

        /// <summary>Leaves edit mode. The stand-in writes each value through, so no pending text is left to drop.</summary>
        public void CancelUpdate() => IsInEditMode = false;
    }

    public partial class EmbeddableEditorBase
    {
        public int TextLength => _cell.Text.Length;

        /// <summary>The selected part of the cell's text; setting it replaces that part and writes the text to the cell.</summary>
        public string SelectedText
        {
            get
            {
                var text = _cell.Text;
                var start = Math.Min(SelectionStart, text.Length);
                return text.Substring(start, Math.Min(SelectionLength, text.Length - start));
            }
            set
            {
                var text = _cell.Text;
                var start = Math.Min(SelectionStart, text.Length);
                var length = Math.Min(SelectionLength, text.Length - start);
                _cell.Value = text.Substring(0, start) + value + text.Substring(start + length);
                SelectionStart = start + (value ?? string.Empty).Length;
                SelectionLength = 0;
            }
        }
    }
}

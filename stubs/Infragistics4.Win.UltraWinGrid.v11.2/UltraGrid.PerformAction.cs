// Stands in for the editing members of Infragistics' UltraGrid (Infragistics4.Win.UltraWinGrid.v11.2) that the trial
// balance import wizard (009) calls: the cell, row and column events (GridEvents.cs), PerformAction for the
// actions it names (entering and leaving edit mode on the active cell, moving to the previous or next cell). The
// mouse and data events are there for handlers to attach to: a grid that draws nothing has no cell under the mouse.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>The grid actions the callers name (their numbers are this stand-in's own).</summary>
    public enum UltraGridAction { EnterEditMode, ExitEditMode, PrevCell, NextCell, AppStartEditWithShiftChar, CommitRow }

    public partial class UltraGrid
    {
        public event ClickCellEventHandler ClickCell;

        public event DoubleClickCellEventHandler DoubleClickCell;

        public event CancelableCellEventHandler BeforeCellActivate;

        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;

        public event AfterColPosChangedEventHandler AfterColPosChanged;

        public event AfterUltraGridPerformActionEventHandler AfterPerformAction;

        public event EventHandler AfterExitEditMode;

        public event ErrorEventHandler Error;

        /// <summary>Carries out the action on the active cell; false where it cannot be done.</summary>
        public bool PerformAction(UltraGridAction action)
        {
            var cell = ActiveCell;
            bool done = false;
            switch (action)
            {
                case UltraGridAction.EnterEditMode:
                case UltraGridAction.AppStartEditWithShiftChar:
                    done = cell != null && !cell.IsInEditMode && cell.CanEnterEditMode && !CancelEnterEditMode();
                    if (done) cell.IsInEditMode = true;
                    break;
                case UltraGridAction.ExitEditMode:
                    done = cell != null && cell.IsInEditMode && !CancelExitEditMode(false, false);
                    if (done)
                    {
                        cell.IsInEditMode = false;
                        AfterExitEditMode?.Invoke(this, EventArgs.Empty);
                    }
                    break;
                case UltraGridAction.PrevCell:
                case UltraGridAction.NextCell:
                    done = cell != null && MoveActiveCell(cell, action == UltraGridAction.NextCell ? 1 : -1);
                    break;
            }
            AfterPerformAction?.Invoke(this, new AfterUltraGridPerformActionEventArgs(action, done));
            return done;
        }

        /// <summary>Activates the cell the step away from the given one, row after row; false at either end.</summary>
        private bool MoveActiveCell(UltraGridCell cell, int step)
        {
            var columns = DisplayLayout.Bands[0].Columns;
            int position = cell.Row.Index * columns.Count + cell.Column.Index + step;
            if (position < 0 || position >= Rows.Count * columns.Count) return false;
            return Rows[position / columns.Count].Cells[position % columns.Count].Activate();
        }
    }

    public partial class UltraGridColumn
    {
        public Activation CellActivation { get; set; } = Activation.AllowEdit;
    }

    public partial class UltraGridCell
    {
        private EmbeddableEditorBase _editor;

        public Activation Activation { get; set; } = Activation.AllowEdit;

        /// <summary>Editable where both the cell and its column allow editing.</summary>
        public bool CanEnterEditMode => Activation == Activation.AllowEdit && Column.CellActivation == Activation.AllowEdit;

        /// <summary>The editor of the cell while it is in edit mode, else none.</summary>
        public EmbeddableEditorBase Editor => IsInEditMode ? _editor ?? (_editor = new EmbeddableEditorBase(this)) : null;
    }

    /// <summary>The editor of a cell in edit mode: its text and the selected part of it.</summary>
    public partial class EmbeddableEditorBase
    {
        private readonly UltraGridCell _cell;

        internal EmbeddableEditorBase(UltraGridCell cell) { _cell = cell; }

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        public void SelectAll()
        {
            SelectionStart = 0;
            SelectionLength = _cell.Text.Length;
        }
    }
}

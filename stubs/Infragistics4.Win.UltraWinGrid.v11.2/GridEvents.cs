// Stands in for the cell, row, column and action events of Infragistics' UltraGrid (Infragistics4.Win.UltraWinGrid.v11.2)
// that the trial balance import wizard (009) handles, with their event arguments.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);

    public class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; }
    }

    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public class DoubleClickCellEventArgs : EventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; }
    }

    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; }
    }

    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg)
        {
            Rows = rows;
            DisplayPromptMsg = displayPromptMsg;
        }

        public UltraGridRow[] Rows { get; }

        public bool DisplayPromptMsg { get; set; }
    }

    public enum PosChanged { Moved, Swapped, Sized, HiddenStateChanged }

    public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

    public class AfterColPosChangedEventArgs : EventArgs
    {
        public AfterColPosChangedEventArgs(PosChanged posChanged, ColumnHeader[] columnHeaders)
        {
            PosChanged = posChanged;
            ColumnHeaders = columnHeaders;
        }

        public PosChanged PosChanged { get; }

        public ColumnHeader[] ColumnHeaders { get; }
    }

    public delegate void AfterUltraGridPerformActionEventHandler(object sender, AfterUltraGridPerformActionEventArgs e);

    public class AfterUltraGridPerformActionEventArgs : EventArgs
    {
        public AfterUltraGridPerformActionEventArgs(UltraGridAction action, bool actionPerformed)
        {
            UltraGridAction = action;
            ActionPerformed = actionPerformed;
        }

        public UltraGridAction UltraGridAction { get; }

        public bool ActionPerformed { get; }
    }

    public enum ErrorType { Generic, Data, MaskInput, Printing, Export }

    /// <summary>The row and cell a data error came from.</summary>
    public class DataErrorInfo
    {
        public DataErrorInfo(UltraGridRow row, UltraGridCell cell, Exception exception)
        {
            Row = row;
            Cell = cell;
            Exception = exception;
        }

        public UltraGridRow Row { get; }

        public UltraGridCell Cell { get; }

        public Exception Exception { get; }
    }

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public class ErrorEventArgs : CancelEventArgs
    {
        public ErrorEventArgs(ErrorType errorType, string errorText, DataErrorInfo dataErrorInfo)
        {
            ErrorType = errorType;
            ErrorText = errorText;
            DataErrorInfo = dataErrorInfo;
        }

        public ErrorType ErrorType { get; }

        public string ErrorText { get; set; }

        public DataErrorInfo DataErrorInfo { get; }
    }
}

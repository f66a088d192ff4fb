// Stand-in for the vendor's grid (DevExpress.XtraGrid): the row-error event that the engagement UI's (070) workpaper
// properties grid handles.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Raised when a row does not pass validation: how to report it, and with which texts.</summary>
    public class InvalidRowExceptionEventArgs : EventArgs
    {
        public InvalidRowExceptionEventArgs(int rowHandle, object row, Exception exception, string errorText)
        {
            RowHandle = rowHandle;
            Row = row;
            Exception = exception;
            ErrorText = errorText;
            ExceptionMode = ExceptionMode.DisplayError;
        }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
        public Exception Exception { get; private set; }
        public string ErrorText { get; set; }
        public string WindowCaption { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public event DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler InvalidRowException;

        /// <summary>Lets the InvalidRowException handlers say how a rejected row is reported.</summary>
        public DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs RaiseInvalidRowException(int rowHandle, object row, Exception exception, string errorText)
        {
            var e = new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs(rowHandle, row, exception, errorText);
            var handler = InvalidRowException;
            if (handler != null) handler(this, e);
            return e;
        }
    }
}

// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): the invalid-value event that 029 (EvteVio)'s
// field map grid handles.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

    /// <summary>Raised when an editor's value does not pass validation: how to report it, and with which texts.</summary>
    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(Exception exception, string errorText)
        {
            Exception = exception;
            ErrorText = errorText;
            ExceptionMode = ExceptionMode.DisplayError;
        }
        public Exception Exception { get; private set; }
        public string ErrorText { get; set; }
        public string WindowCaption { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>A drop-down list editor: its items come from DataSource, shown by DisplayMember, stored by ValueMember.</summary>
    public partial class RepositoryItemLookUpEdit
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool ValidateOnEnterKey { get; set; }
    }
}

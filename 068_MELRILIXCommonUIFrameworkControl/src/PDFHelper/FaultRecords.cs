using Infragistics.Windows.DataPresenter;

namespace MELRILIX.CommonUIFramework.Controls.PDFHelper
{
    /// <summary>
    /// An error shown in a grid row: the record and its message, or for the grid's fault column whether the row
    /// is valid (no error shown) and the message.
    /// </summary>
    public class FaultRecords
    {
        public FaultRecords(Record errorRecord, string faultMessage)
        {
            ErrorRecord = errorRecord;
            FaultMessage = faultMessage;
        }

        public FaultRecords(bool isValid, string faultMessage)
        {
            IsValid = isValid;
            FaultMessage = faultMessage;
        }

        public Record ErrorRecord { get; set; }

        public string FaultMessage { get; set; }

        public bool IsValid { get; set; }
    }
}

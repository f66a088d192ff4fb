// Stands in for UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper (UpgradeHelpers.VB6.DB.dll of the VB6 upgrade tool), an
// ADO-like record set over ADO.NET: the field values of the current record. Only the members the parts call;
// partial so that other parts add theirs (opening, moving) in files of their own.
using System.Data;

namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        /// <summary>The current record.</summary>
        protected DataRow CurrentRow { get; set; }

        public override object this[int columnIndex]
        {
            get { return CurrentRow[columnIndex]; }
            set { CurrentRow[columnIndex] = value; }
        }

        public override object this[string columnName]
        {
            get { return CurrentRow[columnName]; }
            set { CurrentRow[columnName] = value; }
        }
    }
}

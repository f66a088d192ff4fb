// Stands in for UpgradeHelpers.VB6.DB's ADORecordSetHelper: the one-argument Open that 019's tax grouping update
// calls on an OleDb command (beside the factory-named Open in ADORecordSetHelper.OpenAndMove.cs), and the field metadata of
// its rows (the columns of the loaded table).
using System.Data;
using System.Data.Common;

namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        /// <summary>Runs the command and returns its rows, positioned on the first.</summary>
        public static ADORecordSetHelper Open(DbCommand command)
        {
            return Open(command, null);
        }

        /// <summary>The columns of the rows the recordset holds.</summary>
        public override DataColumnCollection FieldsMetadata
        {
            get { return Tables.Count > 0 ? Tables[0].Columns : new DataTable().Columns; }
        }
    }
}

// Stands in for the opening and moving members of UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper (UpgradeHelpers.VB6.DB.dll
// of the VB6 upgrade tool), which is a DataSet whose first table holds the rows read; the helper walks them one
// record at a time. Only the members the parts call.
using System.Data;
using System.Data.Common;

namespace UpgradeHelpers.VB6.DB.ADO
{
    public enum CursorLocationEnum
    {
        adUseServer = 2,
        adUseClient = 3
    }

    public partial class ADORecordSetHelper : RecordSetHelper
    {
        private int _position;

        /// <summary>Whether Open also reads the schema of the source (kept for the callers that set it).</summary>
        public static bool LoadSchema { get; set; } = true;

        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;

        public override int RecordCount
        {
            get { return Tables.Count > 0 ? Tables[0].Rows.Count : 0; }
        }

        public override bool EOF
        {
            get { return _position >= RecordCount; }
        }

        /// <summary>Runs the command and returns its rows, positioned on the first.</summary>
        public static ADORecordSetHelper Open(DbCommand command, string factoryName)
        {
            ADORecordSetHelper recordSet = new ADORecordSetHelper();
            recordSet.Load(command);
            return recordSet;
        }

        /// <summary>Runs the SQL text on the connection and holds its rows, positioned on the first.</summary>
        public void Open(string sql, DbConnection connection)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = TableQuery(sql);
            Load(command);
        }

        public override void MoveNext()
        {
            _position++;
            CurrentRow = EOF ? null : Tables[0].Rows[_position];
        }

        private void Load(DbCommand command)
        {
            if (command.Connection.State != ConnectionState.Open)
                command.Connection.Open();
            Tables.Clear();
            DataTable table = new DataTable();
            using (DbDataReader reader = command.ExecuteReader())
                table.Load(reader);
            _source = command;
            Tables.Add(table);
            _position = 0;
            CurrentRow = EOF ? null : table.Rows[0];
        }
    }
}

// Stands in for the editing members of UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper that 009's grouping mapping file
// calls: Open on a bare table name (read as all its rows, as ADO opens a table), AddNew (a new record, current until
// Update), Update (adds the new record to the rows held and writes the changed rows back to the table the set was read
// from, through the connection's own provider) and the settable field indexer (ADORecordSetHelper.cs).
using System.Data;
using System.Data.Common;

namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        /// <summary>The command the rows were read with (none for a set built in memory).</summary>
        private DbCommand _source;

        /// <summary>A source of one word is a table: all its rows are read.</summary>
        private static string TableQuery(string source)
        {
            string name = source.Trim();
            return name.IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) < 0 ? "SELECT * FROM [" + name + "]" : source;
        }

        public void AddNew()
        {
            CurrentRow = Tables[0].NewRow();
            _position = RecordCount;
        }

        public void Update()
        {
            if (CurrentRow.RowState == DataRowState.Detached)
                Tables[0].Rows.Add(CurrentRow);
            if (_source == null)
                return;
            DbProviderFactory factory = DbProviderFactories.GetFactory(_source.Connection);
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            using (DbCommandBuilder builder = factory.CreateCommandBuilder())
            {
                adapter.SelectCommand = _source;
                builder.DataAdapter = adapter;
                adapter.Update(Tables[0]);
            }
        }
    }
}

using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.DAL.Tests
{
    /// <summary>An in-memory connection: every command returns the given table and its SQL text is recorded.</summary>
    internal sealed class RecordingConnection : DbConnection
    {
        private readonly DataTable _result;
        private ConnectionState _state = ConnectionState.Closed;
        public readonly List<string> Sql = new List<string>();
        /// <summary>The parameters of the last command read.</summary>
        public DbParameterCollection LastParameters;

        public RecordingConnection(DataTable result) { _result = result; }

        public override string ConnectionString { get; set; }
        public override string Database => "";
        public override string DataSource => "";
        public override string ServerVersion => "";
        public override ConnectionState State => _state;
        public override void ChangeDatabase(string databaseName) { }
        public override void Close() { _state = ConnectionState.Closed; }
        public override void Open() { _state = ConnectionState.Open; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new System.NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { return new Command(this); }

        private sealed class Command : DbCommand
        {
            private readonly RecordingConnection _owner;
            private readonly DbParameterCollection _parameters = new SqlCommand().Parameters;
            public Command(RecordingConnection owner) { _owner = owner; }
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get { return _owner; } set { } }
            protected override DbParameterCollection DbParameterCollection => _parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override int ExecuteNonQuery() { _owner.Sql.Add(CommandText); return 0; }
            public override object ExecuteScalar() { _owner.Sql.Add(CommandText); return null; }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return new SqlParameter(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            {
                _owner.Sql.Add(CommandText);
                _owner.LastParameters = _parameters;
                return _owner._result.CreateDataReader();
            }
        }
    }
}

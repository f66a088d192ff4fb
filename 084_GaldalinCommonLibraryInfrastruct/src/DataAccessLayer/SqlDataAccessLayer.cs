/*
 * Reads and writes SQL Server tables as DataTables, with every command sharing one open connection
 * and an optional transaction. Reads build a query from select, from, where and order-by builders.
 * A filter DataTable is first bulk-copied into a session temp table named [#table], and the from
 * clause inner-joins it on primary-key columns. SaveChanges sends a table's pending deletes and
 * updates through that same temp-table join and inserts added rows by bulk copy. Connect must run
 * after ConnectionString is set and before any other data call; the version checks read the
 * DatabaseInfo table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer
{
  /// <summary>
  /// The constructor is protected, so instances come from derived classes, which may override
  /// VersionCompatibilityKey, IgnoreForeignKeyConstraints, GetSectionCount and GetSectionFilter.
  /// </summary>
  public class SqlDataAccessLayer :
    IDataAccessLayer,
    IDisposable
  {
        #region Data
        /// <summary>
        /// ConnectionString is the string that Connect opens; DatabaseName and ComputerName feed
        /// GetConnectionString and appear in version error messages.
        /// </summary>
        public string ConnectionString { get; set; }
        public string DatabaseName { get; set; }
        public string ComputerName { get; set; }

        /// <summary>
        /// Shared by every command and bulk copy; it is null until Connect and set back to null by
        /// Dispose.
        /// </summary>
        protected SqlConnection Connection;
        /// <summary>
        /// Seconds used for both CommandTimeout and BulkCopyTimeout; 600 is ten minutes.
        /// </summary>
        protected const int DefaultTimeOut = 600;
        /// <summary>
        /// Passed to every command and bulk copy; while it is null, statements run outside any
        /// transaction.
        /// </summary>
        protected SqlTransaction Transaction;

        /// <summary>
        /// Key into VersionCompatibilitySpecs for the parameterless version checks; it is null here
        /// unless a subclass overrides it.
        /// </summary>
        protected virtual string VersionCompatibilityKey
        {
            get { return null; }
        }

        /// <summary>
        /// True from BeginTransaction until CommitTransaction, RollbackTransaction or Dispose
        /// clears the field.
        /// </summary>
        public bool TransactionStarted
        {
            get { return Transaction != null; }
        }

        //Use this setting to skip testing foreign key constraints, for instance, when the editor doesn't include enough data.
        virtual protected bool IgnoreForeignKeyConstraints
        {
            get { return false; }
        }
        #endregion

        #region Constructor, Dispose

        /// <summary>
        /// ConnectionString starts empty, so Connect throws until a caller assigns it; the other
        /// defaults name the local server and the master catalog.
        /// </summary>
        protected SqlDataAccessLayer()
        {
            ConnectionString = String.Empty;
            Connection       = null;
            Transaction      = null;
            ComputerName     = "(local)";
            DatabaseName     = "Master";
        }

        /// <summary>
        /// Connect also calls this to drop an earlier connection, and nulling the fields lets the
        /// object reconnect afterwards and makes repeated calls harmless. Disposing an uncommitted
        /// SqlTransaction discards its work.
        /// </summary>
        public void Dispose()
        {
            // call dispose on data members as appropriate
            if (Transaction != null)
            {
                Transaction.Dispose();
                Transaction = null;
            }

            if (Connection != null)
            {
                if (Connection.State == ConnectionState.Open)
                    Connection.Close();
                Connection.Dispose();
                Connection = null;
            }

            GC.SuppressFinalize(this);
        }
        #endregion

        #region Connect stuff

        /// <summary>
        /// Builds a connection string from ComputerName, a fixed instance suffix, DatabaseName and
        /// a password looked up per computer, and throws if no password comes back. With
        /// shortConnectionTimeout the connect timeout is 10 seconds instead of 120. Connect reads
        /// only the ConnectionString property, so this result is used only if a caller stores it
        /// there.
        /// </summary>
        protected string GetConnectionString(bool shortConnectionTimeout = false)
        {
            var password     = DBPasswordManager.GetPassword(ComputerName);
            if (string.IsNullOrEmpty(password))
                throw new Exception("Failed to retrieve database password.");

            var connectionString = "Data Source=" + ComputerName + "\\PROFXENGAGEMENT;" +
                                   "Initial Catalog=" + DatabaseName + ";"             +
                                   "connection timeout=" + (shortConnectionTimeout ? "10" : "120") + ";" +
                                   "User ID=se;Password=" + password;

            return connectionString;
        }

        /// <summary>
        /// Throws when ConnectionString is null or empty; otherwise it releases any previous
        /// connection and transaction, opens a new connection and applies session settings.
        /// </summary>
        public void Connect()
        {
            if (String.IsNullOrEmpty(ConnectionString))
                throw new Exception("Invalid connection string to SQL database.");

            // Dispose leaves Transaction null, so the settings command below runs outside any
            // transaction.
            Dispose();

            Connection = new SqlConnection(ConnectionString);
            Connection.Open();

            //Need this for proper SqlBulkCopy function, when using nonunique primary keys.
            using (var command = new SqlCommand( @"
    SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", Connection, Transaction))
                command.ExecuteNonQuery();
        }

        #endregion
        #region Transaction handling

        /// <summary>
        /// Requires Connect first, because Connection is dereferenced directly.
        /// </summary>
        public void BeginTransaction()
        {
            Transaction = Connection.BeginTransaction();
        }

        /// <summary>
        /// Does nothing when no transaction is active, so callers need not check TransactionStarted
        /// first; RollbackTransaction follows the same rule.
        /// </summary>
        public void CommitTransaction()
        {
            if (Transaction != null)
            {
                Transaction.Commit();
                Transaction.Dispose();
                Transaction = null;
            }
        }

        public void RollbackTransaction()
        {
            if (Transaction != null)
            {
                Transaction.Rollback();
                Transaction.Dispose();
                Transaction = null;
            }
        }
        #endregion
        #region Schema, Data, and Delete

        /// <summary>
        /// TOP 0 returns no rows, and KeyInfo makes the reader report key columns, so the table
        /// comes back empty but with columns and a PrimaryKey. BuildFromClause falls back on this
        /// key when a filter table has none.
        /// </summary>
        public DataTable GetSchema(string tableName)
        {
            using (var command = new SqlCommand("SELECT TOP 0 * FROM " + tableName + " (NOLOCK)", Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;

                var table = new DataTable(tableName);

                using (var reader = command.ExecuteReader(CommandBehavior.KeyInfo))
                    table.Load(reader);

                return table;
            }
        }

        /// <summary>
        /// Example: table Item with columns A and B gives "SELECT Item.A, Item.B "; Remove drops
        /// the trailing comma and space. A null or empty list gives "SELECT Item.* ".
        /// </summary>
        private string BuildSelectClause(string tableName, List<string> columns)
        {
            try
            {
                StringBuilder sqlSelectClause = new StringBuilder();
                sqlSelectClause.Append("SELECT ");
                if (columns != null && columns.Any())
                {
                    foreach (var column in columns)
                    {
                        sqlSelectClause.Append(tableName + "." + column + ", ");
                    }
                    sqlSelectClause.Remove(sqlSelectClause.Length - 2, 2);
                    sqlSelectClause.Append(" ");
                }
                else
                {
                    sqlSelectClause.Append(tableName + ".* ");
                }
                return sqlSelectClause.ToString();
            }
            catch (Exception ex)
            {
                // Traces the exception and rethrows it with its original stack; each clause
                // builder follows the same pattern.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Joins the table to [#tableName] on each primary-key column that also appears in filter,
        /// taking the key from filter or, if it has none, from GetSchema. Example: key Id gives
        /// "FROM Item (NOLOCK) INNER JOIN [#Item] (NOLOCK) ON Item.Id = [#Item].Id " once Remove
        /// drops the last "AND ". The temp table must already exist. For reads, a table with no key
        /// gets no join, so the filter has no effect.
        /// </summary>
        private string BuildFromClause(string tableName, DataTable filter, bool noLock = true)
        {
            try
            {
                StringBuilder sqlFromClause = new StringBuilder();
                sqlFromClause.Append(noLock
                                         ? "FROM " + tableName + " (NOLOCK) "
                                         : "FROM " + tableName + " ");

                if (filter == null)
                    return sqlFromClause.ToString();

                DataColumn[] primaryKeyColumns = filter.PrimaryKey.Any() ? filter.PrimaryKey : GetSchema(tableName).PrimaryKey;
                if (primaryKeyColumns.Any())
                {
                    sqlFromClause.Append("INNER JOIN " + "[#" + tableName + "]" + " (NOLOCK) ON ");
                    foreach (var column in primaryKeyColumns.Where(c => filter.Columns.Contains(c.ColumnName)))
                        sqlFromClause.Append(tableName + "." + column.ColumnName + " = " + "[#" + tableName + "]." + column.ColumnName + " AND ");
                    sqlFromClause.Remove(sqlFromClause.Length - 4, 4);
                }
                // Without a join, DELETE and UPDATE (the callers that pass noLock false) would hit
                // every row of the table, so they refuse.
                else if (!noLock)
                    throw new InvalidOperationException("Table " + tableName + " has no primary key to join the filter on.");
                return sqlFromClause.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Column values are inserted as text exactly as given after " = ", and expressions are
        /// wrapped in parentheses. The trailing "AND " is removed only when no section follows,
        /// because the section filter then completes that AND. Example: ColumnValues {Kind: 3} with
        /// no section gives "WHERE Item.Kind = 3 ". A null subset with no section gives an empty
        /// string.
        /// </summary>
        private string
          BuildWhereClause(string tableName, ISubsetPattern subset, int? section = null)
        {
            try
            {
                StringBuilder sqlWhereClause = new StringBuilder();
                if (subset != null && (subset.ColumnValues.Any() || subset.Expressions.Any()) || section != null)
                    sqlWhereClause.Append("WHERE ");

                if (subset != null)
                {
                    if (subset.ColumnValues.Any() || subset.Expressions.Any())
                    {
                        foreach (var columnValue in subset.ColumnValues)
                            sqlWhereClause.Append(tableName + "." + columnValue.Key + " = " + columnValue.Value + " " + "AND ");
                        foreach (var expression in subset.Expressions)
                            sqlWhereClause.Append("(" + expression + ") AND ");
                        if (section == null)
                            sqlWhereClause.Remove(sqlWhereClause.Length - 4, 4);
                    }
                }
                if (section != null)
                    sqlWhereClause.Append(GetSectionFilter(tableName, (int)section));

                return sqlWhereClause.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty columns, so nothing is added to the query;
        /// otherwise, for example, "ORDER BY Item.A, Item.B", with no trailing space because it
        /// ends the statement.
        /// </summary>
        private string
          BuildOrderByClause(string tableName, List<string> orderByColumns)
        {
            try
            {
                if (orderByColumns != null && orderByColumns.Any())
                {
                    var orderByClause = new StringBuilder();
                    orderByClause.Append("ORDER BY ");
                    foreach (var column in orderByColumns)
                    {
                        orderByClause.Append(tableName + "." + column + ", ");
                    }
                    orderByClause.Remove(orderByClause.Length - 2, 2);
                    return orderByClause.ToString();
                }
                else return String.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <returns>A data table filled with data in the specified table.</returns>
        /// <param name="tableName">Name of the table on the host</param>
        /// <param name="subset">Specifies which rows within the table to get</param>
        /// <param name="filter">If not null, inner join on tableName.UniqueKeyColumns = #TableName.UniqueKeyColumns, where unique key columns come
        /// from the schema associated with the filter data table.  If not null, then the filter is used to inner join with the table being queried.</param>
        /// <param name="orderByColumns">List of columns by which to order the resulting table</param>
        public DataTable GetData(string tableName, ISubsetPattern subset = null, DataTable filter = null, List<string> orderByColumns = null, int? section = null)
        {
            // When a filter is given, its rows are bulk-copied into a fresh temp table built with
            // the filter's columns, so the query returns only table rows whose key matches a
            // filter row. Dropping first clears any temp table left in this session by an earlier
            // call.
            if (filter != null)
            {
                DropTempTable(tableName);
                CreateTempTableFromTable(tableName, filter);
                CopyBulk("[#" + tableName + "]", filter);
            }

            StringBuilder sql = new StringBuilder();
            sql.Append(BuildSelectClause(tableName, null));
            sql.Append(BuildFromClause(tableName, filter));
            sql.Append(BuildWhereClause(tableName, subset, section));
            sql.Append(BuildOrderByClause(tableName, orderByColumns));

            DataTable table;
            using (var command = new SqlCommand(sql.ToString(), Connection, Transaction)
            {
                CommandTimeout = DefaultTimeOut
            })
            {
                table = new DataTable(tableName);
                using (var reader = command.ExecuteReader(CommandBehavior.KeyInfo))
                    table.Load(reader);
            }

            // Skipped if the query throws, in which case the drop at the top of the next filtered
            // call removes the leftover.
            if (filter != null)
                DropTempTable(tableName);

            // The PostExpression filters rows in memory after the query; Clone copies the schema
            // without rows, ImportRow copies each kept row, and AcceptChanges leaves every row
            // Unchanged.
            if (subset != null && subset.PostExpression != null)
            {
                var newRows = table.Rows.OfType<DataRow>().Where(r => subset.PostExpression(r)).ToArray();
                table = table.Clone();
                foreach (var row in newRows)
                    table.ImportRow(row);
                table.AcceptChanges();
            }

            return table;
        }

        /// <summary>
        /// Works like GetData but selects only comparisonColumns, or all columns when that list is
        /// null or empty, and takes no filter, so no temp table is involved.
        /// </summary>
        public DataTable GetComparisonData(string tableName, List<string> comparisonColumns, ISubsetPattern subset, List<string> orderByColumns, int? section = null)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(BuildSelectClause(tableName, comparisonColumns));
            sql.Append(BuildFromClause(tableName, null));
            sql.Append(BuildWhereClause(tableName, subset, section));
            sql.Append(BuildOrderByClause(tableName, orderByColumns));

            DataTable table;
            using (var command = new SqlCommand(sql.ToString(), Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;

                table = new DataTable(tableName);
                using (var reader = command.ExecuteReader(CommandBehavior.KeyInfo))
                    table.Load(reader);

                if (subset != null && subset.PostExpression != null)
                {
                    var newRows = table.Rows.OfType<DataRow>().Where(r => subset.PostExpression(r)).ToArray();
                    table = table.Clone();
                    foreach (var row in newRows)
                        table.ImportRow(row);
                    table.AcceptChanges();
                }

                return table;
            }
        }

        /// <summary>
        /// A PostExpression can only be applied in memory, so that case loads the full rows through
        /// GetData and counts them. Otherwise the server computes COUNT(*) with the same from and
        /// where builders, and no section filter is applied.
        /// </summary>
        protected int
          GetRowCount(string tableName, ISubsetPattern subset)
        {
            if (subset != null && subset.PostExpression != null)
                return GetData(tableName, subset, null, null).Rows.Count;

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT COUNT(*) ");
            sql.Append(BuildFromClause(tableName, null));
            sql.Append(BuildWhereClause(tableName, subset));

            int rowCount;
            using (var command = new SqlCommand(sql.ToString(), Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;
                var table = new DataTable(tableName);

                using (var reader = command.ExecuteReader(CommandBehavior.KeyInfo))
                    table.Load(reader);

                // The result always has a single COUNT(*) row; a PostExpression is counted above.
                rowCount = (int)table.Rows[0][0];
            }
            return rowCount;
        }

        /// <summary>
        /// Returns one section; a subclass that splits a table into sections overrides this
        /// together with GetSectionFilter, whose base version throws.
        /// </summary>
        public virtual int GetSectionCount(string tableName, ISubsetPattern subset)
        {
            return 1;
        }

        /// <summary>
        /// The result is appended either right after "WHERE " or after a trailing "AND ", so an
        /// override must return one complete condition.
        /// </summary>
        protected virtual string GetSectionFilter(string tableName, int section)
        {
            throw new InvalidOperationException("Attempted to get a section filter for table " + tableName + ", which isn't sectionable.");
        }

        /// <summary>
        /// Applies deletes, then updates, then inserts, each only when rows in that state exist.
        /// GetChanges returns copies, so the row states of the table passed in are left as they
        /// were.
        /// </summary>
        public void SaveChanges(string tableName, DataTable table)
        {
            if (table.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted))
                SaveChanges_Delete(tableName, table.GetChanges(DataRowState.Deleted));

            if (table.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Modified))
                SaveChanges_Update(tableName, table.GetChanges(DataRowState.Modified));

            if (table.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Added))
                CopyBulk(tableName, table.GetChanges(DataRowState.Added));
        }

        /// <summary>
        /// Deleted rows cannot be read, so RejectChanges restores their original values as
        /// Unchanged rows before they are copied into the temp table. The DELETE then removes every
        /// table row that matches on the primary key, for example "DELETE Item FROM Item INNER JOIN
        /// [#Item] (NOLOCK) ON Item.Id = [#Item].Id ". BuildFromClause throws here if no key
        /// exists.
        /// </summary>
        private void
          SaveChanges_Delete(string tableName, DataTable table)
        {
            table.RejectChanges();
            DropTempTable(tableName);
            CreateTempTableFromTable(tableName, table);
            CopyBulk("[#" + tableName + "]", table);

            StringBuilder sql = new StringBuilder();
            sql.Append("DELETE " + tableName + " ");
            sql.Append(BuildFromClause(tableName, table, false));
            using (var command = new SqlCommand(sql.ToString(), Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;
                command.ExecuteNonQuery();
            }
            DropTempTable(tableName);
        }

        /// <summary>
        /// AcceptChanges makes the current values the ones that get copied. The statement then sets
        /// each non-key column from the temp row with the same key. Example: key Id and columns Id
        /// and Name give "UPDATE Item SET Item.Name = [#Item].Name FROM Item INNER JOIN [#Item]
        /// (NOLOCK) ON Item.Id = [#Item].Id ".
        /// </summary>
        private void SaveChanges_Update(string tableName, DataTable table)
        {
            table.AcceptChanges();
            DropTempTable(tableName);
            CreateTempTableFromTable(tableName, table);
            CopyBulk("[#" + tableName + "]", table);

            StringBuilder c = new StringBuilder();
            c.Append("UPDATE " + tableName + " SET ");
            foreach (DataColumn column in table.Columns)
            {
                if (!table.PrimaryKey.Contains(column))
                {
                c.Append(tableName + "." + column.ColumnName + " = [#" + tableName + "]." + column.ColumnName + ", ");
                }
            }
            c.Remove(c.Length - 2, 2);
            c.Append(" ");
            c.Append(BuildFromClause(tableName, table, false));
            using (var command = new SqlCommand(c.ToString(), Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;
                command.ExecuteNonQuery();
            }
            DropTempTable(tableName);
        }
        #endregion
        #region Copy and Temp tables

        /// <summary>
        /// Writes every row of table into tableName, which may be a real table or a temp table such
        /// as [#Item], inside the current transaction if one exists.
        /// </summary>
        public void CopyBulk(string tableName, DataTable table, int? section = null)
        {
            // Runs on the table passed in, so its Added or Modified rows become Unchanged and any
            // rows marked Deleted are removed from it.
            table.AcceptChanges();
            // Both option sets keep source nulls instead of column defaults and fire insert
            // triggers; constraint checking is added only when IgnoreForeignKeyConstraints is
            // false.
            var copyOptions = IgnoreForeignKeyConstraints ? SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers : SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers | SqlBulkCopyOptions.CheckConstraints;
            using (var sqlBulkCopy = new SqlBulkCopy(Connection, copyOptions, Transaction))
            {
                sqlBulkCopy.BulkCopyTimeout = DefaultTimeOut;
                sqlBulkCopy.DestinationTableName = tableName;
                sqlBulkCopy.WriteToServer(table);
            }
        }

        /// <summary>
        /// Builds the CREATE TABLE text from schema with the BuildSqlCreateTableStatement extension
        /// and runs it on the shared connection.
        /// </summary>
        protected void CreateTempTable(string tableName, DataTable schema)
        {
            string sqlCreateTableStatement = schema.BuildSqlCreateTableStatement(tableName);

            using (var command = new SqlCommand(sqlCreateTableStatement, Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Turns a DataTable's columns into a list of names; a null table gives an empty list,
        /// which the overload below treats as all columns.
        /// </summary>
        protected void
          CreateTempTableFromTable(string tableName, DataTable schemaColumnsToInclude = null)
        {
            var schemaColumnsToInclude2 = schemaColumnsToInclude == null
                                              ? new List<string>()
                                              : schemaColumnsToInclude.Columns.OfType<DataColumn>().Select(c => c.ColumnName).
                                                  ToList();
            CreateTempTableFromTable(tableName, schemaColumnsToInclude2);
        }

        /// <summary>
        /// SELECT INTO with a join on 1 = 0 copies column definitions but no rows. Example: columns
        /// Id and Name give "SELECT t.Id, t.Name INTO [#Item] FROM Item AS t (NOLOCK) INNER JOIN
        /// Item (NOLOCK) ON 1 = 0". A single-hash table belongs to this connection's session, so
        /// later commands on Connection can see it.
        /// </summary>
        protected void
          CreateTempTableFromTable(string tableName, List<string> columnsToInclude)
        {
            StringBuilder sql = new StringBuilder();
            if (columnsToInclude == null || !columnsToInclude.Any())
                sql.Append("SELECT t.* " + "INTO [#" + tableName + "] FROM " + tableName + " AS t (NOLOCK) INNER JOIN " + tableName + " (NOLOCK) ON 1 = 0");
            else
            {
                sql.Append("SELECT ");
                foreach (var column in columnsToInclude)
                    sql.Append("t." + column + ", ");
                sql.Remove(sql.Length - 2, 2);
                sql.Append(" " + "INTO [#" + tableName + "] FROM " + tableName + " AS t (NOLOCK) INNER JOIN " + tableName + " (NOLOCK) ON 1 = 0");
            }

            using (var command = new SqlCommand(sql.ToString(), Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Checks tempdb first, so dropping a temp table that does not exist is not an error;
        /// GetData and both save helpers call this before creating [#tableName] and again after
        /// using it.
        /// </summary>
        protected void DropTempTable(string tableName)
        {
            // We assume that the caller will no longer use this temp table.
            using (var command = new SqlCommand(@"
IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = OBJECT_ID('tempdb..[#" + tableName + @"]'))
BEGIN
    DROP TABLE [#" + tableName + @"]
END", Connection, Transaction))
            {
                command.CommandTimeout = DefaultTimeOut;
                command.ExecuteNonQuery();
            }
        }
        #endregion
        #region Other stuff

        /// <summary>
        /// Reads DatabaseInfo with an empty subset and no ordering, then parses the first row's
        /// version column; an empty table makes Rows[0] throw.
        /// </summary>
        public virtual Version GetDatabaseVersion()
        {
            Version databaseVersion = null;
            DataTable t = GetData("DatabaseInfo", new SubsetPattern(), null, new List<string>() );
            var versionColumnName = t.Columns.Contains("VersionName") ? "VersionName" : "DatabaseVersion";  //Temporary workaround after renaming DatabaseVersion column to VersionName.
            databaseVersion = Version.Parse(t.Rows[0][versionColumnName].ToString());
            return databaseVersion;
        }

        public virtual void CheckApplicationVersionAgainstDatabase()
        {
            //See if software meets minimum version (based on ItemXML for the current version).
            DataTable t = GetData("DatabaseInfo", new SubsetPattern(), null, new List<string>() );
            var versionColumnName = t.Columns.Contains("VersionName") ? "VersionName" : "DatabaseVersion";  //Temporary workaround after renaming DatabaseVersion column to VersionName.
            var databaseVersion = Version.Parse(t.Rows[0][versionColumnName].ToString());
            var databaseDescription = t.Rows[0]["ItemXML"] as string;
            var minimumSoftwareVersionToSync = string.IsNullOrEmpty(databaseDescription) ? null : ((IEnumerable)XDocument.Parse(databaseDescription).XPathEvaluate("/ItemXml/VersionConstraints/MinSoftwareToSync/@Version")).Cast<XAttribute>().FirstOrDefault();
            var minimumSoftwareVersion = minimumSoftwareVersionToSync == null ? new Version("0.0.0.0") : new Version(minimumSoftwareVersionToSync.Value);
            // Compares against the version of the assembly that contains this class, not the
            // application's entry assembly.
            if (Assembly.GetExecutingAssembly().GetName().Version.CompareTo(minimumSoftwareVersion) < 0)
                throw new Exception(String.Format("Database [{0}, {1}] requires software version {2} or higher.", DatabaseName, databaseVersion, minimumSoftwareVersion));
        }

        public virtual void CheckDatabaseVersionAgainstApplication()
        {
            CheckDatabaseVersionAgainstApplication(VersionCompatibilityKey);

        }
        /// <summary>
        /// A NullReferenceException is traced and swallowed, so the check then passes; any other
        /// exception, including the below-minimum one, reaches the caller.
        /// </summary>
        public virtual void CheckDatabaseVersionAgainstApplication(string versionCompatibilityKey)
        {
            try
            {
                var databaseVersion = GetDatabaseVersion();
                GaldalinTrace.WriteLine(DatabaseName + ": " + databaseVersion);
                var minimumVersionSupported = VersionCompatibilitySpecs.Instance[versionCompatibilityKey].MinimumSupported;
                if (databaseVersion.CompareTo(minimumVersionSupported) < 0)
                    throw new Exception(String.Format("Database [{0}, {1}] is below the minimum supported database version [{2}].", DatabaseName, databaseVersion, minimumVersionSupported));
            }
            catch (NullReferenceException ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLineWithContext("File missing.  Skipping version compatibility test.", 0);
            }
        }

        public bool CheckMinimumVersionsForSync(out string errorMessage)
        {
            return CheckMinimumVersionsForSync(out errorMessage, VersionCompatibilityKey);
        }
        /// <summary>
        /// Runs the application check first and then the database check. The first exception
        /// becomes errorMessage with a false result, so when both would fail the application
        /// message is the one reported; errorMessage is empty on success.
        /// </summary>
        public bool CheckMinimumVersionsForSync(out string errorMessage, string versionCompatibilityKey)
        {
            errorMessage = String.Empty;
            try
            {
                CheckApplicationVersionAgainstDatabase();
                CheckDatabaseVersionAgainstApplication(versionCompatibilityKey);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
        #endregion
  }
}

/*
 * Wraps common ADO.NET calls against SQL Server so that most of them run inside a FunctionTimer
 * scope or write a trace line. These calls cover opening and closing connections, filling and
 * updating through a data adapter, selecting rows and running non-query commands. The two public
 * TraceValues overloads turn a table or a view into a list of DataRow objects and pass it to one
 * private method that writes every column of every row to the trace. The dispose helpers swallow
 * any exception and, where they take a ref parameter, null out the caller's variable. A separate
 * static class reads every row of a named table over an already open connection and traces each
 * column value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Data.Helpers
{
    /// <summary>
    /// Provides helper methods to ensure consistent SQL Server Connection creation, opening, closing, disposing across app.
    /// </summary>
    public class SqlNativeClientLibrary
    {
        /// <summary>
        /// Default trace level for both public TraceValues overloads when the caller gives none;
        /// SelectRows uses its own fixed level of 5 instead.
        /// </summary>
        const uint DefaultTraceLevel = 6;

        /// <summary>
        /// Creates a SqlConnection from the connection string and opens it.
        /// </summary>
        /// <param name="strConnection"></param>
        /// <returns></returns>
        public static SqlConnection OpenNewConnection(string strConnection)
        {
            // The timer label is the connection string after PasswordMgr.MaskPasswords, not the
            // raw string passed in.
            using (var timer = new FunctionTimer(PasswordMgr.MaskPasswords(strConnection)))
            {
                SqlConnection connection = new SqlConnection(strConnection);
                // Any failure from Open propagates to the caller; on success the caller owns the
                // open connection and must release it through CloseConnection or
                // DisposeConnection.
                connection.Open();
                return connection;
            }
        }

        /// <summary>
        /// Safely closes the provided connection.
        /// </summary>
        /// <param name="conn"></param>
        public static void CloseConnection(SqlConnection conn)
        {
            // A null connection, or any state other than Open, is skipped without error, so
            // calling this twice or on a broken connection does nothing.
            if (conn != null && conn.State == ConnectionState.Open)
            {
                GaldalinTrace.WriteLineWithContext(conn.Database);
                conn.Close();
            }
        }

        /// <summary>
        /// Executes Fill method of SqlDataAdapter
        /// </summary>
        /// <param name="da"></param>
        /// <param name="ds"></param>
        public static void FillDataSet(SqlDataAdapter da, DataSet ds)
        {
            using (new FunctionTimer(da.SelectCommand == null ? string.Empty : da.SelectCommand.CommandText))
            {
                da.Fill(ds);
            }
        }

        /// <summary>
        /// Executes Fill method of SqlDataAdapter loading a DataTable
        /// </summary>
        /// <param name="da"></param>
        /// <param name="dt"></param>
        public static void FillDataTable(SqlDataAdapter da, DataTable dt)
        {
            using (new FunctionTimer(da.SelectCommand == null ? string.Empty : da.SelectCommand.CommandText))
            {
                da.Fill(dt);
            }
        }

        /// <summary>
        /// Executes Update method of SqlDataAdapter loading a DataTable
        /// </summary>
        /// <param name="da"></param>
        /// <param name="dt"></param>
        public static void UpdateDataTable(SqlDataAdapter da, DataTable dt)
        {
            // Only UpdateCommand text labels the timer, although Update may also run the adapter's
            // insert or delete commands for added or deleted rows.
            using (new FunctionTimer(da.UpdateCommand == null ? string.Empty : da.UpdateCommand.CommandText))
            {
                da.Update(dt);
            }
        }

        /// <summary>
        /// Executes DataTable.Select method
        /// </summary>
        /// <param name="table"></param>
        /// <param name="strFilter"></param>
        /// <returns></returns>
        public static DataRow[] SelectRows(DataTable table, string strFilter)
        {
            // The table name and filter are traced before the filter runs, so a filter expression
            // that makes Select throw still appears in the trace.
            GaldalinTrace.WriteLineWithContext(5u, String.Format("{0} '{1}'", table.TableName, strFilter));
            return table.Select(strFilter);
        }

        /// <summary>
        /// Safe execution of ExecuteNonQuery
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SqlCommand cmd)
        {
            int rows = 0;

            // A null command returns 0 without executing, the same value as a command that changed
            // no rows; SqlCommand.ExecuteNonQuery itself returns -1 for statements that are not
            // INSERT, UPDATE or DELETE.
            if (cmd != null)
            {
                using (FunctionTimer timer = new FunctionTimer(cmd.CommandText))
                {
                    rows = cmd.ExecuteNonQuery();
                    GaldalinTrace.WriteLine(rows + " rows affected");
                }
            }

            return rows;
        }

        /// <summary>
        /// Tracing Helper
        /// </summary>
        /// <param name="table"></param>
        /// <param name="traceLevel"></param>
        public static void TraceValues(DataTable table, uint traceLevel = DefaultTraceLevel)
        {
            if (table != null)
            {
                GaldalinTrace.WriteLine(traceLevel, String.Format("*** {0}  Rows.Count={1}", table.TableName, table.Rows.Count));
                // Rows is copied into a List so the shared private method works on a fixed
                // snapshot.
                TraceValues(table.TableName, table.Rows.Cast<DataRow>().ToList(), traceLevel);
            }
        }

        /// <summary>
        /// Tracing Helper
        /// </summary>
        /// <param name="view"></param>
        /// <param name="traceLevel"></param>
        public static void TraceValues(DataView view, uint traceLevel = DefaultTraceLevel)
        {
            // Every exception while tracing is swallowed, so a tracing problem never reaches the
            // caller.
            try
            {
                if (view != null && view.Table != null)
                {
                    GaldalinTrace.WriteLine(traceLevel, string.Format("*** {0} Rows.Count = {1}  RowFilter = '{2}'", view.Table.TableName, view.Count, view.RowFilter));
                    // Only the rows visible through the view's RowFilter are written, in the
                    // view's order, but each is mapped back to its DataRow so all table columns
                    // are printed.
                    TraceValues(view.Table.TableName, view.Cast<DataRowView>().Select(v => v.Row).ToList(), traceLevel);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes one trace call per chunk that LinqHelper.Partition returns for a size of
        /// maxchunk, rather than one call per row; currentRow keeps counting across chunks, so
        /// numbering runs from 1 to totalRows over all writes.
        /// </summary>
        private static void TraceValues(string label, List<DataRow> rows, uint traceLevel)
        {
            const int maxchunk = 100;

            try
            {
                if (rows != null)
                {
                    int currentRow = 1;
                    int totalRows = rows.Count;

                    // An empty list writes nothing, not even an empty chunk.
                    if (totalRows > 0)
                    {
                        foreach (var chunk in LinqHelper.Partition(rows, maxchunk))
                        {
                            StringBuilder sb = new StringBuilder();

                            foreach (var r in chunk)
                            {
                                // A null or empty label falls back to "row"; for a label of
                                // Accounts the third of 250 rows starts with "Accounts 3 of 250 -
                                // ".
                                sb.AppendFormat("{0} {1} of {2} - ", string.IsNullOrEmpty(label) ? "row" : label, currentRow++, totalRows);

                                foreach (DataColumn c in r.Table.Columns)
                                {
                                    // Values are converted with ToString and trimmed, so a DBNull
                                    // value prints as an empty pair of quotes.
                                    sb.AppendFormat("{0}='{1}'  ", c.ColumnName, r[c].ToString().Trim());
                                }

                                sb.Append(Environment.NewLine);
                            }

                            GaldalinTrace.WriteLine(traceLevel, sb.ToString());
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="table"></param>
        public static void DisposeDataTable(ref DataTable table)
        {
            // The ref parameter lets the caller's variable be set to null even when Dispose
            // throws, because DisposeSafely swallows that exception.
            DisposeSafely(table);
            table = null;
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="obj"></param>
        private static void DisposeSafely(IDisposable obj)
        {
            // Null is ignored and any exception from Dispose is discarded, so callers can use
            // these helpers in cleanup paths without extra checks.
            try
            {
                if (obj != null) { obj.Dispose(); }
            }
            catch { /* swallow */ }
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="view"></param>
        public static void DisposeDataView(ref DataView view)
        {
            DisposeSafely(view);
            view = null;
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="da"></param>
        public static void DisposeDataAdapter(ref SqlDataAdapter da)
        {
            DisposeSafely(da);
            da = null;
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="bldr"></param>
        public static void DisposeCommandBuilder(ref SqlCommandBuilder bldr)
        {
            DisposeSafely(bldr);
            bldr = null;
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="cmd"></param>
        public static void DisposeCommand(SqlCommand cmd)
        {
            // Unlike the ref overloads, the caller's reference to the command is left as it is.
            DisposeSafely(cmd);
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="column"></param>
        public static void DisposeColumn(DataColumn column)
        {
            DisposeSafely(column);
        }

        /// <summary>
        /// Dispose Helpers
        /// </summary>
        /// <param name="conn"></param>
        public static void DisposeConnection(ref SqlConnection conn)
        {
            try
            {
                if (conn != null)
                {
                    try
                    {
                        // Closing happens first and disposal sits in finally, so the connection is
                        // disposed and the caller's variable nulled even if the close step throws;
                        // the outer catch then discards that exception.
                        CloseConnection(conn);
                    }
                    finally
                    {
                        DisposeSafely(conn);
                        conn = null;
                    }
                }
            }
            catch { /* swallow */ }
        }
    }

    /// <summary>
    /// Debugging helper that writes the contents of a table to the trace.
    /// </summary>
    public static class SqlTableDumper
    {
        /// <summary>
        /// Dumps the table values to GaldalinTrace
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="connection"></param>
        public static void DumpTableValuesToGaldalinTrace(string tableName, SqlConnection connection)
        {           
            // Any failure, including a null connection or a query error, is swallowed, and rows
            // already written stay in the trace.
            try
            {
                // The name is concatenated straight into the SQL text, so only word characters and
                // the characters # @ $ . [ ] are accepted; "dbo.[Ledger]" passes, while a name
                // containing a space or semicolon returns silently with no output.
                if (tableName == null || !Regex.IsMatch(tableName, @"^[\w#@$.\[\]]+$"))
                {
                    return;
                }

                // The connection must already be open, since nothing here opens it or closes it
                // afterwards.
                using (SqlCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = string.Concat("SELECT * FROM ", tableName);
                    // CommandTimeout is in seconds, so a full-table read may run for up to three
                    // minutes.
                    cmd.CommandTimeout = 180;

                    using (var myReader = cmd.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            GaldalinTraceProxy.Instance.WriteLine(string.Concat("***** Record from ", tableName, " *****"));

                            // GetValues fills the array in column order, so values[i] lines up
                            // with GetName(i) in the loop below.
                            var values = new object[myReader.FieldCount];
                            myReader.GetValues(values);

                            for (int i = 0; i < myReader.FieldCount; i++)
                            {
                                GaldalinTraceProxy.Instance.WriteLine(string.Concat(" ", myReader.GetName(i), "=", values[i]));
                            }
                        }
                    }
                }
            }
            catch { }
        }       
    }
}

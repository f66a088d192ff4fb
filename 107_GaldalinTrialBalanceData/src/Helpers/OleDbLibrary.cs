/*
 * Wraps OleDb connection, adapter and command calls so that each runs inside a FunctionTimer
 * labelled with its command text or a password-masked connection string, and adds trace output
 * around them. The two public TraceValues overloads turn a table or a view into a list of rows and
 * hand it to the private overload, which writes the rows in batches. The Dispose helpers accept
 * null. The ref overloads also null the caller's variable. DisposeConnection closes the connection
 * before disposing it.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Text;

namespace Galdalin.TrialBalance.Data.Helpers
{
    public static class OleDbLibrary
    {
        private const uint DefaultTraceLevel = 6;

        /// <summary>
        /// The connection string is masked before it labels the timer so passwords stay out of the
        /// timing output; the caller owns the returned open connection, which DisposeConnection
        /// closes and disposes.
        /// </summary>
        public static OleDbConnection OpenNewConnection(string strConnection)
        {
            using (new FunctionTimer(PasswordMgr.MaskPasswords(strConnection)))
            {
                var conn = new OleDbConnection(strConnection);
                conn.Open();
                return conn;
            }
        }
        public static void CloseConnection(DbConnection conn)
        {
            // Only an open connection is traced and closed; null or already-closed connections are
            // ignored, so repeated calls do nothing.
            if (conn != null && conn.State == ConnectionState.Open)
            {
                GaldalinTrace.WriteLineWithContext(conn.Database);
                conn.Close();
            }
        }
        public static void FillDataSet(OleDbDataAdapter da, DataSet ds)
        {
            // The timer label falls back to an empty string when the adapter has no select
            // command, so Fill is still timed.
            using (new FunctionTimer(da.SelectCommand != null ? da.SelectCommand.CommandText : ""))
            {
                da.Fill(ds);
            }
        }
        public static void FillDataTable(OleDbDataAdapter da, DataTable dt)
        {
            using (new FunctionTimer(da.SelectCommand != null ? da.SelectCommand.CommandText : ""))
            {
                da.Fill(dt);
            }
        }
        public static void UpdateDataTable(OleDbDataAdapter da, DataTable dt)
        {
            // The label is taken from UpdateCommand only, although the adapter's Update may also
            // run its insert and delete commands for added or deleted rows.
            using (new FunctionTimer(da.UpdateCommand != null ? da.UpdateCommand.CommandText : ""))
            {
                da.Update(dt);
            }
        }
        public static DataRow[] SelectRows(DataTable table, string strFilter)
        {
            GaldalinTrace.WriteLineWithContext(5u, string.Format("{0} '{1}'", table.TableName, strFilter));
            return table.Select(strFilter);
        }
        /// <summary>
        /// Returns 0 without executing anything when cmd is null; otherwise returns the provider's
        /// affected-row count and traces it.
        /// </summary>
        public static int ExecuteNonQuery(OleDbCommand cmd)
        {
            var ret = 0;
            if (cmd != null)
            {
                using (new FunctionTimer(cmd.CommandText))
                {
                    ret = cmd.ExecuteNonQuery();
                    GaldalinTrace.WriteLine(ret.ToString() + " rows affected");
                }
            }
            return ret;
        }
        public static void TraceValues(DataTable table, uint traceLevel = OleDbLibrary.DefaultTraceLevel)
        {
            if (table != null)
            {
                GaldalinTrace.WriteLine(traceLevel, string.Format("*** {0}  Rows.Count={1}", table.TableName, table.Rows.Count));

                TraceValues(table.TableName, table.Rows.Cast<DataRow>().ToList(), traceLevel);
            }
        }
        /// <summary>
        /// view.Count is the filtered count, and the rows passed on follow the view's filter and
        /// sort order rather than the table's.
        /// </summary>
        public static void TraceValues(DataView view, uint traceLevel = OleDbLibrary.DefaultTraceLevel)
        {
            if (view != null && view.Table != null)
            {
                GaldalinTrace.WriteLine(traceLevel, string.Format("*** {0} Rows.Count = {1}  RowFilter = '{2}'",
                                                    view.Table.TableName,
                                                    view.Count,
                                                    view.RowFilter));
                TraceValues(view.Table.TableName,
                            view.Cast<DataRowView>().Select(v => v.Row).ToList(),
                            traceLevel);
            }
        }
        /// <summary>
        /// Numbering runs on across batches, so three rows labelled Accounts are traced as
        /// "Accounts 1 of 3", "2 of 3" and "3 of 3" however the batches split; null or empty lists
        /// write nothing.
        /// </summary>
        private static void TraceValues(string label, List<DataRow> rows, uint traceLevel)
        {
            if (rows != null)
            {
                int number = 1;
                int totalcount = rows.Count;
                if (totalcount > 0)
                {
                    var batches = LinqHelper.Partition(rows, 100);
                    foreach (var batch in batches)
                    {
                        var sb = new StringBuilder();
                        foreach (DataRow row in batch)
                        {
                            // An empty or null label falls back to "row".
                            sb.AppendFormat("{0} {1} of {2} - ", string.IsNullOrEmpty(label) ? "row" : label, number++, totalcount);
                            foreach (DataColumn col in row.Table.Columns)
                            {
                                // Every value is converted with ToString and trimmed, so DBNull
                                // appears as '' and padded fixed-width text loses its trailing
                                // spaces.
                                sb.AppendFormat("{0}='{1}'  ", col.ColumnName, row[col].ToString().Trim());
                            }
                            sb.Append(Environment.NewLine);
                        }
                        GaldalinTrace.WriteLine(traceLevel, sb.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Nulling the caller's reference makes a second dispose call a no-op.
        /// </summary>
        public static void DisposeDataTable(ref DataTable table)
        {
            DisposeSafely(table);
            table = null;
        }
        public static void DisposeDataView(ref DataView view)
        {
            DisposeSafely(view);
            view = null;
        }
        public static void DisposeDataAdapter(ref OleDbDataAdapter da)
        {
            DisposeSafely(da);
            da = null;
        }
        public static void DisposeCommandBuilder(ref OleDbCommandBuilder bldr)
        {
            DisposeSafely(bldr);
            bldr = null;
        }
        /// <summary>
        /// These overloads take no ref, so the caller's variable still points at the disposed
        /// object.
        /// </summary>
        public static void DisposeCommand(OleDbCommand cmd)
        {
            DisposeSafely(cmd);
        }
        public static void DisposeColumn(DataColumn column)
        {
            DisposeSafely(column);
        }
        private static void DisposeSafely(IDisposable obj)
        {
            if (obj != null)
            {
                obj.Dispose();
            }
        }
        /// <summary>
        /// The try/finally disposes and nulls the connection even when Close throws, and that
        /// exception still reaches the caller.
        /// </summary>
        public static void DisposeConnection(ref OleDbConnection conn)
        {
            if (conn != null)
            {
                // Make sure the connection is closed.
                try
                {
                    CloseConnection(conn);
                }
                finally
                {
                    DisposeSafely(conn);
                    conn = null;
                }
            }
        }
    }
}

/*
 * Copies rows from an OleDb source into SQL Server temporary tables with SqlBulkCopy, and caches
 * query results read through OleDb. Each bulk insert first looks in tempdb.sys.objects for a user
 * table of the given name and creates one from the caller's column list only if none exists. It
 * then streams a DataTable or reader into that table. Cached tables are held in one static
 * dictionary keyed by the SQL text and guarded by a lock, and nothing in this class removes
 * entries. Local temp tables live only for their SQL Server session, so create, insert, check and
 * drop must share the same open SqlConnection.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.TrialBalance.Data.Helpers
{
    public class SqlTempTable
    {
        /// <summary>
        /// Keys are the exact SQL text, so queries differing only in case or whitespace are loaded
        /// and stored separately; the cache is shared by all connections.
        /// </summary>
        private static readonly Dictionary<string, DataTable> _dataTableCache = new Dictionary<string, DataTable>();

        public static void BulkInsertToTempTable(string readerQuery, string tempTableName, string tempTableColumns, OleDbConnection sourceConnection, SqlConnection sqlConnection)
        {
            // The reader stays open until the bulk copy finishes, so both connections must be open
            // for the whole transfer.
            using (OleDbCommand selectCommand = sourceConnection.CreateCommand())
            {
                selectCommand.CommandText = readerQuery;
                using (OleDbDataReader sourceDataReader = selectCommand.ExecuteReader())
                {
                    BulkInsertToTempTable(tempTableName, tempTableColumns, sourceDataReader, sqlConnection);
                }
            }
        }
        /// <summary>
        /// Every caller passing the same SQL gets the same DataTable instance, and on a cache hit
        /// the conn argument is not used at all.
        /// </summary>
        public static DataTable GetDataTableFromSourceThatIsVeryUnlikelyToChange(string sql, OleDbConnection conn)
        {
            // Try to load the table from cache.
            DataTable cachedtable;

            // The lock is held while the query runs, so concurrent callers wait even when their
            // SQL differs.
            lock (_dataTableCache)
            {
                if (_dataTableCache.ContainsKey(sql))
                {
                    cachedtable = _dataTableCache[sql];
                    if (cachedtable != null)
                    {
                        return cachedtable;
                    }
                }

                using (OleDbCommand selectcmd = conn.CreateCommand())
                {
                    selectcmd.CommandText = sql;
                    selectcmd.CommandType = CommandType.Text;

                    cachedtable = new DataTable();

                    using (var reader = selectcmd.ExecuteReader())
                    {
                        cachedtable.Load(reader);
                    }

                    // Store the data that we got from selecting the sql into the cache dictionary for later
                    _dataTableCache[sql] = cachedtable;
                    return cachedtable;
                }
            }
        }
        public static void BulkInsertToTempTable(DataTable table, string tempTableName, string tempTableColumns, SqlConnection sqlConnection)
        {
            // When the table already exists, tempTableColumns is ignored and the new rows are
            // appended to what is already there.
            if (!CheckTempTableExists(tempTableName, sqlConnection))
            {
                CreateTempTable(tempTableName, tempTableColumns, sqlConnection);
            }

            using (SqlBulkCopy bcp = new SqlBulkCopy(sqlConnection))
            {
                bcp.DestinationTableName = tempTableName;
                // No ColumnMappings are set, so SqlBulkCopy matches columns by ordinal and the
                // source column order must match the temp table's.
                bcp.WriteToServer(table);
                bcp.Close();
            }
        }

        public static void BulkInsertToTempTable(string tempTableName,
                                                 string tempTableColumns,
                                                 OleDbDataReader sourceDataReader,
                                                 SqlConnection sqlConnection)
        {
            if (!CheckTempTableExists(tempTableName, sqlConnection))
            {
                CreateTempTable(tempTableName, tempTableColumns, sqlConnection);
            }

            using (SqlBulkCopy bcp = new SqlBulkCopy(sqlConnection))
            {
                bcp.DestinationTableName = tempTableName;
                bcp.WriteToServer(sourceDataReader);
                bcp.Close();
            }
        }
        public static void DropTempTable(string tempTableName, SqlConnection trialBalanceConnection)
        {
            using (SqlCommand sqlCommand = trialBalanceConnection.CreateCommand())
            {
                // The existence check makes the drop a no-op when no user table of that name
                // exists in tempdb, so calling it twice raises no error.
                sqlCommand.CommandText = "IF EXISTS ("
                                         + "  SELECT *"
                                         + "  FROM tempdb.sys.objects"
                                         + "  WHERE object_id = OBJECT_ID('tempdb.."+tempTableName+"')"
                                         + "  AND type = 'U'"
                                         + "  )"
                                         + "  BEGIN"
                                         + "  DROP TABLE "+tempTableName
                                         + " END ";
                sqlCommand.ExecuteNonQuery();
            }
        }
        public static void CreateTempTable(string tempTableName, string tempTableColumns, SqlConnection sqlConnection)
        {
            using (SqlCommand cmd = sqlConnection.CreateCommand())
            {
                // tempTableColumns is a column-definition list inserted as is; for example "#T"
                // with "Id int, Name nvarchar(50)" gives CREATE TABLE #T (Id int, Name
                // nvarchar(50)).
                cmd.CommandText = string.Format("CREATE TABLE {0} ({1})",
                                                tempTableName,
                                                tempTableColumns);
                cmd.ExecuteNonQuery();
            }
        }
        public static bool CheckTempTableExists(string tempTableName, SqlConnection sqlconnection)
        {
            using (SqlCommand cmd = sqlconnection.CreateCommand())
            {
                cmd.CommandText = " SELECT *"
                                  + "  FROM tempdb.sys.objects"
                                  + "  WHERE object_id = OBJECT_ID(@tempTableName)"
                                  + "  AND type = 'U' ";
                // The "tempdb.." prefix lets OBJECT_ID resolve a temp name such as "#Accounts" as
                // "tempdb..#Accounts"; HasRows is true only when a user table matches.
                cmd.Parameters.AddWithValue("@tempTableName", "tempdb.." + tempTableName);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    return reader.HasRows;
                }
            }
        }
    }
}

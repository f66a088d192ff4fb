/*
 * Gives trial-balance services typed access to SQL Server: an admin database chosen in the
 * constructor, and per-trial-balance bin databases that queries reach through [bin]..Table names.
 * Every method works on the SQLDAL base's m_Connection, and most also attach m_pTransaction when
 * one is set. CreateTrialBalance returns the id and bin name that the Insert methods take as
 * arguments. The bulk-insert methods create session temp tables whose names other methods accept,
 * so those calls must share one connection. Reads return DataTables, or scalars with sentinel
 * values for "not found". Failures are either wrapped in a new Exception or traced and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.ServicesDAL
{
    public class AdminDAL : SQLDAL
    {
        /// <summary>
        /// Command timeout in seconds (600 = ten minutes) for the conversion stored procedures.
        /// Commands that never assign CommandTimeout keep the ADO.NET default of 30 seconds.
        /// </summary>
        private const int m_iDefaultConvSQLTimeOut = 600;
        /// <summary>
        /// Always targets TB_LocalAdmin. ComputerName and DatabaseName are assigned first, so both
        /// are in place when GetConnectionString runs.
        /// </summary>
        public AdminDAL(string strComputerName)
        {
            this.ComputerName = strComputerName;
            this.DatabaseName = "TB_LocalAdmin";
            this.ConnectionString = this.GetConnectionString();
        }

        public AdminDAL(string strComputerName, bool bLocalOrCentral)
        {
            this.ComputerName = strComputerName;
            this.DatabaseName = bLocalOrCentral ? "TB_LocalAdmin" : "TB_CentralAdmin";
            this.ConnectionString = this.GetConnectionString();
        }
        /// <summary>
        /// Looks up a trial balance by its GUID text. Returns true with its integer id and bin
        /// database name, or false with 0 and an empty string when the procedure returns no rows.
        /// Only the first row is read when several come back.
        /// </summary>
        public bool GetTrialBalanceInfo(string strTrialBalanceGuid, out Int64 iTBID, out string strDatabaseName)
        {
            // Checked outside the try, so the caller receives this message exactly as written
            // rather than wrapped.
            if (string.IsNullOrEmpty(strTrialBalanceGuid))
            {
                throw new Exception("ERROR GetTrialBalanceInfo: null or empty string provided for required string parameter.");
            }

            // Also outside the try, so callers get a NullReferenceException instead of the generic
            // wrapped Exception used for SQL failures.
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTrialBalanceInfo: SQL connection not available.");
            }

            try
            {
                // The out values get defaults first so the not-found path returns 0 and an empty
                // string. On any exception the method throws, so callers never read them in that
                // case.
                iTBID = 0;
                strDatabaseName = string.Empty;

                bool bRet = false;

                SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_BinNameTbIdByGuidSel",
                                                        this.m_Connection);

                // Assigned even when m_pTransaction is null; a null Transaction simply leaves the
                // command outside any transaction.
                SPCommand.Transaction = this.m_pTransaction;
                SPCommand.CommandType = CommandType.StoredProcedure;
                // new Guid throws FormatException for text that is not a GUID. Inside the try this
                // becomes the wrapped error whose message includes the input string.
                SPCommand.Parameters.Add("@i_uTrialBalanceGuid", SqlDbType.UniqueIdentifier).Value =
                                         new Guid(strTrialBalanceGuid);

                SqlDataReader SPReader = SPCommand.ExecuteReader();
                DataTable DTTrialBalance = new DataTable("TrialBalance");
                // DataTable.Load reads the whole single result set into memory and then closes the
                // reader, which frees the connection for the next command.
                DTTrialBalance.Load(SPReader);

                if (DTTrialBalance.Rows.Count > 0)
                {
                    // The value goes through ToString and then Convert.ToInt64. A NULL column
                    // gives an empty string, which makes the conversion throw, and the catch below
                    // wraps that.
                    iTBID = Convert.ToInt64(DTTrialBalance.Rows[0]["TrialBalanceIntID"].ToString());
                    strDatabaseName = DTTrialBalance.Rows[0]["DatabaseName"].ToString();
                    bRet = true;
                }

                return bRet;
            }
            catch (Exception ex)
            {
                // The new Exception carries the GUID and the original message text, but not the
                // original exception object, so its type and stack are not passed on.
                throw new Exception("ERROR GetTrialBalanceInfo(" + strTrialBalanceGuid + "): " + ex.Message);
            }
        }
        /// <summary>
        /// Passes the given name as a parameter value to a stored procedure, which does the
        /// dropping; nothing is spliced into SQL text here. Temp tables made by the bulk-insert
        /// methods exist only in their own session, so for them this must run on the same
        /// connection.
        /// </summary>
        public void DropTempTable(string strTempTable)
        {
            if (string.IsNullOrEmpty(strTempTable))
            {
                throw new Exception("ERROR DropTempTable: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR DropTempTable: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_DropTempTable",
                                                        this.m_Connection);
                // The same pattern recurs in most methods below: the command joins the caller's
                // transaction only when one is open.
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                
                SPCommand.CommandType = CommandType.StoredProcedure;
                // VarChar with no explicit size, so SqlClient sizes the parameter from the value
                // it is given.
                SPCommand.Parameters.Add("@TempTable", SqlDbType.VarChar).Value = strTempTable;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR DropTempTable(" + strTempTable + "): " + ex.Message);
            }
        }
        /// <summary>
        /// Creates a session temp table named "#" + strTable from the caller's column definition
        /// list, then streams every row of DTAccess into it with SqlBulkCopy, all outside
        /// m_pTransaction. No column mappings are set, so SqlBulkCopy matches DataTable columns to
        /// table columns by position. DTAccess must therefore list its columns in the same order as
        /// strColumns.
        /// </summary>
        public void BulkInsertFromDataTableNoTransaction(DataTable DTAccess, string strTable, string strColumns)
        {
            if(string.IsNullOrEmpty(strTable)
            || string.IsNullOrEmpty(strColumns))
            {
                throw new Exception("ERROR BulkInsertFromDataTableNoTransaction: null or empty string provided for required string parameters.");
            }

	        if(this.m_Connection == null)
	        {
		        throw new NullReferenceException("ERROR BulkInsertFromDataTableNoTransaction: SQL connection not available.");
	        }

	        try
	        {
                // The "#" prefix makes a local temp table. It lives until the session ends or it
                // is dropped, and it is visible only to commands on this connection.
                string tableName = "#";
                tableName += strTable;

                // Example: strTable "Acct" and strColumns "AccountIntID int, Name varchar(100)"
                // run CREATE TABLE #Acct (AccountIntID int, Name varchar(100)).
                SqlCommand SPCommand = new SqlCommand("CREATE TABLE " + tableName +" (" + strColumns + ")", 
				                                        this.m_Connection);
			    // The table must exist before the bulk copy runs. Calling again with the same
			    // strTable in one session fails here, because the table already exists, unless it
			    // was dropped in between.
			    SPCommand.ExecuteNonQuery();

                // now do the bulk insert
                using (SqlBulkCopy bulk = new SqlBulkCopy(this.m_Connection, SqlBulkCopyOptions.Default, null))
	            {
			        bulk.DestinationTableName = tableName;
			        // WriteToServer sends every row of DTAccess. With SqlBulkCopyOptions.Default,
			        // constraints are not checked and triggers do not fire. The null transaction
			        // argument keeps the copy out of any transaction.
			        bulk.WriteToServer(DTAccess);
		        }
	        }
	        catch(Exception ex)
	        {
		        // Create and copy failures both arrive under one message prefix, carrying only the
		        // original message text.
		        throw new Exception("ERROR BulkInsertFromDataTableNoTransaction: " + ex.Message);
	        }
        }
        /// <summary>
        /// Same steps as BulkInsertFromDataTableNoTransaction, except that both the CREATE TABLE
        /// and the bulk copy join m_pTransaction when one is set. Rolling that transaction back
        /// then removes the table and its rows together. With no transaction, null is passed and
        /// the result matches the other overload.
        /// </summary>
        public void BulkInsertFromDataTable(DataTable DTAccess, string strTable, string strColumns)
        {
            if (string.IsNullOrEmpty(strTable)
                || string.IsNullOrEmpty(strColumns))
            {
                throw new Exception("ERROR BulkInsertFromDataTable: null or empty string provided for required string parameters.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR BulkInsertFromDataTable: SQL connection not available.");
            }

            try
            {
                string tableName = "#";
                tableName += strTable;

                // The column list is pasted verbatim into DDL, so it must be a complete,
                // comma-separated T-SQL column definition list in the same order as DTAccess's
                // columns.
                SqlCommand SPCommand = new SqlCommand("CREATE TABLE " + tableName +" (" + strColumns + ")", 
				                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    // The CREATE TABLE and the SqlBulkCopy below must share one transaction, or
                    // the copy could not see a table created inside an uncommitted transaction.
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.ExecuteNonQuery();

                // now do the bulk insert
                using (SqlBulkCopy bulk = new SqlBulkCopy(this.m_Connection, SqlBulkCopyOptions.Default, this.m_pTransaction))
                {
			        bulk.DestinationTableName = tableName;
			        // Passing m_pTransaction, possibly null, keeps the copy in the same
			        // transaction as the CREATE TABLE above.
			        bulk.WriteToServer(DTAccess);
		        }

            }
            catch (Exception ex)
            {
                throw new Exception("ERROR BulkInsertFromDataTable: " + ex.Message);
            }
        }
        /// <summary>
        /// Counts the MapAccountGrouping rows in bin sLocalBin that link GroupingIntID to
        /// AccountIntID for trial balance iTBID; a result above 0 means the link already exists.
        /// The two ids arrive as strings and go out as varchar parameters, while the bin name and
        /// iTBID are written into the SQL text.
        /// </summary>
        public int CheckMapAccountGrouping(Int64 iTBID, string GroupingIntID, string AccountIntID, string sLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR CheckMapAccountGrouping: SQL connection not available.");
            }

            // Stays 0 when the reader yields no row.
            int iCount = 0;

            try
            {
                System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
                strSQL.Append("SELECT COUNT(*) AS numRecords FROM [");
                strSQL.Append(sLocalBin);
                // [bin]..Table names a table in another database on the same server under the
                // user's default schema. This lets one admin connection reach every bin.
                strSQL.Append("]..MapAccountGrouping ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                // Example: iTBID 7 and sLocalBin "Bin01" give FROM [Bin01]..MapAccountGrouping
                // WHERE TrialBalanceIntID = 7 AND GroupingIntID = @GroupingIntID AND AccountIntID
                // = @AccountIntID.
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND GroupingIntID = @GroupingIntID");
                strSQL.Append(" AND AccountIntID = @AccountIntID");

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSQL.ToString();
                // A null id is sent as SQL NULL. Under the default ANSI_NULLS setting an =
                // comparison with NULL matches nothing, so the count is then 0.
                SQLComm.Parameters.Add("@GroupingIntID", SqlDbType.VarChar).Value = (object)GroupingIntID ?? DBNull.Value;
                SQLComm.Parameters.Add("@AccountIntID", SqlDbType.VarChar).Value = (object)AccountIntID ?? DBNull.Value;
                SqlDataReader SQLReader = SQLComm.ExecuteReader();

                // COUNT(*) without GROUP BY always yields exactly one row, so this loop runs once
                // and iCount takes that count.
                while (SQLReader.Read())
                {
                    if (SQLReader["numRecords"].ToString() != null)
                    {
                        iCount = Convert.ToInt32(SQLReader["numRecords"].ToString());
                    }
                }
                // The reader must be closed before another command can run on this connection.
                SQLReader.Close();

                return iCount;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR CheckMapAccountGrouping: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns (AccountIntID, GroupingIntID) pairs for the account numbered strAccountCharNo
        /// and the groupings at the given first and second level indexes in grouping list
        /// iGroupingListIntID. Account and Grouping are joined only on TrialBalanceIntID. Each
        /// matching account is therefore paired with each matching grouping: one of each gives one
        /// row, and no match gives an empty table.
        /// </summary>
        public DataTable GetMapAccountGroupingInfo(Int64 iTBID, string strAccountCharNo, string strFirstLevelIndex, string strSecondLevelIndex, 
                                                    int iGroupingListIntID, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetMapAccountGroupingInfo: SQL connection not available.");
            }

            try
            {
                string strSql = string.Empty;

                strSql = "SELECT a.AccountIntID, g.GroupingIntID FROM [";
                strSql += strLocalBin;
                strSql += "]..Account a INNER JOIN [";
                strSql += strLocalBin;
                // The join condition shares only the trial balance id; the account and grouping
                // filters that follow pick the rows that are paired.
                strSql += "]..Grouping g ON a.TrialBalanceIntID = g.TrialBalanceIntID WHERE a.AccountCharNo = @AccountCharNo";
                strSql += " AND g.FirstLevelIndex = @FirstLevelIndex";
                strSql += " AND g.GroupingListIntID = ";
                strSql += iGroupingListIntID.ToString();
                strSql += " AND g.TrialBalanceIntID = ";
                strSql += iTBID.ToString();

                // Only string.Empty selects the IS NULL branch. null is not equal to string.Empty,
                // so it takes the = branch and is sent as '' by the parameter line below. Thus ""
                // matches groupings with no second level, while null matches groupings whose
                // second level is an empty string.
                if (strSecondLevelIndex != string.Empty)
                {
                    strSql += " AND g.SecondLevelIndex = @SecondLevelIndex";
                }
                else
                {
                    strSql += " AND g.SecondLevelIndex IS NULL";
                }
                                                  
                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql;
                // Null account numbers and first-level indexes are sent as empty strings, so they
                // match only rows holding empty strings.
                SQLComm.Parameters.Add("@AccountCharNo", SqlDbType.VarChar).Value = strAccountCharNo ?? string.Empty;
                SQLComm.Parameters.Add("@FirstLevelIndex", SqlDbType.VarChar).Value = strFirstLevelIndex ?? string.Empty;
                // Added even when the IS NULL branch leaves @SecondLevelIndex unreferenced; SQL
                // Server accepts an unused parameter.
                SQLComm.Parameters.Add("@SecondLevelIndex", SqlDbType.VarChar).Value = strSecondLevelIndex ?? string.Empty;

                SqlDataAdapter SQLAccAdapter = new SqlDataAdapter();
                SQLAccAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAccAdapter.Fill(objDSet, "GroupingInfo");
                // Fill creates the GroupingInfo table from the result's columns, so the table
                // exists with its columns even when no rows match.
                return objDSet.Tables["GroupingInfo"];

            }
            catch (Exception ex)
            {
                // Here the original exception is traced and rethrown unchanged, keeping its type
                // and stack, unlike the wrapping style of the earlier methods.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Counts the rows of table sTABLE in bin sLocalBin that belong to trial balance iTBID;
        /// sTABLE must have a TrialBalanceIntID column. Example: (7, "Account", "Bin01") runs
        /// SELECT COUNT(*) AS numRecords FROM [Bin01]..Account where TrialBalanceIntID = 7.
        /// </summary>
        public int GetTableCount(Int64 iTBID, string sTABLE, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sTABLE) || string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetTableCount: null or empty string provided for required string parameters.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTableCount: SQL connection not available.");
            }

            int iCount = 0;
            try
            {
                System.Text.StringBuilder strSQL = new System.Text.StringBuilder();

                strSQL.Append("SELECT COUNT(*) AS numRecords FROM [");
                strSQL.Append(sLocalBin);
                strSQL.Append("]..");
                // Unlike the bin name, sTABLE is not bracketed, so it is used exactly as given,
                // including any schema or brackets the caller supplies.
                strSQL.Append(sTABLE);
                strSQL.Append(" where TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                SQLComm.CommandText = strSQL.ToString();
                SqlDataReader SQLReader = SQLComm.ExecuteReader();

                while (SQLReader.Read())
                {
                    if (SQLReader["numRecords"].ToString() != null)
                    {
                        iCount = Convert.ToInt32(SQLReader["numRecords"].ToString());
                    }
                }

                SQLReader.Close();
            }
            catch (Exception ex)
            {
                // The message includes sTABLE, so the failing table shows in the error text.
                throw new Exception("ERROR GetTableCount(" + sTABLE + ": " + ex.Message);
            }

            // Reached only on success; every failure has already thrown from the catch.
            return iCount;
        }

        /// <summary>
        /// Returns the AccountTypeIntID of the first AccountType row whose name equals strName in
        /// trial balance iTBID, or -1 when none matches. A null strName is sent as an empty string,
        /// so it matches only a row whose name is empty.
        /// </summary>
        public int GetAccountType(Int64 iTBID, string strName, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetAccountType: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetAccountType: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                strSql.Append("select * from [");
                strSql.Append(sLocalBin);
                // WITH (NOLOCK) reads without taking shared locks, so the result can include rows
                // that other sessions have not yet committed.
                strSql.Append("]..AccountType WITH (NOLOCK) where name = @Name");
                strSql.Append(" AND TrialBalanceIntID = ");
                strSql.Append(Convert.ToString(iTBID));

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql.ToString();
                SQLComm.Parameters.Add("@Name", SqlDbType.VarChar).Value = strName ?? string.Empty;

                SqlDataAdapter SQLAdapter = new SqlDataAdapter();
                SQLAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAdapter.Fill(objDSet, "AccountType");

                DataTable SQLTable = objDSet.Tables["AccountType"];

                // -1 is the not-found sentinel that callers test for.
                int i = -1;
                if (SQLTable.Rows.Count > 0)
                {
                    // The column is read through its string form and GaldalinConvert.ToInt16, then
                    // returned as int.
                    i = GaldalinConvert.ToInt16(SQLTable.Rows[0]["AccountTypeIntID"].ToString());
                }

                return i;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetAccountType: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the smallest periodIntNo among the trial balance's periods whose priorperiodNo
        /// is 0, because rows are sorted ascending and only the first is read. Example: periods 3
        /// and 1 with priorperiodNo 0, plus 5 with priorperiodNo 1, give 1. Returns 0 when there
        /// are none, the same value a real period 0 would produce.
        /// </summary>
        public int GetPeriodNo(Int64 iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetPeriodNo: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetPeriodNo: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                strSql.Append("select periodIntNo from [");
                strSql.Append(sLocalBin);
                strSql.Append("]..period where TrialBalanceIntID = ");
                strSql.Append(Convert.ToString(iTBID));
                strSql.Append(" and priorperiodNo = 0 order by periodIntNo");

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql.ToString();

                SqlDataAdapter SQLAdapter = new SqlDataAdapter();

                SQLAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAdapter.Fill(objDSet, "period");

                DataTable SQLTable = objDSet.Tables["period"];
                // Unlike the -1 used by the neighbouring lookups, this method's not-found value is
                // 0.
                int i = 0;

                if (SQLTable.Rows.Count > 0)
                {
                    i = GaldalinConvert.ToInt16(SQLTable.Rows[0]["periodIntNo"].ToString());
                }

                return i;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetPeriodNo: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns the PeriodIntNo of a period of trial balance iTBID whose PriorPeriodNo equals
        /// the argument, or -1 when none exists. TOP 1 without ORDER BY leaves the server to choose
        /// which row when several match. Its error messages use the RF_GetPeriodIntNo prefix, which
        /// is the text to search for.
        /// </summary>
        public int GetPeriodIntNo(Int64 iTBID, int PriorPeriodNo, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetPeriodIntNo: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetPeriodIntNo: SQL connection not available.");
            }

            try
            {
                int iPeriodIntNo = -1;

                System.Text.StringBuilder strSQL = new System.Text.StringBuilder();

                strSQL.Append("SELECT TOP 1 PeriodIntNo FROM [");
                strSQL.Append(sLocalBin);
                strSQL.Append("]..Period ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PriorPeriodNo = ");
                // Example: (7, 2, "Bin01") selects from [Bin01]..Period WHERE TrialBalanceIntID =
                // 7 AND PriorPeriodNo = 2.
                strSQL.Append(Convert.ToString(PriorPeriodNo));

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSQL.ToString();

                SqlDataAdapter SQLAdapter = new SqlDataAdapter();
                SQLAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAdapter.Fill(objDSet, "Period");

                DataTable SQLTable = objDSet.Tables["Period"];
                if (SQLTable.Rows.Count > 0)
                {
                    iPeriodIntNo = GaldalinConvert.ToInt16(SQLTable.Rows[0]["PeriodIntNo"].ToString());
                }

                return iPeriodIntNo;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Reads TrialBalanceTypeIntID for iTBID from TrialBalance. The table name is unqualified,
        /// so it resolves in the connection's current database rather than in a bin. Returns -1
        /// when the id has no row.
        /// </summary>
        public int GetTrialBalanceType(Int64 iTBID)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTrialBalanceType: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                // WITH (NOLOCK) lets the read see rows that other sessions have not committed,
                // without waiting on their locks.
                strSql.Append("select TrialBalanceTypeIntID from TrialBalance WITH (NOLOCK) where TrialBalanceIntID = ");
                strSql.Append(Convert.ToString(iTBID));

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql.ToString();

                SqlDataAdapter SQLTrAdapter = new SqlDataAdapter();

                SQLTrAdapter.SelectCommand = SQLComm;
                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLTrAdapter.Fill(objDSet, "TrialBalance");

                DataTable SQLTable = objDSet.Tables["TrialBalance"];
                int i = -1;

                if (SQLTable.Rows.Count > 0)
                {
                    i = GaldalinConvert.ToInt16(SQLTable.Rows[0]["TrialBalanceTypeIntID"].ToString());
                }

                return i;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns every row of TrialBalanceTable from the connection's current database, sorted by
        /// HierarchyLevel ascending so that lower levels come first. Rows sharing a level come in
        /// no guaranteed order.
        /// </summary>
        public DataTable GetTrialBalanceTables()
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTrialBalanceTables: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                strSql.Append("select * from TrialBalanceTable order by HierarchyLevel");

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql.ToString();

                SqlDataAdapter SQLTBAdapter = new SqlDataAdapter();

                SQLTBAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLTBAdapter.Fill(objDSet, "TrialBalanceTable");
                return objDSet.Tables["TrialBalanceTable"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetTrialBalanceTables: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns all columns of sTABLE in bin sLocalBin for trial balance iTBID, as a DataTable
        /// named after sTABLE. Example: (7, "Period", "Bin01") runs select * from [Bin01]..Period
        /// where TrialBalanceIntID = 7 and returns the table named "Period".
        /// </summary>
        public DataTable GetTable(Int64 iTBID, string sTABLE, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sTABLE) || string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetTable: null or empty string provided for required string parameters.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTable: SQL connection not available.");
            }

            try
            {
                string strSql = "select * from [";

                strSql += sLocalBin;
                strSql += "]..";
                strSql += sTABLE;
                strSql += " where TrialBalanceIntID = ";
                strSql += Convert.ToString(iTBID);

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql;

                SqlDataAdapter SQLAdapter = new SqlDataAdapter();

                SQLAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAdapter.Fill(objDSet, sTABLE);

                // Fill named the result table sTABLE, which is why the same string indexes it
                // here; the table exists even when no rows match.
                return objDSet.Tables[sTABLE];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetTable(" + sTABLE + "): " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the ViewColumns rows of trial balance iTBID whose BalanceTypePeriodMapping has
        /// an id below 10000 and either no referenced mapping or a referenced id below 10000. The
        /// join matches on both the mapping id and TrialBalanceIntID. Example: a column on mapping
        /// 12 with a NULL reference is kept, one on mapping 12 referencing 10002 is dropped, and
        /// one on mapping 10001 is dropped.
        /// </summary>
        public DataTable GetViewColumnsNoConsolidate(Int64 iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetViewColumnsNoConsolidate: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetViewColumnsNoConsolidate: SQL connection not available.");
            }

            try
            {
                string strSql = "SELECT v.TrialBalanceIntID, v.ViewIntID, v.BalanceTypePeriodMappingIntID, v.Sequence, v.LastUpdatedDtTm FROM [";
                strSql += sLocalBin;
                strSql += "]..ViewColumns v";
                strSql += " inner join [";
                strSql += sLocalBin;
                strSql += "]..BalanceTypePeriodMapping b";
                strSql += " on ((b.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID) and (b.trialbalanceintid = v.trialbalanceintid))";
                strSql += " where v.trialbalanceintid = ";
                strSql += Convert.ToString(iTBID);
                // The explicit IS NULL test is needed because NULL < 10000 is not true; without
                // it, columns whose mapping references nothing would be filtered out.
                strSql += " and ((b.BalanceTypePeriodMappingIntID < 10000) and ((b.ReferencedMappingIntID < 10000)or(b.ReferencedMappingIntID is null)))";

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql;

                SqlDataAdapter SQLAdapter = new SqlDataAdapter();

                SQLAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAdapter.Fill(objDSet, "ViewColumns");

                return objDSet.Tables["ViewColumns"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetViewColumnsNoConsolidate: " + ex.Message);
            }
        }

        /// <summary>
        /// General-purpose select: sColumns and strCondition are pasted verbatim, so strCondition
        /// must carry its own keyword. Example: ("AccountIntID, Name", "WHERE TrialBalanceIntID =
        /// 7", "Account", "Bin01") runs SELECT AccountIntID, Name FROM [Bin01]..Account WHERE
        /// TrialBalanceIntID = 7. A null or empty strCondition returns the whole table for every
        /// trial balance.
        /// </summary>
        public DataTable GetTable(string sColumns, string strCondition, string sTABLE, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sColumns) || string.IsNullOrEmpty(sTABLE) || string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetTable: null or empty string provided for required string parameters.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTable: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                strSql.Append("SELECT ");
                strSql.Append(sColumns);
                strSql.Append(" FROM [");
                strSql.Append(sLocalBin);
                strSql.Append("]..");
                strSql.Append(sTABLE);

                if (!string.IsNullOrEmpty(strCondition))
                {
                    // A separating space is added only when the condition does not already start
                    // with whitespace, so both "WHERE x" and " WHERE x" leave one space after the
                    // table name.
                    if (!char.IsWhiteSpace(strCondition[0]))
                        strSql.Append(" ");

                    strSql.Append(strCondition);
                }

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql.ToString();

                SqlDataAdapter SQLAdapter = new SqlDataAdapter();

                SQLAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet objDSet = new DataSet();

                //use the data adapter to populate the DataSet
                SQLAdapter.Fill(objDSet, sTABLE);
                // The result is keyed by sTABLE as passed, so a schema-qualified name such as
                // "dbo.T" is also the DataSet key.
                return objDSet.Tables[sTABLE];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetTable(" + sTABLE + "): " + ex.Message);
            }
        }

        /// <summary>
        /// Checks luTrialBalanceType for the given id. true requires both a row and a read-back
        /// value equal to the argument: 3 with a row for 3 gives true, and 3 with no such row gives
        /// false. InsertTrialBalanceType calls this first, on the same connection and transaction.
        /// </summary>
        public bool IsValidTrialBalanceType(int iTrialBalanceType)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR IsValidTrialBalanceType: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                strSql.Append("SELECT TOP 1 TrialBalanceTypeIntID FROM luTrialBalanceType ");
                strSql.Append("WHERE TrialBalanceTypeIntID = ");
                strSql.Append(Convert.ToString(iTrialBalanceType));

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandText = strSql.ToString();

                SqlDataAdapter SQLTableAdapter = new SqlDataAdapter();
                SQLTableAdapter.SelectCommand = SQLComm;

                // need to create a dataset object
                DataSet SQLDS = new DataSet();

                //use the data adapter to populate the DataSet
                SQLTableAdapter.Fill(SQLDS, "luTrialBalanceType");

                DataTable SQLTable = SQLDS.Tables["luTrialBalanceType"];

                // && short-circuits, so Rows[0] is read only when a row exists.
                if (SQLTable.Rows.Count > 0 && GaldalinConvert.ToInt16(SQLTable.Rows[0]["TrialBalanceTypeIntID"].ToString()) == iTrialBalanceType)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sends iTBID and dt to a stored procedure that writes the trial balance's last-update
        /// time. dt goes out as SQL datetime, which cannot hold DateTime.MinValue, so passing that
        /// value fails when the command executes.
        /// </summary>
        public void UpdateTBLastUpdate(Int64 iTBID, DateTime dt)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR UpdateTBLastUpdate: SQL connection not available.");
            }
            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                      "dbo.USP_TB_Admin_TrialBalanceLastUpdateUpd",
                                                       this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                param1.Value = iTBID;
                param2.Value = dt;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR UpdateTBLastUpdate: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the account-grouping template backup procedure for one grouping list, with a fixed
        /// 300-second timeout. BackupFolder, sTempTableExt and BinName are forwarded unchanged; the
        /// procedure alone decides how it uses them.
        /// </summary>
        public void BackupAccountGroupingTemplate(Int64 iTBID, int iGroupingListIntID, string BackupFolder, string sTempTableExt, string BinName)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR BackupAccountGroupingTemplate: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_ConvBackupAccountGroupingTemplate",
                                                        this.m_Connection);
                
                // 300 seconds is five minutes, half of m_iDefaultConvSQLTimeOut.
                SPCommand.CommandTimeout = 300;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@i_iTrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@i_iGroupingListIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@i_BackupFolder", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@i_sTempTableExt", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                
                param1.Value = iTBID;
                param2.Value = iGroupingListIntID;
                param3.Value = BackupFolder;
                param4.Value = sTempTableExt;
                param5.Value = BinName;
                // Failures are traced and rethrown, so the caller receives the original
                // SqlException.
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Registers a new trial balance under strTBGuid and returns, through output parameters,
        /// its integer id and the name of the bin database it was placed in. These two values are
        /// what the Insert methods below take as iTBID and strLocalBin.
        /// </summary>
        public void CreateTrialBalance(string strTBGuid, out Int64 iTBID, out string strLocalBin)
        {
            if (string.IsNullOrEmpty(strTBGuid))
            {
                throw new Exception("ERROR CreateTrialBalance: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR CreateTrialBalance: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_CreateTrialBalance",
                                                        this.m_Connection);

                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@i_iTrialBalanceGuid", SqlDbType.UniqueIdentifier);
                // Output parameters must be marked before ExecuteNonQuery, and their Value is
                // filled only after the call returns. The 100-character size limits the bin name
                // that can be read back.
                SqlParameter param2 = SPCommand.Parameters.Add("@o_iTrialBalanceIntID", SqlDbType.BigInt, 10);
                SqlParameter param3 = SPCommand.Parameters.Add("@o_BinDatabaseName", SqlDbType.VarChar, 100);
                param2.Direction = ParameterDirection.Output;
                param3.Direction = ParameterDirection.Output;
                // new Guid throws on malformed text before any SQL runs; the catch then wraps that
                // error.
                param1.Value = new Guid(strTBGuid);
                SPCommand.ExecuteNonQuery();
                // A NULL output arrives as DBNull, whose ToString is empty, and Convert.ToInt64
                // then throws. The catch turns that into the wrapped error, and no out value is
                // returned.
                iTBID = Convert.ToInt64(param2.Value.ToString());
                strLocalBin = param3.Value.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR CreateTrialBalance: " + ex.Message);
            }
        }
        /// <summary>
        /// Removes the trial balance identified by strTBGuid through a stored procedure, under a
        /// 3000-second (50-minute) timeout, the longest in this class alongside CopyTBFromTB. A
        /// malformed GUID fails in the Guid constructor before any SQL runs.
        /// </summary>
        public void DeleteTrialBalance(string strTBGuid)
        {
            if (string.IsNullOrEmpty(strTBGuid))
            {
                throw new Exception("ERROR DeleteTrialBalance: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR DeleteTrialBalance: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_DeleteTrialBalance",
                                                        this.m_Connection);

                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = 3000;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SPCommand.Parameters.Add("@i_iTrialBalanceGuid", SqlDbType.UniqueIdentifier).Value =
                                         new Guid(strTBGuid);

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR DeleteTrialBalance(" + strTBGuid + "): " + ex.Message);
            }
        }
        /// <summary>
        /// Creates a one-column local temp table with a fixed name on the current connection. It
        /// stays in the session until CopyTB_DeleteTriggerByPass drops it, so the two calls must be
        /// paired on the same connection. A second create without a drop in between fails because
        /// the table already exists.
        /// </summary>
        public void CopyTB_CreateTriggerByPass()
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR CopyTB_CreateTriggerByPass: SQL connection not available.");
            }

            try
            {
                // The square brackets make the hyphenated name a legal identifier, and the leading
                // # makes the table session-local.
                SqlCommand SQLComm = new SqlCommand("CREATE TABLE [#sync_EBD2E955-E2A9-4799-B4E6-9F9953488707] (Disabled int)",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR CopyTB_CreateTriggerByPass: " + ex.Message);
            }
        }
        /// <summary>
        /// Drops the table made by CopyTB_CreateTriggerByPass and throws if that table does not
        /// exist in this session, so it must follow the create. Inside m_pTransaction, a rollback
        /// also reverses the create or the drop.
        /// </summary>
        public void CopyTB_DeleteTriggerByPass()
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR CopyTB_DeleteTriggerByPass: SQL connection not available.");
            }

            try
            {
                SqlCommand SQLComm = new SqlCommand("DROP TABLE [#sync_EBD2E955-E2A9-4799-B4E6-9F9953488707]",
                                                        this.m_Connection);
                
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR CopyTB_DeleteTriggerByPass: " + ex.Message);
            }
        }
        /// <summary>
        /// Makes newTBID's TrialBalanceLastUpdate rows an exact copy of srcTBID's: it deletes
        /// newTBID's rows, then inserts each source row with newTBID substituted. Example: source 5
        /// with two rows and target 9 with one row leaves 9 holding those two rows. The delete runs
        /// first so that repeated calls do not duplicate rows.
        /// </summary>
        public void CopyTB_CopySourceLastUpdateDT(Int64 srcTBID, Int64 newTBID)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR CopyTB_CopySourceLastUpdateDT: SQL connection not available.");
            }

            try
            {
                // Both statements reuse this one command, so when m_pTransaction is set they
                // commit or roll back together.
                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }

                SQLComm.CommandTimeout = 300;
                SQLComm.CommandType = CommandType.Text;

                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                // DELETE without FROM is valid T-SQL shorthand for DELETE FROM.
                strSql.Append("DELETE TrialBalanceLastUpdate WHERE TrialBalanceIntID = ");
                strSql.Append(Convert.ToString(newTBID));
                SQLComm.CommandText = strSql.ToString();

                SQLComm.ExecuteNonQuery();

                // Empties the builder so the same StringBuilder and command can carry the second
                // statement.
                strSql.Remove(0, strSql.Length);

                strSql.Append("INSERT INTO TrialBalanceLastUpdate (TrialBalanceIntID,TableIntID,SQLProcessIntID,LastUpdatedDtTm) ");
                strSql.Append("SELECT ");
                // The new id is written in as a literal, so each copied row keeps its TableIntID,
                // SQLProcessIntID and timestamp but takes the new trial balance id.
                strSql.Append(Convert.ToString(newTBID));
                strSql.Append(",TableIntID,SQLProcessIntID,LastUpdatedDtTm ");
                strSql.Append("FROM TrialBalanceLastUpdate where TrialBalanceIntID = ");
                strSql.Append(Convert.ToString(srcTBID));

                SQLComm.CommandText = strSql.ToString();
                SQLComm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR CopyTB_CopySourceLastUpdateDT: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies trial balance srcTBID in srcBinName into newTBID in newBinName through one stored
        /// procedure, stamping CurrentDT as the update time, with a 3000-second timeout. Any
        /// row-level work is done by the procedure; this method only passes the five arguments.
        /// </summary>
        public void CopyTBFromTB(Int64 srcTBID, string srcBinName, Int64 newTBID, string newBinName, 
                                    DateTime CurrentDT)
        {
            if (string.IsNullOrEmpty(srcBinName) || string.IsNullOrEmpty(newBinName))
            {
                // The message names which bin argument was empty; if both are empty, both suffixes
                // appear in one message.
                System.Text.StringBuilder ErrMsg = new System.Text.StringBuilder();
                ErrMsg.Append("ERROR CopyTBFromTB: null or empty string provided for required string parameters.");
                if(string.IsNullOrEmpty(srcBinName))
                    ErrMsg.Append(" (srcBinName = null/empty)");
                if(string.IsNullOrEmpty(newBinName))
                    ErrMsg.Append(" (newBinName = null/empty)");
                throw new Exception(ErrMsg.ToString());
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR CopyTBFromTB: SQL connection not available.");
            }

            try
            {

            SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_CopyTBFromTB",
                                                    this.m_Connection);

            if (this.m_pTransaction != null)
            {
                SPCommand.Transaction = this.m_pTransaction;
            }
            SPCommand.CommandTimeout = 3000;
            SPCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter param1= SPCommand.Parameters.Add("@srcTrialBalanceIntID", SqlDbType.BigInt);
            SqlParameter param2 = SPCommand.Parameters.Add("@srcBinName", SqlDbType.VarChar);
            SqlParameter param3 = SPCommand.Parameters.Add("@newTrialBalanceIntID", SqlDbType.BigInt);
            SqlParameter param4 = SPCommand.Parameters.Add("@newBinName", SqlDbType.VarChar);
            SqlParameter param5 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
            param1.Value = srcTBID;
            param2.Value = srcBinName;
            param3.Value = newTBID;
            param4.Value = newBinName;
            param5.Value = CurrentDT;
            SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR CopyTBFromTB: " + ex.Message);
            }
        }

        /// <summary>
        /// Performs the same procedure lookup as GetTrialBalanceInfo but returns only DatabaseName.
        /// It returns an empty string both when no connection is held and when the GUID has no row,
        /// so the result alone does not tell those cases apart.
        /// </summary>
        public string GetDatabaseBinName(string strTrialBalanceGuid)
        {
            if (string.IsNullOrEmpty(strTrialBalanceGuid))
            {
                throw new Exception("ERROR GetDatabaseBinName: null or empty string provided for required string parameter.");
            }

            try
            {
                if (this.m_Connection == null)
                {
                    // Returns instead of throwing, unlike every other method here that finds no
                    // connection.
                    return string.Empty;
                }

                string strBinDB = string.Empty;

                SqlCommand SPCommand = new SqlCommand("dbo.USP_TB_Admin_BinNameTbIdByGuidSel",
                                                        this.m_Connection);

                SPCommand.CommandType = CommandType.StoredProcedure;
                SPCommand.Parameters.Add("@i_uTrialBalanceGuid", SqlDbType.UniqueIdentifier).Value =
                                         new Guid(strTrialBalanceGuid);

                SqlDataReader SPReader = SPCommand.ExecuteReader();
                DataTable DTTrialBalance = new DataTable("TrialBalance");
                // Load reads the single result set and then closes the reader.
                DTTrialBalance.Load(SPReader);

                if (DTTrialBalance.Rows.Count > 0)
                {
                    strBinDB = DTTrialBalance.Rows[0]["DatabaseName"].ToString();
                }

                return strBinDB;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs one T-SQL batch and returns DatabaseType, DatabaseName and VersionName rows. It
        /// first adds a TB_LocalAdmin row from the current database's DatabaseInfo (VersionID 1),
        /// then one TB_LocalBin row for each Bin entry whose DatabaseName exists in sys.databases.
        /// Each bin is read through sp_executesql, and a missing version becomes '' via COALESCE. A
        /// nonzero return raises severity 16, which reaches the client as a SqlException, and GOTO
        /// skips the final SELECT.
        /// </summary>
        public DataTable GetTBLocalAdminAndBinDatabaseVersions()
        {
            using (FunctionTimer ftSummary = new FunctionTimer())
            {
                try
                {
                    // The inner join with sys.databases skips Bin rows naming databases that do
                    // not exist on this server, so no dynamic query is aimed at a missing
                    // database.
                    SqlDataAdapter daVersion = new SqlDataAdapter(
                                                            @"
                        DECLARE  @DatabaseName		VARCHAR(100)
				                ,@SQL				NVARCHAR(MAX)
				                ,@DatabaseVersion	VARCHAR(20)
				                ,@RetVal			INT
				                ,@ErrorMessage		VARCHAR(MAX)
                								
		                DECLARE @DatabaseVersionTable	AS TABLE (DatabaseType	VARCHAR(20) NOT NULL, DatabaseName VARCHAR(100) NOT NULL, VersionName VARCHAR(20) NOT NULL)

		                SELECT @DatabaseVersion = VersionName
		                FROM DatabaseInfo
		                WHERE VersionID = 1
                		
		                INSERT INTO @DatabaseVersionTable (DatabaseType, DatabaseName, VersionName)
		                SELECT 'TB_LocalAdmin', 'TB_LocalAdmin', COALESCE(@DatabaseVersion, '')
                		

		                DECLARE @CURSOR	AS CURSOR
		                SET @CURSOR = CURSOR
		                FOR
			                SELECT Bin.DatabaseName
			                  FROM Bin
			                 INNER JOIN sys.databases s
				                ON (s.name = bin.DatabaseName)
                				
		                OPEN @CURSOR
		                FETCH NEXT FROM @CURSOR INTO @DatabaseName	
		                WHILE (@@FETCH_STATUS = 0)
		                BEGIN
			                IF (@DatabaseName IS NOT NULL)
			                BEGIN
				                SET @DatabaseVersion = NULL
				                SET @SQL = 'SELECT @DatabaseVersion = VersionName FROM [' + @DatabaseName + '].dbo.DatabaseInfo WHERE VersionID = 1'
                				
				                EXEC @RetVal = sp_executesql	 @SQL
								                                ,N'@DatabaseVersion VARCHAR(20) OUTPUT'
								                                ,@DatabaseVersion OUTPUT

				                IF @RetVal <> 0
				                BEGIN
					                SET @ErrorMessage = 'Failed to Retrieve Database Version in database [' + @DatabaseName + '].'
					                RAISERROR(@ErrorMessage, 16, 1)
					                GOTO THE_END
				                END								
                									
				                INSERT INTO @DatabaseVersionTable (DatabaseType, DatabaseName, VersionName)
				                SELECT 'TB_LocalBin', @DatabaseName, COALESCE(@DatabaseVersion, '')

                				
			                END
			                FETCH NEXT FROM @CURSOR INTO @DatabaseName			
		                END			
                		
		                SET NOCOUNT OFF

		                SELECT DatabaseType, DatabaseName, VersionName
		                  FROM @DatabaseVersionTable
		                  
		                THE_END:
                        ",
                        this.m_Connection);
                    // The batch is sent as plain text with no parameters; every variable is
                    // declared inside it.
                    daVersion.SelectCommand.CommandType = CommandType.Text;
                
                    DataTable dtVersion = new DataTable();
                    // Only the final SELECT returns rows, so dtVersion gets exactly its three
                    // columns: one admin row, followed by the bin rows in cursor order.
                    daVersion.Fill(dtVersion);
                    return dtVersion;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts one CommonBalance row, with PeriodTypeIntID 0 and no other values, for each
        /// pairing of an account of trial balance iTBID with each of its periods whose
        /// PriorPeriodNo is 0. Example: 3 accounts and 2 such periods insert 6 rows. No filter
        /// skips pairs that already have a row.
        /// </summary>
        public void InsertZeroBalanceForAccount(Int64 iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR InsertZeroBalanceForAccount: null or empty string provided for required string parameter.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertZeroBalanceForAccount: SQL connection not available.");
            }

            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                // Assume when new Account added, which means new balance need to add to have Actual mapping for iPeriod
                strSql.Append("INSERT INTO [");
                strSql.Append(sLocalBin);
                strSql.Append("]..CommonBalance ");
                strSql.Append("(TrialBalanceIntID, AccountIntID, PeriodTypeIntID, PeriodIntNo) ");
                strSql.Append("SELECT A.TrialBalanceIntID, A.AccountIntID, 0, P.PeriodIntNo ");
                strSql.Append("FROM [");
                strSql.Append(sLocalBin);
                strSql.Append("]..Account A ");
                strSql.Append("INNER JOIN [");
                strSql.Append(sLocalBin);
                strSql.Append("]..Period P ");
                // Account and Period are joined on the trial balance id alone, which is what
                // produces every account-period combination.
                strSql.Append("ON (A.TrialBalanceIntID = P.TrialBalanceIntID) ");
                strSql.Append("WHERE A.TrialBalanceIntID = ");
                strSql.Append(Convert.ToString(iTBID));
                strSql.Append(" AND P.PriorPeriodNo = 0");

                SqlCommand SQLComm = this.m_Connection.CreateCommand();
                if (this.m_pTransaction != null)
                {
                    SQLComm.Transaction = this.m_pTransaction;
                }
                SQLComm.CommandType = CommandType.Text;
                SQLComm.CommandText = strSql.ToString();
                SQLComm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs a caller-named stored procedure with four fixed arguments (trial balance id, temp
        /// table name, update time, bin name) and a caller-chosen timeout in seconds, where 0 means
        /// wait without limit. A temp table made by the bulk-insert methods is visible to the
        /// procedure only when both run on this connection.
        /// </summary>
        public void InsertTableContentsFromTempTable(Int64 iTBID, string strStoreProcedure, string strTempTable, 
                                                        int iTimeOut, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertTableContentsFromTempTable: SQL connection not available.");
            }

            try
            {
                // The procedure name comes straight from the caller, so every procedure used this
                // way must accept exactly these four parameter names.
                SqlCommand SPCommand = new SqlCommand(strStoreProcedure,
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = iTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@TempTable", SqlDbType.VarChar);
                SqlParameter param3 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param4 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = strTempTable;
                param3.Value = currentDT;
                param4.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// This overload sends only the trial balance id, time and bin to the conversion procedure,
        /// with the 600-second conversion timeout.
        /// </summary>
        public void InsertPriorPeriod(Int64 iTBID, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertPriorPeriod: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                      "dbo.USP_TB_Admin_ConvPriorPeriodIns",
                                                       this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param3 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = currentDT;
                param3.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Adds one prior period with its number, name and abbreviation, using a different
        /// procedure from the overload above. No CommandTimeout is set, so the 30-second default
        /// applies. PriorPeriodNo goes out as SmallInt, so a value outside -32768..32767 fails when
        /// the command executes.
        /// </summary>
        public void InsertPriorPeriod(Int64 iTBID, int PriorPeriodNo, string Name, string Abbreviation, 
                                         DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertPriorPeriod: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                      "dbo.USP_TB_Admin_PriorPeriodIns",
                                                       this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@PriorPeriodNo", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@Name", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@Abbreviation", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param6 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = PriorPeriodNo;
                param3.Value = Name;
                param4.Value = Abbreviation;
                param5.Value = currentDT;
                param6.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Inserts one account class into bin strLocalBin. iAccountTypeID -1 means the class has no
        /// account type; any other value is sent as a SmallInt.
        /// </summary>
        public void InsertAccountClass(Int64 iTBID, int iAccountClassID, int iAccountTypeID, string strAbbrev, 
                                        string strDescription, int iSequence, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertAccountClass: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvAccountClassIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@AccountClassIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@AccountTypeIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@Abbreviation", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@Sequence", SqlDbType.SmallInt);
                SqlParameter param7 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param8 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = iAccountClassID;
                // The -1 sentinel maps to SQL NULL: for example -1 stores NULL and 4 stores 4.
                if (iAccountTypeID == -1)
                {
                    param3.Value = DBNull.Value;
                }
                else
                {
                    param3.Value = iAccountTypeID;
                }
                param4.Value = strAbbrev;
                param5.Value = strDescription;
                param6.Value = iSequence;
                param7.Value = currentDT;
                param8.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one account type with its id, name and description. GetAccountType later finds
        /// it by name; the id is sent as SmallInt.
        /// </summary>
        public void InsertAccountType(Int64 iTBID, int iAccountTypeID, string strName, string strDesc, 
                                        DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertAccountType: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvAccountTypeIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@AccountTypeIntID", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@Name", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param6 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = iAccountTypeID;
                param3.Value = strName;
                param4.Value = strDesc;
                param5.Value = currentDT;
                param6.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Sends only the trial balance id, time and bin; the procedure itself supplies the rows.
        /// </summary>
        public void InsertAccountTypeDefaultContents(Int64 iTBID, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertAccountTypeDefaultContents: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvAccountTypeDefaultIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param3 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = currentDT;
                param3.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        public void InsertGroupingList(Int64 iTBID, int iGroupingList, string GrpName, int iTax, int iVendorTypeID, 
                                            string strSelected, int iSequence, int iM3Status, string strBNoDelete, int iYear,
                                            DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertGroupingList: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvGroupingListIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@GroupingListIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@VendorTypeIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@Name", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@TaxEntityNumber", SqlDbType.SmallInt);
                // Char flag parameters without a size take their length from the value that is
                // passed.
                SqlParameter param6 = SPCommand.Parameters.Add("@SelectedGroupingListFlg", SqlDbType.Char);
                SqlParameter param7 = SPCommand.Parameters.Add("@Sequence", SqlDbType.Int);
                SqlParameter param8 = SPCommand.Parameters.Add("@M3IntStatus", SqlDbType.Int);
                SqlParameter param9 = SPCommand.Parameters.Add("@DoNotDeleteFlg", SqlDbType.Char);
                SqlParameter param10 = SPCommand.Parameters.Add("@iYear", SqlDbType.Int);
                SqlParameter param11 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param12 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = iGroupingList;
                // iVendorTypeID -1 is the sentinel for SQL NULL; any other value goes out as a
                // SmallInt.
                if (iVendorTypeID == -1)
                {
                    param3.Value = DBNull.Value;
                }
                else
                {
                    param3.Value = iVendorTypeID;
                }
                param4.Value = GrpName;
                param5.Value = iTax;
                param6.Value = strSelected;
                param7.Value = iSequence;
                param8.Value = iM3Status;
                param9.Value = strBNoDelete;
                param10.Value = iYear;
                param11.Value = currentDT;
                param12.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Links one account to one grouping in trial balance iTBID. CheckMapAccountGrouping counts
        /// existing links, but nothing here calls it before inserting.
        /// </summary>
        public void InsertMapAccountGrouping(Int64 iTBID, int iGroupingID, int iAccountID, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertMapAccountGrouping: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvMapAccountGroupingIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@GroupingIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@AccountIntID", SqlDbType.Int);
                SqlParameter param4 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param5 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = iGroupingID;
                param3.Value = iAccountID;
                param4.Value = currentDT;
                param5.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Hands two temp table names, the balance table and the columns table, to the balance
        /// conversion procedure, along with the bin and the admin database name. Empty temp-table
        /// or bin names are refused before any SQL runs.
        /// </summary>
        public void InsertBalance(Int64 iTBID, string strTempBalanceTable, string strTempColumnsTable, 
                                    DateTime currentDT, string strLocalBin)
        {
            if (string.IsNullOrEmpty(strTempBalanceTable)
                ||string.IsNullOrEmpty(strTempColumnsTable)
                ||string.IsNullOrEmpty(strLocalBin))
            {
                throw new Exception("ERROR InsertBalance: null or empty string provided for required string parameters.");
            }

            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertBalance: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvBalanceIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@TempBalanceTable", SqlDbType.VarChar);
                SqlParameter param3 = SPCommand.Parameters.Add("@TempColumnsTable", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@LastChangedDtTm", SqlDbType.DateTime);
                SqlParameter param5 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@AdminName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = strTempBalanceTable;
                param3.Value = strTempColumnsTable;
                param4.Value = currentDT;
                param5.Value = strLocalBin;
                // DatabaseName is the admin database chosen in the constructor, TB_LocalAdmin or
                // TB_CentralAdmin.
                param6.Value = this.DatabaseName;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Takes the same arguments as InsertBalance but calls the consolidated-balance procedure.
        /// It has no string checks, and failures come back wrapped in a new Exception instead of
        /// being traced and rethrown.
        /// </summary>
        public void InsertConsolidatedBalance(Int64 iTBID, string strTempBalanceTable, string strTempColumnsTable, 
                                                    DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertConsolidatedBalance: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvConsolidatedBalanceIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@TempBalanceTable", SqlDbType.VarChar);
                SqlParameter param3 = SPCommand.Parameters.Add("@TempColumnsTable", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@LastChangedDtTm", SqlDbType.DateTime);
                SqlParameter param5 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@AdminName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = strTempBalanceTable;
                param3.Value = strTempColumnsTable;
                param4.Value = currentDT;
                param5.Value = strLocalBin;
                param6.Value = this.DatabaseName;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR InsertConsolidatedBalance: " + ex.Message);
            }
        }
        /// <summary>
        /// Inserts one balance-type/period mapping. ReferencedMappingIntID and PriorPeriodNo both
        /// use -1 for NULL. Example: mapping 12, reference -1 and PriorPeriodNo 1 stores mapping 12
        /// with a NULL reference and prior period 1. The id fields are SmallInt parameters.
        /// </summary>
        public void InsertBalanceTypePeriodMapping(Int64 iTBID, int BalanceTypePeriodMappingIntID, int ReferencedMappingIntID, 
                                                        int BalanceTypeIntID, string Description, string Abbreviation, 
                                                        string Formula, int PriorPeriodNo, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertBalanceTypePeriodMapping: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvBalanceTypePeriodMappingIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@BalanceTypePeriodMappingIntID", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@ReferencedMappingIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@BalanceTypeIntID", SqlDbType.SmallInt);
                SqlParameter param5 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@Abbreviation", SqlDbType.VarChar);
                SqlParameter param7 = SPCommand.Parameters.Add("@Formula", SqlDbType.VarChar);
                SqlParameter param8 = SPCommand.Parameters.Add("@PriorPeriodNo", SqlDbType.SmallInt);
                SqlParameter param9 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param10 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = BalanceTypePeriodMappingIntID;
                if (ReferencedMappingIntID == -1)
                {
                    param3.Value = DBNull.Value;
                }
                else
                {
                    param3.Value = ReferencedMappingIntID;
                }
                param4.Value = BalanceTypeIntID;
                param5.Value = Description;
                param6.Value = Abbreviation;
                param7.Value = Formula;
                // Checked separately from the reference above, so either value can be NULL on its
                // own.
                if (PriorPeriodNo == -1)
                {
                    param8.Value = DBNull.Value;
                }
                else
                {
                    param8.Value = PriorPeriodNo;
                }
                param9.Value = currentDT;
                param10.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one lead-sheet report format. It uses the same mapping fields and -1 sentinels
        /// as InsertBalanceTypePeriodMapping, plus sequence, format and report list ids, and the
        /// DoNotDelete, Blocked and ShowDetail flags sent as varchar.
        /// </summary>
        public void InsertRptLeadSheetFormat(Int64 iTBID, int BalanceTypePeriodMappingIntID, int ReferencedMappingIntID, 
                                                int BalanceTypeIntID, int PriorPeriodNo, string Description, string Abbreviation, 
                                                string Formula, int Sequence, string DoNotDeleteFlg, int FormatIntID, 
                                                string BlockedFlg, int ReportListIntID, string ShowDetailFlg, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertRptLeadSheetFormat: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvRptLeadSheetFormatIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@BalanceTypePeriodMappingIntID", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@ReferencedMappingIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@BalanceTypeIntID", SqlDbType.SmallInt);
                SqlParameter param5 = SPCommand.Parameters.Add("@PriorPeriodNo", SqlDbType.SmallInt);
                SqlParameter param6 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param7 = SPCommand.Parameters.Add("@Abbreviation", SqlDbType.VarChar);
                SqlParameter param8 = SPCommand.Parameters.Add("@Formula", SqlDbType.VarChar);
                SqlParameter param9 = SPCommand.Parameters.Add("@Sequence", SqlDbType.Int);
                SqlParameter param10 = SPCommand.Parameters.Add("@DoNotDeleteFlg", SqlDbType.VarChar);
                SqlParameter param11 = SPCommand.Parameters.Add("@FormatIntID", SqlDbType.SmallInt);
                SqlParameter param12 = SPCommand.Parameters.Add("@BlockedFlg", SqlDbType.VarChar);
                SqlParameter param13 = SPCommand.Parameters.Add("@ReportListIntID", SqlDbType.Int);
                SqlParameter param14 = SPCommand.Parameters.Add("@ShowDetailFlg", SqlDbType.VarChar);
                SqlParameter param15 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param16 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = BalanceTypePeriodMappingIntID;
                // -1 maps to NULL for both the referenced mapping here and the prior period just
                // below.
                if (ReferencedMappingIntID == -1)
                {
                    param3.Value = DBNull.Value;
                }
                else
                {
                    param3.Value = ReferencedMappingIntID;
                }
                param4.Value = BalanceTypeIntID;
                if (PriorPeriodNo == -1)
                {
                    param5.Value = DBNull.Value;
                }
                else
                {
                    param5.Value = PriorPeriodNo;
                }
                param6.Value = Description;
                param7.Value = Abbreviation;
                param8.Value = Formula;
                param9.Value = Sequence;
                param10.Value = DoNotDeleteFlg;
                param11.Value = FormatIntID;
                param12.Value = BlockedFlg;
                param13.Value = ReportListIntID;
                param14.Value = ShowDetailFlg;
                param15.Value = currentDT;
                param16.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts one named link formula. The formula text is passed through as varchar, so
        /// nothing here checks its content.
        /// </summary>
        public void InsertTrialBalanceLinkFormula(Int64 iTBID, int FormulaIntID, string Name, string Description, 
                                                    string Formula, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertTrialBalanceLinkFormula: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvTrialBalanceLinkFormulaIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@FormulaIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@Name", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@Formula", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param7 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = FormulaIntID;
                param3.Value = Name;
                param4.Value = Description;
                param5.Value = Formula;
                param6.Value = currentDT;
                param7.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        public void InsertTrialBalanceType(Int64 iTBID, int iType)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertTrialBalanceType: SQL connection not available.");
            }

            try
            {
                // The exception thrown here is caught by this method's own catch, traced, and
                // rethrown to the caller.
                if (!this.IsValidTrialBalanceType(iType))
                {
                    throw new Exception("Cannot insert invalid TrialBalanceType (" + Convert.ToString(iType) + ") into SQL database. ");
                }

                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvTrialBalanceTypeIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@i_iTrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@i_iTrialBalanceTypeIntID", SqlDbType.Int);
                param1.Value = iTBID;
                param2.Value = iType;
                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one write-up journal type. DefaultTransactionDt has no NULL sentinel, so a value
        /// that SQL datetime cannot hold, such as DateTime.MinValue, fails when the command
        /// executes.
        /// </summary>
        public void InsertWriteUpJournalType(Int64 iTBID, int WriteUpJournalTypeIntID, string Abbreviation, string Name, 
                                                string UsedPrevDtAsDefaultFlg, DateTime DefaultTransactionDt, 
                                                int ReferenceIntNo, string RepeatPrevAccountNoFlg, string RepeatPrevAccountDescriptionFlg, 
                                                DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertWriteUpJournalType: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvWriteUpJournalTypeIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@WriteUpJournalTypeIntID", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@Abbreviation", SqlDbType.VarChar);
                SqlParameter param4 = SPCommand.Parameters.Add("@Name", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@UsedPrevDtAsDefaultFlg", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@DefaultTransactionDt", SqlDbType.DateTime);
                SqlParameter param7 = SPCommand.Parameters.Add("@ReferenceIntNo", SqlDbType.Int);
                SqlParameter param8 = SPCommand.Parameters.Add("@RepeatPrevAccountNoFlg", SqlDbType.VarChar);
                SqlParameter param9 = SPCommand.Parameters.Add("@RepeatPrevAccountDescriptionFlg", SqlDbType.VarChar);
                SqlParameter param10 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param11 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = WriteUpJournalTypeIntID;
                param3.Value = Abbreviation;
                param4.Value = Name;
                param5.Value = UsedPrevDtAsDefaultFlg;
                param6.Value = DefaultTransactionDt;
                param7.Value = ReferenceIntNo;
                param8.Value = RepeatPrevAccountNoFlg;
                param9.Value = RepeatPrevAccountDescriptionFlg;
                param10.Value = currentDT;
                param11.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts the column at position Sequence of view ViewIntID, showing mapping
        /// BalanceTypePeriodMappingIntID; all three go out as SmallInt. GetViewColumnsNoConsolidate
        /// reads these rows back.
        /// </summary>
        public void InsertViewColumns(Int64 iTBID, int ViewIntID, int BalanceTypePeriodMappingIntID, int Sequence, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertViewColumns: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvViewColumnsIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@ViewIntID", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@BalanceTypePeriodMappingIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@Sequence", SqlDbType.SmallInt);
                SqlParameter param5 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param6 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = ViewIntID;
                param3.Value = BalanceTypePeriodMappingIntID;
                param4.Value = Sequence;
                param5.Value = currentDT;
                param6.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one work-paper reference for an account. Type is sent as SmallInt, and YearEndDt
        /// always carries a value.
        /// </summary>
        public void InsertWorkPaperReferenceText(Int64 iTBID, int AccountIntID, int LocationIntID, string Note, 
                                                        string WorkPaperReferenceName, string WorkPaperReferenceIndex, 
                                                        string ScreenTip, int Type, DateTime YearEndDt, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertWorkPaperReferenceText: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvWorkPaperReferenceTextIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@AccountIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@BalanceTypePeriodMappingIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@Note", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@WorkPaperReferenceName", SqlDbType.VarChar);
                SqlParameter param6 = SPCommand.Parameters.Add("@WorkPaperReferenceIndex", SqlDbType.VarChar);
                SqlParameter param7 = SPCommand.Parameters.Add("@ScreenTip", SqlDbType.VarChar);
                SqlParameter param8 = SPCommand.Parameters.Add("@Type", SqlDbType.SmallInt);
                SqlParameter param9 = SPCommand.Parameters.Add("@YearEndDt", SqlDbType.DateTime);
                SqlParameter param10 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param11 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = AccountIntID;
                // The LocationIntID argument is the value that fills
                // @BalanceTypePeriodMappingIntID.
                param3.Value = LocationIntID;
                param4.Value = Note;
                param5.Value = WorkPaperReferenceName;
                param6.Value = WorkPaperReferenceIndex;
                param7.Value = ScreenTip;
                param8.Value = Type;
                param9.Value = YearEndDt;
                param10.Value = currentDT;
                param11.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one write-up journal entry line. Amount is a double sent as SQL money, which
        /// keeps at most four decimal places.
        /// </summary>
        public void InsertWriteUpJournalEntry(Int64 iTBID, int JournalEntryIntID, int WriteUpJournalTypeIntID, 
                                                    string JournalEntryCharNo, int AccountIntID, string Description, 
                                                    DateTime TransactionDt, double Amount, string WorkpaperReference, 
                                                    DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertWriteUpJournalEntry: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvWriteUpJournalEntryIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@JournalEntryIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@WriteUpJournalTypeIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@JournalEntryCharNo", SqlDbType.VarChar);
                SqlParameter param5 = SPCommand.Parameters.Add("@AccountIntID", SqlDbType.Int);
                SqlParameter param6 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param7 = SPCommand.Parameters.Add("@TransactionDt", SqlDbType.DateTime);
                SqlParameter param8 = SPCommand.Parameters.Add("@Amount", SqlDbType.Money);
                SqlParameter param9 = SPCommand.Parameters.Add("@WorkpaperReference", SqlDbType.VarChar);
                SqlParameter param10 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param11 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = JournalEntryIntID;
                param3.Value = WriteUpJournalTypeIntID;
                param4.Value = JournalEntryCharNo;
                param5.Value = AccountIntID;
                param6.Value = Description;
                param7.Value = TransactionDt;
                param8.Value = Amount;
                param9.Value = WorkpaperReference;
                param10.Value = currentDT;
                param11.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one consolidation link to a subsidiary document. The four mapping, level, count
        /// and rounding values are sent as SmallInt.
        /// </summary>
        public void InsertConsolidation(Int64 iTBID, string SubsidiaryDocGuid, int SubsidiaryBalanceTypePeriodMappingIntID, 
                                                int SubsidiaryGroupingListIntID, int ConsolidateBalanceTypePeriodMappingIntID, 
                                                int ConsolidationLevel, string UseNameInThisTrialBalanceFlg, int NoOfPriorPeriodToImport, 
                                                int Sequence, int RoundToNearestDigit, 
                                                DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertConsolidation: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvConsolidationIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@SubsidiaryDocGuid", SqlDbType.UniqueIdentifier);
                SqlParameter param3 = SPCommand.Parameters.Add("@SubsidiaryBalanceTypePeriodMappingIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@SubsidiaryGroupingListIntID", SqlDbType.Int);
                SqlParameter param5 = SPCommand.Parameters.Add("@ConsolidateBalanceTypePeriodMappingIntID", SqlDbType.SmallInt);
                SqlParameter param6 = SPCommand.Parameters.Add("@ConsolidationLevel", SqlDbType.SmallInt);
                SqlParameter param7 = SPCommand.Parameters.Add("@UseNameInThisTrialBalanceFlg", SqlDbType.VarChar);
                SqlParameter param8 = SPCommand.Parameters.Add("@NoOfPriorPeriodToImport", SqlDbType.SmallInt);
                SqlParameter param9 = SPCommand.Parameters.Add("@Sequence", SqlDbType.SmallInt);
                SqlParameter param10 = SPCommand.Parameters.Add("@RoundToNearestDigit", SqlDbType.SmallInt);
                SqlParameter param11 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param12 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                // new Guid throws for null or malformed text before the procedure runs; the catch
                // traces that error and rethrows it.
                param2.Value = new Guid(SubsidiaryDocGuid);
                param3.Value = SubsidiaryBalanceTypePeriodMappingIntID;
                param4.Value = SubsidiaryGroupingListIntID;
                param5.Value = ConsolidateBalanceTypePeriodMappingIntID;
                param6.Value = ConsolidationLevel;
                param7.Value = UseNameInThisTrialBalanceFlg;
                param8.Value = NoOfPriorPeriodToImport;
                param9.Value = Sequence;
                param10.Value = RoundToNearestDigit;
                param11.Value = currentDT;
                param12.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Inserts one write-up journal setting. The int arguments ReferenceNo and
        /// AccountNoDescription are sent as SmallInt, so they must fit its range.
        /// </summary>
        public void InsertWriteUpJournalSetting(Int64 iTBID, int WriteUpJournalTypeIntID, int DateTypeIntID, 
                                                        DateTime TranDtTm, int ReferenceNo, int AccountNoDescription, 
                                                        DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertWriteUpJournalSetting: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvWriteUpJournalSettingIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@WriteUpJournalTypeIntID", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@DateTypeIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@TranDtTm", SqlDbType.DateTime);
                SqlParameter param5 = SPCommand.Parameters.Add("@ReferenceNo", SqlDbType.SmallInt);
                SqlParameter param6 = SPCommand.Parameters.Add("@AccountNoDescription", SqlDbType.SmallInt);
                SqlParameter param7 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param8 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = WriteUpJournalTypeIntID;
                param3.Value = DateTypeIntID;
                param4.Value = TranDtTm;
                param5.Value = ReferenceNo;
                param6.Value = AccountNoDescription;
                param7.Value = currentDT;
                param8.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one journal entry detail line. Debit and Credit are doubles sent as money;
        /// iM3Type goes out as SmallInt.
        /// </summary>
        public void InsertJournalEntryDetail(Int64 iTBID, int JournalEntryDetailIntID, int JournalEntryIntID, int AccountIntID, 
                                                    double Debit, double Credit, int iM3Type, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertJournalEntryDetail: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvJournalEntryDetailIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@JournalEntryDetailIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@JournalEntryIntID", SqlDbType.Int);
                SqlParameter param4 = SPCommand.Parameters.Add("@AccountIntID", SqlDbType.Int);
                SqlParameter param5 = SPCommand.Parameters.Add("@Debit", SqlDbType.Money);
                SqlParameter param6 = SPCommand.Parameters.Add("@Credit", SqlDbType.Money);
                SqlParameter param7 = SPCommand.Parameters.Add("@iM3Type", SqlDbType.SmallInt);
                SqlParameter param8 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param9 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = JournalEntryDetailIntID;
                param3.Value = JournalEntryIntID;
                param4.Value = AccountIntID;
                param5.Value = Debit;
                param6.Value = Credit;
                param7.Value = iM3Type;
                param8.Value = currentDT;
                param9.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Inserts one journal entry header. The three rollforward flags are sent as Char
        /// parameters.
        /// </summary>
        public void InsertJournalEntryHeader(Int64 iTBID, int JournalEntryIntID, int PeriodTypeIntID, 
                                                int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, 
                                                string WorkpaperReference, string RecurringOnRollforwardFlg, 
                                                string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, 
                                                DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertJournalEntryHeader: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "dbo.USP_TB_Admin_ConvJournalEntryHeaderIns",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@JournalEntryIntID", SqlDbType.Int);
                SqlParameter param3 = SPCommand.Parameters.Add("@PeriodTypeIntID", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@JournalEntryTypeIntID", SqlDbType.Int);
                SqlParameter param5 = SPCommand.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                SqlParameter param6 = SPCommand.Parameters.Add("@JournalEntryNo", SqlDbType.Int);
                SqlParameter param7 = SPCommand.Parameters.Add("@Description", SqlDbType.VarChar);
                SqlParameter param8 = SPCommand.Parameters.Add("@WorkpaperReference", SqlDbType.VarChar);
                SqlParameter param9 = SPCommand.Parameters.Add("@RecurringOnRollforwardFlg", SqlDbType.Char);
                SqlParameter param10 = SPCommand.Parameters.Add("@ReversingOnRollforwardFlg", SqlDbType.Char);
                SqlParameter param11 = SPCommand.Parameters.Add("@EmptyRecurringOnRollForwardFlg", SqlDbType.Char);
                SqlParameter param12 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param13 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);

                param1.Value = iTBID;
                param2.Value = JournalEntryIntID;
                param3.Value = PeriodTypeIntID;
                param4.Value = JournalEntryTypeIntID;
                param5.Value = PeriodIntNo;
                param6.Value = JournalEntryNo;
                param7.Value = Description;
                param8.Value = WorkpaperReference;
                param9.Value = RecurringOnRollforwardFlg;
                param10.Value = ReversingOnRollforwardFlg;
                param11.Value = EmptyRecurringOnRollForwardFlg;
                param12.Value = currentDT;
                param13.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Adds one period with its number and prior-period number. It uses the 30-second default
        /// timeout rather than the conversion timeout. GetPeriodNo and GetPeriodIntNo read these
        /// rows.
        /// </summary>
        public void InsertPeriod(Int64 iTBID, int PeriodIntNo, int PriorPeriodNo, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertPeriod: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                      "dbo.USP_TB_Admin_PeriodIns",
                                                       this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                SqlParameter param3 = SPCommand.Parameters.Add("@PriorPeriodNo", SqlDbType.SmallInt);
                SqlParameter param4 = SPCommand.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter param5 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = PeriodIntNo;
                param3.Value = PriorPeriodNo;
                param4.Value = currentDT;
                param5.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Chooses the procedure by name: "USP_TB_Admin_Conv" + strTable + "InsSET", so strTable
        /// "Account" calls USP_TB_Admin_ConvAccountInsSET. The name has no schema prefix and
        /// resolves through the default schema. A strTable with no matching procedure fails when
        /// the command executes.
        /// </summary>
        public void InsertSET_TempTable(string strTable, Int64 iTBID, string strTempTable, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertSET_TempTable: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "USP_TB_Admin_Conv" + strTable + "InsSET",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@TempTable", SqlDbType.VarChar);
                SqlParameter param3 = SPCommand.Parameters.Add("@LastChangedDtTm", SqlDbType.DateTime);
                SqlParameter param4 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = strTempTable;
                param3.Value = currentDT;
                param4.Value = strLocalBin;
                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Fixed-name counterpart of InsertSET_TempTable for periods, without a temp table
        /// argument.
        /// </summary>
        public void InsertSET_Period(Int64 iTBID, DateTime currentDT, string strLocalBin)
        {
            if (this.m_Connection == null)
            {
                throw new NullReferenceException("ERROR InsertSET_Period: SQL connection not available.");
            }

            try
            {
                SqlCommand SPCommand = new SqlCommand(
                                                        "USP_TB_Admin_ConvPeriodInsSET",
                                                        this.m_Connection);
                if (this.m_pTransaction != null)
                {
                    SPCommand.Transaction = this.m_pTransaction;
                }
                SPCommand.CommandTimeout = m_iDefaultConvSQLTimeOut;
                SPCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter param1 = SPCommand.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter param2 = SPCommand.Parameters.Add("@LastChangedDtTm", SqlDbType.DateTime);
                SqlParameter param3 = SPCommand.Parameters.Add("@BinName", SqlDbType.VarChar);
                param1.Value = iTBID;
                param2.Value = currentDT;
                param3.Value = strLocalBin;

                SPCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}

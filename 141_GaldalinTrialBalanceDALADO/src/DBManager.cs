/*
 * Wraps one ADO.NET connection, created through DBFactory from a provider type and a connection
 * string, and runs the trial-balance data calls against it: lookups and lists of fund types,
 * subtypes, funds, accounts and balances, plus inserts, updates and deletes through stored
 * procedures. SetAttribute has to run first, because every reader and command attaches to the
 * shared dbConnection through the Connection property. Reads fill a DataTable or DataSet through a
 * DbDataAdapter. Writes either bind SqlParameter objects or build an exec text from the IDs and
 * quoted strings. Some writes close the shared connection when they finish and others leave it
 * open, so each later call checks the state and opens it again when needed; result tables can also
 * be turned into client-side ADODB recordsets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ADODB;
using System.Reflection;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;


namespace Galdalin.TrialBalance.DAL.ADO

{
    /// <summary>
    /// Holds one DbConnection at a time and implements IDisposable so a using block can release it;
    /// the disposed flag turns a second Dispose call into a no-op.
    /// </summary>
    public class DBManager : IDisposable
    {
        #region Fields

        /// <summary>
        /// Provider kind passed to DBFactory for every connection, command and adapter built here.
        /// SetAttribute sets it and DBProvider reads it. Because the field is public, writing to it
        /// directly changes later factory calls without replacing the existing connection.
        /// </summary>
        public DataProviderType dataProviderType;

        /// <summary>
        /// The shared connection used by every query and command. It is null before SetAttribute
        /// and after Close or Dispose, and in that state Open and every method that checks
        /// Connection.State throws NullReferenceException.
        /// </summary>
        public DbConnection dbConnection;

        /// <summary>
        /// Set once Dispose(bool) has released the connection, so that a repeated Dispose does not
        /// touch it again.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Connection string last passed to SetAttribute and exposed through ConnectionString. The
        /// same text is also assigned to the connection itself, which is what queries actually use.
        /// </summary>
        public string strConnectionString;

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the shared connection as it stands, which is whatever the last SetAttribute,
        /// Close or Dispose left there; every reader and command in this class attaches to it.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // The catch only rethrows with throw;, which keeps the original stack trace, so
                // callers see exactly the exception they would see without the try; the same
                // wrapper surrounds most members below.
                try
                {
                    return dbConnection;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the string stored by SetAttribute, or null if SetAttribute has not been called.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                try
                {
                    return strConnectionString;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the provider type that DBFactory uses to build the adapters and commands in this
        /// class.
        /// </summary>
        public DataProviderType DBProvider
        {
            get
            {
                try
                {
                    return dataProviderType;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Public dispose entry point: runs the cleanup with true, then tells the runtime to skip
        /// finalization for this object.
        /// </summary>
        public void Dispose()

        {
            try
            {
                Dispose(true);

                // Reached only when Dispose(true) returns normally, so finalization is suppressed
                // only after the connection has been released.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Releases the connection once. The bool argument is never read, so the same cleanup runs
        /// whichever value is passed; an override should call this method so the connection still
        /// gets disposed.
        /// </summary>
        protected virtual void Dispose(bool bIgnored)

        {
            try
            {
                // Later calls skip everything, which makes disposing twice harmless.
                if (!this.m_bDisposed)

                {
                    // Clean up DB connection

                    if (this.dbConnection != null)

                    {
                        this.dbConnection.Dispose();

                        // Clearing the field makes Connection return null afterwards instead of a
                        // disposed object.
                        this.dbConnection = null;
                    }

                    // The flag is set only after the connection is gone. If disposing the
                    // connection throws, the flag stays false and a later call tries again.
                    m_bDisposed = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Binds the instance to a provider and a connection string. In order, it disposes any
        /// current connection, stores both values, gets a fresh connection from DBFactory for the
        /// provider and assigns the string to it. The new connection is not opened here; Open or
        /// the first command does that.
        /// </summary>
        public void SetAttribute(DataProviderType providerType, string connectionString)
        {
            try
            {
                //Dispose database connection first

                if (dbConnection != null)

                {
                    // The old connection is disposed before the field is overwritten; otherwise
                    // replacing the reference would leave it undisposed.
                    dbConnection.Dispose();

                    dbConnection = null;
                }

                strConnectionString = connectionString;

                dataProviderType = providerType;

                // Uses the provider argument rather than the field, although both hold the same
                // value after the previous line.
                dbConnection = DBFactory.GetConnection(providerType);

                // Assigned while the fresh connection is still closed, since ADO.NET connections
                // accept a ConnectionString change only when closed.
                dbConnection.ConnectionString = connectionString;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards to SetAttribute with the same arguments. Inside this method the parameter hides
        /// the dataProviderType field.
        /// </summary>
        public void SetAttributeRtn(DataProviderType dataProviderType, string connectionString)
        {
            try
            {
                SetAttribute(dataProviderType, connectionString);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the shared connection unless it is already open. SetAttribute must have run first;
        /// otherwise dbConnection is null and the state check throws NullReferenceException.
        /// </summary>
        public void Open()
        {
            try
            {
                // The state check means Open can be called repeatedly, because opening an already
                // open ADO.NET connection throws InvalidOperationException.
                if (dbConnection.State != System.Data.ConnectionState.Open)
                {
                    dbConnection.Open();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards to Open and does nothing else.
        /// </summary>
        public void OpenRtn()
        {
            try
            {
                Open();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Closes the shared connection, disposes it and clears the field, so SetAttribute is
        /// needed again before Open can work. With no connection it returns without doing anything.
        /// </summary>
        public void Close()
        {
            try
            {
                if (dbConnection == null)
                    return;

                // Close is skipped for a connection that is already closed; Dispose follows in
                // both cases.
                if (dbConnection.State != System.Data.ConnectionState.Closed)
                {
                    dbConnection.Close();
                }

                dbConnection.Dispose();
                // The command helpers below only call Close on the connection and keep it for
                // reuse, whereas this drops it entirely.
                dbConnection = null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards to Close and does nothing else.
        /// </summary>
        public void CloseRtn()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a text query and returns every result set in a new DataSet, one DataTable per
        /// result set. Fill opens a closed connection itself and returns it to its earlier state,
        /// so Open is not needed first. Errors go to GaldalinTrace.WriteException and are then
        /// rethrown.
        /// </summary>
        internal DataSet GetDataSet(string sqlString)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        // The command comes from DBFactory for the current provider. CommandType
                        // keeps its default, which for ADO.NET commands is Text.
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandText = sqlString;
                        // Attaches through the property, so if the connection is null, Fill
                        // throws.
                        da.SelectCommand.Connection = this.Connection;

                        DataSet ds = new DataSet();

                        // Example: the text "SELECT 1; SELECT 2" fills ds.Tables[0] and
                        // ds.Tables[1].
                        da.Fill(ds);

                        return ds;
                    }

                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as GetDataSet, but fills a single DataTable. When the query returns several
        /// result sets, only the first fills the table. FindFund, FindFundType, GetTBIntID,
        /// GetBalanceAmount, GetTBType and the other text queries below read through this method.
        /// </summary>
        public DataTable GetDataTable(string sqlString)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandText = sqlString;
                        da.SelectCommand.Connection = this.Connection;

                        DataTable dt = new DataTable();

                        da.Fill(dt);

                        return dt;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the single-argument GetDataTable, except that CommandTimeout, in seconds, is set
        /// before Fill. In ADO.NET a value of 0 means no limit and a negative value makes the
        /// setter throw ArgumentException.
        /// </summary>
        public DataTable GetDataTable(string sqlString, int timeOut)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandText = sqlString;
                        da.SelectCommand.Connection = this.Connection;
                        // Set on this command rather than on the connection, so it applies to this
                        // query only.
                        da.SelectCommand.CommandTimeout = timeOut;

                        DataTable dt = new DataTable();

                        da.Fill(dt);

                        return dt;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up a fund type by trial balance ID and index text. Returns the FundTypeIntID of
        /// the first matching row, or -1 when no row matches.
        /// </summary>
        public int FindFundType(long tbID, string fundTypeIndex, string fundTypeName)
        {

            try
            {

                DataTable dt = new DataTable();

                // The index goes in as a quoted literal: null becomes an empty string and each
                // apostrophe is doubled, so A'B is sent as 'A''B'. tbID is a long, so its text
                // holds only digits and an optional minus sign.
                string sqlCommand = "SELECT * FROM FundType WHERE TrialBalanceIntID = " + tbID.ToString()

                                                 + " AND FundTypeIndex = '" + (fundTypeIndex ?? string.Empty).Replace("'", "''") + "'";

                // Replaces the empty DataTable created above with the query result.
                dt = GetDataTable(sqlCommand);

                // With several matches the first row wins, in whatever order the database returns
                // them, since the query has no ORDER BY. The cast needs FundTypeIntID to come back
                // as a 32-bit integer; any other type throws InvalidCastException.
                if (dt.Rows.Count == 0)
                    return -1;
                else
                    return (int)dt.Rows[0]["FundTypeIntID"];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same lookup against FundSubType by FundSubTypeIndex. Returns FundSubTypeIntID, or -1
        /// when nothing matches.
        /// </summary>
        public int FindFundSubType(long tbID, string fundSubTypeIndex, string fundSubTypeName)
        {

            try
            {

                DataTable dt = new DataTable();

                // A null index matches an empty string, and apostrophes are doubled as in
                // FindFundType.
                string sqlCommand = "SELECT * FROM FundSubType WHERE TrialBalanceIntID = " + tbID.ToString()

                                                 + " AND FundSubTypeIndex = '" + (fundSubTypeIndex ?? string.Empty).Replace("'", "''") + "'";

                dt = GetDataTable(sqlCommand);

                if (dt.Rows.Count == 0)
                    return -1;
                else
                    return (int)dt.Rows[0]["FundSubTypeIntID"];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern against Fund. The index text is matched against the FundCharID column, and
        /// FundIntID is returned, or -1 when nothing matches.
        /// </summary>
        public int FindFund(long tbID, string fundIndex, string fundName)
        {

            try
            {

                DataTable dt = new DataTable();

                // fundIndex is compared with FundCharID, the column that InsertFundSP fills from
                // its fundSubTypeIndex argument.
                string sqlCommand = "SELECT * FROM Fund WHERE TrialBalanceIntID = " + tbID.ToString()

                                                 + " AND FundCharID = '" + (fundIndex ?? string.Empty).Replace("'", "''") + "'";

                dt = GetDataTable(sqlCommand);

                if (dt.Rows.Count == 0)
                    return -1;
                else
                    return (int)dt.Rows[0]["FundIntID"];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure with the trial balance ID and a segment type code as parameters
        /// and returns its first result set. GetFundMaskByTBID calls it.
        /// </summary>
        internal DataTable GetMaskDataTableSPByTBID(string spName, long tbID, string maskType)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        // With StoredProcedure type, CommandText is sent as a procedure name and
                        // the parameter values travel separately, not inside the text.
                        da.SelectCommand.CommandType = CommandType.StoredProcedure;
                        da.SelectCommand.CommandText = spName;
                        da.SelectCommand.Connection = this.Connection;

                        // SqlParameter objects are added to the generic command's collection, so
                        // this path needs DBFactory to return a SqlClient command; another
                        // provider's collection would reject them.
                        SqlParameter ntbID = new SqlParameter("i_iTrialBalanceIntID", SqlDbType.BigInt);
                        ntbID.Value = tbID;
                        da.SelectCommand.Parameters.Add(ntbID);


                        SqlParameter ntypeMask = new SqlParameter("i_cAccountSegmentTypeCd  ", SqlDbType.VarChar);
                        ntypeMask.Value = maskType;
                        da.SelectCommand.Parameters.Add(ntypeMask);

                        DataTable dt = new DataTable();

                        da.Fill(dt);

                        return dt;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }

            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure whose only parameter is the trial balance ID and returns the
        /// first result set. GetFundTypesByTBID, GetFundSubTypesByTBID, GetFundsByTBID,
        /// GetGroupingLists and GetPriorPeriods share it.
        /// </summary>
        internal DataTable GetDataTableSPByTBID(string spName, long tbID)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandType = CommandType.StoredProcedure;
                        da.SelectCommand.CommandText = spName;
                        da.SelectCommand.Connection = this.Connection;

                        // BigInt matches the long tbID, so values beyond the Int32 range are
                        // passed without truncation.
                        SqlParameter ntbID = new SqlParameter("i_iTrialBalanceIntID", SqlDbType.BigInt);
                        ntbID.Value = tbID;
                        da.SelectCommand.Parameters.Add(ntbID);

                        DataTable dt = new DataTable();

                        da.Fill(dt);

                        return dt;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Turns a trial balance GUID into its numeric TrialBalanceIntID: it runs an administrative
        /// procedure through GetDataTable and parses the first row's value.
        /// </summary>
        public long GetTBIntID(Guid TBGuid)
        {
            try
            {
                string spName = "TB_LocalAdmin.dbo.USP_TB_Admin_BinNameTbIdByGuidSel";
                // Format "B" writes the GUID as hyphenated hex digits inside braces, and the whole
                // value is wrapped in double quotes after the procedure name in the exec text.
                string str = "exec " + spName + " \"" + TBGuid.ToString("B") + "\"";
                DataTable dt =  GetDataTable(str);
                // No returned row makes Rows[0] throw IndexOutOfRangeException. A DBNull becomes
                // an empty string, which Int64.Parse rejects with FormatException. Going through
                // ToString lets any integer column type parse.
                return Int64.Parse(dt.Rows[0]["TrialBalanceIntID"].ToString());
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Stored-procedure counterpart of GetDataSet: passes the trial balance ID and returns
        /// every result set as its own table. GetFundRelatedDataSetByTBID calls it.
        /// </summary>
        internal DataSet GetDataSetSPByTBID(string spName, long tbID)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandType = CommandType.StoredProcedure;
                        da.SelectCommand.CommandText = spName;
                        da.SelectCommand.Connection = this.Connection;

                        SqlParameter ntbID = new SqlParameter("i_iTrialBalanceIntID", SqlDbType.BigInt);
                        ntbID.Value = tbID;
                        da.SelectCommand.Parameters.Add(ntbID);

                        DataSet ds = new DataSet();

                        da.Fill(ds);

                        return ds;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts a fund through the named procedure and returns the new FundIntID from its output
        /// parameter. It opens the shared connection if needed and closes it in finally, so the
        /// connection is closed after this method returns or throws.
        /// </summary>
        internal int InsertFundSP(string spName, long tbID, int? fundSubTypeIntID, int fundTypeIntID, string fundSubTypeIndex, string fundSubTypeDescription)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = spName;
                        cmd.Connection = this.Connection;

                        // The command runs outside an adapter, so unlike Fill nothing opens the
                        // connection automatically.
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        SqlParameter[] pms = new SqlParameter[6];

                        pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt);
                        pms[0].Value = tbID;

                        pms[1] = new SqlParameter("@o_iFundIntID", SqlDbType.Int);
                        pms[1].Direction = ParameterDirection.Output;

                        pms[2] = new SqlParameter("@i_iFundSubTypeIntID", SqlDbType.Int);
                        // A null subtype is sent as DBNull. The cast to object gives both branches
                        // of the conditional one common type.
                        pms[2].Value = fundSubTypeIntID == null ? (object)DBNull.Value : fundSubTypeIntID;

                        pms[3] = new SqlParameter("@i_iFundTypeIntID", SqlDbType.Int);
                        pms[3].Value = fundTypeIntID;

                        pms[4] = new SqlParameter("@i_sFundCharID", SqlDbType.NVarChar);
                        // The argument fundSubTypeIndex is written to @i_sFundCharID; InsertFund
                        // passes its fundCharID here.
                        pms[4].Value = fundSubTypeIndex;

                        pms[5] = new SqlParameter("@i_sFundDescription", SqlDbType.NVarChar);
                        pms[5].Value = fundSubTypeDescription;

                        cmd.Parameters.AddRange(pms);

                        // The affected-row count is discarded; the result comes only from the
                        // output parameter.
                        cmd.ExecuteNonQuery();

                        int fundID = -1;
                        // -1 remains only when the lookup yields null. If the procedure leaves the
                        // output as DBNull, the int cast throws InvalidCastException.
                        if (cmd.Parameters["@o_iFundIntID"] != null)
                        {
                            fundID = (int)cmd.Parameters["@o_iFundIntID"].Value;
                        }

                        return fundID;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        // Calls Close on the connection object rather than this.Close, so the
                        // connection stays assigned and the next command can reopen it.
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }




        internal int InsertFundSubTypeSP(string spName, long tbID, int fundTypeIntID, string fundSubTypeIndex, string fundSubTypeDescription)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = spName;
                        cmd.Connection = this.Connection;

                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        SqlParameter[] pms = new SqlParameter[5];

                        pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt);
                        pms[0].Value = tbID;

                        // An output parameter needs no input value; the procedure fills it during
                        // ExecuteNonQuery, and it is read back by name afterwards.
                        pms[1] = new SqlParameter("@o_iFundSubTypeIntID", SqlDbType.Int);
                        pms[1].Direction = ParameterDirection.Output;

                        pms[2] = new SqlParameter("@i_iFundTypeIntID", SqlDbType.Int);
                        pms[2].Value = fundTypeIntID;

                        pms[3] = new SqlParameter("@i_sFundSubTypeIndex", SqlDbType.NVarChar);
                        pms[3].Value = fundSubTypeIndex;

                        pms[4] = new SqlParameter("@i_sDescription", SqlDbType.NVarChar);
                        pms[4].Value = fundSubTypeDescription;

                        cmd.Parameters.AddRange(pms);

                        cmd.ExecuteNonQuery();

                        int fundSubTypeID = -1;
                        if (cmd.Parameters["@o_iFundSubTypeIntID"] != null)
                        {
                            fundSubTypeID = (int)cmd.Parameters["@o_iFundSubTypeIntID"].Value;
                        }

                        return fundSubTypeID;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal int InsertFundTypeSP(string spName, long tbID, string fundTypeIndex, string fundTypeDescription)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = spName;
                        cmd.Connection = this.Connection;

                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        SqlParameter[] pms = new SqlParameter[4];

                        pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt);
                        pms[0].Value = tbID;

                        pms[1] = new SqlParameter("@o_iFundTypeIntID", SqlDbType.Int);
                        pms[1].Direction = ParameterDirection.Output;

                        pms[2] = new SqlParameter("@i_sFundTypeIndex ", SqlDbType.NVarChar);
                        pms[2].Value = fundTypeIndex;

                        pms[3] = new SqlParameter("@i_sFundTypeDescription ", SqlDbType.NVarChar);
                        pms[3].Value = fundTypeDescription;

                        cmd.Parameters.AddRange(pms);

                        cmd.ExecuteNonQuery();

                        int fundTypeID = -1;
                        if (cmd.Parameters["@o_iFundTypeIntID"] != null)
                        {
                            fundTypeID = (int)cmd.Parameters["@o_iFundTypeIntID"].Value;
                        }

                        return fundTypeID;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure with the trial balance ID followed by any number of strings as
        /// NVarChar parameters. Returns ExecuteNonQuery's affected-row count and closes the
        /// connection afterwards.
        /// </summary>
        internal int InsertDataSP(string spName, long tbID, params string[] param)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = spName;
                        cmd.Connection = this.Connection;

                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        // Fixed capacity of ten with slot 0 holding the ID, so at most nine
                        // strings fit; a tenth string indexes past the array and throws
                        // IndexOutOfRangeException.
                        SqlParameter[] pms = new SqlParameter[10];

                        pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt);
                        pms[0].Value = tbID;

                        int index = 1;
                        string paramName = string.Empty;
                        foreach (string par in param)
                        {
                            // The extra parameters are named by position: the first string becomes
                            // "1", the second "2", and so on.
                            paramName = index.ToString();
                            pms[index] = new SqlParameter(paramName, SqlDbType.NVarChar);
                            pms[index].Value = par;
                            index++;
                        }

                        // Drops the unused slots so AddRange gets no null entries. Example: two
                        // strings leave index at 3, and the array becomes [ID, "1", "2"].
                        Array.Resize(ref pms, index);

                        cmd.Parameters.AddRange(pms);

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds an exec statement as text: the procedure name, the trial balance ID, then each
        /// string as a quoted literal. Returns the affected-row count and closes the connection in
        /// finally. InsertMapAccountGroup and DeleteMapAccountGroup use it.
        /// </summary>
        internal int CallStoredProcedure(string spName, long tbID, string[] param)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        string strParam = string.Empty;
                        if (param != null)
                        {
                            // Each value is appended with its apostrophes doubled, followed by the
                            // separator "', '". The list therefore starts with an opening quote
                            // and ends with one separator too many, which the next step trims.
                            strParam = "'";
                            foreach (string par in param)
                            {
                                // A null element becomes the empty literal ''.
                                strParam = strParam + (par ?? string.Empty).Replace("'", "''") + "', '";
                            }

                            // Example: {"3", "42"} builds '3', '42', ' (12 characters); dropping
                            // the last three leaves '3', '42'.
                            if (strParam.Length > 3)
                            {
                                strParam = strParam.Substring(0, strParam.Length - 3);
                            }
                            else if (strParam == "'")
                            {
                                strParam = string.Empty;
                            }
                        }
                        
                        if (!string.IsNullOrEmpty(strParam))
                        {
                            // Example: tbID 5 with {"3", "42"} gives exec
                            // USP_TB_Bin_MapAccountGroupingIns 5,'3', '42'. spName is inserted
                            // exactly as given.
                            cmd.CommandText = "exec " + spName + " {0},{1}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID, strParam);
                        }
                        else
                        {
                            cmd.CommandText = "exec " + spName + " {0}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID);
                        }

                        // The connection is attached and opened only once the text is complete,
                        // since nothing before this point needs it.
                        cmd.Connection = this.Connection;
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// ID-only form: exec &lt;procedure&gt; &lt;tbID&gt; runs on the shared connection, which
        /// is closed again afterwards. CheckAndInsertNoneFundType uses it.
        /// </summary>
        internal int CallStoredProcedure(string spName, long tbID)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                       
                            cmd.CommandText = "exec " + spName + " {0}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID);                       

                        cmd.Connection = this.Connection;
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        // This is ADO.NET's affected-row count, not a return value from the
                        // procedure; for procedures that suppress row counts it is -1.
                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Integer form: each integer is appended after the ID, separated by ", ". The fund and
        /// account updates and deletes below use it.
        /// </summary>
        internal int CallStoredProcedure(string spName, long tbID, int[] intParam)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        string strParam = string.Empty;
                        if (intParam != null)
                        {
                            foreach (int par in intParam)
                            {
                                // Example: {7, 2} builds "7, 2, ", and dropping the last two
                                // characters leaves "7, 2".
                                strParam = strParam + par.ToString() + ", ";
                            }

                            if (strParam.Length > 2)
                            {
                                strParam = strParam.Substring(0, strParam.Length - 2);
                            }
                        }

                        // A null or empty array gives the ID-only form. Example: tbID 5 with {7,
                        // 2} gives exec USP_TB_Bin_FundUpdTypeIntID 5,7, 2.
                        if (!string.IsNullOrEmpty(strParam))
                        {
                            cmd.CommandText = "exec " + spName + " {0},{1}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID, strParam);
                        }
                        else
                        {
                            cmd.CommandText = "exec " + spName + " {0}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID);
                        }

                        cmd.Connection = this.Connection;
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Mixed form used by UpdateMask: the trial balance ID, then the integers, then the quoted
        /// strings, then the single character as a final quoted literal.
        /// </summary>
        internal int CallStoredProcedure(string spName, long tbID, int[] intParam, string[] param, char cParam)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        string strParam = string.Empty;
                        if (param != null)
                        {
                            strParam = "'";
                            foreach (string par in param)
                            {
                                strParam = strParam + (par ?? string.Empty).Replace("'", "''") + "', '";
                            }

                            if (strParam.Length > 3)
                            {
                                strParam = strParam.Substring(0, strParam.Length - 3);
                            }
                            else if (strParam == "'")
                            {
                                strParam = string.Empty;
                            }
                        }
                        
                        string strInts = string.Empty;
                        if (intParam != null)
                        {
                            foreach (int par in intParam)
                            {
                                strInts = strInts + par.ToString() + ", ";
                            }

                            if (strInts.Length > 2)
                            {
                                strInts = strInts.Substring(0, strInts.Length - 2);
                            }
                        }
                        
                        // The character is always appended after a separator. Example: ints {1,
                        // 4}, strings {"F", "Fund"} and cParam 'N' give strInts "1, 4" and
                        // strParam "'F', 'Fund', 'N'".
                        strParam = strParam + ", '" + cParam.ToString().Replace("'", "''") + "'";

                        if (!string.IsNullOrEmpty(strInts))
                        {
                            if (!string.IsNullOrEmpty(strParam))
                            {
                                cmd.CommandText = "exec " + spName + " {0},{1},{2}";
                                // Continuing the example with tbID 5: exec
                                // USP_TB_Bin_ChangeAccountSegmentSettings 5,1, 4,'F', 'Fund', 'N'.
                                cmd.CommandText = string.Format(cmd.CommandText, tbID, strInts, strParam);
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("sqlText is empty");
                            }
                        }
                        else
                        {
                            // With no integers, only this trace line is written, and no exec text
                            // is built on this path.
                            GaldalinTrace.WriteLine("strInts is empty");
                        }

                        cmd.Connection = this.Connection;
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Nullable-integer form used by UpdateFund, UpdateFundType and UpdateFundSubType: the ID,
        /// then the integers with each null written as the SQL keyword null, then the quoted
        /// strings.
        /// </summary>
        internal int CallStoredProcedure(string spName, long tbID, int?[] intParam, string[] param)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        string strParam = string.Empty;
                        if (param != null)
                        {
                            strParam = "'";
                            foreach (string par in param)
                            {
                                strParam = strParam + par.Replace("'", "''") + "', '";
                            }
                        
                            if (strParam.Length > 3)
                            {
                                strParam = strParam.Substring(0, strParam.Length - 3);
                            }
                            else if (strParam == "'")
                            {
                                strParam = string.Empty;
                            }
                        }
                        
                        string strInts = string.Empty;
                        if (intParam != null)
                        {
                            foreach (int? par in intParam)
                            {
                                // Example: {10, null, 3, 1} builds "10, null, 3, 1", so a missing
                                // subtype reaches the procedure as SQL NULL.
                                if (par != null)
                                    strInts = strInts + par.ToString() + ", ";
                                else
                                    strInts = strInts + "null, ";
                            }

                            if (strInts.Length > 2)
                            {
                                strInts = strInts.Substring(0, strInts.Length - 2);
                            }
                        }
                        
                        if (!string.IsNullOrEmpty(strInts))
                        {
                            if (!string.IsNullOrEmpty(strParam))
                            {
                                cmd.CommandText = "exec " + spName + " {0},{1},{2}";
                                // Example with UpdateFund, tbID 5 and strings {"F01", "General"}:
                                // exec USP_TB_Bin_FundUpd 5,10, null, 3, 1,'F01', 'General'.
                                cmd.CommandText = string.Format(cmd.CommandText, tbID, strInts, strParam);
                            }
                            else
                            {
                                cmd.CommandText = "exec " + spName + " {0},{1}";
                                cmd.CommandText = string.Format(cmd.CommandText, tbID, intParam);
                            }
                        }
                        else if (!string.IsNullOrEmpty(strParam))
                        {
                            // Only strings were given: the ID is followed by the quoted list.
                            cmd.CommandText = "exec " + spName + " {0},{1}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID, strParam);
                        }
                        else
                        {
                            // Neither list produced text: only the ID follows the procedure name.
                            cmd.CommandText = "exec " + spName + " {0}";
                            cmd.CommandText = string.Format(cmd.CommandText, tbID);
                        }

                        cmd.Connection = this.Connection;
                        
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs exec &lt;procedure&gt; &lt;sqlText&gt;, where sqlText is an argument list the
        /// caller has already formatted, such as the named-argument list from
        /// UpdateRetainedEarningsForAccount. Closes the connection afterwards.
        /// </summary>
        internal int CallStoredProcedure(string spName, string sqlText)
        {
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        // A null or empty sqlText builds no exec text on this path.
                        if (!string.IsNullOrEmpty(sqlText))
                        {
                            cmd.CommandText = "exec " + spName + " {0}";
                            cmd.CommandText = string.Format(cmd.CommandText, sqlText);
                        }

                        cmd.Connection = this.Connection;
                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Inserts one account through USP_TB_Bin_AccountIns. Only the number and description come
        /// from the caller; every other column gets a fixed value. Returns the new AccountIntID
        /// from the output parameter and leaves the shared connection open.
        /// </summary>
        public int InsertAccount(long tbID, string accountCharNo, string description)
        {
            try
            {
                // The FunctionTimer is created in a using block, so it is disposed when the method
                // exits, by return or by exception.
                using (new FunctionTimer())
                {
                    using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                    {
                        try
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = "USP_TB_Bin_AccountIns";
                            cmd.Connection = this.Connection;

                            if (cmd.Connection.State != ConnectionState.Open)
                            {
                                cmd.Connection.Open();
                            }

                            // Sixteen slots, one per parameter below. Every slot has to be filled,
                            // because AddRange rejects null entries.
                            SqlParameter[] pms = new SqlParameter[16];

                            pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt); pms[0].Value = tbID;
                            // The input account ID is sent as 0; the assigned ID comes back in
                            // @o_iAccountIntID.
                            pms[1] = new SqlParameter("@i_iAccountIntID", SqlDbType.Int); pms[1].Value = 0;
                            pms[2] = new SqlParameter("@i_sAccountCharNo", SqlDbType.VarChar); pms[2].Value = accountCharNo;
                            pms[3] = new SqlParameter("@i_sDescription", SqlDbType.VarChar); pms[3].Value = description;
                            // Class, ratio class, division and exchange-rate type IDs are all sent
                            // as DBNull.
                            pms[4] = new SqlParameter("@i_iAccountClassIntID", SqlDbType.Int); pms[4].Value = System.DBNull.Value;
                            pms[5] = new SqlParameter("@i_iRatioClassIntID", SqlDbType.Int); pms[5].Value = System.DBNull.Value;
                            pms[6] = new SqlParameter("@i_iDivisionIntID", SqlDbType.Int); pms[6].Value = System.DBNull.Value;
                            pms[7] = new SqlParameter("@i_iForeignCurrencyExchangeRateTypeIntID", SqlDbType.Int); pms[7].Value = System.DBNull.Value;
                            // The character flags are fixed: 'F' for allow-delete, rounding,
                            // flip-display, inactive and retained-earnings, '$' for the currency
                            // symbol and '-' for the sign flag.
                            pms[8] = new SqlParameter("@i_cAllowDeleteFlg", SqlDbType.Char); pms[8].Value = 'F';
                            pms[9] = new SqlParameter("@i_cIsRoundingAccountFlg", SqlDbType.Char); pms[9].Value = 'F';
                            pms[10] = new SqlParameter("@i_cCurrencySymbol", SqlDbType.Char); pms[10].Value = '$';
                            pms[11] = new SqlParameter("@i_cSignFlg", SqlDbType.Char); pms[11].Value = '-';
                            pms[12] = new SqlParameter("@i_cFlipDisplayFlg", SqlDbType.Char); pms[12].Value = 'F';
                            pms[13] = new SqlParameter("@i_cInactiveFlg", SqlDbType.Char); pms[13].Value = 'F';
                            pms[14] = new SqlParameter("@i_cIsRetainedEarningsAccountFlg", SqlDbType.Char); pms[14].Value = 'F';
                            pms[15] = new SqlParameter("@o_iAccountIntID", SqlDbType.Int); pms[15].Direction = ParameterDirection.Output;

                            cmd.Parameters.AddRange(pms);

                            cmd.ExecuteNonQuery();

                            int intID = -1;
                            // -1 remains only if the lookup yields null; a DBNull output makes the
                            // int cast throw InvalidCastException.
                            if (cmd.Parameters["@o_iAccountIntID"] != null)
                            {
                                intID = (int)cmd.Parameters["@o_iAccountIntID"].Value;
                            }

                            return intID;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the number and description of an existing account through USP_TB_Bin_AccountUpd.
        /// Nothing is returned, and the connection is left open.
        /// </summary>
        public void UpdateAccount(long tbID, int accountIntID, string accountCharNo, string description)
        {
            try
            {
                using (new FunctionTimer())
                {
                    using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                    {
                        try
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = "USP_TB_Bin_AccountUpd";
                            cmd.Connection = this.Connection;

                            if (cmd.Connection.State != ConnectionState.Open)
                            {
                                cmd.Connection.Open();
                            }

                            SqlParameter[] pms = new SqlParameter[6];

                            pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt); pms[0].Value = tbID;
                            pms[1] = new SqlParameter("@i_iAccountIntID", SqlDbType.Int); pms[1].Value = accountIntID;
                            pms[2] = new SqlParameter("@i_sAccountCharNo", SqlDbType.VarChar); pms[2].Value = accountCharNo;
                            // Each new value is paired with its own change flag, and both flags
                            // are set to 'T' here.
                            pms[3] = new SqlParameter("@i_cAccountCharNo_ChgFlg", SqlDbType.Char); pms[3].Value = 'T';
                            pms[4] = new SqlParameter("@i_sDescription", SqlDbType.VarChar); pms[4].Value = description;
                            pms[5] = new SqlParameter("@i_cDescription_ChgFlg", SqlDbType.Char); pms[5].Value = 'T';

                            cmd.Parameters.AddRange(pms);

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Assigns one fund to a set of accounts with a single UPDATE built as text, also setting
        /// LastUpdatedDTTM to the server's UTC time. Leaves the connection open.
        /// </summary>
        public void UpdateFundForAccounts(long tbID, int fundIntID, List<int> accountIDs)
        {
            try
            {
                using (new FunctionTimer())
                {
                    using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                    {
                        try
                        {
                            cmd.CommandType = CommandType.Text;
                            StringBuilder sqlBuilder = new StringBuilder();

                            sqlBuilder.Append("UPDATE ACCOUNT SET FundIntID = ");
                            sqlBuilder.Append(fundIntID.ToString());
                            sqlBuilder.Append(", LastUpdatedDTTM = GETUTCDATE() WHERE TrialBalanceIntID = ");
                            sqlBuilder.Append(tbID.ToString());
                            sqlBuilder.Append(" AND AccountIntID IN ");
                            sqlBuilder.Append(" (");
                            // Example: fundIntID 12, tbID 5 and accounts {4, 8} give UPDATE
                            // ACCOUNT SET FundIntID = 12, LastUpdatedDTTM = GETUTCDATE() WHERE
                            // TrialBalanceIntID = 5 AND AccountIntID IN  (4,8).
                            foreach (int id in accountIDs)
                            {
                                sqlBuilder.Append(id.ToString());
                                sqlBuilder.Append(",");
                            }

                            // Removes the comma after the last ID. accountIDs must hold at least
                            // one ID, because the character removed here is taken to be that
                            // comma.
                            sqlBuilder.Remove(sqlBuilder.Length - 1, 1);
                            sqlBuilder.Append(")");

                            cmd.CommandText = sqlBuilder.ToString();

                            cmd.Connection = this.Connection;
                            if (cmd.Connection.State != ConnectionState.Open)
                            {
                                cmd.Connection.Open();
                            }

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts a balance for one account and one balance-type period mapping through
        /// USP_TB_Bin_AccountBalanceIns. Leaves the connection open.
        /// </summary>
        public void InsertAccountBalance(long tbID, int accountIntID, int balanceTypePeriodMappingIntID, decimal balance)
        {
            try
            {
                using (new FunctionTimer())
                {
                    using (System.Data.Common.DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                    {
                        try
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = "USP_TB_Bin_AccountBalanceIns";
                            cmd.Connection = this.Connection;

                            if (cmd.Connection.State != ConnectionState.Open)
                            {
                                cmd.Connection.Open();
                            }

                            SqlParameter[] pms = new SqlParameter[4];

                            pms[0] = new SqlParameter("@i_iTrialBalanceIntID", SqlDbType.BigInt); pms[0].Value = tbID; 
                            pms[1] = new SqlParameter("@i_iAccountIntID", SqlDbType.Int); pms[1].Value = accountIntID;
                            pms[2] = new SqlParameter("@i_iBalanceTypePeriodMappingIntID", SqlDbType.Int); pms[2].Value = balanceTypePeriodMappingIntID;
                            // The decimal balance is sent as SQL money, which holds four decimal
                            // places.
                            pms[3] = new SqlParameter("@i_iNewBalanceAmount", SqlDbType.Money); pms[3].Value = balance;

                            cmd.Parameters.AddRange(pms);

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // Map account to grouping.

        public void InsertMapAccountGroup(long tbID, int accountIntID, int groupingIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // The IDs become strings so they go through the quoted-string
                        // CallStoredProcedure. Example: tbID 5, grouping 3 and account 42 give
                        // exec USP_TB_Bin_MapAccountGroupingIns 5,'3', '42', with the grouping
                        // before the account.
                        string[] stringParams = new string[] { groupingIntID.ToString(), accountIntID.ToString() };
                        CallStoredProcedure("USP_TB_Bin_MapAccountGroupingIns", tbID, stringParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls USP_TB_Bin_MapAccountGroupingDelByAccount, passing the grouping-list ID and then
        /// the account ID as quoted strings after the trial balance ID.
        /// </summary>
        public void DeleteMapAccountGroup(long tbID, int accountIntID, int groupingListIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        string[] stringParams = new string[] { groupingListIntID.ToString(), accountIntID.ToString() };
                        CallStoredProcedure("USP_TB_Bin_MapAccountGroupingDelByAccount", tbID, stringParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the fund fields to InsertFundSP with USP_TB_Bin_FundIns and returns the new
        /// FundIntID. A null subtype reaches the procedure as DBNull.
        /// </summary>
        public int InsertFund(long tbID, int? fundSubTypeIntID, int fundTypeIntID, string fundCharID, string fundDescription)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return InsertFundSP("USP_TB_Bin_FundIns", tbID, fundSubTypeIntID, fundTypeIntID, fundCharID, fundDescription);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends segment type, name, start position, length and the maskNotUsed character to
        /// USP_TB_Bin_ChangeAccountSegmentSettings through the mixed CallStoredProcedure form, and
        /// returns the affected-row count.
        /// </summary>
        public int UpdateMask(long tbID, string sSegmentType, string sSegmentName, int iStartPosition,
                          int iLength, char maskNotUsed)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // The exec text puts integers before strings: start position, length, then
                        // type, name and finally the character, the order the mixed overload
                        // builds.
                        int[] intParams = new int[] { iStartPosition, iLength };
                        string[] stringParams = new string[] { sSegmentType, sSegmentName };
                        return CallStoredProcedure("USP_TB_Bin_ChangeAccountSegmentSettings", tbID, intParams, stringParams, maskNotUsed);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the retained-earnings flag of one account through USP_TB_Bin_AccountUpd. It uses
        /// named arguments, so only the two IDs, the flag and its change flag are supplied.
        /// </summary>
        public int UpdateRetainedEarningsForAccount(long tbID, long iAccountIntID, char cRetEarnFlag,
                          char cReEarnFlag_ChgFlg)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Example: tbID 5, account 42 and flags 'T' and 'T' give
                        // @i_iTrialBalanceIntID = 5,@i_iAccountIntID =
                        // 42,@i_cIsRetainedEarningsAccountFlg = 'T',
                        // @i_cIsRetainedEarningsAccountFlg_ChgFlg = 'T'. The text overload appends
                        // this after exec USP_TB_Bin_AccountUpd. An apostrophe character is
                        // doubled so it stays inside its quotes.
                        string sqlText = "@i_iTrialBalanceIntID = " + tbID.ToString() + ",@i_iAccountIntID = " + iAccountIntID.ToString()
                                        + ",@i_cIsRetainedEarningsAccountFlg = '" + cRetEarnFlag.ToString().Replace("'", "''") + "'" +
                                          ", @i_cIsRetainedEarningsAccountFlg_ChgFlg = '" + cReEarnFlag_ChgFlg.ToString().Replace("'", "''") + "'";

                        return CallStoredProcedure("USP_TB_Bin_AccountUpd", sqlText);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates a fund through USP_TB_Bin_FundUpd using the nullable-integer form, so a null
        /// subtype becomes the keyword null in the exec text.
        /// </summary>
        public int UpdateFund(long tbID, int fundIntID, int? fundSubTypeIntID, int fundTypeIntID,
                          int sequence, string fundCharID, string fundDescription)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Order sent after the trial balance ID: fund ID, subtype ID, type ID,
                        // sequence, then fund code and description as quoted strings.
                        int?[] intParams = new int?[] { fundIntID, fundSubTypeIntID, fundTypeIntID, sequence };
                        string[] stringParams = new string[] { fundCharID, fundDescription };
                        return CallStoredProcedure("USP_TB_Bin_FundUpd", tbID, intParams, stringParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the fund ID and type ID after the trial balance ID to USP_TB_Bin_FundUpdTypeIntID
        /// and returns the affected-row count.
        /// </summary>
        public int UpdateFundForTypeIntID(long tbID, int fundIntID, int fundTypeIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int[] intParams = new int[] { fundIntID, fundTypeIntID };
                        return CallStoredProcedure("USP_TB_Bin_FundUpdTypeIntID", tbID, intParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the fund, subtype and type IDs after the trial balance ID to
        /// USP_TB_Bin_FundUpdSubTypeIntID and returns the affected-row count.
        /// </summary>
        public int UpdateFundForSubTypeIntID(long tbID, int fundIntID, int fundSubTypeIntID, int fundTypeIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int[] intParams = new int[] { fundIntID, fundSubTypeIntID, fundTypeIntID };
                        return CallStoredProcedure("USP_TB_Bin_FundUpdSubTypeIntID", tbID, intParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls UpdateFundForSubTypeIntID for each fund in turn, and each call opens and closes
        /// the connection on its own. A null array does nothing. If one call throws, the funds
        /// before it stay updated and the rest are skipped.
        /// </summary>
        public void UpdateFundsForSubTypeIntID(long tbID, int[] fundIntIDs, int fundSubTypeIntID, int fundTypeIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        if (fundIntIDs != null)
                        {
                            foreach (int id in fundIntIDs)
                            {
                                this.UpdateFundForSubTypeIntID(tbID, id, fundSubTypeIntID, fundTypeIntID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same loop over UpdateFundForTypeIntID. A null array does nothing, and a failure stops
        /// the loop, leaving earlier updates in place.
        /// </summary>
        public void UpdateFundsForTypeIntID(long tbID, int[] fundIntIDs, int fundTypeIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        if (fundIntIDs != null)
                        {
                            foreach (int id in fundIntIDs)
                            {
                                this.UpdateFundForTypeIntID(tbID, id, fundTypeIntID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the bracket-quoted [USP_TB_Bin_AccountDel] with the trial balance and account IDs.
        /// The brackets are T-SQL identifier quoting and do not change which procedure runs.
        /// Returns the affected-row count.
        /// </summary>
        public int DeleteAccount(long tbID, int accountIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int[] intParams = new int[] { accountIntID };
                        return CallStoredProcedure("[USP_TB_Bin_AccountDel]", tbID, intParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs USP_TB_Bin_FundDel for one fund and returns the affected-row count.
        /// </summary>
        public int DeleteFund(long tbID, int fundIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int[] intParams = new int[] { fundIntID };
                        return CallStoredProcedure("USP_TB_Bin_FundDel", tbID, intParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs USP_TB_Bin_FundDel once per ID, each with its own exec and its own connection open
        /// and close. A null array does nothing; a failure leaves earlier deletes in place and
        /// skips the rest.
        /// </summary>
        public void DeleteFunds(long tbID, int[] fundIntIDs)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        if (fundIntIDs != null)
                        {
                            foreach (int id in fundIntIDs)
                            {
                                int[] intParams = new int[] { id };
                                this.CallStoredProcedure("USP_TB_Bin_FundDel", tbID, intParams);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs USP_TB_Bin_FundTypeDel for one fund type and returns the affected-row count.
        /// </summary>
        public int DeleteFundType(long tbID, int fundTypeIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int[] intParams = new int[] { fundTypeIntID };
                        return CallStoredProcedure("USP_TB_Bin_FundTypeDel", tbID, intParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs USP_TB_Bin_CheckAndInsertNoneFundType with only the trial balance ID. The value
        /// returned is ExecuteNonQuery's count, not a result produced by the procedure.
        /// </summary>
        public int CheckAndInsertNoneFundType(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return CallStoredProcedure("USP_TB_Bin_CheckAndInsertNoneFundType", tbID);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loops over fund type IDs with USP_TB_Bin_FundTypeDel and stops in the same way as
        /// DeleteFunds when a call fails.
        /// </summary>
        public void DeleteFundTypes(long tbID, int[] fundTypeIntIDs)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        if (fundTypeIntIDs != null)
                        {
                            foreach (int id in fundTypeIntIDs)
                            {
                                int[] intParams = new int[] { id };
                                this.CallStoredProcedure("USP_TB_Bin_FundTypeDel", tbID, intParams);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs USP_TB_Bin_FundSubTypeDel for one subtype and returns the affected-row count.
        /// </summary>
        public int DeleteFundSubType(long tbID, int fundSubTypeIntID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int[] intParams = new int[] { fundSubTypeIntID };
                        return CallStoredProcedure("USP_TB_Bin_FundSubTypeDel", tbID, intParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loops over subtype IDs with USP_TB_Bin_FundSubTypeDel; a null array does nothing, and a
        /// failure leaves earlier deletes in place.
        /// </summary>
        public void DeleteFundSubTypes(long tbID, int[] fundSubTypeIntIDs)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        if (fundSubTypeIntIDs != null)
                        {
                            foreach (int id in fundSubTypeIntIDs)
                            {
                                int[] intParams = new int[] { id };
                                this.CallStoredProcedure("USP_TB_Bin_FundSubTypeDel", tbID, intParams);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Delegates to InsertFundTypeSP with USP_TB_Bin_FundTypeIns and returns the new
        /// FundTypeIntID.
        /// </summary>
        public int InsertFundType(long tbID, string fundTypeIndex, string fundTypeDescription)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return InsertFundTypeSP("USP_TB_Bin_FundTypeIns", tbID, fundTypeIndex, fundTypeDescription);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Delegates to InsertFundSubTypeSP with USP_TB_Bin_FundSubTypeIns under fundTypeID and
        /// returns the new FundSubTypeIntID.
        /// </summary>
        public int InsertFundSubType(long tbID, int fundTypeID, string fundSubTypeIndex, string fundSubTypeDescription)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return InsertFundSubTypeSP("USP_TB_Bin_FundSubTypeIns", tbID, fundTypeID, fundSubTypeIndex, fundSubTypeDescription);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates a fund type through USP_TB_Bin_FundTypeUpd. Example: tbID 5, type 2, sequence 1,
        /// "A" and "Assets" give exec USP_TB_Bin_FundTypeUpd 5,2, 1,'A', 'Assets'.
        /// </summary>
        public int UpdateFundType(long tbID, int fundTypeIntID, int sequence, string fundTypeIndex, string fundTypeDescription)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int?[] intParams = new int?[] { fundTypeIntID, sequence };
                        string[] stringParams = new string[] { fundTypeIndex, fundTypeDescription };
                        return CallStoredProcedure("USP_TB_Bin_FundTypeUpd", tbID, intParams, stringParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Subtype version: subtype ID, type ID and sequence, then index and description as quoted
        /// strings, sent to USP_TB_Bin_FundSubTypeUpd.
        /// </summary>
        public int UpdateFundSubType(long tbID, int fundSubTypeIntID, int fundTypeIntID, int sequence, string fundSubTypeIndex,
                                 string fundSubTypeDescription)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        int?[] intParams = new int?[] { fundSubTypeIntID, fundTypeIntID, sequence };
                        string[] stringParams = new string[] { fundSubTypeIndex, fundSubTypeDescription };
                        return CallStoredProcedure("USP_TB_Bin_FundSubTypeUpd", tbID, intParams, stringParams);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first result set of USP_TB_Bin_FundTypeSelAll for the trial balance.
        /// </summary>
        public DataTable GetFundTypesByTBID(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return GetDataTableSPByTBID("USP_TB_Bin_FundTypeSelAll", tbID);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first result set of USP_TB_Bin_FundSubTypeSelAll for the trial balance.
        /// </summary>
        public DataTable GetFundSubTypesByTBID(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return GetDataTableSPByTBID("USP_TB_Bin_FundSubTypeSelAll", tbID);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a flat type and subtype list for one trial balance: one row per fund type with
        /// null subtype columns, plus one row per subtype joined to its type. Each label reads
        /// index, " - ", description.
        /// </summary>
        public DataTable GetFundTypeSubTypesByTBID(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Type rows get SubtypeSequence -1, so ordering by TypeSequence and then
                        // SubtypeSequence puts each type row before its subtypes. Example: a type
                        // with sequence 1 and subtypes with sequences 1 and 2 sorts as the type
                        // row, then subtype 1, then subtype 2. The join matches on both the type
                        // ID and the trial balance ID.
                        return GetDataTable("SELECT FundTypeIntID, FundType, FundSubTypeIntID, FundSubtype FROM (" +
                                            "SELECT FundTypeIntID, FundTypeIndex + ' - ' + Description as FundType, Sequence as TypeSequence, " + 
                                            "NULL as FundSubTypeIntID, NULL as FundSubtype, -1 as SubtypeSequence " +
                                            "FROM FundType WHERE TrialBalanceIntID = " + tbID.ToString() + " UNION ALL " + 
                                            "SELECT FundType.FundTypeIntID, FundTypeIndex + ' - ' + FundType.Description as FundType, FundType.Sequence as TypeSequence, " + 
                                            "FundSubTypeIntID, FundSubtypeIndex + ' - ' + FundSubType.Description as FundSubType, FundSubType.Sequence as SubtypeSequence FROM FundType " + 
                                            "INNER JOIN FundSubType ON (FundType.FundTypeIntID = FundSubType.FundTypeIntID AND FundType.TrialBalanceIntID = FundSubType.TrialBalanceIntID) " + 
                                            "WHERE FundSubType.TrialBalanceIntID = " + tbID.ToString() + ") as FundTypeSubType ORDER BY TypeSequence, SubtypeSequence");
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first result set of USP_TB_Bin_FundSelAll for the trial balance.
        /// </summary>
        public DataTable GetFundsByTBID(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return GetDataTableSPByTBID("USP_TB_Bin_FundSelAll", tbID);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }



        /// <summary>
        /// Returns the segment settings from USP_TB_Bin_AccountSegmentSettingsSel for the given
        /// segment type code, through GetMaskDataTableSPByTBID.
        /// </summary>
        public DataTable GetFundMaskByTBID(long tbID, string maskType)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return GetMaskDataTableSPByTBID("USP_TB_Bin_AccountSegmentSettingsSel", tbID, maskType);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns every result set of USP_TB_Bin_FundRelatedInfoSelAll as tables of one DataSet,
        /// in the order the procedure sends them.
        /// </summary>
        public DataSet GetFundRelatedDataSetByTBID(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return GetDataSetSPByTBID("USP_TB_Bin_FundRelatedInfoSelAll", tbID);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the chart of accounts for one trial balance: account ID, account number,
        /// description and fund ID, ordered by AccountCharNo.
        /// </summary>
        public DataTable GetChartOfAccount(long tbID)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        return GetDataTable(string.Format("select AccountIntID,AccountCharNo,a.Description,a.FundIntID from Account a where a.TrialBalanceIntID={0} ORDER BY AccountCharNo", tbID));
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads one balance amount by running USP_TB_Bin_GetAccountBalanceAmount with named
        /// arguments. Returns the first column of the first row, or zero when no row comes back.
        /// </summary>
        public decimal GetBalanceAmount(long tbID, int accountIntID, int balanceTypePeriodMappingIntID, int trialbalanceTypeIntID)
        {
            try
            {
                // Example: tbID 5, account 42, mapping 7 and type 1 give exec
                // USP_TB_Bin_GetAccountBalanceAmount
                // @i_iTrialBalanceIntID=5,@i_iAccountIntID=42,@i_iBalanceTypePeriodMappingIntID=7,@i_iTrialBalanceTypeIntID=1.
                string strSql = string.Format("exec USP_TB_Bin_GetAccountBalanceAmount @i_iTrialBalanceIntID={0},@i_iAccountIntID={1},@i_iBalanceTypePeriodMappingIntID={2},@i_iTrialBalanceTypeIntID={3}",
                tbID, accountIntID, balanceTypePeriodMappingIntID, trialbalanceTypeIntID);
                DataTable dt = GetDataTable(strSql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The cast needs a decimal value; a DBNull in that cell throws
                    // InvalidCastException instead of giving zero.
                    return (decimal)dt.Rows[0][0];
                }
                return decimal.Zero;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads TrialBalanceTypeIntID for one trial balance with a NOLOCK hint, so the read does
        /// not wait on locks held by other transactions. No matching row throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetTBType(long tbID)
        {
            try
            {
                string sql = "select TrialBalanceTypeIntID from TrialBalance WITH (NOLOCK) where TrialBalanceIntID = " + tbID.ToString();
                // Parsing the ToString text accepts any integer column type; a DBNull becomes an
                // empty string and fails with FormatException.
                return int.Parse(GetDataTable(sql).Rows[0][0].ToString());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
       


        /// <summary>
        /// Sets or clears the fund of one account, updates LastUpdatedDtTm and returns the
        /// affected-row count from UpdateDataQuery. Example: account 42, fund null and tbIntID 5
        /// give Update Account set FundIntID = NULL, LastUpdatedDtTm = GETUTCDATE() where
        /// AccountIntID=42 and TrialBalanceIntID=5.
        /// </summary>
        public int UpdateChartOfAccountFund(int accountID, int? fundId, long tbIntID)
        {
            try
            {
                string sql = string.Empty;
                // A null fund needs its own statement, because string.Format turns a null int?
                // into an empty string and would leave nothing after "FundIntID =".
                if (!fundId.HasValue)
                {
                  sql =  string.Format("Update Account set FundIntID = NULL, LastUpdatedDtTm = GETUTCDATE() where AccountIntID={0} and TrialBalanceIntID={1}", accountID, tbIntID);
                }
                else
                {
                  sql = string.Format("Update Account set FundIntID ={0}, LastUpdatedDtTm = GETUTCDATE() where AccountIntID={1} and TrialBalanceIntID={2}", fundId, accountID, tbIntID);

                }
                // UpdateDataQuery shows its own errors in a message box and returns 0, so a failed
                // update normally comes back here as 0 rather than as an exception.
                return UpdateDataQuery(sql);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Returns the grouping lists from USP_TB_Bin_GroupingListSelAll. There is no FunctionTimer
        /// scope here, unlike the fund readers.
        /// </summary>
        public DataTable GetGroupingLists(long tbID)
        {
            try
            {
                return GetDataTableSPByTBID("USP_TB_Bin_GroupingListSelAll", tbID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the periods from USP_TB_Bin_PeriodsSelAllByTBID for the trial balance.
        /// </summary>
        public DataTable GetPriorPeriods(long tbID)
        {
            try
            {
                return GetDataTableSPByTBID("USP_TB_Bin_PeriodsSelAllByTBID", tbID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs [USP_TB_Bin_BalanceTypeSelAllByTBID] with positional arguments, tbID and then
        /// priorPeriodNo; 5 and 2 give exec [USP_TB_Bin_BalanceTypeSelAllByTBID] 5,2.
        /// </summary>
        public DataTable GetbalanceTypes(long tbID, int priorPeriodNo)
        {
            try
            {
                string sql = string.Format("exec [USP_TB_Bin_BalanceTypeSelAllByTBID] {0},{1}", tbID, priorPeriodNo);
                return GetDataTable(sql);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs a text query and returns its first result set turned into an ADODB Recordset by
        /// ConvertToRecordset. Errors in the query or the conversion are shown in a Windows Forms
        /// message box and null is returned instead of an exception, so callers must check for
        /// null.
        /// </summary>
        public Recordset GetRecordset(string sqlString)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandText = sqlString;
                        da.SelectCommand.Connection = this.Connection;
                        DataSet ds = new DataSet();
                        DataTable dt = new DataTable();
                        // BeginLoadData suspends notifications, index maintenance and constraint
                        // checks during Fill, and EndLoadData turns them back on.
                        dt.BeginLoadData();
                        da.Fill(dt);
                        dt.EndLoadData();
                        // Constraint enforcement is switched off on the DataSet before the table
                        // joins it; the table is then read back as ds.Tables[0], the one just
                        // added.
                        ds.EnforceConstraints = false;
                        ds.Tables.Add(dt);
                        return ConvertToRecordset(ds.Tables[0]);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure with two integer parameters and returns its first result set as
        /// an ADODB Recordset. Errors are shown in a message box and null is returned.
        /// </summary>
        public Recordset GetRecordsetSP(string sqlString, int iparamID,int iparamID1)
        {
            try
            {
                using (DbDataAdapter da = DBFactory.GetDataAdapter(this.DBProvider))
                {
                    try
                    {
                        da.SelectCommand = DBFactory.GetCommand(this.DBProvider);
                        da.SelectCommand.CommandType = CommandType.StoredProcedure;
                        da.SelectCommand.CommandText = sqlString;
                        da.SelectCommand.Connection = this.Connection;

                        // iparamID goes to iTBID and iparamID1 to iViewID, both as 32-bit
                        // integers.
                        SqlParameter ntbID = new SqlParameter("iTBID", SqlDbType.Int,10);
                        ntbID.Value = iparamID;
                        da.SelectCommand.Parameters.Add(ntbID);

                        SqlParameter nType = new SqlParameter("iViewID", SqlDbType.Int,10);
                        nType.Value = iparamID1;
                        da.SelectCommand.Parameters.Add(nType);

                        DataSet ds = new DataSet();
                        DataTable dt = new DataTable();
                        dt.BeginLoadData();
                        da.Fill(dt);
                        dt.EndLoadData();
                        ds.EnforceConstraints = false;
                        ds.Tables.Add(dt);
                        return ConvertToRecordset(ds.Tables[0]);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure with UID, account, description, balance and column ID and
        /// returns the affected-row count. It opens the connection if needed and leaves it open. On
        /// failure the message is shown in a message box and 0 is returned.
        /// </summary>
        public int UpdateDataSP(string sqlString, string sUID, string sAccount, string sDescription, double dBalance, int iColumnID)
        {
            int intReturn = 0;
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = sqlString;
                        cmd.Connection = this.Connection;

                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        SqlParameter[] pms = new SqlParameter[5];

                        pms[0] = new SqlParameter("@UID", SqlDbType.NVarChar); pms[0].Value = sUID;
                        pms[1] = new SqlParameter("@AccountID", SqlDbType.NVarChar); pms[1].Value = sAccount;
                        pms[2] = new SqlParameter("@Description", SqlDbType.NVarChar); pms[2].Value = sDescription;
                        // The balance is a double sent as SQL float, not as money as in
                        // InsertAccountBalance.
                        pms[3] = new SqlParameter("@Balance", SqlDbType.Float); pms[3].Value = dBalance;
                        pms[4] = new SqlParameter("@ColumnID", SqlDbType.Int); pms[4].Value = iColumnID;

                        cmd.Parameters.AddRange(pms);

                        intReturn = cmd.ExecuteNonQuery();

                        return intReturn;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        return intReturn;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs any SQL text as a non-query and returns the affected-row count, leaving the
        /// connection open. On failure the message is shown in a message box and 0 is returned, the
        /// same value as a statement that matched no rows.
        /// </summary>
        public int UpdateDataQuery(string sqlString)
        {
            int intReturn = 0;
            try
            {
                using (DbCommand cmd = DBFactory.GetCommand(this.DBProvider))
                {
                    try
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlString;
                        cmd.Connection = this.Connection;

                        if (cmd.Connection.State != ConnectionState.Open)
                        {
                            cmd.Connection.Open();
                        }

                        intReturn = cmd.ExecuteNonQuery();

                        return intReturn;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        return intReturn;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a disconnected ADODB Recordset from a DataTable: one field per column with the
        /// translated type, then one record per row with values copied by column position. No
        /// database connection is needed, because the recordset is opened without a source or
        /// connection.
        /// </summary>
        public static Recordset ConvertToRecordset(DataTable inTable)
        {
            try
            {
                Recordset resultRecordset = new Recordset();
                // A client-side cursor is chosen here because the cursor location must be set
                // before the recordset is opened.
                resultRecordset.CursorLocation = CursorLocationEnum.adUseClient;
                ADODB.Fields fds = resultRecordset.Fields;

                DataColumnCollection dcs = inTable.Columns;
                foreach (DataColumn dc in dcs)
                {
                    // Columns that allow DBNull get adFldIsNullable so they can hold nulls; the
                    // others stay unspecified. The size comes from DataColumn.MaxLength, which is
                    // -1 for a column with no set limit.
                    fds.Append(dc.ColumnName,
                    TranslateType(dc.DataType), dc.MaxLength,
                    dc.AllowDBNull ? FieldAttributeEnum.adFldIsNullable : FieldAttributeEnum.adFldUnspecified,
                    null);
                }

                // Missing.Value fills the optional source and connection arguments, so this opens
                // an empty static recordset over the appended fields.
                resultRecordset.Open(System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                                              CursorTypeEnum.adOpenStatic,
                                             LockTypeEnum.adLockOptimistic, 0);
                foreach (DataRow dr in inTable.Rows)
                {
                    // AddNew moves to a new record, which the inner loop then fills.
                    resultRecordset.AddNew(System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                    for (int iLoop = 0; iLoop < dcs.Count; iLoop++)
                    {
                        // Copies by ordinal, which works because the fields were appended in the
                        // same order as the table's columns.
                        fds[iLoop].Value = dr[iLoop];
                    }
                }
                return resultRecordset;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps a .NET column type to an ADO data type by full type name. Any type not listed, such
        /// as string, Guid or byte arrays, becomes adVarChar.
        /// </summary>
        private static ADODB.DataTypeEnum TranslateType(System.Type columnType)
        {
            try
            {
                // Example: a decimal column gives "System.Decimal" and maps to adCurrency, while a
                // string column gives "System.String" and falls through to the default.
                switch (columnType.UnderlyingSystemType.ToString())
                {
                    case "System.Boolean":
                        return ADODB.DataTypeEnum.adBoolean;
                    case "System.Byte":
                        return ADODB.DataTypeEnum.adUnsignedTinyInt;
                    case "System.Char":
                        return ADODB.DataTypeEnum.adChar;
                    case "System.DateTime":
                        return ADODB.DataTypeEnum.adDate;
                    case "System.Decimal":
                        return ADODB.DataTypeEnum.adCurrency;
                    case "System.Double":
                        return ADODB.DataTypeEnum.adDouble;
                    case "System.Int16":
                        return ADODB.DataTypeEnum.adSmallInt;
                    case "System.Int32":
                        return ADODB.DataTypeEnum.adInteger;
                    case "System.Int64":
                        return ADODB.DataTypeEnum.adBigInt;
                    case "System.SByte":
                        return ADODB.DataTypeEnum.adTinyInt;
                    case "System.Single":
                        return ADODB.DataTypeEnum.adSingle;
                    case "System.UInt16":
                        return ADODB.DataTypeEnum.adUnsignedSmallInt;
                    case "System.UInt32":
                        return ADODB.DataTypeEnum.adUnsignedInt;
                    case "System.UInt64":
                        return ADODB.DataTypeEnum.adUnsignedBigInt;
                    default:
                        return ADODB.DataTypeEnum.adVarChar;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion



    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Data.Legacy.FromBindersDeletion;
using System.Runtime.Remoting.Lifetime;


namespace QuaneDor.Business
{
    /// <summary>
    /// Business class that contains the Binder operations like getting binders, deleting binders etc.    
    /// </summary>
    class BinderOperations
    {
        /// <summary>
        /// this string reprsents the Finalized Status for binder.
        /// </summary>
        private static string strfinalized = "finalized";

        /// <summary>
        /// this string reprsents the Archived Status for binder.
        /// </summary>
        private static string strarchived = "archived";

        /// <summary>
        /// Returns the name for the Finalized Binder Status.
        /// </summary>        
        public static string FinalizedString
        {
            // The value is static and shared by every instance. GetDistinctBinderStatuses replaces
            // it with the database's name for status 1.
            get
            {
                return BinderOperations.strfinalized;
            }
            set
            {
                BinderOperations.strfinalized = value;
            }
        }

        /// <summary>
        /// Returns the name for the Archived Binder Status.
        /// </summary>       
        public static string ArchivedString
        {
            // The value is static and shared by every instance. GetDistinctBinderStatuses replaces
            // it with the database's name for status 2.
            get
            {
                return BinderOperations.strarchived;
            }
            set
            {
                BinderOperations.strarchived = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Binder type description for the filter.
        /// </summary>
        public static string BinderTypes { get; set; }

        /// <summary>
        /// Gets or Sets the Created date range of the binder for the filter.
        /// </summary>
        public static string DateRange { get; set; }

        /// <summary>
        /// Gets or Sets the Filter binders starting from this date.
        /// </summary>
        public static string FilterStartDate { get; set; }

        /// <summary>
        /// Gets or Sets the Filter binders Final date.
        /// </summary>
        public static string FilterEndDate { get; set; }

        /// <summary>
        /// Gets the number of selected rows in the BinderListForm.
        /// </summary>
        public static int SelectedRows { get; set; }

        /// <summary>
        /// Gets or Sets if the client associated with the binder has to be deleted.
        /// </summary>
        public static bool EmptyClients { get; set; }

        /// <summary>
        /// Escapes a value so that it can be placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Each single quote is doubled so the value stays inside its quoted literal, e.g.
            // O'Hara becomes O''Hara. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// It is to get the binders from the CentralAdmin database.
        /// </summary>
        /// <returns>It returns the dataview if the binders with their details.</returns>
        public DataView GetBinders(string strComputerName, string strDatabaseName)
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer())
                {
                    //Using the DB Access manager to connect and execute the query.
                    DbAccessMgr dbAccess = new DbAccessMgr(strComputerName, strDatabaseName);
                    dbAccess.ConnectToDb();
                    // Rows whose binder or client link has bit 0x1 of dbflag set are left out.
                    // Only binders on CFR servers with localflag 1 are listed. Date columns at or
                    // before 1902-01-01 are shown as NULL rather than as a placeholder date.
                    string query = @"SELECT DISTINCT 
                                    COALESCE(CFR.cfrname, '') as CFRName, 
                                    cl.name as ClientName, 
                                    cl.ClientID as ClientID, 
                                    b.name as BinderName, 
                                    b.bndindex as BinderIndex, 
                                    CONVERT(DATETIME,b.enddate,101) as  PeriodEndDate, 
                                    CASE WHEN b.CustomStatus >100 AND b.status NOT IN (1,2) THEN COALESCE(cbs.Name, '') ELSE COALESCE(sbs.Name, '') END as BinderStatus, 
                                    bt.description as BinderTypeDesc, 
                                    COALESCE(f.FirstName + ', ' + f.LastName, 'None')as leadpartner, 
                                    CONVERT(DATETIME,b.yedate,101) as YearEndDate, 
                                    CASE WHEN b.dtdeliv > '1902-01-01 0:0:0' THEN CONVERT(DATETIME,b.dtdeliv,101) ELSE NULL END as DueDate, 
                                    CASE WHEN b.DCD > '1902-01-01 0:0:0' THEN CONVERT(DATETIME,b.DCD,101) ELSE NULL END as DCD, 
                                    CASE WHEN b.RetentionPeriodEndDate > '1902-01-01 0:0:0' THEN CONVERT(DATETIME,b.RetentionPeriodEndDate,101) ELSE NULL END as RetentionPeriodEnd, 
                                    CASE WHEN b.dtcreated > '1902-01-01 0:0:0' THEN CONVERT(DATETIME,b.dtcreated,101) ELSE NULL END as Created, 
                                    CASE WHEN b.status in (1,2) AND b.dtfinalized > '1902-01-01 0:0:0' THEN CONVERT(DATETIME,b.dtfinalized,101) ELSE NULL END as DateFinalized, 
                                    b.cfrid as CFR_GUID,
                                    b.clnt as Client_GUID,
                                    b.bid as Binder_GUID
                                    FROM Binder b (NOLOCK) 
                                    INNER JOIN Client cl (NOLOCK) 
                                        ON ( b.clnt = cl.ClientGuid AND (b.dbflag & 0x1) = 0x0) 
                                    LEFT OUTER JOIN Client_ClientGroup ccg (NOLOCK) 
                                        ON (ccg.ClientGuid = cl.ClientGuid AND (ccg.dbflag & 0x1) = 0x0)
                                    LEFT OUTER JOIN ClientGroup cg (NOLOCK) 
                                        ON ( ccg.ClientGroupGuid = cg.ClientGroupGuid AND (cg.dbflag & 0x1) = 0x0) 
                                    LEFT OUTER JOIN CFR (NOLOCK) 
                                        ON ( CFR.CfrGuid = b.Cfrid ) 
                                    LEFT OUTER JOIN CFRServer (NOLOCK) 
                                        ON ( CFR.ServerGuid = CFRServer.ServerGuid ) 
                                    LEFT OUTER JOIN LU_BinderType bt (NOLOCK) 
                                        ON ( bt.BinderTypeID = b.bndtype ) 
                                    LEFT OUTER JOIN Staff f (NOLOCK) 
                                        ON ( f.StaffGuid = b.leadpartner ) 
                                    LEFT OUTER JOIN LU_SystemBinderStatus sbs (NOLOCK) 
                                        ON ( sbs.StatusID = b.status ) 
                                    LEFT OUTER JOIN VW_LU_CustomBinderStatus cbs (NOLOCK)
                                        ON ( cbs.StatusID = b.CustomStatus )  
                                    WHERE CFRServer.localflag = 1 AND b.destCFR= '{00000000-0000-0000-0000-000000000000}'";
                    // Only the first table of the result is wrapped. The view lets the list be
                    // filtered and sorted without querying again.
                    DataView dvBinders = new DataView(dbAccess.ExecuteGenericSql(query).Tables[0]);
                    dbAccess.Close();
                    return dvBinders;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It is to get the Knowledge Coach binder guid related to the selected Wm Binder guid.
        /// </summary>
        /// <param name="strBinderGuid">It gets the selected Wm Binder Guid.</param>
        /// <param name="strLfrguid">It gets the CFR guid relatd to the selected Wm binder.</param>
        /// <returns>It returns the selected KC Binder guid.</returns>
        private string GetKcguid(string strBinderGuid, string strLfrguid)
        {
            try
            {
                // The guids are passed to the timer so that traced timings can be matched to a
                // binder.
                using (FunctionTimer functionTimer = new FunctionTimer(strBinderGuid + " " + strLfrguid))
                {
                    string strKcguid = "";                   

                    //A scenario is followed where the knowledge coach gets deleted prior to binders deletion.
                    //The kc binder guid queried is wrong so return empty - as no Kc binder exists already and nothing needs to be deleted    
                    try
                    {
                        DbAccessMgr dbAccess = new DbAccessMgr(Environment.MachineName, "CentralAdmin");
                        dbAccess.ConnectToDb();
                        // The stored procedure resolves the binder's own database name. The
                        // coaching lookup then runs as dynamic SQL against that database, and only
                        // when a name was found. Without a name the batch yields just one result
                        // set, and an empty guid is returned.
                        string query = @"DECLARE 
                                         @ERROR                     INT
                                        ,@i_bid                     UNIQUEIDENTIFIER
                                        ,@i_LfrGuid                 UNIQUEIDENTIFIER
                                        ,@i_CfrGuid                 UNIQUEIDENTIFIER
                                        ,@BinDBName                 VARCHAR(255)
                                        ,@SQLStatement              NVARCHAR(1000)
                                        ,@BinGuid                   UNIQUEIDENTIFIER
                                        ,@l_SQLStatement            NVARCHAR(4000)
                                     SELECT @i_bid = '" + EscapeSqlLiteral(strBinderGuid) + @"'
                                     SELECT  @i_CfrGuid = '" + EscapeSqlLiteral(strLfrguid) + @"'
                                     SELECT  @BinDBName = NULL
                                     EXEC    @ERROR = CentralAdmin..USP_GetBinIdAndDBName
                                                         @i_bid
                                                        ,@i_CfrGuid
                                                        ,@BinGuid OUTPUT
                                                        ,@BinDBName OUTPUT
                                                        ,0,0
                                    SELECT @BinGuid, @BinDBName
                                    IF @BinDBName IS NOT NULL
                                    BEGIN
                                         SELECT @SQLStatement = 'SELECT kc.KCBid FROM [' + @BinDBName + 
                                         ']..Binder b RIGHT OUTER JOIN [' + @BinDBName + 
                                         ']..KnowledgeCoach kc ON b.bid = kc.bid WHERE b.bid = ''' + 
                                         CAST(@i_bid AS VARCHAR(40)) + ''''
                                         EXEC (@SQLStatement)
                                    END   ";
                        DataSet ds = dbAccess.ExecuteGenericSql(query);
                        // A null data set leaves the guid empty, which the caller treats as no
                        // linked record.
                        if (ds != null)
                        {
                            //Instead of dept: 1 row is getting returned filterd by binderguid
                            if (ds.Tables.Count > 1 && ds.Tables[0].Rows != null)
                            {
                                // The batch returns two result sets. The first is the SELECT of
                                // @BinGuid and @BinDBName, and the second comes from the dynamic
                                // query against the binder's own database. Only the second holds
                                // coaching guids. When several rows are non-empty, the last one
                                // read wins.
                                foreach (DataRow dr in ds.Tables[1].Rows)
                                {
                                    if (!string.IsNullOrEmpty(dr[0].ToString()))
                                    {
                                        strKcguid = dr[0].ToString().Trim();
                                    }
                                }
                            }
                        }
                        dbAccess.Close();
                        return strKcguid;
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
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It is to get the TB Binder Guid related to the selected Wm Binder guid.
        /// </summary>
        /// <param name="strBinderGuid">It gets the selected Wm Binder Guid.</param>
        /// <param name="strLfrguid">It gets the CFR guid relatd to the selected Wm binder.</param>
        /// <returns>It returns the selected TB Binder guid.</returns>
        private string GetTbguid(string strBinderGuid, string strLfrguid)
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer(strBinderGuid + " " + strLfrguid))
                {
                    string strTbguid = "";

                    //A scenario is followed where the trial balances gets deleted prior to binders deletion.
	                //The tb binder guid queried is wrong so return empty - as no tb binder exists already and nothing needs to be deleted
                    try
                    {
                        DataSet ds = new DataSet();
                        DbAccessMgr dbAccess = new DbAccessMgr(Environment.MachineName, "CentralAdmin");
                        dbAccess.ConnectToDb();
                        // Same resolution as in GetKcguid, but the dynamic query reads
                        // TrialBalance rows for the binder.
                        string query = @"DECLARE 
                                         @ERROR                     INT
                                        ,@i_bid                     UNIQUEIDENTIFIER
                                        ,@i_LfrGuid                 UNIQUEIDENTIFIER
                                        ,@i_CfrGuid                 UNIQUEIDENTIFIER
                                        ,@BinDBName                 VARCHAR(255)
	            	                    ,@SQLStatement              NVARCHAR(1000)
                                        ,@BinGuid                   UNIQUEIDENTIFIER
                                        ,@l_SQLStatement            NVARCHAR(4000)
                                     SELECT @i_bid = '" + EscapeSqlLiteral(strBinderGuid) + @"'
                                     SELECT  @i_CfrGuid = '" + EscapeSqlLiteral(strLfrguid) + @"'
                                     SELECT  @BinDBName = NULL
                                     EXEC    @ERROR = CentralAdmin..USP_GetBinIdAndDBName
                                                         @i_bid
                                                        ,@i_CfrGuid
                                                        ,@BinGuid OUTPUT
                                                        ,@BinDBName OUTPUT
                                                        ,0,0
                                    SELECT @BinGuid, @BinDBName
                                    IF @BinDBName IS NOT NULL
                                    BEGIN
                                        SELECT @SQLStatement = 'SELECT tb.TrialBalanceGuid FROM [' + @BinDBName + 
                                        ']..Binder b RIGHT OUTER JOIN [' + @BinDBName + 
                                        ']..TrialBalance tb ON b.bid = tb.bid WHERE b.bid = ''' + CAST(@i_bid AS VARCHAR(40)) + ''''
                                        EXEC (@SQLStatement)
                                    END   ";
                        ds = dbAccess.ExecuteGenericSql(query);
                        if (ds != null)
                        {
                            //Instead of dept: 1 row is getting returned filterd by binderguid
                            if (ds.Tables.Count > 1 && ds.Tables[0].Rows != null)
                            {
                                // As in GetKcguid, table 0 holds the binder id and database name
                                // and table 1 the trial-balance guids. The last non-empty value
                                // read is kept.
                                foreach (DataRow dr in ds.Tables[1].Rows)
                                {
                                    if (!string.IsNullOrEmpty(dr[0].ToString()))
                                    {
                                        strTbguid = dr[0].ToString().Trim();
                                    }
                                }
                            }
                        }
                        dbAccess.Close();
                        return strTbguid;                    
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
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// It is to Delete the Wm Binder with guid, Associated Kc binder with guid, TB bidner with guid,
        /// and the respective binder folder.
        /// </summary>
        /// <param name="strBinderGuid">It gets the Wm Binder Guid.</param>
        /// <param name="strLfrguid">It gets the CFR Guid.</param>
        /// <param name="strBinderDirectoryPath">It gets the Binder folder path to be deleted.</param>
        public bool DeleteBinders(string strBinderGuid, string strLfrguid, string strBinderDirectoryPath)
        {
            SqlConnection sqlConBinders = null;
            SqlTransaction sqlTranBinders = null;
            string strKcguid = "";
            string strTbguid = "";
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer())
                {
                    // The linked trial-balance and coaching guids are looked up before the
                    // transaction opens. GetTbguid and GetKcguid open their own connections, so
                    // they read committed data and never block on, or get blocked by, the delete
                    // transaction started below. Engagement versions below 6 skip the lookup, and
                    // both guids then stay empty.
                    if (DatabaseAppVersionReader.EngagementVersionFromCentralAdmin >= 6) //if engv5 don't delete these binders in kc or tb.
                    {
                        strTbguid = GetTbguid(strBinderGuid, strLfrguid);
                        strKcguid = GetKcguid(strBinderGuid, strLfrguid);
                    }

                    // The delete connection string comes from GetConnectionString, so the registry
                    // server override applies here as well.
                    sqlConBinders = new SqlConnection(GetConnectionString(Environment.MachineName.ToString(),"CentralAdmin")); 

                    sqlConBinders.Open();
                    sqlTranBinders = sqlConBinders.BeginTransaction();
                    
                    //Deleting the WM binder.
                    DeleteWmBinder(strBinderGuid, strLfrguid, sqlTranBinders, sqlConBinders);

                    //Deleting the TB Binder from  the TB_CentralAdmin database.                    
                   if (DatabaseAppVersionReader.EngagementVersionFromCentralAdmin >= 6){

                    // An empty guid means the lookup found no linked trial balance. That happens
                    // when it was removed earlier, so there is nothing to delete.
                    if (strTbguid.Length > 0)
                    {
                        DeleteTbBinder(strTbguid, sqlTranBinders, sqlConBinders);
                    }

                    //Deleting the KC Binder from the KC_CentralAdmin database.
                    if (strKcguid.Length > 0)
                    {
                        DeleteKcBinder(strKcguid, sqlTranBinders, sqlConBinders);                        
                    }
                    }
                    
                    //Deleting the Binder Folder.
                    DeleteBinderFolder(strBinderDirectoryPath);
                    
                    // The commit comes after the folder is removed. If the folder delete throws,
                    // the catch rolls back every database delete above, so the binder records
                    // survive. A folder that is already gone cannot be restored if the commit
                    // itself then fails.
                    sqlTranBinders.Commit();

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Rollback has its own try so that a failed rollback is only traced. The original
                // exception is still the one rethrown.
                try
                {
                    sqlTranBinders.Rollback();
                }
                catch (Exception exr)
                {
                    GaldalinTrace.WriteException(exr);
                }
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                sqlConBinders.Close();
            }
        }

        /// <summary>
        /// It deletes the WM Binder.
        /// </summary>
        /// <param name="strBinderGuid">It gets the Binder Guid.</param>
        /// <param name="strLfrguid">It gets the CFR Guid.</param>
        /// <param name="tranBinders">It gets the transactions during the binders deletion.</param>
        /// <param name="conBinders">It gets the connection to the Database.</param>
        /// <returns>It returns the number of rows affected.</returns>
        private int DeleteWmBinder(string strBinderGuid, string strLfrguid, SqlTransaction tranBinders, SqlConnection conBinders)
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer(strBinderGuid + " " + strLfrguid))
                {
                    //Binder_Del - Deletes the binders from the CentralAdmin Database.
                    using (SqlCommand cmdDelWMBinder = new SqlCommand("USP_BinderDel", conBinders))
                    {
                        cmdDelWMBinder.CommandType = CommandType.StoredProcedure;
                        cmdDelWMBinder.Parameters.Add("@i_bid", System.Data.SqlDbType.VarChar);
                        cmdDelWMBinder.Parameters["@i_bid"].Value = strBinderGuid;
                        cmdDelWMBinder.Parameters.Add("@i_LfrGuid", System.Data.SqlDbType.VarChar);
                        cmdDelWMBinder.Parameters["@i_LfrGuid"].Value = strLfrguid;
                        cmdDelWMBinder.Transaction = tranBinders;
                        return cmdDelWMBinder.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It deletes the TB Binder.
        /// </summary>
        /// <param name="strTbguid">It gets the TB Binder guid.</param>
        /// <param name="tranBinders">It gets the transactions during the binders deletion.</param>
        /// <param name="conBinders">It gets the connection to the Database.</param>
        /// <returns>It returns the number of rows affected.</returns>
        private int DeleteTbBinder(string strTbguid, SqlTransaction tranBinders, SqlConnection conBinders)
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer(strTbguid))
                {
                    using (SqlCommand cmdDelTBBinder = new SqlCommand("TB_CentralAdmin..USP_TB_Admin_DeleteTrialBalance", conBinders))
                    {
                        cmdDelTBBinder.CommandType = CommandType.StoredProcedure;
                        cmdDelTBBinder.Parameters.Add("@i_iTrialBalanceGuid", System.Data.SqlDbType.VarChar);
                        cmdDelTBBinder.Parameters["@i_iTrialBalanceGuid"].Value = strTbguid;
                        cmdDelTBBinder.Transaction = tranBinders;
                        return cmdDelTBBinder.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It deletes the KC Binder.
        /// </summary>
        /// <param name="strKcguid">It gets the KC Binder guid.</param>
        /// <param name="tranBinders">It gets the transactions during the binders deletion.</param>
        /// <param name="conBinders">It gets the connection to the Database.</param>
        /// <returns>It returns the number of rows affected.</returns>
        private int DeleteKcBinder(string strKcguid, SqlTransaction tranBinders, SqlConnection conBinders)
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer(strKcguid))
                {
                    using (SqlCommand cmdDelKCBinder = new SqlCommand("KC_CentralAdmin..USP_KC_Admin_BinDeleteBinder", conBinders))
                    {
                        cmdDelKCBinder.CommandType = CommandType.StoredProcedure;
                        cmdDelKCBinder.Parameters.Add("@i_KCBinderGuid", System.Data.SqlDbType.VarChar);
                        cmdDelKCBinder.Parameters["@i_KCBinderGuid"].Value = strKcguid;
                        cmdDelKCBinder.Transaction = tranBinders;
                        return cmdDelKCBinder.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It is to get the Connection String.
        /// </summary>
        /// <param name="computerName"> It gets the ComputerName to which it has to connect</param>
        /// <param name="databaseName"> It gets the Database to which it has to connect</param>
        /// <returns> It returns the connection string</returns>
        private string GetConnectionString(string computerName, string databaseName)
        {
            try
            {
                string strRegistryPath = string.Format(@"Software\SelvarenEngagement30\Admin\");
                // A SqlCxnName value under this registry key replaces the computer name passed in.
                // Without the key or the value, the caller's name is used as is. The password
                // lookup below receives whichever name was chosen.
                using (RegistryKey keyBase = Registry.LocalMachine.OpenSubKey(strRegistryPath))
                {
                    if (keyBase != null)
                    {
                        Object oSSEDataSource = keyBase.GetValue("SqlCxnName");

                        if (oSSEDataSource != null)
                        {
                            computerName = oSSEDataSource.ToString();
                        }
                    }
                }
                // The PROFXENGAGEMENT named instance is appended to the chosen server name, and
                // the timeout is 120 seconds to allow for long-running delete procedures.
                return @"Data Source=" +
                        computerName +
                        @"\PROFXENGAGEMENT;Initial Catalog=" + databaseName + @";connection timeout=120" + @";User ID=se;Password=" + DBPasswordManager.GetPassword(computerName);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It deletes the empty clients after binders deletion and has no other binders.
        /// </summary>
        /// <param name="strCfrguid">It gets the selected CFR guid.</param>
        /// <param name="strClientGuid">It gets the client guid related to the binder.</param>
        /// <returns>It returns the number of rows affected.</returns>
        public int DeleteEmptyClients(string strCfrguid, string strClientGuid)
        {
            SqlConnection sqlConBinders = null;
            SqlTransaction sqlTranBinders = null;

            int intnumrows = 0;

            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer())
                {
                    // The client deletes run on their own connection and transaction, separate
                    // from any binder delete, so an earlier binder delete stays committed even if
                    // this one fails.
                    sqlConBinders = new SqlConnection(GetConnectionString(Environment.MachineName.ToString(), "CentralAdmin"));
                    sqlConBinders.Open();
                    sqlTranBinders = sqlConBinders.BeginTransaction();

                    SqlCommand cmdDelCFRClient = new SqlCommand("USP_CFR_ClientDel", sqlConBinders)
                    {
                        CommandType = CommandType.StoredProcedure,
                        Transaction = sqlTranBinders,
                        Parameters = { { "@clientguid", System.Data.SqlDbType.VarChar } }
                    };
                    cmdDelCFRClient.Parameters["@clientguid"].Value = strClientGuid;

                    cmdDelCFRClient.Parameters.Add("@cfrguid", System.Data.SqlDbType.VarChar);
                    cmdDelCFRClient.Parameters["@cfrguid"].Value = strCfrguid;

                    // The client record itself is deleted only when removing the client's CFR link
                    // affected at least one row. If nothing was unlinked, the transaction commits
                    // with no changes and 0 is returned.
                    if (cmdDelCFRClient.ExecuteNonQuery() > 0)
                    {
                        SqlCommand cmdDelDBClient = new SqlCommand("USP_ClientDel", sqlConBinders)
                        {
                            CommandType = CommandType.StoredProcedure,
                            Transaction = sqlTranBinders,
                            Parameters = { { "@clientguid", System.Data.SqlDbType.VarChar } }
                        };
                        cmdDelDBClient.Parameters["@clientguid"].Value = strClientGuid;
                        
                        // The procedure's return code goes into this parameter. The method returns
                        // ExecuteNonQuery's affected-row count, not that code.
                        cmdDelDBClient.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
                        cmdDelDBClient.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;

                        intnumrows = cmdDelDBClient.ExecuteNonQuery();
                    }

                    // Both client deletes are committed together, so the CFR link and the client
                    // record are never removed one without the other.
                    sqlTranBinders.Commit();
                    sqlConBinders.Close();
                    return intnumrows;
                }
            }
            catch (Exception ex)
            {
                // On failure the rollback is attempted, the connection closed, and the exception
                // traced and rethrown to the caller.
                try
                {                    
                    sqlTranBinders.Rollback();
                }
                catch (Exception exr)
                {
                    GaldalinTrace.WriteException(exr);
                }
                sqlConBinders.Close();
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {                
                // The local references are cleared after every path. The connection itself was
                // already closed in the try or the catch.
                sqlConBinders = null;
                sqlTranBinders = null;
            }
        }

        /// <summary>
        /// It gets the path where the binder needs to be deleted.
        /// </summary>
        /// <param name="strCfrguid">It gets the CFR guid.</param>
        /// <returns>It returns the file path.</returns>
        public string GetCfrPath(string strCfrguid)
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer())
                {
                    string strPath = "";
                    // Only the first matching CFR row is used. When no row matches, an empty path
                    // is returned.
                    string query = "select cf.cfrsharepath as BinderPath from CFR cf where cf.cfrguid='" + EscapeSqlLiteral(strCfrguid) + "'";
                    DbAccessMgr dbAccess = new DbAccessMgr(Environment.MachineName, "CentralAdmin");
                    dbAccess.ConnectToDb();
                    DataSet dsBinders = dbAccess.ExecuteGenericSql(query);
                    if (dsBinders != null)
                    {
                        if (dsBinders.Tables[0].Rows.Count > 0)
                        {
                            strPath = dsBinders.Tables[0].Rows[0]["BinderPath"].ToString();
                        }
                    }
                    dbAccess.Close();
                    return strPath;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This function stores the distinct binder statuses which are finalized and archived.
        /// </summary>
        public void GetDistinctBinderStatuses()
        {
            try
            {
                using (FunctionTimer functionTimer = new FunctionTimer())
                {
                    //Using the DB Access manager to connect and execute the query.
                    string query = @"SELECT DISTINCT StatusID, Name from LU_SystemBinderStatus where StatusID in (1,2) order by StatusID";
                    DbAccessMgr dbAccess = new DbAccessMgr(Environment.MachineName, "CentralAdmin");
                    dbAccess.ConnectToDb();
                    DataSet ds = dbAccess.ExecuteGenericSql(query.ToString());
                    if (ds != null)
                    {
                        // Exactly two rows are required. With any other count the default
                        // "finalized" and "archived" strings are kept.
                        if (ds.Tables[0].Rows.Count == 2)
                        {
                            // Names are lowercased, presumably so that comparisons against them
                            // ignore case.
                            FinalizedString = ds.Tables[0].Rows[0]["Name"].ToString().ToLower();
                            ArchivedString = ds.Tables[0].Rows[1]["Name"].ToString().ToLower();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced here, not rethrown. A failed lookup leaves the previous
                // status strings in place and does not stop the caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// It deletes the binder folder.
        /// </summary>
        /// <param name="strBinderDirectoryPath"> It gets the binder file path.</param>
        /// <returns>It returns true if it is success else false.</returns>
        private bool DeleteBinderFolder(string strBinderDirectoryPath)
        {
            bool blnResult = false;
            try
            {
                // A path that is empty or only whitespace deletes nothing and returns false. A
                // null path throws and is rethrown.
                if (strBinderDirectoryPath.Trim().Length > 0)
                {
                    if (Directory.Exists(strBinderDirectoryPath))
                    {
                        DirectoryInfo d = new DirectoryInfo(strBinderDirectoryPath);
                        // Read-only and other attributes are reset on the top-level files so that
                        // the recursive delete does not refuse them. Files in subfolders keep
                        // their attributes.
                        foreach (FileInfo f in d.GetFiles())
                        {
                            f.Attributes = FileAttributes.Normal;
                        }
                        // The delete is recursive and removes subfolders and their contents too.
                        d.Delete(true);
                        blnResult = true;
                    }
                    else
                    {
                        // A folder that does not exist counts as success, so deleting a binder
                        // whose folder is already gone still commits.
                        blnResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return blnResult;
        }
    }
}

/*
 * Loads one engagement's trial balance tables from SQL Server into DataTables: grouping lists,
 * groupings, accounts and account-to-grouping links. Derived importers add rows to those tables
 * and write them back through per-table adapters whose command builders supply the write commands.
 * OpenEngagementDatabases must run first, because it opens the connections, fills the tables and
 * picks the opening-balance column. Groupings read from an external source are first built in
 * memory as linked GroupingInfo nodes and indexed by external key. They are then renamed to avoid
 * clashing list names and written with new IDs that later account links point at. Balances go in
 * through a bulk insert and a stored procedure inside one transaction. Teardown disposes tables,
 * builders and adapters before the connections.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using Microsoft.Win32;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Data;
    using Galdalin.TrialBalance.Data.Helpers;
    using Galdalin.TrialBalance.Infrastructure;

    /// <summary>
    /// Shared base for the external importers. The constructor is protected, so only derived
    /// classes create it, and nearly all of its state is kept in protected fields that those
    /// classes read and change between calls.
    /// </summary>
    public class ExternalImport
    {
        /// <summary>
        /// Empty or null here makes the SqlComputerName getter fall back to the local machine name.
        /// </summary>
        private string _sqlComputerName = string.Empty;

        /// <summary>
        /// Also the connection on which GetCurrentPeriodOpeningTbcolumnId reads the trial balance
        /// type.
        /// </summary>
        protected SqlConnection _trialBalanceConnection; // Used for GroupingList sequencing
        /// <summary>
        /// OpenEngagementDatabases replaces this default with 1 or 3, the value returned by
        /// GetCurrentPeriodOpeningTbcolumnId.
        /// </summary>
        protected int CurPeriodOpeningBalColID = 1; // Default current pd op bal col to basic
        /// <summary>
        /// OpenEngagementDatabases sets this to whether the filled account table has any rows.
        /// </summary>
        protected bool m_bTargetAcctTableNonEmpty = true; // Forces a complete rewrite unless set here
        /// <summary>
        /// Each target table has its own adapter, command builder and connection. The builder
        /// derives insert, update and delete commands from the adapter's select, so UpdateDataTable
        /// can write edited rows back. The adapter and builder are rebuilt each time the matching
        /// Fill method runs.
        /// </summary>
        protected SqlDataAdapter m_TargetAcctAdapter;
        protected SqlCommandBuilder m_TargetAcctCommandBuilder;
        protected SqlConnection m_TargetAcctConnection;
        protected SqlDataAdapter m_TargetAcctLinksAdapter;
        protected SqlCommandBuilder m_TargetAcctLinksCommandBuilder;
        protected SqlConnection m_TargetAcctLinksConnection;
        protected DataTable m_TargetAcctLinksTable;
        protected DataTable m_TargetAcctTable;
        protected SqlDataAdapter m_TargetGroupingAdapter;
        protected SqlCommandBuilder m_TargetGroupingCommandBuilder;
        protected SqlConnection m_TargetGroupingConnection;
        protected SqlDataAdapter m_TargetGroupingListAdapter;
        protected SqlCommandBuilder m_TargetGroupingListCommandBuilder;
        protected SqlConnection m_TargetGroupingListConnection;
        protected DataTable m_TargetGroupingListTable;
        protected DataTable m_TargetGroupingTable;

        /// <summary>
        /// Lazily defaults to SystemInformation.ComputerName on the first read after the value is
        /// null or empty. The constructor stores an empty string, so callers that never set it
        /// connect to the local machine.
        /// </summary>
        public string SqlComputerName
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_sqlComputerName))
                        _sqlComputerName = SystemInformation.ComputerName;
                    return _sqlComputerName;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._sqlComputerName = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public string SqlDatabaseName { get; set; }

        /// <summary>
        /// Concatenated into every select text below, so it must be set before any Fill method or
        /// type query runs.
        /// </summary>
        public int TrialBalanceIntId { get; set; }

        // The SQL Select Statement used to populate the adapter for the target's
        // Account table.
        //
        protected string AccountSelectCommandText
        {
            get
            {
                // Columns are aliased to the names the rest of the code reads, such as UID and
                // Account. Rounding, bDelete and XBRL are constant 0 columns rather than stored
                // ones. With TrialBalanceIntId 42 the text ends "WHERE TrialBalanceIntID = 42
                // ORDER BY AccountCharNo".
                string sQlCmd = "Select  TrialBalanceIntID " +
                                ",  AccountIntID AS UID" +
                                ",  AccountCharNo AS Account" +
                                ",Description" +
                                ", AccountClassIntID" +
                                ", RatioClassIntID" +
                                ", DivisionIntID" +
                                ", ForeignCurrencyExchangeRateTypeIntID" +
                                ", 0 AS Rounding" +
                                ", 0 AS bDelete" +
                                ", CurrencySymbol" +
                                ", SignFlg" +
                                ", FlipDisplayFlg" +
                                ", InactiveFlg AS Inactive" +
                                ", 0 AS XBRL" +
                                ", IsRetainedEarningsAccountFlg AS RetEarn" +
                                ",IsRoundingAccountFlg" +
                                ", LastUpdatedDtTm " +
                                "FROM ACCOUNT " +
                                " WHERE TrialBalanceIntID = " + TrialBalanceIntId + " ORDER BY AccountCharNo";

                return sQlCmd;
            }
        }

        // The SQL Select Statement used to populate the adapter for the target's
        // GroupingList table.
        //
        protected string GroupingListSelectCommandText
        {
            get
            {
                // The UID and GrpName aliases are the columns that
                // InitializeEmptyGroupingListMappings, GetColumnMax and the duplicate-name lookups
                // read. bNoDelete comes back as an empty string for every row.
                var sqlCmd = "SELECT      TrialBalanceIntId" +
                       ",GroupingListIntID AS UID" +
                       ", Name AS GrpName" +
                       ", CreationIntYear AS iTax" +
                       ",  '' AS bNoDelete" +
                       ", VendorTypeIntID AS VendorTypeID" +
                       ",  SelectedGroupingListFlg AS Selected" +
                       ", Sequence" +
                       ", M3IntStatus AS iM3Status" +
                       ", TaxEntityNumber AS iYear" +
                       ", LastUpdatedDtTm " +
                       " FROM         GroupingList " +
                       " WHERE     TrialBalanceIntID = " + TrialBalanceIntId + " ORDER BY Name";

                return sqlCmd;
            }
        }

        // The SQL Select Statement used to populate the adapter for the target's
        // Grouping table.
        //
        protected string GroupingSelectCommandText
        {
            get
            {
                // Rows come back ordered by first-level index, then second-level index, then name,
                // so the order within the table follows the grouping hierarchy.
                var sqlCmd =
                       " SELECT      TrialBalanceIntId" +
                       ",GroupingIntID AS UID" +
                       ", FirstLevelIndex AS RootID1" +
                       ", SecondLevelIndex AS RootID2" +
                       ", Name" +
                       ", GroupingLevel AS grpLevel" +
                       ",  GroupingListIntID AS GroupingListID" +
                       ", Sequence" +
                       ", DoNotModifyFlag AS bNoModify" +
                       ", RatioClassIntID AS RatioClassID" +
                       ", AccountClassIntID AS AccClassID" +
                       ",  FinancialStatementItemFlg AS bFS" +
                       ", DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem" +
                       ", VendorTypeIntID AS iVendor" +
                       ",  SendDataToTaxFlg AS bDetail" +
                       ", TaxCodeIsOverrideFlg AS bOverride" +
                       ",  PropertyNum AS iProperty" +
                       ",  PageNumInTaxReturn AS TaxPage" +
                       ", LineNumInTaxReturn AS TaxLine" +
                       ", WorkpaperReferenceLink AS WPRef" +
                       ",  OptionCode" +
                       ", LastUpdatedDtTm " +
                       " FROM         Grouping" +
                       " WHERE     TrialBalanceIntID = " + TrialBalanceIntId +
                       " Order By   FirstLevelIndex,SecondLevelIndex,Name";

                return sqlCmd;
            }
        }

        // The SQL Select Statement used to populate the adapter for the target's
        // MapAccountGrouping table.
        //
        protected string AcctLinksSelectCommandText
        {
            get
            {
                // One row per account-to-grouping link, ordered by account and then grouping ID.
                string sqlCmd =
                       "SELECT   TrialBalanceIntID" +
                       ", AccountIntID AS AccountID" +
                       ", GroupingIntID AS GroupingID" +
                       ", LastUpdatedDtTm" +
                       " FROM         MapAccountGrouping" +
                       " WHERE        TrialBalanceIntID = " + TrialBalanceIntId +
                       " Order By AccountIntId,GroupingIntId";

                return sqlCmd;
            }
        }

        // The SQL Select statement used to correctly populate the 
        // the TargetTrialBalanceTableIndex based on the current TrialBalanceIntCreationYear.
        protected string TrialBalanceTypeSelectCommandText
        {
            get
            {
                // Reads from the TB_LocalAdmin database through a three-part name, whatever
                // database the connection points at. The type is aliased as Type, which
                // GetCurrentPeriodOpeningTbcolumnId unboxes as a short.
                string sqlCmd =
                       "SELECT   TrialBalanceIntID" +
                       ",  TrialBalanceTypeIntID AS Type" +
                       "  FROM         TB_LocalAdmin.dbo.TrialBalance" +
                       "  WHERE     TrialBalanceIntID =  " + TrialBalanceIntId;

                return sqlCmd;
            }
        }

        /// <summary>
        /// Builds the connection string from SqlComputerName, a fixed second argument and
        /// SqlDatabaseName. UpdateBalancesFromTempTable uses it for its own separate connection.
        /// </summary>
        public string GetTbLocalBinSqlConnectionString()
        {
            try
            {
                return ConnectionStringFactory.GetConnectionString(SqlComputerName, "PROFXENGAGEMENT", SqlDatabaseName);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the same string as GetTbLocalBinSqlConnectionString. OpenEngagementDatabases
        /// uses this one for all five engagement connections.
        /// </summary>
        public string GetTbLocalBinSqlNativeConnectionString()
        {
            try
            {
                return ConnectionStringFactory.GetConnectionString(SqlComputerName, "PROFXENGAGEMENT", SqlDatabaseName);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the engagement's databases for the given trial balance and starts with no grouping list mapped
        /// (the form the CSA and Syvofen importers' COM callers use).
        /// </summary>
        public bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, int trialBalanceIntId)
        {
            // These three assignments must come before the call below, because the parameterless
            // overload reads them through the connection string and the select texts.
            SqlComputerName = sqlComputerName;
            SqlDatabaseName = binDatabaseName;
            TrialBalanceIntId = trialBalanceIntId;
            if (!OpenEngagementDatabases())
                return false;
            // Runs only after a successful open, because it reads the freshly filled grouping list
            // table. If the engagement has no grouping lists, the mappings are null rather than an
            // empty array.
            _groupingListMappings = InitializeEmptyGroupingListMappings();
            return true;
        }

        /// <summary>
        /// Open database connections
        /// </summary>
        public bool OpenEngagementDatabases()
        {
            try
            {
                using (var ft = new FunctionTimer())
                {
                    // Starts false, and only the ref argument of GetCurrentPeriodOpeningTbcolumnId
                    // can turn it true.
                    var bSuccessful = false;

                    try
                    {
                        var sConnectionString = this.GetTbLocalBinSqlNativeConnectionString();

                        // Five separate connections are opened from one string: one for ad hoc
                        // commands and one for each table adapter. They must all be open before
                        // the Fill calls below.
                        this._trialBalanceConnection = SqlNativeClientLibrary.OpenNewConnection(sConnectionString);
                        this.m_TargetGroupingListConnection = SqlNativeClientLibrary.OpenNewConnection(sConnectionString);
                        this.m_TargetGroupingConnection = SqlNativeClientLibrary.OpenNewConnection(sConnectionString);
                        this.m_TargetAcctConnection = SqlNativeClientLibrary.OpenNewConnection(sConnectionString);
                        this.m_TargetAcctLinksConnection = SqlNativeClientLibrary.OpenNewConnection(sConnectionString);

                        this.FillTargetGroupingListTable();
                        this.FillTargetGroupingTable();
                        this.FillTargetAccountTable();
                        this.FillTargetAccountLinksTable();

                        // An engagement with zero accounts sets this flag false.
                        this.m_bTargetAcctTableNonEmpty = this.m_TargetAcctTable.Rows.Count > 0;

                        // The Opening Balance value must be stored in the period where the data
                        // is being imported (or overwritten). Note the current codebase only imports 
                        // current year data, so TransactionDtYear doesn't seem to be required.
                        //
                        this.CurPeriodOpeningBalColID = this.GetCurrentPeriodOpeningTbcolumnId(ref bSuccessful);
                    }
                    catch (Exception ex)
                    {
                        // The exception is traced and shown to the user instead of rethrown.
                        // Clearing the flag makes the finally block close the connections.
                        GaldalinTrace.WriteException(ex);
                        bSuccessful = false;
                        ShowCustomMessage(Localizer.GetMessage(MessageId.ImportGeneralException));
                    }
                    finally
                    {
                        // If the import is not successful, cleanup everything
                        if (!bSuccessful)
                        {
                            // Only the connections are released here. Tables, adapters and
                            // builders created before the failure stay assigned.
                            SqlNativeClientLibrary.DisposeConnection(ref this._trialBalanceConnection);
                            SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetGroupingListConnection);
                            SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetGroupingConnection);
                            SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetAcctConnection);
                            SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetAcctLinksConnection);
                        }
                    }

                    return bSuccessful;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // Fills m_TargetGroupingListTable with the current information 
        // in the engagement database.
        private void FillTargetGroupingListTable()
        {
            try
            {
                // Building the adapter from GroupingListSelectCommandText captures the current
                // TrialBalanceIntId. The command builder must be attached before any
                // UpdateDataTable call on this adapter.
                this.m_TargetGroupingListAdapter = new SqlDataAdapter(this.GroupingListSelectCommandText, this.m_TargetGroupingListConnection);
                this.m_TargetGroupingListCommandBuilder = new SqlCommandBuilder(this.m_TargetGroupingListAdapter);
                this.m_TargetGroupingListTable = new DataTable();

                SqlNativeClientLibrary.FillDataTable(this.m_TargetGroupingListAdapter, this.m_TargetGroupingListTable);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // Fills m_TargetGroupingTable with the current information 
        // in the engagement database.
        private void FillTargetGroupingTable()
        {
            try
            {
                // Same pattern as the grouping list fill, with the grouping select text and
                // connection.
                this.m_TargetGroupingAdapter = new SqlDataAdapter(this.GroupingSelectCommandText, this.m_TargetGroupingConnection);
                this.m_TargetGroupingCommandBuilder = new SqlCommandBuilder(this.m_TargetGroupingAdapter);
                this.m_TargetGroupingTable = new DataTable();

                SqlNativeClientLibrary.FillDataTable(this.m_TargetGroupingAdapter, this.m_TargetGroupingTable);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Called at open and again after PurgeExistingTargetDataForOverwrite. Each call creates a
        /// new adapter, builder and table, and the fields then refer to those.
        /// </summary>
        protected void FillTargetAccountTable()
        {
            try
            {
                this.m_TargetAcctAdapter = new SqlDataAdapter(this.AccountSelectCommandText, this.m_TargetAcctConnection);
                this.m_TargetAcctCommandBuilder = new SqlCommandBuilder(this.m_TargetAcctAdapter);
                this.m_TargetAcctTable = new DataTable();

                SqlNativeClientLibrary.FillDataTable(this.m_TargetAcctAdapter, this.m_TargetAcctTable);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern as FillTargetAccountTable, for the account-to-grouping link table.
        /// </summary>
        protected void FillTargetAccountLinksTable()
        {
            try
            {
                this.m_TargetAcctLinksAdapter = new SqlDataAdapter(this.AcctLinksSelectCommandText, this.m_TargetAcctLinksConnection);
                this.m_TargetAcctLinksCommandBuilder = new SqlCommandBuilder(this.m_TargetAcctLinksAdapter);
                this.m_TargetAcctLinksTable = new DataTable();

                SqlNativeClientLibrary.FillDataTable(this.m_TargetAcctLinksAdapter, this.m_TargetAcctLinksTable);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Traced cases: no row returns 1 and sets bResult true. Type 1 shows the deprecated-data
        /// message, leaves bResult untouched and returns 1. Type 2 returns 1 with bResult true. Any
        /// other type, for example 4, returns 3 with bResult true. The unboxing cast requires Type
        /// to arrive as a SQL smallint; any other column type throws an InvalidCastException.
        /// </summary>
        private int GetCurrentPeriodOpeningTbcolumnId(ref bool bResult)
        {
            try
            {
                var nResult = 1; // Default is to just use the basic opening balance column

                using (var cmd = new SqlDataAdapter(this.TrialBalanceTypeSelectCommandText, this._trialBalanceConnection))
                {
                    using (var values = new DataTable())
                    {
                        SqlNativeClientLibrary.FillDataTable(cmd, values);

                        // Update the Current Period Balance Column ID based on which
                        // trial balance type is present.  
                        if (values.Rows.Count >= 1 && (short)values.Rows[0]["Type"] == 1)
                        {
                            this.ShowCustomMessage(Localizer.GetMessage(MessageId.ImportDeprecatedData));
                        }
                        else
                        {
                            if (values.Rows.Count >= 1 && (short)values.Rows[0]["Type"] != 2)
                                nResult = 3;
                            bResult = true;
                        }
                    }
                }

                return nResult;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates one mapping per grouping list row from its UID and GrpName, with no external
        /// list attached yet. An empty table yields null, and GroupingsForActiveGroupingLists then
        /// traces and shows the exception from its Where call and returns null.
        /// </summary>
        protected GroupingListMappingInfo[] InitializeEmptyGroupingListMappings()
        {
            if (this.m_TargetGroupingListTable.Rows.Count <= 0)
                return null;
            return
                this.m_TargetGroupingListTable.Rows.Cast<DataRow>()
                    .Select(row => new GroupingListMappingInfo((int)row["UID"], (string)row["GrpName"]))
                    .ToArray();
        }

        /// <summary>
        /// Writes every grouping list whose ShouldConvert returns true, with its groups and
        /// subgroups, into the target tables. New IDs are picked in memory as one more than the
        /// largest loaded UID: list UIDs 3 and 7 give the first new list ID 8, and an empty table
        /// gives 1. Each assigned ID is stored back on the list or node, which is how later account
        /// links find their target grouping.
        /// </summary>
        protected void TransferGroupTables(List<IGroupingListInfo> groupingLists)
        {
            try
            {
                // Both counters carry across all converted lists in this call, so two converted
                // lists with list UIDs 3 and 7 already loaded get IDs 8 and 9.
                int nGroupListID = 1 + ExternalImport.GetColumnMax(this.m_TargetGroupingListTable, "UID", 0);
                int surrogateGroupId = 1 + ExternalImport.GetColumnMax(this.m_TargetGroupingTable, "UID", 0);

                // We only want to transfer the external grouping lists that are checked
                // to be converted, skip those that are unchecked.  This can mean that
                // we don't want to import them, or we want to import them to an existing
                // engagement group.
                //
                foreach (var groupingList in groupingLists.Where(gl => gl.ShouldConvert()))
                {
                    using (new ScopeTimer("Transfer group " + groupingList.EngagementGroupingListFullName))
                    {
                        // Quotes in the name are escaped so the DataTable filter stays a valid
                        // expression.
                        var rowArray = SqlNativeClientLibrary.SelectRows(this.m_TargetGroupingListTable, "GrpName = '" + GlobalFunctions.EscapeForSql(groupingList.EngagementGroupingListFullName) + "'");

                        if (rowArray.Length != 0)
                        {
                            // Suffixes are added to the base name, not the current full name. If
                            // "Cash" and "Cash_01" both exist, the loop tries "Cash_01", then
                            // "Cash_02", and stops at the first name not in the table.
                            int ncountGroupingLists = 1;
                            while (rowArray.Length != 0)
                            {
                                groupingList.EngagementGroupingListFullName =
                                    groupingList.EngagementGroupingListBaseName + "_" + ncountGroupingLists.ToString("D2");
                                ncountGroupingLists++;

                                rowArray = SqlNativeClientLibrary.SelectRows(this.m_TargetGroupingListTable,
                                    "GrpName = '" + GlobalFunctions.EscapeForSql(groupingList.EngagementGroupingListFullName) + "'");
                            }
                            GaldalinTrace.WriteLine("New group name:  " + groupingList.EngagementGroupingListFullName);
                        }

                        // The row goes into the in-memory grouping list table, so later name
                        // checks in this same loop also see the lists added earlier in this call.
                        EngagementDataCommands.AddGroupingListRow(
                            nGroupListID, groupingList.EngagementGroupingListFullName, this.m_TargetGroupingListTable,
                            this.TrialBalanceIntId);

                        // Update the groupingList's ID
                        groupingList.EngagementGroupingListIntId = nGroupListID++;

                        // The list row is written before its groupings, and only the list ID
                        // assigned above, not a value read back from the database, is used for the
                        // rows below.
                        SqlNativeClientLibrary.UpdateDataTable(this.m_TargetGroupingListAdapter, this.m_TargetGroupingListTable);

                        //
                        // Now handle the Grouping table rows
                        //
                        var sequence = 1;
                        for (var group = groupingList.FirstGroup; group != null; group = group.Next)
                        {
                            EngagementDataCommands.AddGroupRow(groupingList.EngagementGroupingListIntId, surrogateGroupId,
                                                       group.EngagementGroupingIdentity.GroupIndex, group.EngagementGroupingDescription, sequence++,
                                                       this.m_TargetGroupingTable,
                                                       this.TrialBalanceIntId);

                            // Post-increment stores the current ID on the node and then reserves
                            // the next one. Example: A gets 20, its subgroups 21 and 22, and B
                            // then gets 23.
                            group.EngagementGroupingIntId = surrogateGroupId++;

                            for (var subgroup = group.FirstSubgroup; subgroup != null; subgroup = subgroup.Next)
                            {
                                EngagementDataCommands.AddSubgroupRow(groupingList.EngagementGroupingListIntId, surrogateGroupId,
                                                       group.EngagementGroupingIdentity.GroupIndex, subgroup.EngagementGroupingIdentity.SubgroupIndex,
                                                       subgroup.EngagementGroupingDescription, sequence++,
                                                       this.m_TargetGroupingTable, this.TrialBalanceIntId);

                                subgroup.EngagementGroupingIntId = surrogateGroupId++;
                            }
                        }

                        // All grouping rows of this list are written in one update, after the tree
                        // walk has finished.
                        SqlNativeClientLibrary.UpdateDataTable(this.m_TargetGroupingAdapter, this.m_TargetGroupingTable);

                        // Update SQL Sequence column in Grouping table to match our sequence column
                        EngagementDataCommands.SequenceGroupingsInGroupingList(nGroupListID - 1, this.TrialBalanceIntId, this._trialBalanceConnection);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Pending changes are written before the table is disposed, so they are not lost, and the
        /// same adapter then reloads the rows as the database now holds them. A dictionary built
        /// earlier by PopulateDictionaryOfAccountUids still holds the old rows until it is rebuilt.
        /// </summary>
        protected void RefillAccountTable()
        {
            try
            {
                // Refill table in case accounts have been modified in this iteration
                SqlNativeClientLibrary.UpdateDataTable(this.m_TargetAcctAdapter, this.m_TargetAcctTable);
                SqlNativeClientLibrary.DisposeDataTable(ref this.m_TargetAcctTable);
                this.m_TargetAcctTable = new DataTable();
                SqlNativeClientLibrary.FillDataTable(this.m_TargetAcctAdapter, this.m_TargetAcctTable);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Bulk inserts the balances into a temporary table and imports them
        /// into the trial balance through a stored procedure.
        /// </summary>
        protected void UpdateBalancesFromTempTable(string columnList, int importOption, int trialBalanceIntId, DataTable balanceTempTable)
        {
            try
            {
                // Make sure to clean up after ourselves
                using (var sqlConnection = new SqlConnection(GetTbLocalBinSqlConnectionString()))
                {
                    sqlConnection.Open();
                    using (var sqlTransaction = sqlConnection.BeginTransaction())
                    {
                        using (var sqlCommand = new SqlCommand())
                        {
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.Transaction = sqlTransaction;
                            sqlCommand.CommandType = CommandType.Text;

                            // The bulk insert uses the same command and transaction as the
                            // procedure call below.
                            try
                            {
                                // A failure here is traced, shown and rethrown, so the
                                // procedure call below does not run and nothing is committed.
                                EngagementDataCommands.BulkInsertFromDataTable("importedBalance",
                                                                             balanceTempTable, columnList,
                                                                             sqlConnection, sqlCommand, sqlTransaction);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                this.ShowCustomMessage(ex.Message, "BulkInsertFromDataTable");
                                throw;
                            }

                            // With trialBalanceIntId 42 and importOption 0, the text is "Exec
                            // USP_TB_BIN_ImportBalanceFromDataTable @i_iTrialBalanceIntId=42
                            // ,@i_sTempTable = '#importedBalance',  @i_cUserAppendFLg =T". Any
                            // other importOption sends F. SQL Server scopes a '#' table to the
                            // connection that created it, so this call has to stay on this
                            // connection.
                            sqlCommand.CommandText = 
                                "Exec USP_TB_BIN_ImportBalanceFromDataTable" + 
                                " @i_iTrialBalanceIntId=" + trialBalanceIntId + 
                                " ,@i_sTempTable = '#importedBalance'," + 
                                "  @i_cUserAppendFLg =" + 
                                (importOption == 0 ? "T" : "F");
                                
                            // Execute the command/store procedure
                            sqlCommand.ExecuteNonQuery();

                            // Commit the work
                            sqlTransaction.Commit();

                            sqlConnection.Close();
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
        /// Rebuilds the account-number-to-UID map from the current account table. Rows whose
        /// account number is empty are skipped. A second row with the same account number makes
        /// Dictionary.Add throw, and the exception is rethrown. Keys use the default comparer, so
        /// "a100" and "A100" are different accounts.
        /// </summary>
        protected void PopulateDictionaryOfAccountUids()
        {
            try
            {
                m_dictAcctUIDs = new Dictionary<string, int>();

                // Index by account number
                foreach (DataRow row in this.m_TargetAcctTable.Rows)
                {
                    string account = row["Account"].ToString();
                    int uid = (int)row["UID"];

                    if (account.Length > 0)
                        m_dictAcctUIDs.Add(account, uid);
                }

                GaldalinTrace.WriteLine("Dictionary has " + m_dictAcctUIDs.Count + " entries");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false with nUid 0 when the dictionary has not been built yet or the account
        /// number is absent. Matching is exact, with no trimming or case folding.
        /// </summary>
        protected bool LookupAccountUid(string strAcctNum, out int nUid)
        {
            try
            {
                nUid = 0;
                return m_dictAcctUIDs != null && m_dictAcctUIDs.TryGetValue(strAcctNum, out nUid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The external index is the key under which the grouping node was stored: GroupingIndex
        /// for AddGroupingNode, or the map number for AddSyvofenGroupingNode. Empty indexes and
        /// unknown keys add nothing. The row goes only into the in-memory link table until the
        /// links adapter is updated.
        /// </summary>
        protected void UpdateOneGroupingAssignment(GroupingListInfoModel groupingList, int accountIntId, string externalGroupingIndex)
        {
            try
            {
                if (externalGroupingIndex.Length > 0 && groupingList.GroupingDictionary.TryGetValue(externalGroupingIndex, out var gri))
                {
                    // If we enter this if block, the user acknowledged the grouping by checking it.
                    // Only link accounts to those grouping lists that are checked.
                    if (groupingList.ShouldConvert())
                    {
                        // gri is the same node that TransferGroupTables stamped with
                        // EngagementGroupingIntId, and that ID is the one traced here.
                        GaldalinTrace.WriteLineWithContext(
                            "Assigning account " + accountIntId + " to grouping " + gri.EngagementGroupingIntId, 0);
                        EngagementDataCommands.AddAccountLinksRow(
                            accountIntId, gri, this.m_TargetAcctLinksTable, this.TrialBalanceIntId);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Order matters here. Pending account and link changes are written first, then the tables,
        /// builders and adapters are released, while the connections stay open. The purge commands
        /// run on those open connections, and the refill builds new adapters and tables that show
        /// the database after the purge. Balances and accounts are purged on the account
        /// connection; mappings and journal entries are purged on the links connection.
        /// </summary>
        protected void PurgeExistingTargetDataForOverwrite()
        {
            try
            {
                SqlNativeClientLibrary.UpdateDataTable(this.m_TargetAcctAdapter, this.m_TargetAcctTable);
                SqlNativeClientLibrary.UpdateDataTable(this.m_TargetAcctLinksAdapter, this.m_TargetAcctLinksTable);

                this.DisposeTargetAcctResources();
                this.DisposeTargetAcctLinksResources();
                
                // Perform Finalizations/cleanup procedures:
                EngagementDataCommands.PurgeExistingBalances(this.TrialBalanceIntId, this.m_TargetAcctConnection);
                EngagementDataCommands.PurgeExistingAccounts(this.TrialBalanceIntId, this.m_TargetAcctConnection);
                EngagementDataCommands.PurgeExistingMappings(this.TrialBalanceIntId, this.m_TargetAcctLinksConnection);
                EngagementDataCommands.PurgeExistingJournalEntries(this.TrialBalanceIntId, this.m_TargetAcctLinksConnection);

                this.FillTargetAccountTable();
                this.FillTargetAccountLinksTable();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Releases every table resource before closing the connections, and leaves all of these
        /// fields handed to the ref-based helpers.
        /// </summary>
        protected void DisposeEngagementDatabaseResources()
        {
            try
            {
                this.DisposeTargetAcctResources();
                this.DisposeTargetAcctLinksResources();
                this.DisposeTargetGroupingResources();
                this.DisposeTargetGroupingListResources();

                // Now, dispose of all SQL connections
                this.DisposeEngagementConnections();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // Terminate all engagement database connections.
        private void DisposeEngagementConnections()
        {
            try
            {
                SqlNativeClientLibrary.DisposeConnection(ref this._trialBalanceConnection);
                SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetGroupingListConnection);
                SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetGroupingConnection);
                SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetAcctConnection);
                SqlNativeClientLibrary.DisposeConnection(ref this.m_TargetAcctLinksConnection);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Each Dispose helper below releases the table, then the command builder, then the
        /// adapter, passing each field by ref.
        /// </summary>
        private void DisposeTargetGroupingListResources()
        {
            try
            {
                SqlNativeClientLibrary.DisposeDataTable(ref this.m_TargetGroupingListTable);
                SqlNativeClientLibrary.DisposeCommandBuilder(ref this.m_TargetGroupingListCommandBuilder);
                SqlNativeClientLibrary.DisposeDataAdapter(ref this.m_TargetGroupingListAdapter);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void DisposeTargetGroupingResources()
        {
            try
            {
                SqlNativeClientLibrary.DisposeDataTable(ref this.m_TargetGroupingTable);
                SqlNativeClientLibrary.DisposeCommandBuilder(ref this.m_TargetGroupingCommandBuilder);
                SqlNativeClientLibrary.DisposeDataAdapter(ref this.m_TargetGroupingAdapter);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void DisposeTargetAcctLinksResources()
        {
            try
            {
                SqlNativeClientLibrary.DisposeDataTable(ref this.m_TargetAcctLinksTable);
                SqlNativeClientLibrary.DisposeCommandBuilder(ref this.m_TargetAcctLinksCommandBuilder);
                SqlNativeClientLibrary.DisposeDataAdapter(ref this.m_TargetAcctLinksAdapter);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void DisposeTargetAcctResources()
        {
            try
            {
                SqlNativeClientLibrary.DisposeDataTable(ref this.m_TargetAcctTable);
                SqlNativeClientLibrary.DisposeCommandBuilder(ref this.m_TargetAcctCommandBuilder);
                SqlNativeClientLibrary.DisposeDataAdapter(ref this.m_TargetAcctAdapter);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #region Common code from the old ImportExternalBase
        /// <summary>
        /// Sets the defaults: empty server and database names, import option 0, a round degree of 1
        /// and empty rounding account text. The empty server name makes the SqlComputerName getter
        /// return the local machine name.
        /// </summary>
        protected ExternalImport()
        {
            try
            {
                this.SqlComputerName = string.Empty;
                this.SqlDatabaseName = string.Empty;
                this.ImportOption = 0;
                this.RoundDegree = 1;
                this.RoundingAccID = string.Empty;
                this.RoundingAccDesc = string.Empty;
                this.NumberOfAccountsImported = 0;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// True only when the CWImport_SkipTransferBalances value under the RegKeys.WM key converts
        /// to true. An integer 0, or the default when the value is absent, gives false, and any
        /// nonzero integer gives true. A missing key (null from OpenSubKey) or an unconvertible
        /// string throws, the empty catch swallows it, and the result is false.
        /// </summary>
        protected bool SkipTransferBalances
        {
            get
            {
                try
                {
                    try
                    {
                        if (Convert.ToBoolean(Registry.CurrentUser.OpenSubKey(RegKeys.WM).GetValue("CWImport_SkipTransferBalances", 0)))
                        {
                            GaldalinTrace.WriteLine("CWImport_SkipTransferBalances is set.  No balances will be processed!!!");
                            return true;
                        }
                    }
                    catch { }

                    return false;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        #endregion Common code from the old ImportExternalBase

        /// <summary>
        /// The constructor starts this count at 0.
        /// </summary>
        public int NumberOfAccountsImported { get; set; }

        /// <summary>
        /// Filled by RenameDuplicateGroupingLists. Row i holds the base and final name of external
        /// list i. Rows for lists that are not converted stay null.
        /// </summary>
        public string[,] GroupingListNamePairs { get; protected set; }

        /// <summary>
        /// The constructor sets this to 0.
        /// </summary>
        public int ImportOption { get; set; }

        public int RoundDegree { get; set; }

        public string RoundingAccID { get; set; }

        public string RoundingAccDesc { get; set; }

        public string RoundingAmountAsString
        {
            get
            {
                try
                {
                    var dbLib = this.RoundingAmountAsDouble;

                    return dbLib.ToString(CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    RoundingAmountAsDouble = Convert.ToDouble(value);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Converts between double and the decimal backing field. NaN, infinities and values beyond
        /// the decimal range make Convert.ToDecimal throw an OverflowException, which is rethrown.
        /// </summary>
        public double RoundingAmountAsDouble
        {
            get
            {
                try
                {
                    return Convert.ToDouble(this._roundingAmount);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._roundingAmount = Convert.ToDecimal(value);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Backing value for both rounding amount properties.
        /// </summary>
        protected decimal _roundingAmount;

        public bool IsRounding { get; set; }
        public bool IsNewRounding { get; set; }

        /// <summary>
        /// Each read returns the grouping rows of the first mapping that still has an external list
        /// attached, then detaches that list. The next read therefore moves on to the next mapped
        /// list. When no mapping has an external list left, the getter traces a message and returns
        /// null. Errors are traced and shown rather than thrown.
        /// </summary>
        public string[,] GroupingsForActiveGroupingLists
        {
            get
            {
                try
                {
                    // Each entry has three parts: group index, subgroup index (empty for a root
                    // row) and description.
                    List<string[]> result = new List<string[]>();
                    // If the client provides files with RootGroupings and Subgroupings,
                    // those groupings should be imported regardless.
                    foreach (GroupingListMappingInfo m in _groupingListMappings.Where(m => m.GroupingListInfo != null))
                    {
                        for (GroupingInfo g = m.GroupingListInfo.FirstGroup; g != null; g = g.Next)
                        {
                            result.Add(new[] { g.EngagementGroupingIdentity.GroupIndex, String.Empty, g.EngagementGroupingDescription });
                            for (GroupingInfo s = g.FirstSubgroup; s != null; s = s.Next)
                            {
                                // Example: group "A" with subgroup "1", then group "B", gives
                                // [A,"",descA], [A,1,desc1], [B,"",descB].
                                result.Add(new[] { g.EngagementGroupingIdentity.GroupIndex, s.EngagementGroupingIdentity.SubgroupIndex, s.EngagementGroupingDescription });
                            }
                        }

                        // Clearing the attached list is what moves the next read to the next
                        // mapping.
                        m.GroupingListInfo = null;
                        // OrderBy keeps equal keys in their input order, so after sorting by group
                        // index each root row still comes just before its own subgroup rows.
                        return TwoDimensionalArrayConverter.ConvertTo2DArray(result.OrderBy(r => r[0]).ToList(), 3);
                    }
                    GaldalinTrace.WriteLine("*** GetGroupingsForActiveGroupingLists is NULL");
                    return null;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    ShowCustomMessage(ex.Message);
                    return null;
                }
            }
        }

        #region Utility Methods

        /// <summary>
        /// Set by SetParentWindow. While it is null, message boxes are shown without an owner
        /// window.
        /// </summary>
        protected NativeWindow m_ParentWindow;

        /// <summary>
        /// An empty or null caption is replaced by the localized default caption.
        /// </summary>
        protected void ShowCustomMessage(string strText, string strCaption = "")
        {
            try
            {
                strCaption = string.IsNullOrEmpty(strCaption) ? Localizer.GetMessage(MessageId.Caption) : strCaption;
                if (m_ParentWindow == null)
                    MessageBox.Show(strText, strCaption);
                else
                    MessageBox.Show(m_ParentWindow, strText, strCaption);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same caption rule as the overload above, with the buttons and icon passed through.
        /// </summary>
        protected void ShowCustomMessage(string strText, string strCaption, MessageBoxButtons msgButtons, MessageBoxIcon msgIcon)
        {
            try
            {
                strCaption = string.IsNullOrEmpty(strCaption) ? Localizer.GetMessage(MessageId.Caption) : strCaption;
                if (m_ParentWindow == null)
                    MessageBox.Show(strText, strCaption, msgButtons, msgIcon);
                else
                    MessageBox.Show(m_ParentWindow, strText, strCaption, msgButtons, msgIcon);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // Sets parent window for messagebox
        public void SetParentWindow(int hParentHwnd)
        {
            try
            {
                m_ParentWindow = new NativeWindow(hParentHwnd);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion Utility Methods

        #region Common Methods

        /// <summary>
        /// Returns defaultValue for an empty table; otherwise it scans every row. UIDs 4, 9 and 2
        /// give 9. Each value is unboxed as int, so a null or non-int cell throws.
        /// </summary>
        protected static int GetColumnMax(DataTable table, string columnName, int defaultValue)
        {
            try
            {
                if (table.Rows.Count <= 0)
                    return defaultValue;
                int nMaxResult = (int)table.Rows[0][columnName];

                for (int i = 1; i < table.Rows.Count; i++)
                {
                    int nValue = (int)table.Rows[i][columnName];
                    if (nValue > nMaxResult)
                        nMaxResult = nValue;
                }

                return nMaxResult;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts at 0, so the first blank description becomes "Missing Description 01". The D2
        /// format pads to at least two digits, so the hundredth becomes "Missing Description 100".
        /// </summary>
        private int m_DummyDescriptionCount;

        /// <summary>
        /// Does nothing when GroupingIndex is empty. A level 1 node that is not a subgroup is
        /// appended as a root group. A level 2 subgroup is appended under the root whose GroupIndex
        /// matches exactly, case included. If no such root is found, the subgroup is appended as a
        /// root group instead. All other combinations are dropped. Kept nodes are keyed by
        /// GroupingIndex; a repeated index makes Dictionary.Add throw after the node is already
        /// linked into the list.
        /// </summary>
        protected void AddGroupingNode(IGroupingListInfo groupingList, int groupingLevel, IGroupingIdentity groupingIdentity, string groupingDescription)
        {
            try
            {
                bool bSubgroup = groupingIdentity.IsSubgroup;

                // Only add rows if the GroupMapNo contains characters
                if (groupingIdentity.GroupingIndex.Length > 0)
                {
                    var bIsError = false;
                    GroupingInfo nodeParent = null;
                    var newNode = new GroupingInfo();

                    // If level 2 and subgroup...
                    if (groupingLevel == 2 & bSubgroup)
                    {
                        // This search compares with ==, so it is case-sensitive, unlike
                        // FindGroupByGroupIndex.
                        var sThisRootId = groupingIdentity.GroupIndex;
                        var nodeRoot = groupingList.FirstGroup;

                        while (nodeParent == null && nodeRoot != null)
                        {
                            if (nodeRoot.EngagementGroupingIdentity.GroupIndex == sThisRootId)
                                nodeParent = nodeRoot;
                            else
                                nodeRoot = nodeRoot.Next;
                        }

                        // A subgroup with no matching root is marked so that the next branch
                        // appends it at root level.
                        bIsError = (nodeParent == null);
                    }

                    // if level 1...add root grouping...above code ensures that we only reach here if the nodeparent was valid...
                    if (bIsError || (groupingLevel == 1 && !bSubgroup))
                    {
                        // Add the node at the end of the root grouping level...
                        if (groupingList.FirstGroup == null)
                        {
                            groupingList.FirstGroup = newNode;
                            groupingList.LastGroup = newNode;
                        }
                        else
                        {
                            groupingList.LastGroup.Next = newNode;
                            groupingList.LastGroup = newNode;
                        }

                        // Save node ref so we can set the node's totals and descriptions...
                        newNode = groupingList.LastGroup;
                    }

                    // else balance addition to lower level of grouping list...
                    else if (groupingLevel == 2 && bSubgroup)
                    {
                        // ...add the node at the end of the subgroup level...
                        if (nodeParent.FirstSubgroup == null)
                        {
                            nodeParent.FirstSubgroup = newNode;
                        }
                        else
                        {
                            // Walks to the last subgroup, since only the root level keeps a
                            // LastGroup tail pointer.
                            var childNode = nodeParent.FirstSubgroup;
                            while (childNode.Next != null)
                                childNode = childNode.Next;
                            childNode.Next = newNode;
                        }
                    }
                    else
                    {
                        // Level 1 subgroups, level 2 non-subgroups and any other level end up here
                        // and are neither linked nor indexed.
                        newNode = null;
                    }

                    if (newNode != null)
                    {
                        // Blank descriptions are numbered "Missing Description 01", "02" and so
                        // on. The counter is shared with AddSyvofenGroupingNode and never resets
                        // for the life of this instance.
                        if (groupingDescription.Length == 0)
                        {
                            ++m_DummyDescriptionCount;
                            groupingDescription = "Missing Description " + m_DummyDescriptionCount.ToString("D2");
                        }

                        newNode.EngagementGroupingIdentity = groupingIdentity;
                        newNode.EngagementGroupingDescription = groupingDescription;

                        // Now, index into the groupingdictionary
                        groupingList.GroupingDictionary.Add(newNode.EngagementGroupingIdentity.GroupingIndex, newNode);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds a grouping node to the grouping list (for mapping grouping lists) 
        /// within the appropriate position
        /// </summary>
        /// <param name="groupingList"></param>
        /// <param name="groupingLevel"></param>
        /// <param name="syvofenMapNo"></param>
        /// <param name="engagementGroupingIdentity"></param>
        /// <param name="groupingDescription"></param>
        protected void AddSyvofenGroupingNode(IGroupingListInfo groupingList, int groupingLevel, string syvofenMapNo, IGroupingIdentity engagementGroupingIdentity, string groupingDescription)
        {
            try
            {
                // Only add rows if the GroupMapNo contains characters
                if (!string.IsNullOrEmpty(syvofenMapNo) && !string.IsNullOrEmpty(engagementGroupingIdentity.GroupingIndex))
                {
                    if (groupingDescription.Length == 0)
                    {
                        ++m_DummyDescriptionCount;
                        groupingDescription = "Missing Description " + m_DummyDescriptionCount.ToString("D2");
                    }

                    // If the groups exists...add the node at the end of the root grouping level...
                    GroupingInfo newNode = new GroupingInfo
                                               {
                                                   EngagementGroupingIdentity = engagementGroupingIdentity,
                                                   EngagementGroupingDescription = groupingDescription
                                               };
                    // Only level 1 roots and level 2 subgroups are attached; any other combination
                    // is dropped.
                    if (!engagementGroupingIdentity.IsSubgroup && groupingLevel == 1)
                        AttachGroupToGroupingList(groupingList, newNode);
                    else if (engagementGroupingIdentity.IsSubgroup && groupingLevel == 2)
                        AttachSubgroupToGroup(groupingList, engagementGroupingIdentity, newNode);
                    else
                        newNode = null;

                    if (newNode != null)
                    {
                        // Now, index into the groupingdictionary
                        groupingList.GroupingDictionary.Add(syvofenMapNo, newNode);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds a node to the end of the root level groupings
        /// </summary>
        /// <param name="groupingList"></param>
        /// <param name="newNode"></param>
        private static void AttachGroupToGroupingList(IGroupingListInfo groupingList, GroupingInfo newNode)
        {
            try
            {
                // Add the node at the end of the root grouping level...
                if (groupingList.FirstGroup == null)
                {
                    groupingList.FirstGroup = newNode;
                    groupingList.LastGroup = newNode;
                }
                else
                {
                    groupingList.LastGroup.Next = newNode;
                    groupingList.LastGroup = newNode;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds a node to the end of the subgroups for the root level grouping identified by the groupingIdentity
        /// </summary>
        /// <param name="groupingList"></param>
        /// <param name="groupingIdentity"></param>
        /// <param name="newNode"></param>
        private static void AttachSubgroupToGroup(IGroupingListInfo groupingList, IGroupingIdentity groupingIdentity, GroupingInfo newNode)
        {
            try
            {
                // Add the node at the end of the subgroup level...
                GroupingInfo parentNode = FindGroupByGroupIndex(groupingList, groupingIdentity.GroupIndex);
                if (parentNode.FirstSubgroup == null)
                {
                    parentNode.FirstSubgroup = newNode;
                }
                else
                {
                    GroupingInfo childNode = parentNode.FirstSubgroup;
                    while (childNode.Next != null)
                        childNode = childNode.Next;
                    childNode.Next = newNode;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first root group whose GroupIndex matches, ignoring case with
        /// invariant-culture rules, or null when none matches. Only root groups are searched, not
        /// subgroups.
        /// </summary>
        public static GroupingInfo FindGroupByGroupIndex(IGroupingListInfo groupingList, string groupIndex)
        {
            try
            {
                for (GroupingInfo g = groupingList.FirstGroup; g != null; g = g.Next)
                {
                    if (g.EngagementGroupingIdentity.GroupIndex.Equals(groupIndex, StringComparison.InvariantCultureIgnoreCase))
                        return g;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Attaches external list externalGroupingListIndex to engagement mapping
        /// engagementGroupingListIndex, which is what GroupingsForActiveGroupingLists later reads.
        /// A bad index or a null array is traced and shown, not thrown.
        /// </summary>
        public void BuildMappingForGroupingList(int engagementGroupingListIndex, int externalGroupingListIndex)
        {
            try
            {
                _groupingListMappings[engagementGroupingListIndex].GroupingListInfo = _groupingLists[externalGroupingListIndex];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                ShowCustomMessage(ex.Message);
            }
        }

        /// <summary>
        /// Gives each external list that will be converted a name not already used in the target
        /// grouping list table, using the same suffix scheme as TransferGroupTables. The clash
        /// check looks only at the loaded table, not at names given to other lists earlier in this
        /// pass. It records base and final names in GroupingListNamePairs and returns one line per
        /// renamed list, or an empty string if none was renamed.
        /// </summary>
        public string RenameDuplicateGroupingLists()
        {
            try
            {
                string sResultString = string.Empty;

                // Sized to every external list, not only the converted ones.
                this.GroupingListNamePairs = new string[this._groupingLists.Count, 2];

                // Iterate over all groupingLists...
                for (int i = 0; i < this._groupingLists.Count; i++)
                {
                    IGroupingListInfo groupingList = this._groupingLists[i];

                    // Only concern ourselves with external grouping lists that should pushed along...
                    if (groupingList.ShouldConvert())
                    {
                        // Check if grouping list exists
                        var rowArray = OleDbLibrary.SelectRows(m_TargetGroupingListTable, "GrpName = '" + GlobalFunctions.EscapeForSql(groupingList.EngagementGroupingListFullName) + "'");

                        // if it does, start naming the duplicates...
                        if (rowArray.Length != 0)
                        {
                            var ncountGroupingLists = 1;

                            while (rowArray.Length != 0)
                            {
                                // Keep looping, incrementing by one each time, until unique
                                groupingList.EngagementGroupingListFullName =
                                    groupingList.EngagementGroupingListBaseName + "_" + ncountGroupingLists.ToString("D2");
                                ncountGroupingLists++;

                                // Recheck for existing grouping list
                                rowArray = OleDbLibrary.SelectRows(m_TargetGroupingListTable,
                                    "GrpName = '" + GlobalFunctions.EscapeForSql(groupingList.EngagementGroupingListFullName) + "'");
                            }
                        }

                        // If the names are different, track the renaming within the results with string...
                        if (groupingList.EngagementGroupingListBaseName != groupingList.EngagementGroupingListFullName)
                        {
                            // Each renamed list adds a new line with the quoted base name, the
                            // localized renaming text and the quoted new name.
                            sResultString += string.Format("{0}\"{1}\"{2}\"{3}\"",
                                                    Environment.NewLine, groupingList.EngagementGroupingListBaseName,
                                                    Localizer.GetMessage(MessageId.RenameTargetGroupingTo),
                                                    groupingList.EngagementGroupingListFullName);
                        }

                        this.GroupingListNamePairs[i, 0] = groupingList.EngagementGroupingListBaseName;
                        this.GroupingListNamePairs[i, 1] = groupingList.EngagementGroupingListFullName;
                    }
                }

                // Any rename adds at least a newline and four quote marks, so a length above 1
                // means at least one list was renamed.
                if (sResultString.Length > 1)
                {
                    GaldalinTrace.WriteLine("*********************************");
                    GaldalinTrace.WriteLine(sResultString);
                    GaldalinTrace.WriteLine("*********************************");
                }

                return sResultString;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion Common methods

        /// <summary>
        /// Indexed by engagement grouping list position, matching the first argument of
        /// BuildMappingForGroupingList.
        /// </summary>
        protected GroupingListMappingInfo[] _groupingListMappings;
        /// <summary>
        /// Indexed by external grouping list position, matching BuildMappingForGroupingList's
        /// second argument and the rows of GroupingListNamePairs.
        /// </summary>
        protected List<IGroupingListInfo> _groupingLists;

        /// <summary>
        /// Static, so it is shared by every instance of every derived importer.
        /// </summary>
        protected static Dictionary<string, string> _invalidPatternDictionary;

        /// <summary>
        /// Built by PopulateDictionaryOfAccountUids. While it is null, LookupAccountUid returns
        /// false for every account.
        /// </summary>
        protected Dictionary<string, int> m_dictAcctUIDs;
    }

}

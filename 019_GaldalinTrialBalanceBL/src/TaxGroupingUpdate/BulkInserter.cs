/*
 * Copies grouping data out of the AOPTX and TGU Access databases, read over OleDb, into SQL Server
 * temp tables on the trial balance connection, and then runs stored procedures that use those
 * tables. Each public entry point follows the same order: build a source query and a column
 * schema, drop the old temp table, bulk insert, and then execute the procedure. PopulateTempTables
 * fills the four Groups_* tables for a range of years. DumpTempTableValues writes those tables to
 * the trace. Because "#" tables belong to one SQL Server session, every step must share the same
 * open TrialBalanceConnection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data;
using Galdalin.TrialBalance.Data.Helpers;
using Galdalin.TrialBalance.Infrastructure.Enums;
using PostSharp.Patterns.Diagnostics;

#pragma warning disable SA1600 // Elements should be documented

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    /// <summary>
    /// Holds only static members, so all state lives in the context's connections and in the temp
    /// tables created on the trial balance connection.
    /// </summary>
    internal class BulkInserter
    {
        /// <summary>
        /// The leading "#" makes each of these a SQL Server local temp table, which is visible only
        /// to the connection that created it.
        /// </summary>
        private const string GroupsRollbackTempTableName = "#Groups_Rollback";
        private const string GroupsDeleteTempTableName = "#Groups_Delete";
        private const string GroupsAddTempTableName = "#Groups_Add";
        private const string GroupsChangeTempTableName = "#Groups_Change";
        private const string RentalGroupsTempTableName = "#RentalGroups";
        private const string AoCodesTempTableName = "#AOCodes";
        /// <summary>
        /// Used as the PWD part of the bracketed database reference that lets a query on the TGU
        /// connection read an AOPTX table by file path.
        /// </summary>
        private const string AoptxMdbPassword = "MDB_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Fills #RentalGroups and #AOCodes, then calls
        /// SqlGrouping.UpdateRentalGroupsFromTempTables, in that order, so both tables exist before
        /// the update runs.
        /// </summary>
        public static void UpdateRentalGroups(TaxGroupingUpdateContext tguContext)
        {
            // The whole step is skipped when #RentalGroups already exists on this connection, so
            // repeated calls in one session do the work only once.
            if (!SqlTempTable.CheckTempTableExists(RentalGroupsTempTableName, tguContext.TrialBalanceConnection))
            {
                // Builds an SQL IN-list fragment. For example, TaxYear 2010 gives ('R') and
                // TaxYear 2011 or later gives ('R','F','B'). Both bulk-insert queries use it
                // as-is.
                string groups = (tguContext.TaxYear < 2011) ? " ('R') " : " ('R','F','B') ";

                BulkInsertDetailSubgroupsFromAoptxToTempTable(groups, RentalGroupsTempTableName, tguContext);

                BulkInsertAoCodesForDetailSubgroupsFromAoptxToTempTable(groups, AoCodesTempTableName, tguContext);

                SqlGrouping.UpdateRentalGroupsFromTempTables(tguContext);
            }
        }

        /// <summary>
        /// Uses the taxYear argument, not tguContext.TaxYear, to choose the AOPTX table. Callers
        /// can therefore sequence from a year other than the context's own.
        /// </summary>
        public static void UpdateGroupingSequenceFromAoptx(TaxGroupingUpdateContext tguContext, int taxYear, TaxType taxEntityType, int groupingListIntId, bool sequence)
        {
            string aoptxTableName    = AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, taxYear);
            string tempTableName     = "#" + aoptxTableName;
            // Keeps only the rows whose [Client Type Uid] equals the integer value of the TaxType
            // enum member.
            string aoptxSourceQuery  = " SELECT * FROM " + aoptxTableName + " WHERE [Client Type Uid] = " + Convert.ToInt32(taxEntityType).ToString();
            // For any country other than Australia and New Zealand, this is an empty schema
            // string.
            string columnsToInsert   = GetColumnsToInsertForGroupingSequence(tguContext.TaxCountry);
            // The temp table name goes in quoted, as a string argument. The procedure runs on the
            // same connection that owns the temp table, so it can see that table.
            string command           = "EXEC USP_TB_BIN_GroupingUpdSequencefromAOPTX @i_iTrialBalanceIntID = " + tguContext.TrialBalanceIntId + ",@i_iGroupingListIntID = " + groupingListIntId.ToString() + ",@i_sTempTable = '" + tempTableName + "'";

            // Dropping first means a table left by an earlier call on this connection is replaced
            // rather than appended to.
            SqlTempTable.DropTempTable(tempTableName, tguContext.TrialBalanceConnection);

            SqlTempTable.BulkInsertToTempTable(aoptxSourceQuery, tempTableName, columnsToInsert, tguContext.AoptxMdbConnection, tguContext.TrialBalanceConnection);

            // Runs only after the insert has finished. The helper gets 180 as its timeout
            // argument.
            SqlCommandHelper.ExecuteNonQuery(command, tguContext.TrialBalanceConnection, 180);
        }

        /// <summary>
        /// Same flow as UpdateGroupingSequenceFromAoptx, but the year comes from the context.
        /// AccountClassOption is also passed to the procedure as its integer sync option.
        /// </summary>
        public static void SetAllAccountClassificationsInGroupingList(TaxGroupingUpdateContext tguContext, TaxType taxEntityType, int groupingListIntId)
        {
            string aoptxTableName    = AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, tguContext.TaxYear);
            string tempTableName     = "#" + aoptxTableName;
            string aoptxSourceQuery  = " Select * from " + aoptxTableName + " where [Client Type Uid] = " + Convert.ToInt32(taxEntityType).ToString();
            string columnsToInsert   = GetColumnsForAccountClassifications(tguContext.TaxCountry);
            string command           = "EXEC USP_TB_BIN_GroupingUpdAccClassIdfromAOPTX @i_iTrialBalanceIntID = " + tguContext.TrialBalanceIntId + ",@i_iGroupingListIntID = " + groupingListIntId.ToString() + ",@i_sTempTable = " + tempTableName + ",@i_iSynchOption = " + Convert.ToInt32(tguContext.AccountClassOption);

            SqlTempTable.DropTempTable(tempTableName, tguContext.TrialBalanceConnection);

            SqlTempTable.BulkInsertToTempTable(aoptxSourceQuery, tempTableName, columnsToInsert, tguContext.AoptxMdbConnection, tguContext.TrialBalanceConnection);

            SqlCommandHelper.ExecuteNonQuery(command, tguContext.TrialBalanceConnection, 180);
        }

        /// <summary>
        /// Loads the non-detail rental subgroup rows for the context year from the AOPTX table,
        /// joined to TaxCodeInfo, into the named temp table. Property numbers are limited to 1
        /// through 99.
        /// </summary>
        internal static void BulkInsertDetailSubgroupsFromAoptxToTempTable(string groupTypes, string rentalGroupsTempTableName, TaxGroupingUpdateContext tguContext)
        {
            string aoptxTableName            = AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, tguContext.TaxYear);
            string targetTableSchema         = "  [Client Type Uid] INT NULL, [AO Code] VARCHAR(10) NULL, [Tax Code] VARCHAR(10) NULL , QuiklinkTaxCode VARCHAR(6) NULL  ,[Property Number] INT NULL ,[MELRILIX Description] VARCHAR(39) NULL, Type VARCHAR(1) NULL, bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL , AccClassID INT NULL, GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL"; // must not use trailing comma
            // The query ends in " AND ", so each branch below must append exactly one condition to
            // complete it.
            string sourceTableQuery          = "SELECT DISTINCT " + aoptxTableName + ".[Client Type Uid] ,[AO Code] ,[Tax Code] , QuiklinkTaxCode ,[Property Number] ,[MELRILIX Description] , Type ,bDetail , [Balance Or Income] , [Record Format]  , AccClassID,GroupType , iM3Default , Sequence , OptionCodeID   FROM " + aoptxTableName + ", TaxCodeInfo  WHERE bDetail=False  AND GroupType=TaxCodeInfo.TaxGroupType  AND TaxCodeInfo.TaxYear=" + tguContext.TaxYear + " AND [Property Number] between 1 and 99  AND GroupType IN " + groupTypes + "  AND ";

            // Before 2011, only default subgroups qualify: the tax code is above the year-wide
            // ConvCodeRange, the TaxCodeInfo row has no client type, and iM3Default is 1.
            if (tguContext.TaxYear < 2011)
            {
                sourceTableQuery += " [Tax Code]>TaxCodeInfo.[ConvCodeRange]  AND iM3Default=1  AND TaxCodeInfo.[Client Type Uid] is NULL";
            }
            else
            {
                // From 2011, the default case is also limited to client types below 4. A second
                // case admits rows whose tax code equals the ConvCodeRange of a TaxCodeInfo row
                // with the same client type.
                sourceTableQuery += " (" +
                               "   ( [Tax Code]>TaxCodeInfo.[ConvCodeRange] " +
                               "     AND iM3Default=1 " +
                               "     AND TaxCodeInfo.[Client Type Uid] is NULL " +
                               "     AND " + aoptxTableName + ".[Client Type Uid] < 4 " +
                               "   )" +
                               "   OR " +
                               "   ( [Tax Code] = TaxCodeInfo.[ConvCodeRange] " +
                               "     AND " + aoptxTableName + ".[Client Type Uid] = TaxCodeInfo.[Client Type Uid] " +
                               "  )" +
                               "  )";
            }

            // Dropping and then inserting by query keeps the rows streamed from the AOPTX
            // connection straight into the new table.
            SqlTempTable.DropTempTable(rentalGroupsTempTableName, tguContext.TrialBalanceConnection);

            SqlTempTable.BulkInsertToTempTable(sourceTableQuery, rentalGroupsTempTableName, targetTableSchema, tguContext.AoptxMdbConnection, tguContext.TrialBalanceConnection);
        }

        /// <summary>
        /// Builds one row per client type, group type and property number, holding the lowest AO
        /// code in that group.
        /// </summary>
        internal static void BulkInsertAoCodesForDetailSubgroupsFromAoptxToTempTable(string groupTypes, string aoCodesTempTableName, TaxGroupingUpdateContext tguContext)
        {
            string aoptxTableName       = AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, tguContext.TaxYear);
            // Years before 2011 limit the outer rows to client types below 4. For 2011 on, the NOT
            // EXISTS test still uses that limit.
            string additionalFilter     = (tguContext.TaxYear < 2011) ? " AND [Client Type Uid] < 4 " : string.Empty;

            string targetTableSchema     = "  [Client Type Uid] INT NULL, GroupType VARCHAR(1), [Property Number] INT NULL, [AO Code] VARCHAR(10) NULL ";
            // The NOT IN test removes tax codes equal to a client-specific ConvCodeRange. The NOT
            // EXISTS test removes rows that meet the client-less default conditions (tax code
            // above the range, iM3Default 1, client type below 4). For 2011 on, these are the rows
            // that the detail-subgroup query selects through its own two cases.
            string sourceTableQuery      = " SELECT  [Client Type Uid], grouptype, [property Number] ,  MIN([AO CODE] ) " +
                                         " FROM " + aoptxTableName +
                                         " LEFT JOIN accclass " +
                                         " ON " + aoptxTableName + ".AccClassID = accclass.UID " +
                                         " WHERE bDetail=False " + additionalFilter +
                                         " AND [Property Number] between 1 and 99 " +
                                         "  AND GroupType in " + groupTypes +
                                         " AND [Tax Code] NOT IN " +
                                         "  (" +
                                         "  SELECT  tc.[ConvCodeRange]" +
                                         "  FROM TaxCodeInfo tc" +
                                         "  WHERE  tc.[Client Type Uid] = " + aoptxTableName + ".[Client Type Uid]" +
                                         "  AND tc.TaxYear=" + tguContext.TaxYear +
                                         "  AND tc.[Client Type Uid] is not null" +
                                         "  AND tc.TaxGroupType  = GroupType" +
                                         "  )" +
                                         " AND NOT EXISTS" +
                                         "  (" +
                                         "  SELECT  tc.[ConvCodeRange]" +
                                         "  FROM TaxCodeInfo tc" +
                                         "  WHERE [Tax Code] > tc.[ConvCodeRange]" +
                                         "  AND tc.TaxYear=" + tguContext.TaxYear +
                                         "  AND tc.[Client Type Uid] is null" +
                                         "  AND iM3Default=1" +
                                         "  AND " + aoptxTableName + ".[Client Type Uid]<4" +
                                         "  AND tc.TaxGroupType  = GroupType" +
                                         "  )" +
                                         " GROUP BY [Client Type Uid], grouptype, [property Number] ";

            // Unlike the other loads, these rows are read fully into a DataTable from the AOPTX
            // connection first, and the DataTable overload then writes them out.
            System.Data.DataTable sourceRows = SqlTempTable.GetDataTableFromSourceThatIsVeryUnlikelyToChange(sourceTableQuery, tguContext.AoptxMdbConnection);

            SqlTempTable.DropTempTable(aoCodesTempTableName, tguContext.TrialBalanceConnection);

            SqlTempTable.BulkInsertToTempTable(
                                           sourceRows,
                                           aoCodesTempTableName,
                                           targetTableSchema,
                                           tguContext.TrialBalanceConnection);
        }

        /// <summary>
        /// Builds the rollback, delete, add and change temp tables that later grouping-update steps
        /// use.
        /// </summary>
        internal static void PopulateTempTables(int startYear, string rollbackQuery, TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult)
        {
            // All four tables are dropped once up front and not between years. The per-year Add
            // and Change calls in the loop therefore target the same table names.
            SqlTempTable.DropTempTable(GroupsRollbackTempTableName, tguContext.TrialBalanceConnection);
            SqlTempTable.DropTempTable(GroupsDeleteTempTableName, tguContext.TrialBalanceConnection);
            SqlTempTable.DropTempTable(GroupsAddTempTableName, tguContext.TrialBalanceConnection);
            SqlTempTable.DropTempTable(GroupsChangeTempTableName, tguContext.TrialBalanceConnection);

            // Fills the rollback table only under the conditions in
            // PopulateGroupsRollbackTempTable. Otherwise no rollback table exists afterward.
            PopulateGroupsRollbackTempTable(tguResult.RollbackYear, rollbackQuery, tguContext);

            // Groups_Delete is read once with no year filter. Add and Change are filtered per
            // year.
            PopulateTempTableGroupsDelete(tguContext);

            // The pre-increment skips startYear itself. For example, startYear 2010 and TaxYear
            // 2012 process 2011 and then 2012. If startYear is not below TaxYear, the loop does
            // not run at all.
            for (int iTaxYear = startYear; ++iTaxYear <= tguResult.TaxYear;)
            {
                PopulateTempTableGroupsAdd(tguContext, iTaxYear);

                PopulateTempTableGroupsChange(tguContext, iTaxYear);
            }
        }

        /// <summary>
        /// Writes the contents of the four Groups_* temp tables to the trace through the
        /// tempdb-qualified names.
        /// </summary>
        internal static void DumpTempTableValues(TaxGroupingUpdateContext tguContext)
        {
            // Any failure is swallowed, including one for a table that was never created, so
            // tracing cannot stop the caller.
            try
            {
                SqlTableDumper.DumpTableValuesToGaldalinTrace("tempdb..[" + GroupsRollbackTempTableName + "]", tguContext.TrialBalanceConnection);

                SqlTableDumper.DumpTableValuesToGaldalinTrace("tempdb..[" + GroupsDeleteTempTableName + "]", tguContext.TrialBalanceConnection);

                SqlTableDumper.DumpTableValuesToGaldalinTrace("tempdb..[" + GroupsAddTempTableName + "]", tguContext.TrialBalanceConnection);

                SqlTableDumper.DumpTableValuesToGaldalinTrace("tempdb..[" + GroupsChangeTempTableName + "]", tguContext.TrialBalanceConnection);
            }
            catch
            {
                // don't care
            }
        }

        /// <summary>
        /// Joins the TGU Groups_Add rows for one year to that year's AOPTX table, matching on AO
        /// code and client type, so that each row gains its AccClassID.
        /// </summary>
        private static void PopulateTempTableGroupsAdd(TaxGroupingUpdateContext tguContext, int taxYear)
        {
            // The bracketed path-and-password reference lets this query, which runs on the TGU
            // connection, read a table from the AOPTX file.
            string attachedMdb = string.Format("[{0};PWD={1}]", tguContext.AoptxMdbPath, AoptxMdbPassword);

            string query = string.Format(@" SELECT G.*, A.AccClassID FROM Groups_Add G, {0}.{1} AS A", 
                                                                                                 attachedMdb, 
                                                                                                 AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, taxYear)) +
                           string.Format(@" WHERE G.RootId1=A.[AO Code]  AND G.iTax= A.[Client Type Uid] AND G.iYear = {0}", taxYear);

            // The command runs on the TGU connection. The finally block disposes it whether or not
            // the insert succeeds.
            OleDbCommand command = tguContext.TguMdbConnection.CreateCommand();

            try
            {
                command.CommandText = query;

                // The reader is passed straight to the bulk insert, so rows are streamed and not
                // buffered.
                SqlTempTable.BulkInsertToTempTable(
                    GroupsAddTempTableName,
                    "[RootId1] Varchar(32) NULL, NAME Varchar(256) NULL, iTax INT NULL,iYEAR INT,[AccClassID] INT NULL",
                    command.ExecuteReader(),
                    tguContext.TrialBalanceConnection);
            }
            finally
            {
                command?.Dispose();
            }
        }

        /// <summary>
        /// Gives the same AccClassID lookup as PopulateTempTableGroupsAdd, but for changed groups.
        /// A row can match on either its old root or its new root.
        /// </summary>
        private static void PopulateTempTableGroupsChange(TaxGroupingUpdateContext tguContext, int taxYear)
        {
            string attachedMdbPath = string.Format("[{0};PWD={1}]", tguContext.AoptxMdbPath, AoptxMdbPassword);

            string query1 = string.Format(@" SELECT G.*, A.AccClassID FROM Groups_Change G, {0}.{1} AS A", 
                                                                                                        attachedMdbPath, 
                                                                                                        AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, taxYear));
            string query2 = string.Format(@" WHERE G.RootId1=A.[AO Code]  AND G.iTax= A.[Client Type Uid] AND G.iYear = {0}", taxYear);
            // The second half replaces "RootId1" in the WHERE clause only, so it joins on
            // G.NewRootId1. UNION then drops rows that both halves return.
            string query  = query1 + query2 + " UNION " + query1 + query2.Replace("RootId1", "NewRootId1");

            OleDbCommand command = tguContext.TguMdbConnection.CreateCommand();

            try
            {
                command.CommandText = query;

                OleDbDataReader reader = command.ExecuteReader();

                SqlTempTable.BulkInsertToTempTable(
                                               GroupsChangeTempTableName,
                                               "[RootId1] Varchar(32) NULL,[NEWROOTID1] Varchar(32) NULL,[NAME] Varchar(256) NULL,[NEWNAME] Varchar(256) NULL,iTax INT NULL,iYEAR INT,iPos INT,[AccClassID] INT NULL",
                                               reader,
                                               tguContext.TrialBalanceConnection);
            }
            finally
            {
                command?.Dispose();
            }
        }

        /// <summary>
        /// Copies all of Groups_Delete as it stands. The reader is disposed by the using block
        /// before the command is.
        /// </summary>
        private static void PopulateTempTableGroupsDelete(TaxGroupingUpdateContext tguContext)
        {
            OleDbCommand command = tguContext.TguMdbConnection.CreateCommand();
            
            try
            {
                command.CommandText = "SELECT * FROM Groups_Delete";

                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    SqlTempTable.BulkInsertToTempTable(
                                                   GroupsDeleteTempTableName,
                                                   "[RootId1] Varchar(32) NULL, NAME Varchar(256) NULL, iTax INT NULL,iYEAR INT",
                                                   reader,
                                                   tguContext.TrialBalanceConnection);
                }
            }
            finally
            {
                command?.Dispose();
            }
        }

        /// <summary>
        /// Loads Groups_RollBack and then runs the caller's rollbackQuery on the trial balance
        /// connection. Both steps happen only when rollbackYear is 2012 and the temp table does not
        /// already exist.
        /// </summary>
        private static void PopulateGroupsRollbackTempTable(int rollbackYear, string rollbackQuery, TaxGroupingUpdateContext tguContext)
        {
            if (rollbackYear == 2012 && !SqlTempTable.CheckTempTableExists(GroupsRollbackTempTableName, tguContext.TrialBalanceConnection))
            {
                // go get the data from the OPTGU table
                OleDbCommand   command = tguContext.TguMdbConnection.CreateCommand();

                try
                {
                    command.CommandText = "SELECT G.* FROM Groups_RollBack G";

                    // Gives the TGU read 180 seconds, matching the timeout argument used for the
                    // rollback query.
                    command.CommandTimeout = 180;

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        SqlTempTable.BulkInsertToTempTable(
                                                       GroupsRollbackTempTableName,
                                                       "[RootId1] Varchar(32) NULL,[NEWROOTID1] Varchar(32) NULL,[NAME] Varchar(256) NULL,[NEWNAME] Varchar(256) NULL,iTax INT NULL,iYEAR INT,iPos INT,[AccClassID] INT NULL",
                                                       reader,
                                                       tguContext.TrialBalanceConnection);
                    }
                }
                finally
                {
                    command?.Dispose();
                }

                // Runs after the reader and command are disposed, once the rollback table is
                // filled, so the query can use that table.
                SqlCommandHelper.ExecuteNonQuery(rollbackQuery, tguContext.TrialBalanceConnection, 180);
            }
        }
        
        internal static string GetColumnsToInsertForGroupingSequence(TaxCountry taxCountry)
        {
            // For any country other than Australia and New Zealand the result is an empty string.
            // The two schemas differ only in the width of MELRILIX Description: 39 for Australia and
            // 100 for New Zealand.
            string columnsToInsert = string.Empty;

            switch (taxCountry)
            {
                case TaxCountry.Australia:
                    columnsToInsert = "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(39)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";
                    break;
                case TaxCountry.NewZealand:
                    columnsToInsert = "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(100)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";
                    break;
                default:
                    break;
            }

            return columnsToInsert;
        }

        /// <summary>
        /// Returns the same two strings as GetColumnsToInsertForGroupingSequence, with 39
        /// characters for Australia and 100 for New Zealand. Any other country gets an empty
        /// string.
        /// </summary>
        internal static string GetColumnsForAccountClassifications(TaxCountry taxCountry)
        {
            string columnsToInsert = string.Empty;

            switch (taxCountry)
            {
                case TaxCountry.Australia:
                    columnsToInsert = "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(39)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";
                    break;
                case TaxCountry.NewZealand:
                    columnsToInsert = "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(100)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";
                    break;
                default:
                    break;
            }

            return columnsToInsert;
        }

        /// <summary>
        /// Unlike the context-based loaders, this takes its table name and both connections
        /// directly and always uses the 39-character Australian schema.
        /// </summary>
        internal static void BulkInsertToTempTableFromAoptx(TaxType taxEntityType, string aoptxTableName, string tempTableName, SqlConnection trialBalanceConnection, OleDbConnection aoptxMdbConnection)
        {
            string aoptxSourceQuery = " SELECT * FROM " + aoptxTableName + " WHERE [Client Type Uid] = " + Convert.ToInt32(taxEntityType).ToString();

            string columnsToInsert = "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(39)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";

            // Dropping first keeps the temp table from holding rows from an earlier call on this
            // connection.
            SqlTempTable.DropTempTable(tempTableName, trialBalanceConnection);

            SqlTempTable.BulkInsertToTempTable(aoptxSourceQuery, tempTableName, columnsToInsert, aoptxMdbConnection, trialBalanceConnection);
        }
        
        /// <summary>
        /// Loads option-code mappings from a TGU table for one client type and year into a temp
        /// table with a fixed five-column schema.
        /// </summary>
        internal static void BulkInsertToTempTableFromTguwMdb(TaxType taxEntityType, int taxYear, string tguwTableName, string tempTableName, SqlConnection trialBalanceConnection, OleDbConnection tguMdbConnection)
        {
            string targetTableSchema = "[OptioncodeId] VARCHAR(10) NULL,OptionCode_Old VARCHAR(10) NULL, OptionCode_New VARCHAR(10) NULL,iTax INT NULL,YEAR INT";

            // Filters on the iTax and Year columns, using the integer value of the TaxType enum
            // member.
            string sourceTableQuery = " SELECT * from " + tguwTableName + " WHERE iTax=" + Convert.ToInt32(taxEntityType) + " AND Year=" + taxYear;

            SqlTempTable.DropTempTable(tempTableName, trialBalanceConnection);

            SqlTempTable.BulkInsertToTempTable(sourceTableQuery, tempTableName, targetTableSchema, tguMdbConnection, trialBalanceConnection);
        }

    }
}

/*
 * Stages and persists trial-balance data for the import classes, with everything keyed by a trial
 * balance id. The Add methods append in-memory rows, with fixed defaults and a UTC
 * LastUpdatedDtTm, to DataTables the caller supplies: accounts, account-to-grouping links,
 * grouping lists, and level-1 groups and level-2 subgroups that share one grouping table.
 * BulkInsertFromDataTable copies such a table into a new session temp table inside the caller's
 * transaction. The other methods act on an open connection. One renumbers a grouping list's
 * Sequence values, and each purge deletes one trial balance's rows in its own transaction, so no
 * other transaction may be pending on that connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Data.Helpers;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{    
    /// <summary>
    ///  Data operations that access the engagement DB.
    /// </summary>
    /// <remarks>
    ///  Supports import classes.
    /// </remarks>
    internal class EngagementDataCommands
    {

#region update methods
        /// <summary>
        /// Appends one account row to accountTable, which must already have every column named
        /// below, or the indexer throws ArgumentException. The caller supplies the UID, so nothing
        /// here generates ids or checks for duplicates; a clashing UID surfaces only if the table
        /// has a unique constraint on it.
        /// </summary>
        internal static void AddAccountRow(int accountIntId 
                                            , string accountNumber 
                                            , string accountDescription
                                            , int rounding
                                            , DataTable accountTable
                                            , int trialBalanceIntId)
        {
            
            DataRow dr;

            try
            {
                dr = accountTable.NewRow();

                dr["trialBalanceIntId"] = trialBalanceIntId;
                dr["UID"] = accountIntId;
                dr["Account"] = accountNumber;
                dr["Description"] = accountDescription;
                dr["Rounding"] = rounding;

                // The class, ratio, division and exchange-rate references start as DBNull, so
                // those columns must allow nulls.
                dr["AccountClassIntID"] = DBNull.Value;
                dr["RatioClassIntID"] = DBNull.Value;
                dr["DivisionIntID"] = DBNull.Value;
                dr["ForeignCurrencyExchangeRateTypeIntID"] = DBNull.Value;

                // None of these values come from the parameters, so every account added here
                // carries the same flags, including IsRoundingAccountFlg 'T'. A caller needing
                // other values must edit the row after it is added.
                dr["CurrencySymbol"] = '$';
                dr["SignFlg"] = '-';
                dr["FlipDisplayFlg"] = 'F';
                dr["Inactive"] = 'F';
                dr["RetEarn"] = 'F';
                dr["IsRoundingAccountFlg"] = 'T';
                // Local Now is converted to UTC, so the stored value does not depend on the
                // machine's time zone; every method below stamps rows the same way.
                dr["LastUpdatedDtTm"] = System.DateTime.Now.ToUniversalTime();

                accountTable.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace intact. This
                // catch adds no handling, and the same holds for every other catch block in this
                // class.
                throw;
            }
        }

        /// <summary>
        /// groupingNode must be non-null, and its EngagementGroupingIntId is copied as it stands
        /// now. A node left at 0 by GroupingInfo.ResetForNewEntity therefore yields a link to
        /// grouping 0.
        /// </summary>
        internal static void AddAccountLinksRow(int accountIntId
                            , GroupingInfo groupingNode
                            , DataTable acctLinksTable
                            , int trialBalanceIntId)
        {
            DataRow dr;
            try
            {
                dr = acctLinksTable.NewRow();

                dr["trialBalanceIntId"] = trialBalanceIntId;
                dr["AccountID"] = accountIntId;
                dr["GroupingID"] = groupingNode.EngagementGroupingIntId;
                dr["LastUpdatedDtTm"] = System.DateTime.Now.ToUniversalTime();

                acctLinksTable.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                throw;
            }

        }
                


        /// <summary>
        /// Appends one grouping-list row with the given UID and name. Year, sequence and the status
        /// and tax fields start at 0, Selected starts at 'F', and VendorTypeID is unset.
        /// </summary>
        [Log]
        internal static void AddGroupingListRow(int groupingListIntId
                                , string groupingListName
                                , DataTable groupingListTable
                                , int trialBalanceIntId)
        {
            DataRow dr;

            try
            {
                dr = groupingListTable.NewRow();

                dr["trialBalanceIntId"] = trialBalanceIntId;
                dr["GrpName"] = groupingListName;
                dr["UID"] = groupingListIntId;
                dr["VendorTypeID"] = DBNull.Value;
                dr["iYear"] = 0;
                dr["Selected"] = 'F';
                dr["Sequence"] = 0;
                dr["iM3Status"] = 0;
                dr["iTax"] = 0;
                dr["LastUpdatedDtTm"] = System.DateTime.Now.ToUniversalTime();

                groupingListTable.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        
        /// <summary>
        /// Adds a top-level row with grpLevel 1 and only RootID1 set from groupIndex. Groups and
        /// subgroups share groupingTable and are told apart by grpLevel. Once rows are saved,
        /// SequenceGroupingsInGroupingList can overwrite the caller-given sequence.
        /// </summary>
        [Log]
        internal static void AddGroupRow(int groupingListIntId
                                        , int groupingIntId
                                        , string groupIndex
                                        , string groupDescription
                                        , int sequence
                                        , DataTable groupingTable
                                        , int trialBalanceIntId)
        {
            
            DataRow dr;

            try
            {
                dr = groupingTable.NewRow();
                dr["trialBalanceIntId"] = trialBalanceIntId;
                dr["UID"] = groupingIntId;
                dr["RootID1"] = groupIndex;
                dr["Name"] = groupDescription;
                dr["grpLevel"] = 1;
                dr["GroupingListID"] = groupingListIntId;
                dr["Sequence"] = sequence;
                dr["bNoModify"] = 'F';
                dr["RatioClassID"] = DBNull.Value;
                dr["AccClassID"] = DBNull.Value;
                dr["bFS"] = 'F';
                dr["bFSLineItem"] = 'F';
                dr["iVendor"] = DBNull.Value;
                dr["iProperty"] = 0;
                dr["bDetail"] = 'F';
                dr["bOverride"] = 'F';

                dr["TaxPage"] = 0;
                dr["TaxLine"] = 0;
                dr["WPRef"] = "";
                dr["OptionCode"] = "";
                dr["LastUpdatedDtTm"] = System.DateTime.Now.ToUniversalTime();

                groupingTable.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        

        /// <summary>
        /// Adds a second-level row with grpLevel 2; RootID1 carries the same groupIndex as its
        /// group row and RootID2 holds subgroupIndex. For example, groupIndex "10" with
        /// subgroupIndex "20" gives RootID1 "10" and RootID2 "20".
        /// </summary>
        [Log]
        internal static void AddSubgroupRow(int groupingListIntId
                                        , int groupingIntId
                                        , string groupIndex
                                        , string subgroupIndex
                                        , string subgroupDescription
                                        , int sequence
                                        , DataTable groupingTable
                                        , int trialBalanceIntId)
        {
            DataRow dr;

            try
            {
                dr = groupingTable.NewRow();
                dr["trialBalanceIntId"] = trialBalanceIntId;
                dr["UID"] = groupingIntId;
                dr["RootID1"] = groupIndex;
                dr["RootID2"] = subgroupIndex;
                dr["Name"] = subgroupDescription;
                dr["grpLevel"] = 2;
                dr["GroupingListID"] = groupingListIntId;
                dr["Sequence"] = sequence;
                dr["bNoModify"] = 'F';
                dr["RatioClassID"] = DBNull.Value;
                dr["AccClassID"] = DBNull.Value;
                dr["bFS"] = 'F';
                dr["bFSLineItem"] = 'F';
                dr["iVendor"] = DBNull.Value;
                dr["iProperty"] = 0;
                dr["bDetail"] = 'F';
                dr["bOverride"] = 'F';
                dr["TaxPage"] = 0;
                dr["TaxLine"] = 0;
                dr["WPRef"] = "";
                dr["OptionCode"] = "";
                dr["LastUpdatedDtTm"] = System.DateTime.Now.ToUniversalTime();

                groupingTable.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        

        /// <summary>
        /// Edits an existing row through its DataRowView instead of adding one. Only the trial
        /// balance id, description, rounding and timestamp change; the account number and flags
        /// keep their values.
        /// </summary>
        internal static void UpdateAccountRow(DataRowView row
                                            , string strDescription
                                            , int nRounding
                                            , int trialBalanceIntId )
        {
            try
            {
                row["trialBalanceIntId"] = trialBalanceIntId;
                row["Description"] = strDescription;
                row["Rounding"] = nRounding;
                row["LastUpdatedDtTm"] = System.DateTime.Now.ToUniversalTime();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

#endregion

        /// <summary>
        /// Renumbers Sequence as 1, 2, 3… for every grouping of one list and trial balance, in
        /// FirstLevelIndex then SecondLevelIndex order, and saves the result. For example, rows
        /// indexed (A,1), (A,2) and (B,1) get 1, 2 and 3 whatever their old values. An empty result
        /// leaves nothing to update.
        /// </summary>
        [Log]
        internal static void SequenceGroupingsInGroupingList(int groupingListIntId
                                                        , int trialBalanceIntId
                                                        , SqlConnection trialBalanceConnection)
        {
            long SequenceNumber = 1;

            using (SqlDataAdapter groupingAdapter = new SqlDataAdapter(
                        @"
SELECT 
    *
FROM 
    Grouping
WHERE 
        Grouping.GroupingListIntID  = @groupingListIntId
    AND TrialBalanceIntID           = @trialBalanceIntId
ORDER BY 
    FirstLevelIndex, SecondLevelIndex
", trialBalanceConnection))
            {
                // SqlCommandBuilder derives the UPDATE from the SELECT, which works only if the
                // Grouping result includes a primary key or unique column. The builder must stay
                // undisposed until the update below has run, because it supplies the commands when
                // the adapter writes.
                SqlCommandBuilder groupingCommandBuilder = new SqlCommandBuilder(groupingAdapter);
                using (groupingCommandBuilder)
                {
                    using (DataTable groupingDataTable = new DataTable())
                    {
                        groupingAdapter.SelectCommand.Parameters.AddWithValue("@groupingListIntId", groupingListIntId);
                        groupingAdapter.SelectCommand.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.FillDataTable(groupingAdapter, groupingDataTable);
                        // Rows arrive in the ORDER BY order, so each row's position in the loop
                        // becomes its new number.
                        foreach (DataRow currentRow in groupingDataTable.Rows)
                        {
                            currentRow["Sequence"] = SequenceNumber;
                            SequenceNumber++;
                        }
                        SqlNativeClientLibrary.UpdateDataTable(groupingAdapter, groupingDataTable);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every account-to-grouping mapping row of the trial balance, in a transaction of
        /// its own.
        /// </summary>
        internal static void PurgeExistingMappings(int trialBalanceIntId
                                            , SqlConnection trialBalanceConnection)
        {
            try
            {

                // BeginTransaction needs an open connection with no transaction already pending,
                // since SqlConnection does not allow parallel transactions.
                SqlTransaction trialBalanceTransaction = trialBalanceConnection.BeginTransaction();

                // If the delete throws, leaving this using disposes the transaction without
                // Commit, which rolls the delete back.
                using (trialBalanceTransaction)
                {
                    using (SqlCommand deleteTableCmd = new SqlCommand())
                    {
                        deleteTableCmd.Connection = trialBalanceConnection;
                        deleteTableCmd.Transaction = trialBalanceTransaction;
                        deleteTableCmd.CommandType = CommandType.Text;
                        deleteTableCmd.CommandText =
                                     @" DELETE dbo.MapAccountGrouping FROM dbo.MapAccountGrouping 
                                         WHERE TrialBalanceIntID = @trialBalanceIntId";
                        deleteTableCmd.Parameters.Clear();
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        trialBalanceTransaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the trial balance's journal entries, detail rows first and then headers. Both
        /// deletes run in one transaction, so they commit or roll back together.
        /// </summary>
        internal static void PurgeExistingJournalEntries(int trialBalanceIntId
                                                    , SqlConnection trialBalanceConnection)
        {
            try
            {
                

                SqlTransaction trialBalanceTransaction = trialBalanceConnection.BeginTransaction();

                using (trialBalanceTransaction)
                {
                    using (SqlCommand deleteTableCmd = new SqlCommand())
                    {
                        deleteTableCmd.Connection = trialBalanceConnection;
                        deleteTableCmd.Transaction = trialBalanceTransaction;
                        deleteTableCmd.CommandType = CommandType.Text;
                        deleteTableCmd.CommandText =
                                 @" DELETE FROM [dbo].[JournalEntryDetail] 
                                       WHERE trialBalanceIntId= @trialBalanceIntId";
                        // The command is reused for the second delete, so its parameters are
                        // cleared and re-added to avoid declaring @trialBalanceIntId twice.
                        deleteTableCmd.Parameters.Clear();
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        deleteTableCmd.CommandText =
                                     @" DELETE FROM [dbo].[JournalEntryHeader] 
                                         WHERE trialBalanceIntId= @trialBalanceIntId ";
                        deleteTableCmd.Parameters.Clear();
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        trialBalanceTransaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the trial balance's rows from ClientBalance, OtherBalance and CommonBalance, in
        /// that order, and commits or rolls back all three as one transaction.
        /// </summary>
        internal static void PurgeExistingBalances(int trialBalanceIntId
                                                , SqlConnection trialBalanceConnection)
        {
            try
            {
                
                SqlTransaction trialBalanceTransaction = trialBalanceConnection.BeginTransaction();

                using (trialBalanceTransaction)
                {
                    using (SqlCommand deleteTableCmd = new SqlCommand())
                    {
                        deleteTableCmd.Connection = trialBalanceConnection;
                        deleteTableCmd.Transaction = trialBalanceTransaction;
                        deleteTableCmd.CommandType = CommandType.Text;

                        // purge ClientBalance
                        deleteTableCmd.CommandText =
                                       @" Delete ClientBalance where trialbalanceIntID = @trialBalanceIntId";
                        deleteTableCmd.Parameters.Clear();
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        // purge OtherBalance
                        deleteTableCmd.CommandText =
                                         @" Delete OtherBalance where trialbalanceIntID = @trialBalanceIntId";
                        deleteTableCmd.Parameters.Clear();
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        // purge Common Balance
                        deleteTableCmd.CommandText =
                                        @" Delete CommonBalance where trialbalanceIntID = @trialBalanceIntId ";
                        deleteTableCmd.Parameters.Clear();
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        trialBalanceTransaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Account removal is delegated to the stored procedure USP_TB_Bin_AccountDelAll. It runs
        /// inside this method's transaction, like the direct deletes in the other purges.
        /// </summary>
        internal static void PurgeExistingAccounts(int trialBalanceIntId
                                                , SqlConnection trialBalanceConnection)
        {
            try
            {
                SqlTransaction trialBalanceTransaction = trialBalanceConnection.BeginTransaction();

                using (trialBalanceTransaction)
                {
                    using (SqlCommand deleteTableCmd = new SqlCommand())
                    {
                        deleteTableCmd.Connection = trialBalanceConnection;
                        deleteTableCmd.Transaction = trialBalanceTransaction;
                        deleteTableCmd.CommandType = CommandType.Text;
                        // A text EXEC passes this method's @trialBalanceIntId to the procedure's
                        // @i_iTrialBalanceIntId argument. The command is freshly created, so it
                        // needs no Parameters.Clear.
                        deleteTableCmd.CommandText =
                                @"Exec USP_TB_Bin_AccountDelAll @i_iTrialBalanceIntId= @trialBalanceIntId";
                        deleteTableCmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                        SqlNativeClientLibrary.ExecuteNonQuery(deleteTableCmd);

                        trialBalanceTransaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a temp table named "#" + strTable from columnList and bulk-copies dataTable into
        /// it. sqlCmd must already use targetConn and sqlTrans, because only its CommandText is set
        /// here. A # table is visible only to the session that created it, so any later reads must
        /// also go through targetConn.
        /// </summary>
        [Log]
        internal static void BulkInsertFromDataTable(string strTable
                                        , DataTable dataTable
                                        , string columnList
                                        , SqlConnection targetConn
                                        , SqlCommand sqlCmd
                                        , SqlTransaction sqlTrans)
        {
            
            string tempTableName;
            string quotedTableName;
            string createStatement;

            try
            {
                // For example, strTable "Accounts" gives tempTableName "#Accounts" and
                // quotedTableName "[#Accounts]". Any ']' in the name is doubled so the bracket
                // quoting cannot be closed early.
                tempTableName = "#" + strTable;
                quotedTableName = "[" + tempTableName.Replace("]", "]]") + "]";

                // DROPPING TABLE
                sqlCmd.CommandText = "IF EXISTS (" +
                                " SELECT *" +
                                " FROM tempdb.sys.objects" +
                                " WHERE object_id = OBJECT_ID('tempdb.." + quotedTableName.Replace("'", "''") + "')" +
                                " AND type = 'U' " +
                                " ) " +

                                " BEGIN " +
                                " DROP TABLE " + quotedTableName +
                                " END " ;
                // Drops a leftover table of that name from an earlier call in this session, so the
                // CREATE below does not fail. OBJECT_ID is looked up in tempdb because # tables
                // live there, and quotes are doubled for the string literal.
                sqlCmd.ExecuteNonQuery();

                // columnList is placed verbatim between the parentheses, so it must hold full
                // column definitions such as "Id int, Name nvarchar(50)".
                createStatement = "CREATE TABLE ";
                createStatement += quotedTableName + " (";
                createStatement += columnList + ")";
                sqlCmd.CommandText = createStatement;
                sqlCmd.ExecuteNonQuery();

                // With no ColumnMappings, SqlBulkCopy matches dataTable columns to the temp table
                // by position, so their order must match columnList. Passing sqlTrans puts the
                // copy inside the caller's transaction.
                using (SqlBulkCopy sbc = new SqlBulkCopy(targetConn
                                            , System.Data.SqlClient.SqlBulkCopyOptions.Default
                                            , sqlTrans))
                {
                    sbc.DestinationTableName = tempTableName;
                    sbc.WriteToServer(dataTable);
                    sbc.Close();

                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        
    }
}

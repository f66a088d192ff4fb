/*
 * Wraps data-access calls for trial balances behind the `IAccessDataLayer` members. Inserts,
 * updates, bulk loads and consolidation pass their arguments straight to `DataManager`. The lookup
 * methods build SQL text through the query helper classes and run it with `GetConnDataSetCI`. Some
 * return the resulting recordset. Others reduce it to a 1/0 flag, an integer or a bool. Every
 * method carries `[Log(AttributeExclude = true)]`, which keeps the PostSharp logging aspect off
 * that method.
 */
using System;
using Microsoft.Win32;
using UpgradeHelpers.VB6.DB.ADO;
using ADODB;
using System.Data.SqlClient;
using Galdalin.TrialBalance.DAL.AdoTemp;
using Galdalin.TrialBalance.Translation;

using Galdalin.CommonLibrary;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    public partial class AccessDataLayer : IAccessDataLayer
    {
        /// <summary>
        /// Forwards all seven arguments to `DataManager.BulkInsertFromAccess` unchanged and in the
        /// same order. This wrapper adds no checks of its own.
        /// </summary>
        [Log(AttributeExclude = true)]
        public void BulkInsertFromAccess(string Accessfilepath, string AccessConnStr, string sqlConnectionString,
                                  string Accessquery, string sqltempTable, string createTable, string runQuery)
        {
            try
            {
                DataManager.BulkInsertFromAccess(Accessfilepath, AccessConnStr, sqlConnectionString,
                                                          Accessquery, sqltempTable, createTable, runQuery);
            }
            catch (Exception)
            {
                // A bare `throw` rethrows the same exception with its stack trace intact. This
                // try/catch therefore behaves as if absent, and the same holds for the other
                // methods here.
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public string InsertJournalEntryHeaderSingle(int trialBalanceIntId, int PeriodTypeIntID,
                                                int JournalEntryTypeIntID, int PeriodIntNo,
                                                 int JournalEntryNo, string Description,
                                                string WorkpaperReference, string RecurringOnRollforwardFlg,
                                                string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note)
        {
            // The `DataManager` result is converted with `Convert.ToString`, so callers get text
            // whatever type the insert returns.
            try { return Convert.ToString(DataManager.InsertJournalEntryHeaderSingle(trialBalanceIntId, PeriodTypeIntID, JournalEntryTypeIntID, PeriodIntNo, JournalEntryNo, Description, WorkpaperReference, RecurringOnRollforwardFlg, ReversingOnRollforwardFlg, EmptyRecurringOnRollForwardFlg, Note)); }
            catch (Exception)
            { throw; }
        }


        [Log(AttributeExclude = true)]
        public string InsertWriteUPJournalEntrySingle(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo,
                                        int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note, string JournalEntryCharNo)
        {
            // Same pattern as the journal entry header insert. `TransactionDT` and `Amount` pass
            // through as `DateTime` and `double` without conversion.
            try { return Convert.ToString(DataManager.InsertWriteUPJournalEntrySingle(trialBalanceIntId, WriteUpJournalTypeIntID, PeriodTypeIntID, PeriodIntNo, AccountIntID, Description, TransactionDT, Amount, WorkpaperReference, Note, JournalEntryCharNo)); }
            catch (Exception)
            { throw; }
        }

        [Log(AttributeExclude = true)]
        public int UpdateWriteUPJournalEntrySingle(int trialBalanceIntId, string journalEntryGUID, int journalEntryTypeIntID, string journalEntryTypeIntIDChgFlg, string journalEntryCharNo, string journalEntryCharNoChgFlg,
                                    int accountIntID, string accountIntIDChgFlg, string description, string descriptionChgFlg, DateTime transactionDt, string transactionDtChgFlg, double amount,
                                    string amountChgFlg)
        {
            // Each new value is followed by its matching `ChgFlg` string. The pairs must stay in
            // that order, because the call is positional and most neighbours share a type. The int
            // result is returned as is.
            try { return DataManager.UpdateWriteUPJournalEntrySingle(trialBalanceIntId, journalEntryGUID, journalEntryTypeIntID, journalEntryTypeIntIDChgFlg, journalEntryCharNo, journalEntryCharNoChgFlg, accountIntID, accountIntIDChgFlg, description, descriptionChgFlg, transactionDt, transactionDtChgFlg, amount, amountChgFlg); }
            catch (Exception)
            { throw; }
        }

        [Log(AttributeExclude = true)]
        public int ConsolidateImportSubsidiaryTB(int trialBalanceIntId, int subsidiaryTrialBalanceIntId, string subsidiaryTrialBalanceDBName, int subsidiaryBalanceTypeIntIDInSourceTB, int subsidiaryMappingIntIDInConsolidateTB, int maxPriorPeriodNo, int consolidateGroupingListIntID, int subsidiaryGroupingListIntID, int consolidationBasedOnOption, int bookedBalanceMappingIntIDInSourceTB, string overwriteTB, string importBookedBalanceFlg, string reconsolidationFlg)
        {
            // Thirteen arguments are passed positionally. Many are ints or strings side by side,
            // so swapping two of them would still compile but send the wrong value.
            try { return DataManager.ConsolidateImportSubsidiaryTB(trialBalanceIntId, subsidiaryTrialBalanceIntId, subsidiaryTrialBalanceDBName, subsidiaryBalanceTypeIntIDInSourceTB, subsidiaryMappingIntIDInConsolidateTB, maxPriorPeriodNo, consolidateGroupingListIntID, subsidiaryGroupingListIntID, consolidationBasedOnOption, bookedBalanceMappingIntIDInSourceTB, overwriteTB, importBookedBalanceFlg, reconsolidationFlg); }
            catch (Exception)
            { throw; }

        }

        [Log(AttributeExclude = true)]
        public int InsertAndGetAccountClassNextUID(string StoredProcedureName, int Param1, string Param2, string Param3, int Param4, int Param5)
        {
            // The parameter names come first and the values follow, matched by position. `Param1`
            // goes to `@i_iTrialBalanceIntID` and so on, up to `Param5` to `@i_iSequence`.
            // `@o_iAccountClassIntID`, the sixth name, has no value argument after it. There is no
            // try/catch here, so exceptions propagate directly.
            return DataManager.GetRecordsetSetFromStoredProcADODB(StoredProcedureName, "@i_iTrialBalanceIntID", "@i_sAbbreviation", "@i_sDescription", "@i_iAccountTypeIntId", "@i_iSequence", "@o_iAccountClassIntID", Param1, Param2, Param3, Param4, Param5);
        }

        [Log(AttributeExclude = true)]
        public int InsertAndGetRatioClassNextUID(string StoredProcedureName, int Param1, string Param2, string Param3, int Param4)
        {
            // Same name-then-value layout as the account class insert, with four inputs ending at
            // `@i_iAccountClassIntId`. `@o_iRatioClassIntId` is the name without a value.
            return DataManager.GetRecordsetSetFromStoredProcADODB(StoredProcedureName, "@i_iTrialBalanceIntID", "@i_sAbbreviation", "@i_sDescription", "@i_iAccountClassIntId", "@o_iRatioClassIntId", Param1, Param2, Param3, Param4);
        }

        [Log(AttributeExclude = true)]
        public ADORecordSetHelper SelectAllGroupingList(int trialbalanceid)
        {
            try 
            { 
                // The query text comes from `GroupinglistOptionsQuery`. The recordset is returned
                // without being disposed here, so disposing it is left to the caller.
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingList(trialbalanceid)); 
            }
            catch (Exception) 
            { 
                throw; 
            }
        }

        [Log(AttributeExclude = true)]
        public ADORecordSetHelper getGroupsSubgroups(int trialBalanceIntID, int groupingListIntID)
        {
            try 
            { 
                // Both the trial balance id and the grouping list id go into the query text. The
                // unfiltered recordset is returned.
                return GetConnDataSetCI(AccountGroupingQuery.getGroupsSubgroups(trialBalanceIntID, groupingListIntID)); 
            }
            catch (Exception) 
            { 
                throw; 
            }
        }

            [Log(AttributeExclude = true)]
        public ADORecordSetHelper AccountTypeSelAll(int trialbalanceid)
        {
            try 
            { 
                // Returns the account type rows for the given trial balance as an undisposed
                // recordset.
                return GetConnDataSetCI(AccountClassificationsQuery.AccountTypeSelAll(trialbalanceid)); 
            }
            catch (Exception) 
            { 
                throw; 
            }
        }

        [Log(AttributeExclude = true)]
        public ADORecordSetHelper AccountClassSelAbbrevbySequence(int trialbalanceid)
        {
            // The SQL is built by `AccountClassificationsQuery` from the trial balance id alone.
            try { return GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelAbbrevbySequence(trialbalanceid)); }
            catch (Exception) { throw; }
        }

        [Log(AttributeExclude = true)]
        public ADORecordSetHelper AccountRatioClassJoinSelbyAbbrev(int trialbalanceid)
        {
            // Same pattern, using the ratio class join query.
            try { return GetConnDataSetCI(AccountClassificationsQuery.AccountRatioClassJoinSelbyAbbrev(trialbalanceid)); }
            catch (Exception) { throw; }
        }

        [Log(AttributeExclude = true)]
        public ADORecordSetHelper AccountClassAccountTypeJoinSelNoMEM(int trialbalanceid)
        {
            // Same pattern, using the class/type join query.
            try { return GetConnDataSetCI(AccountClassificationsQuery.AccountClassAccountTypeJoinSelNoMEM(trialbalanceid)); }
            catch (Exception) { throw; }
        }

        [Log(AttributeExclude = true)]
        public int IsAnyUSTaxExist(int TrialBalanceIntID)
        {

            try
            {
                        // Only the presence of rows matters here; no column is read.
                        ADORecordSetHelper rs = GetConnDataSetCI(GroupinglistOptionsQuery.IsAnyUSTaxExist(TrialBalanceIntID));
                        // The `using` block disposes the recordset on both return paths. A null
                        // `rs` is skipped by `using`.
                        using (rs)
                        { 
                        // Returns 1 if the query yields any row, else 0. For example,
                        // `RecordCount` 2 gives 1, and `RecordCount` 0 or a null recordset gives
                        // 0.
                        if (rs != null && rs.RecordCount > 0)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                        }
            }
            catch (Exception)
            {
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public int HasDuplicateGrouping(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                ADORecordSetHelper rs = new ADORecordSetHelper();

                // The helper created just above is replaced by the query result. `RecordCount` is
                // then read without a null check.
                rs = GetConnDataSetCI(BaseQuery.HasDuplicateGrouping(trialBalanceIntID, groupingListIntID));
                // Any returned row counts as a duplicate and maps to 1; no rows maps to 0.
                if (rs.RecordCount > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public int GetColumnPeriodIntNo(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                ADORecordSetHelper rs = new ADORecordSetHelper();
                // The stored procedure call is assembled as text with named parameters. Both ids
                // are inserted via `int.ToString`.
                rs = GetConnDataSetCI("EXEC USP_TB_Bin_GetColumnPeriodIntNo @i_iTrialBalanceIntID = " + trialBalanceIntID.ToString() + ", @i_iBalanceTypePeriodMappingIntID = " + balanceTypePeriodMappingIntID.ToString());
                // Only the first row is read. `EOF` on a fresh result means no rows, in which case
                // 0 is returned.
                if (!rs.EOF)
                {
                    // The result column is literally named `"@PeriodIntNo"`. Its value goes
                    // through `GaldalinConvert.ToInt32`.
                    return GaldalinConvert.ToInt32(rs["@PeriodIntNo"]);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)

            {
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public ADORecordSetHelper GetTbType(int trialBalanceIntID)
        {
            try
            {
                // Returns the raw type recordset; `IsBegColumnHidden` runs the same query and
                // interprets it.
                return GetConnDataSetCI(BaseQuery.GetTbType(trialBalanceIntID));
            }
            catch (Exception)
            {
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public bool IsBegColumnHidden(int trialBalanceIntID)
        {
            try
            {
                ADORecordSetHelper rs = new ADORecordSetHelper();
                // Reuses the `GetTbType` query and reads only the first row.
                rs = GetConnDataSetCI(BaseQuery.GetTbType(trialBalanceIntID));
                if (rs != null && !rs.EOF)
                {
                    // `Type` 1 or 2 means the beginning column is shown, so the method returns
                    // false. Any other number, e.g. 3, returns true. Non-numeric text makes
                    // `int.Parse` throw, and that exception is rethrown.
                    if (int.Parse(rs["Type"].ToString()) == 1 || int.Parse(rs["Type"].ToString()) == 2)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // A null recordset or one with no rows is treated as hidden.
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

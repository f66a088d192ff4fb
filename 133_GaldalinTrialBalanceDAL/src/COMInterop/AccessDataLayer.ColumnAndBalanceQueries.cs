/*
 * Each method forwards its integer and string identifiers to a query builder member under
 * Translation (ColumnsQuery, AdvancedAccountGroupingQuery, ConsolidationQuery,
 * ImportConversionWizardQuery, AccountClassificationsQuery or TbLinkQuery). It passes that
 * builder's result to GetConnDataSetCI and returns the ADORecordSetHelper it gets back. RSSEEK is
 * the one exception and hands its arguments to DataManager.RSSEEK instead. No fields are read or
 * written, so the methods share no state and need no particular call order. Each call sits in a
 * try/catch that rethrows, so failures reach the caller unchanged.
 */
#pragma warning disable 1591, 0108, 0114, 0162, 0219, 0414

using System;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    /// <summary>
    /// This class defines methods that will be used to communicate with Database layer
    /// </summary>
    public partial class AccessDataLayer : Galdalin.TrialBalance.DAL.COMInterop.IAccessDataLayer
    {
        #region accessDataLayer Code
        /// <summary>
        /// This Method retrieves specified Column details from the database
        /// </summary>
        /// <param name="trialBalanceIntID">Take TrialBalanceIntId as parameter</param>
        /// <param name="viewID">Take ViewIntId as parameter</param>
        /// <param name="currentColumn">Take ColumnIndex as parameter</param>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetWpRefFormula(int trialBalanceIntID, int viewID, int currentColumn)
        {
            // The try only pairs with a catch that rethrows and adds no handling, so an exception
            // from the builder or from GetConnDataSetCI reaches the caller just as if the call
            // were unwrapped.
            try
            {
                // The arguments go to the builder in the order they arrive, and the record set
                // from GetConnDataSetCI is returned as is, with nothing filtered or checked here.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetWpRefFormula(trialBalanceIntID, viewID, currentColumn));
            }
            catch (Exception exep)
            {
                // A bare throw keeps the original stack trace; writing throw exep instead would
                // restart the trace at this line.
                throw;
            }
        }
        /// <summary>
        /// This function is used for performing "find" functionality. Though ADO.net is ehandled by this function but just as mimic.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper RSSEEK(string sTableName, string sFieldNames, string sFieldValues)
        {
            try
            {
                // This method skips the Translation builders and GetConnDataSetCI: the table name,
                // field names and field values go untouched to DataManager.RSSEEK, so any rule on
                // how those strings must be formed belongs to DataManager.
                return DataManager.RSSEEK(sTableName, sFieldNames, sFieldValues);
            }
            catch (Exception exep)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends the trial balance id and the grouping list id to the advanced account grouping
        /// builder; both are plain ints, so swapping them would still compile.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GroupingListM3StatusbyGLID(int trialbalanceid, int GroupingListIntID)
        {
            try
            {
                return GetConnDataSetCI(Translation.AdvancedAccountGroupingQuery.GroupingListM3StatusbyGLID(trialbalanceid, GroupingListIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper RatioClassAbbrevNameJoinbyRatioClassIntID(int trialbalanceid, string Abbreviation)
        {
            try
            {
                // Abbreviation is forwarded with no trimming and no null check, so a null or
                // padded value reaches the builder exactly as given.
                return GetConnDataSetCI(Translation.AdvancedAccountGroupingQuery.RatioClassAbbrevNameJoinbyRatioClassIntID(trialbalanceid, Abbreviation));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        /// <summary>
        /// This uses the same builder as the two methods above and is keyed by the trial balance id
        /// and the grouping id.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SelectRootNameRatioAccountGroupingByUID(int trialBalanceIntID, int groupingIntID)
        {
            try
            {
                return GetConnDataSetCI(Translation.AdvancedAccountGroupingQuery.SelectRootNameRatioAccountGroupingByUID(trialBalanceIntID, groupingIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetUniqueVariance(int trialBalanceIntID, int viewIntID, string sign, string fieldName, int startPos)
        {
            try
            {
                // All five arguments pass through unchanged, so any check on sign, fieldName or
                // startPos is left to the ColumnsQuery builder.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetUniqueVariance(trialBalanceIntID, viewIntID, sign, fieldName, startPos));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        /// <summary>
        /// The three methods from here on take the same two ids and differ only in the ColumnsQuery
        /// member they call, so choosing among them decides which column query runs for a given
        /// balanceTypePeriodMappingIntID.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(Translation.ColumnsQuery.GetColumnsByUID(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        /// <summary>
        /// This follows the same path as GetColumnsByUID, with the consolidated builder member in
        /// its place.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetConsolidatedColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(Translation.ColumnsQuery.GetConsolidatedColumnsByUID(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        /// <summary>
        /// This follows the same path with the current-column builder member.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetCurrentColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(Translation.ColumnsQuery.GetCurrentColumnsByUID(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        /// <summary>
        /// The key is a balance type id rather than a balance type period mapping id, unlike the
        /// three methods above.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetPPColumnsByType(int trialBalanceIntID, int balanceTypeIntID)
        {
            try
            {
                return GetConnDataSetCI(Translation.ColumnsQuery.GetPPColumnsByType(trialBalanceIntID, balanceTypeIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetAllConsAccount(int trialBalanceIntId)
        {
            try
            {
                // This is the only method routed through ConsolidationQuery, and it needs nothing
                // beyond the trial balance id.
                return GetConnDataSetCI(Translation.ConsolidationQuery.GetAllConsAccount(trialBalanceIntId));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetDistinctBalanceTypePeriodMappings(int trialBalanceIntID)
        {
            try
            {
                // The single argument means the result depends only on which trial balance is
                // asked for.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetDistinctBalanceTypePeriodMappings(trialBalanceIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetConfigHeadingBalanceColumns(int trialBalanceIntID)
        {
            try
            {
                // This is also keyed only by the trial balance id.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetConfigHeadingBalanceColumns(trialBalanceIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SelectJESummaryJEDetailAllbyJEType(int TrialBalanceIntId, int JournalEntryTypeIntID)
        {
            try
            {
                // Both methods in this pair use ImportConversionWizardQuery with the same first
                // two ids.
                return GetConnDataSetCI(Translation.ImportConversionWizardQuery.SelectJESummaryJEDetailAllbyJEType(TrialBalanceIntId, JournalEntryTypeIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SelectBalanceJESummaryDetailByJETypeAccountID(int TrialBalanceIntId, int JournalEntryTypeIntID, int AccountIntId)
        {
            try
            {
                // This takes the same two ids as the method above, plus AccountIntId as a third
                // argument.
                return GetConnDataSetCI(Translation.ImportConversionWizardQuery.SelectBalanceJESummaryDetailByJETypeAccountID(TrialBalanceIntId, JournalEntryTypeIntID, AccountIntId));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetBalanceColumns(int trialBalanceIntID)
        {
            try
            {
                // This is a single-argument column lookup, like GetConfigHeadingBalanceColumns.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetBalanceColumns(trialBalanceIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper RatioClassSelAll(int trialBalanceIntID)
        {
            try
            {
                // RatioClassSelAll and AccountClassSelAll both use AccountClassificationsQuery
                // with only the trial balance id.
                return GetConnDataSetCI(Translation.AccountClassificationsQuery.RatioClassSelAll(trialBalanceIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper AccountClassSelAll(int trialBalanceIntID)
        {
            try
            {
                // This is the account class counterpart of RatioClassSelAll above.
                return GetConnDataSetCI(Translation.AccountClassificationsQuery.AccountClassSelAll(trialBalanceIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetColumnsByBalancetypePP(int trialBalanceIntID, int balanceTypeIntID, int priorPeriodNo)
        {
            try
            {
                // Three int parameters are passed by position, so mixing up balanceTypeIntID and
                // priorPeriodNo would compile and still run the wrong query.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetColumnsByBalancetypePP(trialBalanceIntID, balanceTypeIntID, priorPeriodNo));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetColumnPPStart(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                // This takes the same id pair as GetColumnsByUID but calls the prior period start
                // member of ColumnsQuery.
                return GetConnDataSetCI(Translation.ColumnsQuery.GetColumnPPStart(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception exep)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetSequenceNumber(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, int groupingLevel, string secondLevelIndex)
        {
            try
            {
                // The two string indexes are split by the int groupingLevel, so a call must keep
                // this exact order: firstLevelIndex, then groupingLevel, then secondLevelIndex.
                return GetConnDataSetCI(Translation.TbLinkQuery.GetSequenceNumber(trialBalanceIntID, groupingListIntID, firstLevelIndex, groupingLevel, secondLevelIndex));
            }
            catch (Exception exep)
            {
                // This follows the same rethrow pattern as every other method in the region.
                throw;
            }
        }
        #endregion
    }
}

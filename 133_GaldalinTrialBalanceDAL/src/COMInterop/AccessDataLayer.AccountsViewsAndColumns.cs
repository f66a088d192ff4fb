/*
 * Data-access methods for accounts, ratio classes, leadsheets, columns and views of a trial
 * balance, each following one pattern: a static query class (AccountClassificationsQuery,
 * ChartOfAccountsQuery, ImportConversionWizardQuery, CreateTBReportQuery or ColumnsQuery) turns
 * the arguments into a SQL string, and GetConnDataSetCI runs it and returns an ADORecordSetHelper.
 * Methods share no state in this file, so they can be called in any order. All but
 * IsDuplicateRatioDesc hand the record set straight back to the caller, who reads its rows and
 * fields. The PostSharp [Log] attribute on each method adds logging around every call.
 */
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.Translation;
using Galdalin.TrialBalance.VB6.Contracts;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.DAL.COMInterop {
    public partial class AccessDataLayer : IAccessDataLayer {
        /// <summary>
        /// Reduces a ratio-class lookup by description to a yes/no answer, so callers can reject a
        /// description already used in the same trial balance before saving it.
        /// </summary>
        [Log]
        public bool IsDuplicateRatioDesc(int TrialBalanceId, string Description) {
            // The query is scoped by both TrialBalanceId and Description, so the same description
            // under another trial balance is not counted as a duplicate.
            var sSql = AccountClassificationsQuery.RatioClassSelbyDescription(TrialBalanceId, Description);
            var mrc = new ADORecordSetHelper();
            ADORecordSetHelper Ds = null;
            // RecordCount is read straight off the result, so this relies on GetConnDataSetCI
            // returning a record set rather than null.
            Ds = GetConnDataSetCI(sSql);
            // Only a positive count means duplicate: a count of 0 returns false and a count of 3
            // returns true, as does any count above zero.
            if (Ds.RecordCount > 0) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Returns the full account list of one trial balance without filtering, leaving row
        /// selection to the caller.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectAllAccountsList(int trialbalanceid) {
            var sSql = ChartOfAccountsQuery.SelectAllAccountsList(trialbalanceid);
            ADORecordSetHelper Ds = null;
            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }

        /// <summary>
        /// Narrows the accounts of one trial balance to those matching AccountCharNo; the string
        /// goes to the query builder unchanged.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectAllAccountByAccountCharNo(int TrialBalanceIntId, string AccountCharNo) {
            var sSql = ImportConversionWizardQuery.SelectAllAccountByAccountCharNo(TrialBalanceIntId, AccountCharNo);
            ADORecordSetHelper Ds = null;
            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }
        /// <summary>
        /// Same shape as the lookup above, but filters on RoundingFlag; the accepted flag values
        /// are set by the query builder and the data, not here.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectAllAccountByRounding(int TrialBalanceIntId, string RoundingFlag) {
            var sSql = ImportConversionWizardQuery.SelectAllAccountByRounding(TrialBalanceIntId, RoundingFlag);
            ADORecordSetHelper Ds = null;
            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }

        /// <summary>
        /// Unlike SelectAllAccountsList, this also passes iSelectedColumnsID, so the rows returned
        /// depend on which column selection is active.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectAllChartOfAccountsList(int trialbalanceid, int iSelectedColumnsID) {
            var sSql = ChartOfAccountsQuery.SelectAllChartOfAccountsList(trialbalanceid, iSelectedColumnsID);
            ADORecordSetHelper Ds = null;
            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }

        /// <summary>
        /// Takes no trial balance id, so the result is the same for every trial balance.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectAllTBTypeList() {
            var sSql = ChartOfAccountsQuery.SelectAllTBTypeList();
            ADORecordSetHelper Ds = null;
            Ds =GetConnDataSetCI(sSql);

            return Ds;
        }
        /// <summary>
        /// Leadsheet formats are fetched per trial balance; the groups inside one format come from
        /// SelectLeadsheetGroupsList.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectAllLeadsheetFormatList(int TrialBalanceId) {
            var sSql = CreateTBReportQuery.SelectAllLeadsheetFormatList(TrialBalanceId);
            ADORecordSetHelper Ds = null;
            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }

        /// <summary>
        /// GroupIndexId picks which group level to list within the trial balance.
        /// </summary>
        [Log]
        public ADORecordSetHelper SelectLeadsheetGroupsList(int TrialBalanceId, int GroupIndexId) {
            var sSql = CreateTBReportQuery.SelectLeadsheetGroupsList(TrialBalanceId, GroupIndexId);
            ADORecordSetHelper Ds = null;
            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }
        /// <summary>
        /// All five arguments, including the glSign string, go to the query builder, which decides
        /// how catId1, catId2 and glSign narrow the columns of the balance-type period mapping.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetColumnsByTypeID(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int catId1, int catId2, string glSign) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetColumnsByTypeId(trialBalanceIntID, balanceTypePeriodMappingIntID, catId1, catId2, glSign);
            ADORecordSetHelper Ds = null;

             Ds = GetConnDataSetCI(sSql);
            return Ds;
        }
        /// <summary>
        /// Lists views of a trial balance; the three methods after this one fetch a single view by
        /// id, a view by name, and the columns of a view.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetViewList(int trialBalanceIntID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetViewList(trialBalanceIntID);

            ADORecordSetHelper Ds = null;

             Ds = GetConnDataSetCI(sSql);

            return Ds;
        }
        [Log]
        public ADORecordSetHelper GetViewListByUID(int trialBalanceIntID, int viewIntID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetViewListByUID(trialBalanceIntID, viewIntID);

            ADORecordSetHelper Ds = null;

             Ds = GetConnDataSetCI(sSql);

            return Ds;
        }
        [Log]
        public ADORecordSetHelper GetViewListByName(int trialBalanceIntID, string name) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetViewListByName(trialBalanceIntID, name);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);

            return Ds;
        }
        /// <summary>
        /// Returns the columns attached to one view, keyed by both the trial balance and the view
        /// id.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetViewColumnByViewID(int trialBalanceIntID, int viewID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetViewColumnByViewID(trialBalanceIntID, viewID);
            ADORecordSetHelper Ds = null;

             Ds = GetConnDataSetCI(sSql);

            return Ds;
        }

        [Log]
        public ADORecordSetHelper GetColumnsNameByUid(int trialBalanceIntID, int balanceTypePeriodMappingIntID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetColumnsNameByUid(trialBalanceIntID, balanceTypePeriodMappingIntID);
            ADORecordSetHelper Ds = null;

             Ds = GetConnDataSetCI(sSql);

            return Ds;
        }

        /// <summary>
        /// The count comes back as a record set, not a number, so the caller reads the count from
        /// its first row.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetColumnsCountByName(int trialBalanceIntID, string tableName, string name, int balanceTypePeriodMappingIntID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetColumnsCountByName(trialBalanceIntID, tableName, name, balanceTypePeriodMappingIntID);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);
            return Ds;
        }
        [Log]
        public ADORecordSetHelper GetColumnsViewList(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int viewID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetColumnsViewList(trialBalanceIntID, balanceTypePeriodMappingIntID, viewID);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);
            return Ds;
        }

        [Log]
        public ADORecordSetHelper GetColumnsPP(int trialBalanceIntID, string tableName, string tableValue, int balanceTypePeriodMappingIntID) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetColumnsPP(trialBalanceIntID, tableName, tableValue, balanceTypePeriodMappingIntID);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);
            return Ds;
        }
        /// <summary>
        /// Variant of GetWpRefUID that also filters by viewIntID, for columns linked inside a
        /// specific view.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetWpRefUIDLinkColumn(int trialBalanceIntID, int viewIntID, int currentColumn, string formula) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetWpRefUIDLinkColumn(trialBalanceIntID, viewIntID, currentColumn, formula);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);
            return Ds;
        }
        /// <summary>
        /// This overload and the next share a name; passing a formula picks this query, leaving it
        /// out picks the two-argument query below.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetWpRefUID(int trialBalanceIntID, int currentColumn, string formula) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetWpRefUID(trialBalanceIntID, currentColumn, formula);
            ADORecordSetHelper Ds = null;

           Ds = GetConnDataSetCI(sSql);
            return Ds;
        }
        [Log]
        public ADORecordSetHelper GetWpRefUID(int trialBalanceIntID, int currentColumn) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetWpRefUID(trialBalanceIntID, currentColumn);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);
            return Ds;
        }

        /// <summary>
        /// Same arguments as the three-argument GetWpRefUID but built by a separate query,
        /// GetWpRefUIDAbbrev.
        /// </summary>
        [Log]
        public ADORecordSetHelper GetWpRefUIDAbbrev(int trialBalanceIntID, int currentColumn, string formula) {
            string sSql = Galdalin.TrialBalance.Translation.ColumnsQuery.GetWpRefUIDAbbrev(trialBalanceIntID, currentColumn, formula);
            ADORecordSetHelper Ds = null;

            Ds = GetConnDataSetCI(sSql);
            return Ds;
        }
    }
}

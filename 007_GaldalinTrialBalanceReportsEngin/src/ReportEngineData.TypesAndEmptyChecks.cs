/*
 * Supplies the lookups and emptiness tests that trial balance report rendering uses, and loads the
 * data they read. The two load methods run queries and stored procedures through the base data
 * layer. They fill the named DataSets and the DataStoreList stores, and they rebuild JERowsList
 * from the balance rows. GetTypes reads the TYPES store that LoadAllDataSetForClassfiedDetails
 * builds, so that load must run first. IsZeroBalance is the shared test under IsFundNoneEmpty and
 * IsFundZeroBalance. IsEmptyFund keeps a one-entry cache in two fields. Most methods write any
 * exception to GaldalinTrace and rethrow it unchanged.
 */
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource
    {
        #region Private Methods

        /// <summary>
        /// Only the nine classified report definitions below get rows; any other name, a null TYPES
        /// store or an empty row set returns null, so callers must test for null rather than for an
        /// empty sequence.
        /// </summary>
        private IEnumerable<DataRow> GetTypes()
        {
            switch (reportdefinitionName)
            {
                // The match is exact string equality, so a name differing only in case or spacing
                // falls through to null.
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP":
                case "TRIAL BALANCE CLASSIFIED DETAIL":
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                    var typesDsList = DataStoreList["TYPES"];
                    if (typesDsList != null)
                    {
                        var typesRows = typesDsList.GetRows();

                        // Count() enumerates the rows once just to test for emptiness; a null or
                        // empty result leaves the switch and returns null.
                        if (typesRows != null && typesRows.Count() > 0)
                        {
                            return typesRows;
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Filters the ALLJES store by the parent row's fund and journal entry type, passing the
        /// fund first; returns null when the store is null or nothing matches.
        /// </summary>
        private IEnumerable<DataRow> GetTypesJE(DataRow parentDataRow)
        {
            var allJEsList = DataStoreList["ALLJES"];
            if (allJEsList != null)
            {
                // ToString on a DBNull column yields an empty string, so a missing ID becomes an
                // empty key instead of throwing.
                var jeTypeId = parentDataRow["JournalEntryTypeIntID"].ToString();
                var fundInitId = parentDataRow["FundIntID"].ToString();
                var jeTypesRows = allJEsList.GetRows(fundInitId, jeTypeId);

                if (jeTypesRows != null && jeTypesRows.Count() > 0)
                {
                    return jeTypesRows;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a "group-fund" key; for example GroupingIntID 12 with FundIntID 5 gives "12-5",
        /// and with an empty FundIntID gives "12-N".
        /// </summary>
        private string GetUniqueGroupFundKey(DataRow parentDataRow)
        {
            try
            {
                var fund = string.IsNullOrEmpty(parentDataRow["FundIntID"].ToString()) ? "N" : parentDataRow["FundIntID"].ToString();
                int group = parentDataRow["GroupingIntID"].ToString().GetIntSafely();
                return group + "-" + fund;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Looks up the bin database name for bGuid in the admin database and sets
        /// WMBinConnectionString from it; when no bin matches, the field keeps whatever value it
        /// already had.
        /// </summary>
        private void GetWMBinDatabaseConnectionString()
        {
            try
            {
                using (var _SqlConnection = new SqlConnection(GetAdminConnectionString()))
                {
                    using (var _SqlCommand = _SqlConnection.CreateCommand())
                    {
                        _SqlConnection.Open();
                        _SqlCommand.CommandText = "Select BinDBName from Bin where BinGuid in (select BinGuid from Bin_Binder where Bid = @Bid)";
                        // A null bGuid is sent as DBNull.Value so the parameter is still declared;
                        // the comparison Bid = NULL then matches no rows under standard SQL null
                        // rules.
                        _SqlCommand.Parameters.AddWithValue("@Bid", bGuid.HasValue ? (object)bGuid.Value : DBNull.Value);
                        var result = _SqlCommand.ExecuteScalar();
                        // If the bin is not found in bin_binder then result will be null.
                        if (result != null)
                        {
                            WMBinConnectionString = GetConnectionString(result.ToString());
                        }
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
        /// Returns the text between the first '{' and the first '}', or the whole expression when
        /// either brace is missing; for example "{{Amount}}" gives the substring "{{Amount}", and
        /// the two trims strip every leading and trailing brace to give "Amount".
        /// </summary>
        private string GetWorkingBindingExpression(string bindingExpression)
        {
            try
            {
                string bindingCriteria = string.Empty;
                if (bindingExpression.Contains("{") && bindingExpression.Contains("}"))
                {
                    int startPoint = bindingExpression.IndexOf("{");
                    int endPoint = bindingExpression.IndexOf("}");
                    // If the first '}' comes before the first '{', the length is negative and
                    // Substring throws ArgumentOutOfRangeException, which is traced and rethrown.
                    bindingCriteria = bindingExpression.Substring(startPoint, (endPoint - startPoint) + 1);
                    bindingCriteria = bindingCriteria.TrimEnd(new char[] { '}' });
                    bindingCriteria = bindingCriteria.TrimStart(new char[] { '{' });
                }
                else
                {
                    bindingCriteria = bindingExpression;
                }
                return bindingCriteria;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns true when the fund value is not a key in the first FUNDACCOUNTS table, meaning
        /// no account is linked to it; a null or empty FUNDACCOUNTS set also gives true.
        /// </summary>
        private bool IsEmptyFund(object value)
        {
            try
            {
                string inputValue = value.ToString();
                // The cache holds only the last fund ID and its result, so repeated calls for the
                // same fund skip the lookup, while alternating between funds repeats it each time.
                if (inputValue.IsStringEqual(m_LastFundLinkedtoAccountID))
                {
                    return m_LastFundLinkedtoAccount;
                }

                var fundAccountDS = DataSets[("FUNDACCOUNTS")];
                DataRow isLinkedFund = null;
                if (fundAccountDS != null && fundAccountDS.Tables[0].Rows.Count > 0)
                {
                    object[] keyValues = new object[] { inputValue };
                    // Rows.Find works only when the table has a primary key, so FUNDACCOUNTS must
                    // be loaded with one or this throws.
                    isLinkedFund = fundAccountDS.Tables[0].Rows.Find(keyValues);
                }

                if (isLinkedFund == null)
                {
                    m_LastFundLinkedtoAccount = true;
                }
                else
                {
                    m_LastFundLinkedtoAccount = false;
                }

                // The ID and result are stored together only after the lookup succeeds, so an
                // exception never leaves a half-updated cache.
                m_LastFundLinkedtoAccountID = inputValue;
                return m_LastFundLinkedtoAccount;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private bool IsEmptyGroup(DataRow currentRow)
        {
            try
            {
                // Any CountAccount value that GetIntSafely turns into zero or less marks the group
                // empty.
                return currentRow["CountAccount"].ToString().GetIntSafely() <= 0 ? true : false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// An empty SecondLevelIndex marks a group row, so group accounts are used; otherwise the
        /// row is a subgroup and its subgroup accounts are used. The result is false as soon as one
        /// account has a nonzero balance, and true when all are zero or there are none.
        /// </summary>
        private bool IsFundNoneEmpty(DataRow currentRow)
        {
            try
            {
                IEnumerable<DataRow> relatedAccounts = null;
                if (String.IsNullOrEmpty(currentRow["SecondLevelIndex"].ToString()))
                {
                    relatedAccounts = GetGroupAccounts(currentRow);
                }
                else
                {
                    relatedAccounts = GetSubGroupAccounts(currentRow);
                }

                // No related accounts is treated the same as all-zero balances.
                if (relatedAccounts != null && relatedAccounts.Count() > 0)
                {
                    foreach (DataRow accountRow in relatedAccounts)
                    {
                        if (!IsZeroBalance(accountRow))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Matches ACCOUNTS rows on fund and grouping IDs compared as strings. The result is true
        /// when every match has zero balance, false when some match is nonzero or nothing matches,
        /// and true when the ACCOUNTS set is null.
        /// </summary>
        private bool IsFundZeroBalance(DataRow currentRow)
        {
            try
            {
                var fundIntID = currentRow["fundintid"].ToString();
                var groupingIntId = currentRow["groupingintid"].ToString();
                var altAccountDS = DataSets["ACCOUNTS"];
                if (altAccountDS != null)
                {
                    var allAccounts = from d in altAccountDS.Tables[0].AsEnumerable()
                                      where (d["fundintid"].ToString()) == fundIntID
                                          && (d["groupingintid"].ToString()) == groupingIntId
                                      select d;

                    // The query is deferred, so Count() and the All() below each run it over the
                    // table again; the null test can't fail for a LINQ query result.
                    if (allAccounts != null && allAccounts.Count() > 0)
                    {
                        // Every matching account row is tested, so the result is zero balance
                        // only when all accounts of the fund and group have zero balance.
                        if (allAccounts.All(a => IsZeroBalance(a)))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Fetches the balance row for the account, then checks each numeric report column's bound
        /// value. A value that parses to a nonzero double means not zero; values that don't parse,
        /// such as an empty string, count as zero. For example "0.00" and "" give true, while
        /// "-12.5" gives false.
        /// </summary>
        private bool IsZeroBalance(DataRow currentRow)
        {
            try
            {
                var balanceRow = GetBalanceRow(currentRow);

                foreach (ReportColumn column in ReportColumns)
                {
                    if (column.IsNumericColumn)
                    {
                        string currentValue = GetValue(balanceRow, column.Binding);
                        double number = 0.0;
                        // double.TryParse uses the current culture, so decimal and group
                        // separators follow the running thread's settings.
                        if (double.TryParse(currentValue, out number) && number != 0.0)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the account list for the trial balance view, then the balance rows, then groups
        /// the journal entry rows by account sequence into JERowsList.
        /// </summary>
        private void LoadAllAccountDataSetForTrialBalanceView()
        {
            try
            {
                #region queries

                var grpIndexInStr = GetGroupParamInString();
                var balanceTypeInstr = GetBalanceTypeInString();
                var query = string.Empty;
                var spName = string.Empty;

                spName = "USP_TB_Bin_TBExcelSelectAccountDetail";
                #endregion

                // tbIntID is joined into the SQL text directly, so it is never sent as a
                // parameter.
                query = "select AccountIntID, AccountCharNo, Description from dbo.Account where TrialBalanceIntID = " + tbIntID;
                GetDataSet(new QueryReturn(query, "ACCOUNTS"));

                ///For showing "No data" to show balance sheet
                if (DataSets["ACCOUNTS"].Tables[0].Rows.Count == 0)
                {
                    // Clear removes every loaded DataSet, not only ACCOUNTS, before a one-row
                    // placeholder with AccountIntID 0 and blank number and description is loaded
                    // so the report can show its "No data" output.
                    DataSets.Clear();
                    query = "select 0 as AccountIntID, ' ' as AccountCharNo, ' ' as Description ";
                    GetDataSet(new QueryReturn(query, "ACCOUNTS"));
                }

                #region Parameters
                SqlParameter trialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter viewIntID = new SqlParameter("i_iViewIntID", columnViewID);
                SqlParameter use611Version = new SqlParameter("i_cUse611Version", 'F');

                SqlParameter[] param = new SqlParameter[] { trialBalanceIntID, viewIntID, use611Version };
                #endregion
                var baslance = GetDataSetUsingStoredProcedure(new QueryReturn(spName, "BALANCE", param)).Tables[0];
                // Keying on AccountCharNo lets rows be found by account number; setting the key
                // throws if the procedure returns the same account number twice.
                baslance.PrimaryKey = new DataColumn[] { baslance.Columns["AccountCharNo"] };

                #region Je Row
                // The dictionary is replaced on each load, so entries from an earlier report never
                // carry over.
                JERowsList = new Dictionary<string, IEnumerable<DataRow>>();
                // Only rows with JESequence above zero are grouped; for example, rows for sequence
                // "1000-1" with JESequence 1, 2 and 0 give one key holding the first two rows. A
                // DBNull JESequence makes Convert.ToInt32 throw.
                var journalEntryRows = from d in baslance.AsEnumerable()
                                       where Convert.ToInt32(d["JESequence"]) > 0
                                       group d by d.Field<string>("AccountNoSequence") into g
                                       select g;
                foreach (IGrouping<string, DataRow> group in journalEntryRows)
                {
                    // Group keys are distinct, so Add can't meet a duplicate, but a null
                    // AccountNoSequence key would make Add throw ArgumentNullException.
                    JERowsList.Add(group.Key, group);
                }
                #endregion
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds all classified-report data in a fixed order: class types into the TYPES store
        /// and the blank group/subgroup handling, then accounts into group and subgroup lists, then
        /// balances with JERowsList, then net income.
        /// </summary>
        private void LoadAllDataSetForClassfiedDetails()
        {
            try
            {
                // Clearing first means a failure in any later call leaves DataStoreList without
                // TYPES, and GetTypes then returns null.
                this.DataStoreList.Clear();
                var spName = "USP_TB_Bin_TBClassifiedReportDetailClassTypes";

                SqlParameter trialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter grouplistIntID = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter[] param = new SqlParameter[] { trialBalanceIntID, grouplistIntID };
                var dt = GetDataSetUsingStoredProcedure(new QueryReturn(spName, "TYPES", param)).Tables[0];

                var typesDataStoreList = new DataStoreList();
                foreach (DataRow dr in dt.Rows)
                {
                    typesDataStoreList.AddItem(dr, true
                    , "CountAccount,0",
                    new string[] { "accounttypedesc|accounttypeabb"
                                , "accountclassdesc|accountclassabb"
                                , "FirstLevelIndex", "SubGroupingIntID" });
                }
                this.DataStoreList.Add("TYPES", typesDataStoreList);

                ///This is provied to acount accounts for subgroup displayed as blank which are not used but assigned to default grouping.
                SetGroupSubGroupNone(dt);

                spName = "USP_TB_Bin_TBClassifiedReportDetailAccounts";

                SqlParameter paramTrialbalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter paramGroupingListIntID = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter[] paramTypes = new SqlParameter[] { paramTrialbalanceIntID, paramGroupingListIntID };
                dt = GetDataSetUsingStoredProcedure(new QueryReturn(spName, "ACCOUNTS", paramTypes)).Tables[0];

                // Both group and subgroup account lists are built from the same accounts table.
                SetGroupAccounts(dt);
                SetSubGroupAccounts(dt);

                spName = "USP_TB_Bin_TBClassifiedReportSelectByAccount";
                // New SqlParameter objects are built for each call because an instance already
                // added to another command's parameter collection can't be added again.
                trialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                grouplistIntID = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter viewIntID = new SqlParameter("i_iViewIntID", columnViewID);
                SqlParameter firstparm4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                // The list is sent as the four-character text "NULL", not as DBNull.
                SqlParameter secondparm5 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                SqlParameter third = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter forth = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", GetBalanceTypeInString());
                SqlParameter use611Version = new SqlParameter("i_cUse611Version", 'F');

                paramTypes = new SqlParameter[] { trialBalanceIntID, grouplistIntID, viewIntID, firstparm4, secondparm5, third, forth, use611Version };

                dt = GetDataSetUsingStoredProcedure(new QueryReturn(spName, "BALANCE", paramTypes)).Tables[0];

                // The composite key lets the balance table be searched with Rows.Find using
                // first-level index, second-level index and account number, in that order.
                dt.PrimaryKey = new DataColumn[]{ dt.Columns["FirstLevelIndex"],
					dt.Columns["SecondLevelIndex"],
					dt.Columns["AccountCharNo"]};

                #region Je Row
                // Same grouping as in the trial balance view load: rows with JESequence above
                // zero, keyed by AccountNoSequence.
                JERowsList = new Dictionary<string, IEnumerable<DataRow>>();
                var journalEntryRows = from d in dt.AsEnumerable()
                                       where Convert.ToInt32(d["JESequence"]) > 0
                                       group d by d.Field<string>("AccountNoSequence") into g
                                       select g;
                foreach (IGrouping<string, DataRow> group in journalEntryRows)
                {
                    JERowsList.Add(group.Key, group);
                }
                #endregion

                ///Load Net Income (TBCR names : Profit and Less)
                spName = "USP_TB_Bin_TBReportSelectNetIncome";
                trialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                grouplistIntID = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                viewIntID = new SqlParameter("i_iViewIntID", columnViewID);
                firstparm4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                secondparm5 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                third = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                forth = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", GetBalanceTypeInString());
                // Net income is requested for all funds, with fund columns not in columns and
                // hidden, and without fund type or subtype.
                SqlParameter fund = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter fundlist = new SqlParameter("i_sFundIntIDs", "All");

                SqlParameter hideFund = new SqlParameter("i_sHideFundColumns", 'T');
                SqlParameter fundType = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter fundSubType = new SqlParameter("i_cIncludeFundSubType", 'F');

                paramTypes = new SqlParameter[] { trialBalanceIntID, grouplistIntID, viewIntID
                                                    , firstparm4, secondparm5, third, forth, fund, fundlist
                                                    , hideFund, fundType, fundSubType };

                // The net income result is loaded under the name NETINCOME.
                dt = GetDataSetUsingStoredProcedure(new QueryReturn(spName, "NETINCOME", paramTypes)).Tables[0];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion Private Methods
    }
}

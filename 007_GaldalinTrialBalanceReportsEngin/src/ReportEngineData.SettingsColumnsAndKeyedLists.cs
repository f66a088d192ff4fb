/*
 * Loads and arranges the data behind the trial balance reports. Settings and columns are read from
 * the `reportParameters` XML. Groups, accounts, balances and net income are fetched through SQL
 * text and stored procedures. The resulting rows are split into dictionaries keyed by group,
 * classification or first-level index, so that rendering code can look up the rows for one key.
 * All methods share instance fields such as `reportdefinitionName`, `tbIntID`, `groupinglistintid`
 * and `showTotalColumnOnly`, so the settings must be read before the load that passes them on.
 * Each Set method rebuilds its dictionary from scratch and fills it only for the report names
 * listed in its switch; for any other name it stays empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using System.Xml.Linq;
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource
    {
        #region "Load DataSet"

        /// <summary>
        /// Runs the queries for the unclassified fund-in-columns report in a fixed order: groups,
        /// then accounts, then balances, then net income, then fund codes. The groups table feeds
        /// `SetGroupSubGroups` and the accounts table feeds both account setters. Any exception is
        /// traced and rethrown, so a partial load leaves whichever dictionaries were already
        /// rebuilt.
        /// </summary>
        private void LoadAllDataSetForUnClassifiedDetailsFundInColumns()
        {
            try
            {
                // These strings are appended straight after "in" in the SQL text below, so each
                // must already be a parenthesized SQL list. The same strings are also passed as
                // stored-procedure list arguments.
                string strInGroups = this.GetGroupParamInString();
                string strBalanceIntIDs = this.GetBalanceTypeInStringForFundsColumns();
                string strInFunds = this.GetFundParamInString();

                string SQL = string.Empty;
                DataTable tbl = null;

                // The left outer join keeps groups that have no mapped accounts, and such groups
                // get a `CountAccount` of 0. `COALESCE` turns a missing `SecondLevelIndex` into an
                // empty string, which `SetGroupSubGroups` then skips. Rows come out in
                // `g.Sequence` order, and the group lists built from them keep that order.
                SQL =
                    "select g.GroupingIntID, FirstLevelIndex, Name, COALESCE(SecondLevelIndex,'') as SecondLevelIndex , COUNT(DISTINCT m.AccountIntID) AS CountAccount from Grouping g left outer join MapAccountGrouping m on (g.TrialBalanceIntID = m.TrialBalanceIntID and g.GroupingIntID = m.GroupingIntID ) where g.TrialBalanceIntID = "
                    + tbIntID.ToString() + " and g.GroupingListIntID = " + groupinglistintid.ToString() +
                    "  and FirstLevelIndex in " + strInGroups +
                    " group by g.GroupingIntID, FirstLevelIndex, Name,  SecondLevelIndex , g.Sequence order by g.Sequence";

                // Only the first table of the returned DataSet is used.
                tbl = GetDataSet(new QueryReturn(SQL, "GROUPS")).Tables[0];
                SetGroupSubGroups(tbl);

                // Links groups to accounts through `MapAccountGrouping`. The filter keeps accounts
                // of the selected funds plus accounts with no fund at all. Ordering by
                // `AccountCharNo` gives every per-group list its account order. A group-level
                // account row gets an empty `SecondLevelIndex`, which is the test
                // `SetGroupAccounts` uses for the unclassified detail reports.
                SQL = "select a.GroupingIntID, a.FirstLevelIndex, COALESCE(a.SecondLevelIndex,'') as SecondLevelIndex, " +
                      "b.AccountCharNo,b.AccountIntID, " +
                      " b.Description from dbo.Grouping a, dbo.Account b, dbo.MapAccountGrouping c where  a.GroupingIntID = c.GroupingIntID " +
                      " and b.AccountIntID = c.AccountIntID and a.GroupingListIntID = " + groupinglistintid.ToString() +
                      " and a.TrialBalanceIntID = " + tbIntID.ToString() + " and a.FirstLevelIndex in " + strInGroups +
                      " and b.TrialBalanceIntID = a.TrialBalanceIntID " +
                      " and ( b.FundIntID in " + strInFunds + " OR b.FundIntID IS NULL)  and c.TrialBalanceIntID = a.TrialBalanceIntID order by b.AccountCharNo";
                tbl = GetDataSet(new QueryReturn(SQL, "ACCOUNTS")).Tables[0];
                // The same account table is bucketed twice: by group here and by subgroup in the
                // next call.
                SetGroupAccounts(tbl);
                SetSubGroupAccounts(tbl);

                SQL = "USP_TB_Bin_TBFundReportSelectByGroupSubGroupAccount";

                // Flags go to the procedure as the characters 'T' and 'F'. Group and balance-type
                // filtering are switched on, and the fund columns are hidden when the "show total
                // column only" setting was true.
                var paramList = new[]
                {
                    new SqlParameter("i_iTrialBalanceIntID", tbIntID),
                    new SqlParameter("i_iGroupingListIntID", groupinglistintid),
                    new SqlParameter("i_iViewIntID", columnViewID),
                    new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T'),
                    new SqlParameter("i_sFirstLevelIndexList", strInGroups),
                    new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T'),
                    new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", strBalanceIntIDs),
                    new SqlParameter("i_cFundInColumn", 'T'),
                    new SqlParameter("i_sFundIntIDs", strInFunds),
                    new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F')
                };

                tbl = GetDataSetUsingStoredProcedure(new QueryReturn(SQL, "BALANCE", paramList)).Tables[0];

                // Setting a three-column key makes `Rows.Find` possible by first-level index,
                // second-level index and account number. If the returned rows repeat a
                // combination, setting the key throws, and the catch block traces and rethrows the
                // error.
                tbl.PrimaryKey = new[]
                {
                    tbl.Columns["FirstLevelIndex"],
                    tbl.Columns["SecondLevelIndex"],
                    tbl.Columns["AccountCharNo"]
                };

                // Replaced on every load, so no entries carry over from an earlier call.
                JERowsList = new Dictionary<string, IEnumerable<DataRow>>();

                // Only rows with a positive `JESequence` are kept, and they are grouped by
                // `AccountNoSequence`. `JESequence` must be non-null, because `Convert.ToInt32`
                // cannot convert `DBNull`. The key must also be non-null, because `Dictionary.Add`
                // rejects a null key. GroupBy keys are distinct, so `Add` never meets a duplicate.
                // Example: rows (1000-1, JE 1), (1000-1, JE 2) and (1000-1, JE 0) give one entry
                // "1000-1" holding two rows.
                foreach (var g in tbl.AsEnumerable().Where(d => Convert.ToInt32(d["JESequence"]) > 0).GroupBy(d => d.Field<string>("AccountNoSequence"), g => g))
                    JERowsList.Add(g.Key, g.ToList());

                // Unlike the balance call, group filtering is off here, so net income is not
                // limited to the selected groups. The list argument is sent as the literal text
                // "NULL", and the fund type and fund subtype options are turned off.
                SQL = "USP_TB_Bin_TBReportSelectNetIncome";

                paramList = new[]
                {
                    new SqlParameter("i_iTrialBalanceIntID", tbIntID),
                    new SqlParameter("i_iGroupingListIntID", groupinglistintid),
                    new SqlParameter("i_iViewIntID", columnViewID),
                    new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F'),
                    new SqlParameter("i_sFirstLevelIndexList", "NULL"),
                    new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T'),
                    new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", strBalanceIntIDs),
                    new SqlParameter("i_cFundInColumn", 'T'),
                    new SqlParameter("i_sFundIntIDs", strInFunds),
                    new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F'),
                    new SqlParameter("i_cIncludeFundType", 'F'),
                    new SqlParameter("i_cIncludeFundSubType", 'F')
                };

                tbl = GetDataSetUsingStoredProcedure(new QueryReturn(SQL, "NETINCOME", paramList)).Tables[0];

                // Picks the distinct fund codes of this trial balance that are referenced by at
                // least one of its accounts. `ISNULL` maps accounts without a fund to -1 inside
                // the subquery.
                SQL =
                    "SELECT DISTINCT FundCharID FROM Fund WHERE FundIntID IN (SELECT DISTINCT ISNULL(FundIntID,-1) FROM Account WHERE TrialBalanceIntID =" +
                    tbIntID.ToString() + ") AND TrialBalanceIntID =" + tbIntID.ToString();
                tbl = GetDataSet(new QueryReturn(SQL, "FUNDACCOUNTS")).Tables[0];

                // The key is set only when rows exist, and it uses the single `FundCharID` column.
                if (tbl.Rows.Count > 0)
                {
                    tbl.PrimaryKey = new[] { tbl.Columns[0] };
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region "SetupCommonSettingsParameter"

        /// <summary>
        /// Reads each `name`/`value` pair under `commonSettings`. Names are matched after trimming
        /// and upper-casing, so case and surrounding spaces do not matter. Unknown names are
        /// ignored, and a setting that is absent leaves its field unchanged. A setting element
        /// missing either attribute throws a `NullReferenceException`. A value other than "true" or
        /// "false" (in any case) makes `Convert.ToBoolean` throw a `FormatException`. Both are
        /// traced and rethrown.
        /// </summary>
        private void SetupCommonSettingsParameter()
        {
            try
            {
                XElement commonSettings = reportParameters.Element("commonSettings");
                if (commonSettings != null)
                {
                    foreach (var setting in commonSettings.Elements("setting"))
                    {
                        //set common settings
                        //HideSubTypeTotal
                        //HideTypeTotal
                        //HideAllFunds
                        var name = setting.Attribute("name").Value;
                        var value = setting.Attribute("value").Value;
                        switch (name.Trim().ToUpper())
                        {
                            // The two "hide" settings are stored inverted as "include" flags. For
                            // example, value="True" sets `includeFundSubTypeTotal` to 'F', and
                            // "False" sets it to 'T'.
                            case "HIDESUBTYPETOTAL":
                                includeFundSubTypeTotal =
                                    Convert.ToBoolean(value) == true ? 'F' : 'T';
                                break;
                            case "HIDETYPETOTAL":
                                includeFundTypeTotal =
                                    Convert.ToBoolean(value) == true ? 'F' : 'T';
                                break;
                            // Unlike the totals above, this flag keeps the setting's sense: true
                            // becomes 'T'.
                            case "HIDEALLFUNDS":
                                hideAllFunds = Convert.ToBoolean(value) == true ? 'T' : 'F';
                                break;
                            // A plain bool, later turned into 'T' or 'F' for the stored-procedure
                            // argument `i_sHideFundColumns`.
                            case "SHOWFUNDTOTALCOLUMNONLY":
                                showTotalColumnOnly = Convert.ToBoolean(value) ? true : false;
                                break;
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

        #endregion

        #region "SetupReportColumns"

        /// <summary>
        /// Rebuilds `ReportColumns` on every call. When a `type` attribute is present and does not
        /// parse to `JEReport`, the columns come from the "usercolumns" parameter. Otherwise,
        /// including when there is no `type` attribute at all, two fixed columns are used.
        /// `Enum.Parse` is case-sensitive here and throws for a name that is not in
        /// `WorkpaperTypeInFund`.
        /// </summary>
        private void SetupReportColumns()
        {
            try
            {
                ReportColumns = new List<ReportColumn>();

                if (reportParameters.Attribute("type") != null &&
                    (WorkpaperTypeInFund)
                    Enum.Parse(typeof(WorkpaperTypeInFund), reportParameters.Attribute("type").Value) !=
                    WorkpaperTypeInFund.JEReport)
                {
                    // Takes the first `parameter` element anywhere below `reportParameters` whose
                    // name matches "usercolumns". A `parameter` element without a `name` attribute
                    // throws before the match is tested. `UserColumns` is assigned only in this
                    // branch, so the Debit/Credit branch leaves it as it was.
                    UserColumns =
                        reportParameters.Descendants("parameter")
                            .FirstOrDefault(pred => (pred.Attribute("name").Value).IsStringEqual("usercolumns"));

                    if (UserColumns != null)
                        foreach (var col in UserColumns.Elements())
                        {
                            // Each child element becomes one column, in document order, through
                            // the column's own `Deserialize`. If no matching parameter is found,
                            // the list stays empty.
                            var rc = new ReportColumn();
                            rc.Deserialize(col);
                            ReportColumns.Add(rc);
                        }
                }
                else
                {
                    // Debit and Credit are built-in columns, not user columns, and are tagged with
                    // balance type -1.
                    var debit = new ReportColumn { HeaderText = "Debit", Binding = "Debit", IsUserColumn = false, BalanceTypeIntID = -1 };
                    ReportColumns.Add(debit);

                    var credit = new ReportColumn { HeaderText = "Credit", Binding = "Credit", BalanceTypeIntID = -1, IsUserColumn = false };
                    ReportColumns.Add(credit);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region "Report Datasource"

        /// <summary>
        /// Buckets the rows that have a fund, in `fundcharid` order, so each list reads fund by
        /// fund. Classified report names key by group id, account type text and class text joined
        /// with no separator. Unclassified names key by group id alone. The `?.` never sees null,
        /// because the DataRow indexer returns `DBNull` for a missing value, and
        /// `DBNull.ToString()` gives "", so an empty part adds nothing to the key. Example: group
        /// 12, "Asset", "Current" gives the key "12AssetCurrent".
        /// </summary>
        private void SetGroupFunds(DataTable dataTable)
        {
            try
            {
                m_GroupFundsList = new Dictionary<string, List<DataRow>>();
                string SetKey = null;
                List<DataRow> targetList = null;

                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND":
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":

                        // Rows whose `fundintid` is `DBNull` are left out. Column lookup by name
                        // on a DataRow falls back to a case-insensitive match, so "fundintid"
                        // finds `FundIntID`.
                        var classifiedQry = from d in dataTable.AsEnumerable()
                                            where !(d["fundintid"] == DBNull.Value)
                                            orderby d["fundcharid"]
                                            select d;

                        foreach (var row in classifiedQry)
                        {
                            SetKey = row["GroupingIntID"]?.ToString() + row["accounttypedesc"].ToString() + row["accountclassdesc"]?.ToString();

                            // Creates a list the first time a key is seen, then appends to it, so
                            // rows keep the sorted order within each key.
                            if (!m_GroupFundsList.TryGetValue(SetKey, out targetList))
                            {
                                targetList = new List<DataRow>();
                                m_GroupFundsList.Add(SetKey, targetList);
                            }

                            targetList.Add(row);
                        }
                        break;

                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":

                        var unclassifiedQry = from d in dataTable.AsEnumerable()
                                              where !(d["fundintid"] == DBNull.Value)
                                              orderby d["fundcharid"]
                                              select d;

                        foreach (var row in unclassifiedQry)
                        {
                            // Unclassified reports have no type or class parts, so every fund row
                            // of a group shares one key.
                            SetKey = row["GroupingIntID"].ToString();

                            if (!m_GroupFundsList.TryGetValue(SetKey, out targetList))
                            {
                                targetList = new List<DataRow>();
                                m_GroupFundsList.Add(SetKey, targetList);
                            }

                            targetList.Add(row);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds the same per-fund buckets as `SetGroupFunds`, with the same keys and ordering,
        /// into a separate dictionary. Fewer report names fill it: the summary-by-group-by-fund
        /// reports are absent, so for them this dictionary stays empty.
        /// </summary>
        private void SetSubGroupFunds(DataTable dataTable)
        {
            try
            {
                m_SubGroupFundsList = new Dictionary<string, List<DataRow>>();
                string SetKey = null;
                List<DataRow> targetList = null;

                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":

                        var classifiedQry = from d in dataTable.AsEnumerable()
                                            where !(d["fundintid"] == DBNull.Value)
                                            orderby d["fundcharid"]
                                            select d;

                        foreach (var row in classifiedQry)
                        {
                            SetKey = row["GroupingIntID"]?.ToString() + row["accounttypedesc"].ToString() + row["accountclassdesc"]?.ToString();

                            if (!m_SubGroupFundsList.TryGetValue(SetKey, out targetList))
                            {
                                targetList = new List<DataRow>();
                                m_SubGroupFundsList.Add(SetKey, targetList);
                            }

                            targetList.Add(row);
                        }
                        break;

                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":

                        var unclassifiedQry = from d in dataTable.AsEnumerable()
                                              where !(d["fundintid"] == DBNull.Value)
                                              orderby d["fundcharid"]
                                              select d;

                        foreach (var row in unclassifiedQry)
                        {
                            SetKey = row["GroupingIntID"].ToString();

                            if (!m_SubGroupFundsList.TryGetValue(SetKey, out targetList))
                            {
                                targetList = new List<DataRow>();
                                m_SubGroupFundsList.Add(SetKey, targetList);
                            }

                            targetList.Add(row);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Lists the subgroups of each top-level group, keyed by `FirstLevelIndex`. Rows with a
        /// missing or blank `SecondLevelIndex` are dropped. Of the rows sharing a `GroupingIntID`,
        /// only the first is kept. GroupBy keeps the order in which keys first appear, so each list
        /// follows the query's order. Example: groups 5 and 6 both under first-level "A", each with
        /// a subgroup, give "A" → [row of 5, row of 6]. Only unclassified report names fill it.
        /// </summary>
        private void SetGroupSubGroups(DataTable dataTable)
        {
            try
            {
                m_GroupSubGroupList = new Dictionary<string, List<DataRow>>();
                string SetKey = null;

                List<DataRow> targetList = null;

                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP":
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":
                        var groupedRows = from d in dataTable.AsEnumerable()
                                          where
                                              !(d["SecondLevelIndex"] == DBNull.Value) &&
                                              !(d["SecondLevelIndex"].ToString().Trim() == string.Empty)
                                          group d by d["GroupingIntID"]
                                          into distinct
                                          select distinct.FirstOrDefault();

                        foreach (var row in groupedRows)
                        {
                            // Rows with an empty first-level index are skipped rather than filed
                            // under an empty key.
                            if (String.IsNullOrEmpty(row["FirstlevelIndex"].ToString()) == false)
                            {
                                SetKey = row["FirstLevelIndex"].ToString();

                                if (!m_GroupSubGroupList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupSubGroupList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Collects, for classified reports, the rows flagged `HasSubGroupNone` that have no
        /// subgroup id. They are keyed by first-level index plus account type and class text, not
        /// by group id. `HasSubGroupNone` must be non-null on every row it is read from, because
        /// `Convert.ToBoolean` cannot convert `DBNull`.
        /// </summary>
        private void SetGroupSubGroupNone(DataTable dataTable)
        {
            try
            {
                m_GroupSubGroupNoneList = new Dictionary<string, List<DataRow>>();
                string SetKey = null;
                List<DataRow> targetList = null;

                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":

                        foreach (var row in dataTable.AsEnumerable())
                        {
                            // For the by-fund variants, a row must also have no fund. Both
                            // emptiness tests run first, so the flag is converted only for rows
                            // that pass them.
                            if (String.IsNullOrEmpty(row["fundintid"].ToString()) &&
                                String.IsNullOrEmpty(row["SubGroupingIntId"].ToString()) &&
                                Convert.ToBoolean(row["HasSubGroupNone"]))
                            {
                                SetKey = row["FirstLevelIndex"]?.ToString() + row["accounttypedesc"].ToString() +
                                         row["accountclassdesc"]?.ToString();

                                if (!m_GroupSubGroupNoneList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupSubGroupNoneList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;

                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP":
                    case "TRIAL BALANCE CLASSIFIED DETAIL":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":

                        foreach (var row in dataTable.AsEnumerable())
                        {
                            // Here the flag is tested first, so it is converted for every row in
                            // the table.
                            if (Convert.ToBoolean(row["HasSubGroupNone"]) &&
                                String.IsNullOrEmpty(row["SubGroupingIntId"].ToString()))
                            {
                                SetKey = row["FirstLevelIndex"]?.ToString() + row["accounttypedesc"].ToString() +
                                         row["accountclassdesc"]?.ToString();

                                if (!m_GroupSubGroupNoneList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupSubGroupNoneList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Collects the accounts that sit directly under a group, with no subgroup, keyed the same
        /// way as `SetGroupFunds` for each report family. Classified tables mark "no subgroup" with
        /// the text "(blank)", while unclassified tables mark it with an empty string. The by-fund
        /// variants also require that the row has no fund.
        /// </summary>
        private void SetGroupAccounts(DataTable dataTable)
        {
            try
            {
                m_GroupAccountsList = new Dictionary<string, List<DataRow>>();
                string SetKey = null;
                List<DataRow> targetList = null;

                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED DETAIL":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":

                        foreach (var row in dataTable.AsEnumerable())
                        {
                            // Keeps group-level rows that carry a real account. A row whose
                            // account number is also "(blank)" is left out.
                            if (row["SecondLevelIndex"].ToString().Equals("(blank)") &&
                                (!row["AccountCharNo"].ToString().Equals("(blank)")))
                            {
                                SetKey = row["GroupingIntID"]?.ToString() + row["accounttypedesc"].ToString() +
                                         row["accountclassdesc"]?.ToString();

                                if (!m_GroupAccountsList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupAccountsList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;

                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":

                        foreach (var row in dataTable.AsEnumerable())
                        {
                            // Same as the classified detail case, with `FundIntID` also required
                            // to be `DBNull`, so fund rows are left to the fund lists.
                            if (row["SecondLevelIndex"].ToString().Equals("(blank)") &&
                                (row["FundIntID"] == DBNull.Value) && (!row["AccountCharNo"].ToString().Equals("(blank)")))
                            {
                                SetKey = row["GroupingIntID"]?.ToString() + row["accounttypedesc"].ToString() +
                                         row["accountclassdesc"]?.ToString();

                                if (!m_GroupAccountsList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupAccountsList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;

                    case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":

                        // Reads only `SecondLevelIndex` and `GroupingIntID`. Both are returned by
                        // the accounts query in
                        // `LoadAllDataSetForUnClassifiedDetailsFundInColumns`, whose `COALESCE`
                        // supplies the empty string tested here.
                        foreach (var row in dataTable.AsEnumerable())
                        {
                            if (row["SecondLevelIndex"].ToString().Equals(string.Empty))
                            {
                                SetKey = row["GroupingIntID"].ToString();

                                if (!m_GroupAccountsList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupAccountsList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;

                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":

                        foreach (var row in dataTable.AsEnumerable())
                        {
                            // Besides an empty second-level index, the row must have no fund and a
                            // non-null account number. A row failing any test is skipped.
                            if (row["SecondLevelIndex"].ToString().Equals(string.Empty) &&
                                (row["FundIntID"] == DBNull.Value) && (row["AccountCharNo"] != DBNull.Value))
                            {
                                SetKey = row["GroupingIntID"].ToString();

                                if (!m_GroupAccountsList.TryGetValue(SetKey, out targetList))
                                {
                                    targetList = new List<DataRow>();
                                    m_GroupAccountsList.Add(SetKey, targetList);
                                }

                                targetList.Add(row);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
    }
}

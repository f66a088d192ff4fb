/*
 * Groups the rows of a report data table into lookup dictionaries keyed by account grouping,
 * chosen by the current report definition name. SetSubGroupAccounts fills m_SubGroupAccountsList
 * with rows that have no fund, and SetFundAccounts fills m_FundAccountsList with rows keyed down
 * to the fund. Each call throws away the dictionary built by the previous call. A report name
 * matched by no case leaves the dictionary empty.
 */
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource
    {
        /// <summary>
        /// Sets the sub group accounts.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        private void SetSubGroupAccounts(DataTable dataTable)
        {
            // A new dictionary is built on every call, so rows from an earlier table never carry
            // over.
            this.m_SubGroupAccountsList = new Dictionary<string, List<DataRow>>();
            string key = null;
            List<DataRow> value = null;
            switch (this.reportdefinitionName)
            {
                case "TRIAL BALANCE CLASSIFIED DETAIL":
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":

                    foreach (var dr in dataTable.AsEnumerable())
                    {
                        // Rows whose account number reads "(blank)" are left out of the sub group
                        // lists.
                        if (!dr["AccountCharNo"].ToString().Equals("(blank)"))
                        {
                            // The key joins grouping id, account type and account class with no
                            // separator, e.g. "1", "Asset", "Current" gives "1AssetCurrent".
                            key = dr["GroupingIntID"]?.ToString() + dr["accounttypedesc"].ToString() + dr["accountclassdesc"]?.ToString();
                            // The first row for a key creates its list, and later rows with that
                            // key are appended, so each list keeps the table's row order.
                            if (!this.m_SubGroupAccountsList.TryGetValue(key, out value))
                            {
                                value = new List<DataRow>();
                                this.m_SubGroupAccountsList.Add(key, value);
                            }
                            value.Add(dr);
                        }
                    }
                    break;
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                    foreach (var dr in dataTable.AsEnumerable())
                    {
                        // Only rows without a fund go into the sub group lists here, and
                        // SetFundAccounts keys this report's rows by fund.
                        if (dr["FundIntID"] == DBNull.Value && !dr["AccountCharNo"].ToString().Equals("(blank)"))
                        {
                            key = dr["GroupingIntID"]?.ToString() + dr["accounttypedesc"].ToString() + dr["accountclassdesc"]?.ToString();
                            if (!this.m_SubGroupAccountsList.TryGetValue(key, out value))
                            {
                                value = new List<DataRow>();
                                this.m_SubGroupAccountsList.Add(key, value);
                            }
                            value.Add(dr);
                        }
                    }
                    break;
                case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":

                    foreach (var dr in dataTable.AsEnumerable())
                    {
                        // Unclassified reports key on the grouping id alone and add every row,
                        // without the "(blank)" filter.
                        key = dr["GroupingIntID"].ToString();
                        if (!this.m_SubGroupAccountsList.TryGetValue(key, out value))
                        {
                            value = new List<DataRow>();
                            this.m_SubGroupAccountsList.Add(key, value);
                        }
                        value.Add(dr);
                    }
                    break;

                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    foreach (var dr in dataTable.AsEnumerable())
                    {
                        // This case drops rows whose account number is a database null, rather
                        // than matching the "(blank)" text, and it also requires no fund.
                        if (dr["FundIntID"] == DBNull.Value && dr["AccountCharNo"] != DBNull.Value)
                        {
                            key = dr["GroupingIntID"].ToString();
                            if (!this.m_SubGroupAccountsList.TryGetValue(key, out value))
                            {
                                value = new List<DataRow>();
                                this.m_SubGroupAccountsList.Add(key, value);
                            }
                            value.Add(dr);
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Sets the fund accounts.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        private void SetFundAccounts(DataTable dataTable)
        {
            // The fund dictionary is likewise rebuilt on each call, and it stays empty for report
            // names other than the two handled below.
            this.m_FundAccountsList = new Dictionary<string, List<DataRow>>();
            string key = null;
            List<DataRow> value = null;
            switch (this.reportdefinitionName)
            {
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":

                    foreach (var dr in dataTable.AsEnumerable())
                    {
                        // The fund id is appended to the classified key, e.g. "1AssetCurrent" with
                        // fund "7" gives "1AssetCurrent7". No rows are filtered, so rows without a
                        // fund are grouped here too.
                        key = dr["GroupingIntID"]?.ToString() + dr["accounttypedesc"].ToString() + dr["accountclassdesc"]?.ToString() + dr["FundIntID"]?.ToString();
                        if (!this.m_FundAccountsList.TryGetValue(key, out value))
                        {
                            value = new List<DataRow>();
                            this.m_FundAccountsList.Add(key, value);
                        }
                        value.Add(dr);
                    }

                    break;
                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    foreach (var dr in dataTable.AsEnumerable())
                    {
                        // For the unclassified fund report, GetUniqueGroupFundKey builds the key
                        // from the row, and every row is added.
                        key = this.GetUniqueGroupFundKey(dr);
                        if (!this.m_FundAccountsList.TryGetValue(key, out value))
                        {
                            value = new List<DataRow>();
                            this.m_FundAccountsList.Add(key, value);
                        }
                        value.Add(dr);
                    }

                    break;
            }
        }
    }
}

/*
 * Turns a report's selected columns, and for fund reports its fund rows, into XML "selection"
 * elements appended to a caller-supplied XElement, from which report grid columns are laid out.
 * Each Create method walks the columns in order and emits balance, variance, work-paper reference,
 * journal entry reference and spacer entries as settings dictate; the int-returning ones report
 * how many they appended. Balance entries carry a display date from CalculatePeriodDate, which
 * reads and fills a static per-binder cache of period dates that FlushDateCache empties. The
 * remaining helpers re-date built columns, parse fund selection strings, read fund hide settings
 * and pull ids back out of columns.
 */
#region using

using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Interfaces;

#endregion

namespace Galdalin.TrialBalance.Reports.UI
{
    /// <summary>
    /// Holds only static members; the period date cache below is its single piece of state, shared
    /// by every caller in the process and across all binders, so one report's lookups warm the
    /// cache for the next report built on the same binder.
    /// </summary>
    public class UserColumn
    {


        /// <summary>
        /// Two-level cache: the outer key is the binder guid string, the inner key is the prior
        /// period number as the caller passed it, and each value holds that period's start and end
        /// date strings. Inner dictionaries are created on first use and only ever emptied by
        /// FlushDateCache, never removed, so a binder's entry lives for the rest of the process.
        /// </summary>
        private static Dictionary<string, Dictionary<int, PeriodDate>> m_AllBindersDateCache;
        /// <summary>
        /// Hands back the live inner dictionary for a binder, creating the outer map and the
        /// binder's entry on first request, so callers add and read entries in place and see each
        /// other's additions. A null binderGuid makes the dictionary lookup throw
        /// ArgumentNullException, which is traced and turned into a null return; both
        /// CalculatePeriodDate overloads check for null and then fetch dates without caching them.
        /// </summary>
        private static Dictionary<int, PeriodDate> GetDateCacheForBinder(string binderGuid)
        {
            try
            {
                // Lazy creation leaves the static field unset until some caller first asks for a
                // date or flushes a cache.
                if (m_AllBindersDateCache == null)
                {
                    m_AllBindersDateCache = new Dictionary<string, Dictionary<int, PeriodDate>>();
                }
                // A binder seen for the first time gets an empty period map, so the indexer below
                // cannot miss.
                if (!m_AllBindersDateCache.ContainsKey(binderGuid))
                {
                    m_AllBindersDateCache.Add(binderGuid, new Dictionary<int, PeriodDate>());
                }
                // The shared dictionary itself is returned, not a copy, so entries a caller adds
                // are visible to every later lookup for the same binder.
                return m_AllBindersDateCache[binderGuid];
            }
            catch (Exception ex)
            {
                // Failures here are traced and turned into a null return rather than rethrown,
                // unlike the public builders further down, so a bad key degrades to uncached
                // lookups instead of stopping report building.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Flush cached period dates for specific binder.
        /// </summary>
        /// <param name="binderGuid">Binder Guid</param>
        public static void FlushDateCache(string binderGuid)
        {
            try
            {
                // Going through the getter means flushing a binder that was never cached creates
                // an empty entry for it; the next date lookup would have created the same entry
                // anyway.
                var dateCache = GetDateCacheForBinder(binderGuid);
                if (dateCache != null)
                {
                    // Clearing in place empties the dictionary object other callers may already
                    // hold, so every later period date request for this binder goes back to
                    // WMManager and repopulates the cache slot by slot.
                    dateCache.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any exception is traced and swallowed, so a flush never fails its caller.
                GaldalinTrace.WriteException(ex);
            }
            return;
        }		
		
		 /// <summary>
        /// To create Fund columns for funds.
        /// </summary>
        /// <param name="tbType">TBType</param>
        /// <param name="fundList">Fund List</param>
        /// <param name="userColumns">User Columns</param>
        /// <param name="columnInfoFund">Column Info</param>
        /// <param name="fundsInfoSetting">Fund Info Settings</param>
        /// <param name="_binderid">BinderID</param>
        /// <returns>Number of columns added</returns>
        public static int CreateFundsUserColumnsForView(long trialbalanceIntId, WorkpaperTypeInFund tbType, List<DataRow> fundList, XElement userColumns, SelectedColumnInfo columnInfoFund,
            FundsInfo fundsInfoSetting, string _binderid)
        {
            // Walks fundList in its given order and, per row, may add one fund balance column,
            // then a subtype total when the next row's subtype differs and a type total when the
            // next row's type differs; the last row closes its subtype and type without a
            // comparison. Totals line up with groups only when rows of one type and subtype are
            // adjacent. Example with settings present and nothing hidden: rows (type A, subtype
            // 1), (A, 2), (B, 3) add 2, 3 and 3 columns, a return value of 8.
            try
            {
                // Counts every element appended in this call, fund and total columns alike; it is
                // not the total size of userColumns.
                int result = 0;
                // These three strings hold the current row's ids as text and are compared with the
                // next row's ids; a DBNull cell becomes an empty string through ToString.
                string fieldCodeFundSubType = string.Empty;
                string fieldCodeFundType = string.Empty;
                string fieldFundType = string.Empty;

                for (int i = 0; i < fundList.Count; i++)
                {
                    // With no column description nothing is appended for any row and the method
                    // returns 0.
                    if (columnInfoFund != null)
                    {
                        fieldCodeFundSubType = fundList[i]["FundSubTypeIntID"].ToString();
                        fieldCodeFundType = fundList[i]["FundTypeIntID"].ToString();
                        fieldFundType = fundList[i]["FundIntID"].ToString();
                        if (columnInfoFund != null)
                        {
                            // A row whose FundIntID is empty gets no fund column of its own but
                            // still takes part in the total checks below, which mark such totals
                            // through IsFundTypeSubTypeEmpty.
                            if (!string.IsNullOrEmpty(fieldFundType))
                            {
                                // Because && binds tighter than ||, the column is added when
                                // settings exist and HideAllFunds is Unchecked, or, whatever the
                                // settings, when fund, type and subtype ids are all "0". With null
                                // settings, or HideAllFunds Checked, only that all-zero row yields
                                // a fund column.
                                if (fundsInfoSetting != null && fundsInfoSetting.HideAllFunds == CheckState.Unchecked || (fieldFundType == "0" && fieldCodeFundType == "0" && fieldCodeFundSubType == "0"))
                                {
                                    // The binding joins the mapping id and fund id, for example
                                    // mapping 12 and fund 40 give "12 - 40". A row whose type id
                                    // is "0" shows "None" as its index and single spaces for type
                                    // and subtype instead of reading the index columns.
                                    // PeriodEndDate comes from the trial-balance-aware overload,
                                    // so for a Contribution type the start date is never chosen.
                                    userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfoFund.BalanceTypePeriodMappingIntID + " - " + fundList[i]["FundIntID"].ToString()),
                                        new XAttribute("balancetypeintid", columnInfoFund.BalanceTypePeriodMappingIntID),
                                        new XAttribute("columnStyle", "BalanceCol"),
                                        new XAttribute("viewid", columnInfoFund.ViewIntID),
                                        new XAttribute("FundIndex", fieldCodeFundType == "0" ? "None" : fundList[i]["FundCharID"].ToString()),
                                        new XAttribute("FundDescription", fundList[i]["Description"].ToString()),
                                        new XAttribute("FundType", fieldCodeFundType == "0" ? " " : fundList[i]["FundTypeIndex"].ToString()),
                                        new XAttribute("FundSubType", fieldCodeFundType == "0" ? " " : fundList[i]["FundSubTypeIndex"].ToString()),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("HeaderText", columnInfoFund.Abbrev),
                                        new XAttribute("PeriodEndDate",
                                        CalculatePeriodDate(trialbalanceIntId, tbType, (int) columnInfoFund.BalanceTypeIntID, (int)columnInfoFund.PriorPeriodNo, _binderid)), 
                                        new XAttribute("PeriodPriorNo", columnInfoFund.PriorPeriodNo),
                                        new XAttribute("colWidth", (19.29).ToString())));
                                    result++;
                                }
                            }
                            // Every row except the last compares itself with the following row to
                            // decide whether a subtype or type group ends here.
                            if (i < fundList.Count - 1)
                            {
                                // Rows of type "0" never close a group, so they produce no total
                                // columns in either branch.
                                if (fieldCodeFundType != "0")
                                {
                                    // A subtype total needs a change of subtype id against the
                                    // next row, a non-empty subtype id, settings present and
                                    // HideSubTypeTotalColumns Unchecked; null settings suppress
                                    // every total column in this method.
                                    if (fieldCodeFundSubType != fundList[i + 1]["FundSubTypeIntID"].ToString() && fieldCodeFundType != "0" && fieldCodeFundSubType != "" &&
                                        fundsInfoSetting != null && fundsInfoSetting.HideSubTypeTotalColumns == CheckState.Unchecked)
                                    {
                                        // The binding takes the subtype form, for example mapping
                                        // 12 and subtype 7 give "12 - FS - 7", and TotalColumns
                                        // marks the entry as a total. The hidecondition text names
                                        // the HideSubTypeTotal and HideSubTypeTypeTotalWithNoFunds
                                        // settings, and IsFundTypeSubTypeEmpty is true when this
                                        // row's FundIntID is empty.
                                        userColumns.Add(new XElement("selection", new XAttribute("binding", fieldCodeFundSubType == ""
                                                                                                         ? columnInfoFund.
                                                                                                               BalanceTypePeriodMappingIntID +
                                                                                                           " - " + fundList[i]["FundIntID"]
                                                                                                           : columnInfoFund.
                                                                                                               BalanceTypePeriodMappingIntID +
                                                                                                           " - FS - " + fundList[i]["FundSubTypeIntID"]),
                                            new XAttribute("balancetypeintid", columnInfoFund.BalanceTypePeriodMappingIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("viewid", columnInfoFund.ViewIntID),
                                            new XAttribute("FundIndex", "Subtype Total"),
                                            new XAttribute("FundDescription", string.Empty),
                                            new XAttribute("FundType", fundList[i]["FundTypeIndex"].ToString()),
                                            new XAttribute("FundSubType", fundList[i]["FundSubTypeIndex"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfoFund.Abbrev),
                                            new XAttribute("PeriodEndDate", CalculatePeriodDate(trialbalanceIntId, tbType, (int)columnInfoFund.BalanceTypeIntID, (int)columnInfoFund.PriorPeriodNo, _binderid)), 
                                            new XAttribute("PeriodPriorNo", columnInfoFund.PriorPeriodNo),
                                            new XAttribute("TotalColumns", "True"),
                                            new XAttribute("colWidth", (19.29).ToString()),
                                            new XAttribute("IsFundTypeSubTypeEmpty", fieldFundType == string.Empty ? true : false),
                                            new XAttribute("hidecondition", "settings.HideSubTypeTotal==literal[True] ; settings.HideSubTypeTypeTotalWithNoFunds==literal[True]")));
                                        result++;
                                    }
                                    // The type check is separate from the subtype check, so one
                                    // row can close both groups; the subtype total is then
                                    // appended first and sits to the left of the type total. A
                                    // type change is detected even when the subtype id is empty.
                                    if (fieldCodeFundType != fundList[i + 1]["FundTypeIntID"].ToString() &&
                                        fundsInfoSetting != null && fundsInfoSetting.HideTypeTotalColumns == CheckState.Unchecked)
                                    {
                                        // Type totals bind as mapping, "FT" and type id, for
                                        // example "12 - FT - 3", and report "All Subtypes" as
                                        // their subtype label.
                                        userColumns.Add(new XElement("selection", new XAttribute("binding",
                                                                                                 columnInfoFund.
                                                                                                     BalanceTypePeriodMappingIntID +
                                                                                                 " - FT - " + fundList[i]["FundTypeIntID"]),
                                            new XAttribute("balancetypeintid", columnInfoFund.BalanceTypePeriodMappingIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("viewid", columnInfoFund.ViewIntID),
                                            new XAttribute("FundIndex", "Type Total"),
                                            new XAttribute("FundDescription", string.Empty),
                                            new XAttribute("FundType", fundList[i]["FundTypeIndex"].ToString()),
                                            new XAttribute("FundSubType", "All Subtypes"),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfoFund.Abbrev),
                                            new XAttribute("PeriodEndDate", CalculatePeriodDate(trialbalanceIntId, tbType, (int)columnInfoFund.BalanceTypeIntID, (int)columnInfoFund.PriorPeriodNo, _binderid)), 
                                            new XAttribute("PeriodPriorNo", columnInfoFund.PriorPeriodNo),
                                            new XAttribute("TotalColumns", "True"),
                                            new XAttribute("colWidth", (19.29).ToString()),
                                            new XAttribute("IsFundTypeSubTypeEmpty", fieldFundType == string.Empty ? true : false),
                                            new XAttribute("hidecondition", "settings.HideTypeTotal==literal[True] ; settings.HideSubTypeTypeTotalWithNoFunds==literal[True]")));
                                        result++;
                                    }
                                }
                            }
                            else if (fieldCodeFundType != "0")
                            {
                                // Same subtype rule as above minus the comparison with a next row:
                                // a non-empty subtype id, settings present and
                                // HideSubTypeTotalColumns Unchecked are enough.
                                if (fieldCodeFundSubType != "" && fundsInfoSetting != null && fundsInfoSetting.HideSubTypeTotalColumns == CheckState.Unchecked)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("binding", fieldCodeFundSubType == ""
                                                                                                         ? columnInfoFund.
                                                                                                               BalanceTypePeriodMappingIntID + " - " + fundList[i]["FundIntID"]
                                                                                                         : columnInfoFund.
                                                                                                               BalanceTypePeriodMappingIntID + " - FS - " + fundList[i]["FundSubTypeIntID"]),
                                        new XAttribute("balancetypeintid", columnInfoFund.BalanceTypePeriodMappingIntID),
                                        new XAttribute("columnStyle", "BalanceCol"),
                                        new XAttribute("viewid", columnInfoFund.ViewIntID),
                                        new XAttribute("FundIndex", "Subtype Total"),
                                        new XAttribute("FundDescription", string.Empty),
                                        new XAttribute("FundType", fundList[i]["FundTypeIndex"].ToString()),
                                        new XAttribute("FundSubType", fundList[i]["FundSubTypeIndex"].ToString()),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("HeaderText", columnInfoFund.Abbrev),
                                        new XAttribute("PeriodEndDate", CalculatePeriodDate(trialbalanceIntId, tbType, (int) columnInfoFund.BalanceTypeIntID,
                                        (int) columnInfoFund.PriorPeriodNo, _binderid)),
                                        new XAttribute("PeriodPriorNo", columnInfoFund.PriorPeriodNo),
                                        new XAttribute("TotalColumns", "True"),
                                        new XAttribute("colWidth", (19.29).ToString()),
                                        new XAttribute("IsFundTypeSubTypeEmpty", fieldFundType == string.Empty ? true : false),
                                        new XAttribute("hidecondition", "settings.HideSubTypeTotal==literal[True] ; settings.HideSubTypeTypeTotalWithNoFunds==literal[True]")));
                                    result++;
                                }
                                // The closing type total for the final group depends only on
                                // settings being present with HideTypeTotalColumns Unchecked.
                                if (fundsInfoSetting != null && fundsInfoSetting.HideTypeTotalColumns == CheckState.Unchecked)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("binding",
                                                                                                 columnInfoFund.
                                                                                                           BalanceTypePeriodMappingIntID +
                                                                                            " - FT - " + fundList[i]["FundTypeIntID"]),
                                            new XAttribute("balancetypeintid", columnInfoFund.BalanceTypePeriodMappingIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("viewid", columnInfoFund.ViewIntID),
                                            new XAttribute("FundIndex", "Type Total"),
                                            new XAttribute("FundDescription", string.Empty),
                                            new XAttribute("FundType", fundList[i]["FundTypeIndex"].ToString()),
                                            new XAttribute("FundSubType", "All Subtypes"),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfoFund.Abbrev),
                                            new XAttribute("PeriodEndDate", CalculatePeriodDate(trialbalanceIntId, tbType, (int)columnInfoFund.BalanceTypeIntID,
                                            (int)columnInfoFund.PriorPeriodNo, _binderid)),
                                            new XAttribute("PeriodPriorNo", columnInfoFund.PriorPeriodNo),
                                            new XAttribute("TotalColumns", "True"),
                                            new XAttribute("colWidth", (19.29).ToString()),
                                            new XAttribute("IsFundTypeSubTypeEmpty", fieldFundType == string.Empty ? true : false),
                                            new XAttribute("hidecondition", "settings.HideTypeTotal==literal[True] ; settings.HideSubTypeTypeTotalWithNoFunds==literal[True]")));
                                        result++;
                                }
                            }
                        }
                    }
                }
                // Callers get the number of elements appended during this call.
                return result;
            }
            catch (Exception e)
            {
                // The builders trace and then rethrow, so a missing DataRow column or a period
                // date failure aborts the whole build; elements appended before the failure remain
                // in userColumns because XElement.Add changes it immediately.
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
		
		 /// <summary>
        /// To Create Fund User Columns
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <param name="fundList"></param>
        /// <param name="userColumns"></param>
        /// <param name="lstJEBalanceTypeIntIds"></param>
        /// <param name="showWPRef"></param>
        /// <param name="wpType"></param>
        /// <param name="reportDefnName"></param>
        /// <returns>Funds User Columns</returns>
        public static int CreateFundsUserColumns(ReportInfo reportInfo, List<DataRow> fundList, XElement userColumns, List<int> lstJEBalanceTypeIntIds, bool showWPRef, WorkpaperTypeInFund wpType, string reportDefnName, string binderid)
        {
            // Lays out fund columns fund by fund: for each row in fundList every selected column
            // gets its group in column order, so the grid reads the first fund's columns, then the
            // second's. After that, when IncludeTotal is Checked, each non-variance column gets a
            // "Total Funds" column and spacer. Example: two funds, one plain balance column, no
            // reference columns, totals on: 2 × (balance + spacer) + (total + spacer) = 6.
            int result = 0;
            // Holds the parenthesised argument list of the current variance binding; it is rebuilt
            // for every variance column before use.
            string isFundTypeSubTypeEmpty = null;
            // Carries the current variance column's threshold text into its varianceThreshold
            // attribute; both threshold branches reassign it before any element reads it.
            string thresholdValue = string.Empty;

            try
            {
                // With ShowFundTotalOnly Checked the per-fund section is skipped entirely and only
                // the totals block below can add columns.
                if (reportInfo.ReportFunds.ShowFundTotalOnly == CheckState.Unchecked)
                {
                    // The outer loop is over funds and the inner over columns, which decides the
                    // left-to-right grouping of the result.
                    foreach (DataRow row in fundList)
                    {
                        foreach (SelectedColumnInfo columnInfo in reportInfo.ReportFormatColumns.ListSelectedColumns)
                        {
                            // A variance column yields one computed column and one spacer per
                            // fund, with no reference or period date columns around it.
                            if (columnInfo.IsVariance)
                            {
                                isFundTypeSubTypeEmpty = string.Empty;

                                // Each operand is wrapped in braces and suffixed with the fund id
                                // so the variance compares the same fund's two columns, for
                                // example columns 5 and 6 for fund 40 give "{5 - 40}" and "{6 -
                                // 40}".
                                string column1Attr = "{" + columnInfo.VarianceColumn1 + " - " + row["FundIntID"] + "}";
                                string column2Attr = "{" + columnInfo.VarianceColumn2 + " - " + row["FundIntID"] + "}";
                                string variance = string.Empty;
                                // Percentage thresholds arrive as text such as "15%"; the sign is
                                // stripped and the number divided by 100, so "15%" becomes 0.15,
                                // written with the current culture's decimal separator.
                                if (columnInfo.VariancePercent)
                                {
                                    decimal percentdata;
                                    percentdata = 0;
                                    string thresholdpct = columnInfo.VariancePT.Replace("%", string.Empty);
                                    if (decimal.TryParse(thresholdpct, out percentdata))
                                    {
                                        variance = (percentdata / 100).ToString();
                                    }
                                    else
                                    {
                                        // Text that does not parse as a decimal leaves the
                                        // variance argument empty while the threshold attribute
                                        // still shows the stripped text.
                                        variance = string.Empty;
                                    }
                                    thresholdValue = thresholdpct;
                                }
                                else
                                {
                                    // Amount thresholds are used verbatim as both the binding
                                    // argument and the displayed threshold, with no parsing.
                                    variance = columnInfo.VarianceDT;
                                    thresholdValue = variance;
                                }
                                // Final argument list, for example "({5 - 40}<>{6 - 40}<>0.15)",
                                // appended to the chosen function name below.
                                isFundTypeSubTypeEmpty = "(" + column1Attr + "<>" + column2Attr + "<>" + variance + ")";

                                // Four functions cover percent versus amount and absolute versus
                                // signed: APDIFF, PDIFF, ADDIFF and DDIFF, with the percent ones
                                // styled VarPectCol. Because the binding is a formula, the tag
                                // attribute keeps the "mapping - fund" identity of the column.
                                if (columnInfo.VariancePercent)
                                {
                                    if (columnInfo.VarianceAbsolute == CheckState.Checked)
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.APDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "VarPectCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfo.Abbrev),
                                            new XAttribute("Description", columnInfo.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                        // Formula on the shared column info is overwritten for
                                        // every fund row, so after the loop it holds the binding
                                        // built for the last fund.
                                        columnInfo.Formula = "function.APDIFF" + isFundTypeSubTypeEmpty;
                                        result++;
                                    }
                                    else
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.PDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "VarPectCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfo.Abbrev),
                                            new XAttribute("Description", columnInfo.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                        columnInfo.Formula = "function.PDIFF" + isFundTypeSubTypeEmpty;
                                        result++;
                                    }
                                }
                                else
                                {
                                    // Amount variances keep the ordinary BalanceCol style; only
                                    // the function name tells absolute from signed.
                                    if (columnInfo.VarianceAbsolute == CheckState.Checked)
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.ADDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfo.Abbrev),
                                            new XAttribute("Description", columnInfo.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                        columnInfo.Formula = "function.ADDIFF" + isFundTypeSubTypeEmpty;
                                        result++;
                                    }
                                    else
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.DDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", columnInfo.Abbrev),
                                            new XAttribute("Description", columnInfo.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                        columnInfo.Formula = "function.DDIFF" + isFundTypeSubTypeEmpty;
                                        result++;
                                    }
                                }
                                // Spacers mark both binding and balancetypeintid with a trailing
                                // "@"; RefreshPeriodEndDate and GetBalanceTypeList skip such
                                // values, and CanUserCustomize keys on the binding suffix.
                                userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"] + "@"),
                                    new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "@"),
                                    new XAttribute("columnStyle", "SpacerCol"),
                                    new XAttribute("HeaderText", string.Empty),
                                    new XAttribute("colWidth", (4).ToString())));
                                result++;
                            }
                            else
                            {
                                // A left work-paper reference column precedes the balance column
                                // when the column has one and ShowWPRef is Checked; formula "1"
                                // and refmapid tie it to the owning column, and its header is the
                                // reference's abbreviation followed by " >".
                                if (columnInfo.LeftWpRefInfo != null && reportInfo.ReportSettings.ShowWPRef == CheckState.Checked)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.LeftWpRefInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                        new XAttribute("balancetypeintid", columnInfo.LeftWpRefInfo.BalanceTypeIntID),
                                        new XAttribute("columnStyle", "WPRefCol"),
                                        new XAttribute("HeaderText", (string.Concat(columnInfo.LeftWpRefInfo.Abbrev, " >"))),
                                        new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                        new XAttribute("FundDescription", row["Description"].ToString()),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("formula", "1"),
                                        new XAttribute("refmapid", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("colWidth", (8.14).ToString())));
                                    result++;
                                }
                                // The journal entry reference column appears only for mapping ids
                                // listed in lstJEBalanceTypeIntIds when SummaryType is 3; the "#"
                                // suffix keeps it out of date refreshes and balance type lists.
                                if (lstJEBalanceTypeIntIds.Contains(columnInfo.BalanceTypePeriodMappingIntID) && reportInfo.ReportGroup.SummaryType == 3)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"] + "#"),
                                        new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "#"),
                                        new XAttribute("columnStyle", "JERefCol"),
                                        new XAttribute("viewid", columnInfo.ViewIntID),
                                        new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                        new XAttribute("FundDescription", row["Description"].ToString()),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("HeaderText", "JE Ref #"),
                                        new XAttribute("colWidth", (7.57).ToString())));
                                    result++;
                                }
                                // The balance column binds "mapping - fund" and takes its date
                                // from the three-argument CalculatePeriodDate, which ignores the
                                // trial balance type, so balance type 1 always reads the start
                                // date here.
                                userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                    new XAttribute("balancetypeintid", columnInfo.BalanceTypePeriodMappingIntID),
                                    new XAttribute("columnStyle", "BalanceCol"),
                                    new XAttribute("viewid", columnInfo.ViewIntID),
                                    new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                    new XAttribute("FundDescription", row["Description"].ToString()),
                                    new XAttribute("IsFundColumn", "True"),
                                    new XAttribute("HeaderText", columnInfo.Abbrev),
                                    new XAttribute("PeriodEndDate", CalculatePeriodDate((int)columnInfo.BalanceTypeIntID, (int)columnInfo.PriorPeriodNo, binderid)),
                                    new XAttribute("PeriodPriorNo", columnInfo.PriorPeriodNo),
                                    new XAttribute("colWidth", (19.29).ToString())));
                                result++;
                                // The matching right reference follows the balance column, with
                                // formula "2" and a header of "< " plus the abbreviation.
                                if (columnInfo.RightWpRefInfo != null && reportInfo.ReportSettings.ShowWPRef == CheckState.Checked)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.RightWpRefInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                        new XAttribute("balancetypeintid", columnInfo.RightWpRefInfo.BalanceTypeIntID),
                                        new XAttribute("columnStyle", "WPRefCol"),
                                        new XAttribute("HeaderText", (string.Concat("< ", columnInfo.RightWpRefInfo.Abbrev))),
                                        new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                        new XAttribute("FundDescription", row["Description"].ToString()),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("formula", "2"),
                                        new XAttribute("refmapid", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("colWidth", (8.14).ToString())));
                                    result++;
                                }
                                // Every non-variance group ends with a spacer, so each fund's
                                // groups are separated in the grid.
                                userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"] + "@"),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "@"),
                                new XAttribute("columnStyle", "SpacerCol"),
                                new XAttribute("HeaderText", string.Empty),
                                new XAttribute("colWidth", (4).ToString())));
                                result++;
                            }
                        }
                    }
                }

                // Totals are emitted once per non-variance column, binding "mapping - All",
                // however many funds exist; variance columns get no total.
                if (reportInfo.ReportFunds.IncludeTotal == CheckState.Checked)
                {
                    foreach (SelectedColumnInfo columnInfo in reportInfo.ReportFormatColumns.ListSelectedColumns)
                    {
                        if (!columnInfo.IsVariance)
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + " - All"),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypePeriodMappingIntID),
                                new XAttribute("columnStyle", "BalanceCol"),
                                new XAttribute("viewid", columnInfo.ViewIntID),
                                new XAttribute("FundIndex", "Total Funds"),
                                new XAttribute("FundDescription", " in Report"),
                                new XAttribute("IsFundColumn", "True"),
                                new XAttribute("HeaderText", columnInfo.Abbrev),
                                new XAttribute("PeriodEndDate", CalculatePeriodDate((int)columnInfo.BalanceTypeIntID, (int)columnInfo.PriorPeriodNo, binderid)),
                                new XAttribute("PeriodPriorNo", (columnInfo.PriorPeriodNo)),
                                new XAttribute("colWidth", (19.29).ToString())));
                            result++;
                            // The total's spacer uses the "mapping - All@" binding so it stays
                            // distinct from the per-fund spacers.
                            userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + " - All" + "@"),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "@"),
                                new XAttribute("columnStyle", "SpacerCol"),
                                new XAttribute("HeaderText", string.Empty),
                                new XAttribute("colWidth", (4).ToString())));
                            result++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            // The count includes spacers, reference and journal entry columns, matching the number
            // of children added.
            return result;
        }

        /// <summary>
        /// Create Fund User Columns for Refresh
        /// </summary>
        /// <param name="fundList"></param>
        /// <param name="lstJEBalanceTypeIntIds"></param>
        /// <param name="userColumns"></param>
        /// <param name="columnInfo"></param>
        /// <param name="summaryType"></param>
        /// <param name="showWPRef"></param>
        /// <param name="wpType"></param>
        /// <param name="reportDefnName"></param>
        /// <param name="includeTotalColumn"></param>
        /// <param name="showFundTotalColumOnly"></param>
        /// <param name="bguid"></param>
        public static void CreateFundsUserColumnsForRefresh(List<DataRow> fundList, List<int> lstJEBalanceTypeIntIds, XElement userColumns, List<SelectedColumnInfo> columnInfo, int summaryType, bool showWPRef, WorkpaperTypeInFund wpType, string reportDefnName, bool includeTotalColumn, bool showFundTotalColumOnly, string bguid)
        {
            // Builds the same per-fund layout as CreateFundsUserColumns from plain arguments
            // instead of a ReportInfo, without counting and without writing Formula back. It
            // differs in that work-paper references follow the showWPRef flag, variance spacers
            // are dropped for FundStatementofChanges and carry a tag, and nothing is appended per
            // fund when showFundTotalColumOnly is true.
            string isFundTypeSubTypeEmpty = null;
            string thresholdValue = string.Empty;
            try
            {
                // With showFundTotalColumOnly set, only the total block at the end can add
                // elements.
                if (!showFundTotalColumOnly)
                {
                    foreach (DataRow row in fundList)
                    {
                        foreach (SelectedColumnInfo info in columnInfo)
                        {
                            if (info.IsVariance)
                            {
                                isFundTypeSubTypeEmpty = string.Empty;

                                // Operands are built exactly as in CreateFundsUserColumns, so the
                                // same inputs give the same variance binding text, for example
                                // "({5 - 40}<>{6 - 40}<>0.15)".
                                string column1Attr = "{" + info.VarianceColumn1 + " - " + row["FundIntID"] + "}";
                                string column2Attr = "{" + info.VarianceColumn2 + " - " + row["FundIntID"] + "}";
                                string variance = string.Empty;
                                // Threshold handling matches the initial build: percentages lose
                                // "%" and are divided by 100, amounts pass through unchanged, and
                                // an unparsable percentage leaves the argument empty.
                                if (info.VariancePercent)
                                {
                                    decimal percentdata;
                                    percentdata = 0;
                                    string thresholdpct = info.VariancePT.Replace("%", string.Empty);
                                    if (decimal.TryParse(thresholdpct, out percentdata))
                                    {
                                        variance = (percentdata / 100).ToString();
                                    }
                                    else
                                    {
                                        variance = string.Empty;
                                    }
                                    thresholdValue = thresholdpct;
                                }
                                else
                                {
                                    variance = info.VarianceDT;
                                    thresholdValue = variance;
                                }
                                isFundTypeSubTypeEmpty = "(" + column1Attr + "<>" + column2Attr + "<>" + variance + ")";

                                // Function and style selection follow the same four-way percent
                                // and absolute rule as the initial build.
                                if (info.VariancePercent)
                                {
                                    if (info.VarianceAbsolute == CheckState.Checked)
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.APDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "VarPectCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", info.Abbrev),
                                            new XAttribute("Description", info.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                    }
                                    else
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.PDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "VarPectCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", info.Abbrev),
                                            new XAttribute("Description", info.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                    }
                                }
                                else
                                {
                                    if (info.VarianceAbsolute == CheckState.Checked)
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.ADDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", info.Abbrev),
                                            new XAttribute("Description", info.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                    }
                                    else
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("binding", "function.DDIFF" + isFundTypeSubTypeEmpty),
                                            new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "BalanceCol"),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("HeaderText", info.Abbrev),
                                            new XAttribute("Description", info.Name),
                                            new XAttribute("varianceThreshold", thresholdValue),
                                            new XAttribute("colWidth", (19.29).ToString())));
                                    }
                                }
                                // Statement of changes workpapers get no spacer after a variance
                                // column; for other types the spacer carries tag "mapping - fund@"
                                // and binding "mapping@", unlike the "mapping - fund@" binding
                                // used by balance spacers.
                                if (wpType != WorkpaperTypeInFund.FundStatementofChanges)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"] + "@"),
                                        new XAttribute("binding", info.BalanceTypePeriodMappingIntID + "@"),
                                        new XAttribute("balancetypeintid", info.BalanceTypeIntID + "@"),
                                        new XAttribute("columnStyle", "SpacerCol"),
                                        new XAttribute("viewid", info.ViewIntID),
                                        new XAttribute("FundIndex", string.Empty),
                                        new XAttribute("FundDescription", string.Empty),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("HeaderText", string.Empty),
                                        new XAttribute("colWidth", (4).ToString())));
                                }
                            }
                            else
                            {
                                // Left references need both a left reference on the column and
                                // showWPRef true.
                                if (info.LeftWpRefInfo != null)
                                {
                                    if (showWPRef)
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("binding", info.LeftWpRefInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("balancetypeintid", info.LeftWpRefInfo.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "WPRefCol"),
                                            new XAttribute("HeaderText", (string.Concat(info.LeftWpRefInfo.Abbrev, " >"))),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("formula", "1"),
                                            new XAttribute("refmapid", info.BalanceTypePeriodMappingIntID),
                                            new XAttribute("colWidth", (8.14).ToString())));
                                    }
                                }
                                // Same journal entry rule as the initial build: the mapping id
                                // must be listed and summaryType must equal 3.
                                if (lstJEBalanceTypeIntIds.Contains(info.BalanceTypePeriodMappingIntID) && summaryType == 3)
                                {
                                    userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"] + "#"),
                                        new XAttribute("balancetypeintid", info.BalanceTypeIntID + "#"),
                                        new XAttribute("columnStyle", "JERefCol"),
                                        new XAttribute("viewid", info.ViewIntID),
                                        new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                        new XAttribute("FundDescription", row["Description"].ToString()),
                                        new XAttribute("IsFundColumn", "True"),
                                        new XAttribute("HeaderText", "JE Ref #"),
                                        new XAttribute("colWidth", (7.57).ToString())));
                                }
                                // Balance column and its date match CreateFundsUserColumns, so a
                                // refresh reproduces the same binding for the same fund and
                                // column.
                                userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                    new XAttribute("balancetypeintid", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("columnStyle", "BalanceCol"),
                                    new XAttribute("viewid", info.ViewIntID),
                                    new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                    new XAttribute("FundDescription", row["Description"].ToString()),
                                    new XAttribute("IsFundColumn", "True"),
                                    new XAttribute("HeaderText", info.Abbrev),
                                    new XAttribute("PeriodEndDate", CalculatePeriodDate((int)info.BalanceTypeIntID, (int)info.PriorPeriodNo, bguid)),
                                    new XAttribute("PeriodPriorNo", info.PriorPeriodNo),
                                    new XAttribute("colWidth", (19.29).ToString())));
                                // Right references follow the same two conditions as left ones.
                                if (info.RightWpRefInfo != null)
                                {
                                    if (showWPRef)
                                    {
                                        userColumns.Add(new XElement("selection", new XAttribute("binding", info.RightWpRefInfo.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"]),
                                            new XAttribute("balancetypeintid", info.RightWpRefInfo.BalanceTypeIntID),
                                            new XAttribute("columnStyle", "WPRefCol"),
                                            new XAttribute("HeaderText", (string.Concat("< ", info.RightWpRefInfo.Abbrev))),
                                            new XAttribute("FundIndex", "Fund : " + row["FundCharID"]),
                                            new XAttribute("FundDescription", row["Description"].ToString()),
                                            new XAttribute("IsFundColumn", "True"),
                                            new XAttribute("formula", "2"),
                                            new XAttribute("refmapid", info.BalanceTypePeriodMappingIntID),
                                            new XAttribute("colWidth", (8.14).ToString())));
                                    }
                                }
                                // Balance spacers are appended for every workpaper type, unlike
                                // the variance spacer above.
                                userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + " - " + row["FundIntID"] + "@"),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID + "@"),
                                    new XAttribute("columnStyle", "SpacerCol"),
                                    new XAttribute("HeaderText", string.Empty),
                                    new XAttribute("colWidth", (4).ToString())));
                            }
                        }
                    }
                }

                // Totals depend only on includeTotalColumn, so a caller can ask for totals only,
                // per-fund columns only, both or neither; neither leaves userColumns unchanged.
                if (includeTotalColumn)
                {
                    foreach (SelectedColumnInfo info in columnInfo)
                    {
                        if (!info.IsVariance)
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + " - All"),
                                new XAttribute("balancetypeintid", info.BalanceTypePeriodMappingIntID),
                                new XAttribute("columnStyle", "BalanceCol"),
                                new XAttribute("viewid", info.ViewIntID),
                                new XAttribute("FundIndex", "Total Funds"),
                                new XAttribute("FundDescription", " in Report"),
                                new XAttribute("IsFundColumn", "True"),
                                new XAttribute("HeaderText", info.Abbrev),
                                new XAttribute("PeriodEndDate", CalculatePeriodDate((int)info.BalanceTypeIntID, (int)info.PriorPeriodNo, bguid)),
                                new XAttribute("PeriodPriorNo", info.PriorPeriodNo),
                                new XAttribute("colWidth", (19.29).ToString())));
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + " - All" + "@"),
                                new XAttribute("balancetypeintid", info.BalanceTypeIntID + "@"),
                                new XAttribute("columnStyle", "SpacerCol"),
                                new XAttribute("HeaderText", string.Empty),
                                new XAttribute("colWidth", (4).ToString())));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Traced and rethrown; anything appended before the failure stays in userColumns.
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
		
		 /// <summary>
        /// Create User Column for Refresh
        /// </summary>
        /// <param name="trialbalanceIntID"></param>
        /// <param name="tbType"></param>
        /// <param name="lstJEBalanceTypeIntIds"></param>
        /// <param name="userColumns"></param>
        /// <param name="columnInfo"></param>
        /// <param name="summaryType"></param>
        /// <param name="showWPRef"></param>
        /// <param name="wpType"></param>
        /// <param name="reportDefnName"></param>
        public static void CreateUserColumnsForRefresh(long trialbalanceIntID, WorkpaperTypeInFund tbType, List<int> lstJEBalanceTypeIntIds, XElement userColumns, List<SelectedColumnInfo> columnInfo, int summaryType, bool showWPRef, WorkpaperTypeInFund wpType, string reportDefnName, string bguid)
        {
            // Builds the non-fund layout: one group per selected column with bindings that are
            // bare mapping ids, and nothing is counted or written back to Formula. Reference and
            // journal entry columns need either a workpaper type that IsReport accepts plus the
            // relevant flag, or a FundStatementofChanges workpaper on the report definition named
            // "TRIAL BALANCE ACCOUNT DETAIL VIEW"; spacers are left out for
            // FundStatementofChanges.
            try
            {
                // Reused for every variance column; each iteration rebuilds it before reading.
                string isFundTypeSubTypeEmpty = null;
                string thresholdValue = string.Empty;
                foreach (SelectedColumnInfo info in columnInfo)
                {
                    if (info.IsVariance)
                    {
                        // Variance columns get work-paper references only on statement of changes
                        // workpapers, and then only under the shared reference condition below.
                        if (wpType == WorkpaperTypeInFund.FundStatementofChanges && info.LeftWpRefInfo != null)
                        {
                            // CommonFunctions.IsReport is given the enum's name; either an
                            // accepted report type with showWPRef true or the named detail view on
                            // a statement of changes passes.
                            if ((CommonFunctions.IsReport(wpType.ToString()) && showWPRef == true) ||
                                    (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.LeftWpRefInfo.BalanceTypePeriodMappingIntID),
                                    new XAttribute("balancetypeintid", info.LeftWpRefInfo.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "WPRefCol"),
                                    new XAttribute("HeaderText", (string.Concat(info.LeftWpRefInfo.Abbrev, " >"))),
                                    new XAttribute("formula", "1"),
                                    new XAttribute("refmapid", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("colWidth", (8.14).ToString())));
                            }
                        }
                        isFundTypeSubTypeEmpty = string.Empty;

                        // Without fund suffixes the operands are the source column ids in braces,
                        // for example "{5}" and "{6}", giving "({5}<>{6}<>0.15)" for a 15%
                        // threshold.
                        string column1Attr = "{" + info.VarianceColumn1 + "}";
                        string column2Attr = "{" + info.VarianceColumn2 + "}";
                        string variance = string.Empty;
                        // Percentages lose "%" and are divided by 100; amounts are copied
                        // unchanged into both the argument and the threshold.
                        if (info.VariancePercent)
                        {
                            decimal percentdata;
                            percentdata = 0;
                            string thresholdpct = info.VariancePT.Replace("%", string.Empty);
                            if (decimal.TryParse(thresholdpct, out percentdata))
                            {
                                variance = (percentdata / 100).ToString();
                            }
                            else
                            {
                                variance = string.Empty;
                            }
                            thresholdValue = thresholdpct;
                        }
                        else
                        {
                            variance = info.VarianceDT;
                            thresholdValue = variance;
                        }
                        isFundTypeSubTypeEmpty = "(" + column1Attr + "<>" + column2Attr + "<>" + variance + ")";

                        // Function choice and styles follow the same four-way rule; the tag holds
                        // the bare mapping id.
                        if (info.VariancePercent)
                        {
                            if (info.VarianceAbsolute == CheckState.Checked)
                            {
                                userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("binding", "function.APDIFF" + isFundTypeSubTypeEmpty),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "VarPectCol"),
                                    new XAttribute("HeaderText", info.Abbrev),
                                    new XAttribute("Description", info.Name),
                                    new XAttribute("varianceThreshold", thresholdValue),
                                    new XAttribute("colWidth", (19.29).ToString())));
                            }
                            else
                            {
                                userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("binding", "function.PDIFF" + isFundTypeSubTypeEmpty),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "VarPectCol"),
                                    new XAttribute("HeaderText", info.Abbrev),
                                    new XAttribute("Description", info.Name),
                                    new XAttribute("varianceThreshold", thresholdValue),
                                    new XAttribute("colWidth", (19.29).ToString())));
                            }
                        }
                        else
                        {
                            if (info.VarianceAbsolute == CheckState.Checked)
                            {
                                userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("binding", "function.ADDIFF" + isFundTypeSubTypeEmpty),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "BalanceCol"),
                                    new XAttribute("HeaderText", info.Abbrev),
                                    new XAttribute("Description", info.Name),
                                    new XAttribute("varianceThreshold", thresholdValue),
                                    new XAttribute("colWidth", (19.29).ToString())));
                            }
                            else
                            {
                                userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("binding", "function.DDIFF" + isFundTypeSubTypeEmpty),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "BalanceCol"),
                                    new XAttribute("HeaderText", info.Abbrev),
                                    new XAttribute("Description", info.Name),
                                    new XAttribute("varianceThreshold", thresholdValue),
                                    new XAttribute("colWidth", (19.29).ToString())));
                            }
                        }
                        // The right reference after a variance column uses the same two conditions
                        // as the left one.
                        if (wpType == WorkpaperTypeInFund.FundStatementofChanges && info.RightWpRefInfo != null)
                        {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && showWPRef == true) ||
                                    (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.RightWpRefInfo.BalanceTypePeriodMappingIntID),
                                    new XAttribute("balancetypeintid", info.RightWpRefInfo.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "WPRefCol"),
                                    new XAttribute("HeaderText", (string.Concat("< ", info.RightWpRefInfo.Abbrev))),
                                    new XAttribute("formula", "2"),
                                    new XAttribute("refmapid", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("colWidth", (8.14).ToString())));
                            }
                        }
                        // Non-statement workpapers end each variance group with a spacer bound to
                        // "mapping@".
                        if (wpType != WorkpaperTypeInFund.FundStatementofChanges)
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + "@"),
                            new XAttribute("balancetypeintid", info.BalanceTypeIntID + "@"),
                            new XAttribute("columnStyle", "SpacerCol"),
                            new XAttribute("HeaderText", string.Empty),
                            new XAttribute("colWidth", (4).ToString())));
                        }
                    }
                    else
                    {
                        // A left reference for a balance column needs only a left reference plus
                        // the shared condition, so it also appears for report types other than
                        // statement of changes.
                        if (info.LeftWpRefInfo != null)
                        {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && showWPRef == true) ||
                                    (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.LeftWpRefInfo.BalanceTypePeriodMappingIntID),
                                new XAttribute("balancetypeintid", info.LeftWpRefInfo.BalanceTypeIntID),
                                new XAttribute("columnStyle", "WPRefCol"),
                                new XAttribute("HeaderText", (string.Concat(info.LeftWpRefInfo.Abbrev, " >"))),
                                new XAttribute("formula", "1"),
                                new XAttribute("refmapid", info.BalanceTypePeriodMappingIntID),
                                new XAttribute("colWidth", (8.14).ToString())));
                            }
                        }
                        // Unlike the fund builders, membership in lstJEBalanceTypeIntIds is tested
                        // on BalanceTypeIntID rather than the mapping id, and the column is added
                        // for an accepted report type with summaryType 3 or for the named detail
                        // view on a statement of changes.
                        if ((CommonFunctions.IsReport(wpType.ToString()) && lstJEBalanceTypeIntIds.Contains(info.BalanceTypeIntID) && summaryType == 3) ||
                                (wpType == WorkpaperTypeInFund.FundStatementofChanges && lstJEBalanceTypeIntIds.Contains(info.BalanceTypeIntID) && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + "#"),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID + "#"),
                                    new XAttribute("columnStyle", "JERefCol"),
                                    new XAttribute("viewid", info.ViewIntID),
                                    new XAttribute("HeaderText", "JE Ref #"),
                                    new XAttribute("colWidth", (7.57).ToString())));
                        }
				  // On a statement of changes in the named detail view, balance type 101 becomes a
				  // formula column bound to "function." plus whatever info.Formula holds, with no
				  // period date; every other balance column binds the mapping id and carries a
				  // date.
				  if (wpType == WorkpaperTypeInFund.FundStatementofChanges && info.BalanceTypeIntID == 101 && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW")
                            {
				  userColumns.Add(new XElement("selection", new XAttribute("tag", info.BalanceTypePeriodMappingIntID),
				            new XAttribute("binding","function."+ info.Formula),
					     new XAttribute("balancetypeintid", info.BalanceTypeIntID),
					     new XAttribute("columnStyle", "BalanceCol"),
					     new XAttribute("viewid", info.ViewIntID),
                                         new XAttribute("HeaderText", info.Abbrev),
                                     new XAttribute("colWidth", (19.29).ToString())));
				  }
				  else
				  {
                            // Dates use the trial-balance-aware overload with the caller's tbType,
                            // so a Contribution type reads the end date even for balance type 1.
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID),
                                new XAttribute("balancetypeintid", info.BalanceTypeIntID),
                                new XAttribute("columnStyle", "BalanceCol"),
                                new XAttribute("viewid", info.ViewIntID),
                                new XAttribute("HeaderText", info.Abbrev),
                                new XAttribute("PeriodEndDate", CalculatePeriodDate(trialbalanceIntID, tbType, (int)info.BalanceTypeIntID, (int)info.PriorPeriodNo, bguid)),
                                new XAttribute("PeriodPriorNo", info.PriorPeriodNo),
                                new XAttribute("colWidth", (19.29).ToString())));
                            }
				 // The right reference follows the balance column under the same condition as the
				 // left.
				 if (info.RightWpRefInfo != null)
                            {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && showWPRef == true) ||
                                    (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.RightWpRefInfo.BalanceTypePeriodMappingIntID),
                                    new XAttribute("balancetypeintid", info.RightWpRefInfo.BalanceTypeIntID),
                                    new XAttribute("columnStyle", "WPRefCol"),
                                    new XAttribute("HeaderText", (string.Concat("< ", info.RightWpRefInfo.Abbrev))),
                                    new XAttribute("formula", "2"),
                                    new XAttribute("refmapid", info.BalanceTypePeriodMappingIntID),
                                    new XAttribute("colWidth", (8.14).ToString())));
                            }
                        }
                        // The spacer rule matches the variance branch: present except on statement
                        // of changes workpapers.
                        if (wpType != WorkpaperTypeInFund.FundStatementofChanges)
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", info.BalanceTypePeriodMappingIntID + "@"),
                                    new XAttribute("balancetypeintid", info.BalanceTypeIntID + "@"),
                                    new XAttribute("columnStyle", "SpacerCol"),
                                    new XAttribute("HeaderText", string.Empty),
                                    new XAttribute("colWidth", (4).ToString())));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
		
		
		 /// <summary>
        /// To Create User Columns
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <param name="wpType"></param>
        /// <param name="reportDefnName"></param>
        /// <param name="userColumns"></param>
        /// <param name="lstJEBalanceTypeIntIds"></param>
        /// <returns>User Columns</returns>
        public static int CreateUserColumns(ReportInfo reportInfo, WorkpaperTypeInFund wpType, string reportDefnName, XElement userColumns, List<int> lstJEBalanceTypeIntIds, string bguid)
        {
            // Initial non-fund build from a ReportInfo: same layout and conditions as
            // CreateUserColumnsForRefresh, but ShowWPRef and SummaryType come from the report,
            // every appended element is counted, and variance bindings are stored in Formula.
            // Example: for a workpaper type that IsReport rejects and that is not
            // FundStatementofChanges, one plain balance column yields 2, a balance column and a
            // spacer.
            int result = 0;
            // Holds the parenthesised variance argument list, rebuilt per variance column.
            string isFundTypeSubTypeEmpty = null;
            string thresholdValue = string.Empty;

            try
            {
                // Columns are processed in list order and each group is appended contiguously, so
                // element order in userColumns follows ListSelectedColumns.
                foreach (SelectedColumnInfo columnInfo in reportInfo.ReportFormatColumns.ListSelectedColumns)
                {
                    if (columnInfo.IsVariance)
                    {
                        // Work-paper references around a variance column exist only on statement
                        // of changes workpapers that also pass the shared reference condition.
                        if (wpType == WorkpaperTypeInFund.FundStatementofChanges && columnInfo.LeftWpRefInfo != null)
                        {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && reportInfo.ReportSettings.ShowWPRef == CheckState.Checked) ||
                                (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
								
                                    userColumns.Add(new XElement("selection",
                                        new XAttribute("binding",
                                                       columnInfo.LeftWpRefInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("balancetypeintid",
                                                       columnInfo.LeftWpRefInfo.BalanceTypeIntID),
                                        new XAttribute("columnStyle", "WPRefCol"),
                                        new XAttribute("HeaderText",
                                                       (string.Concat(columnInfo.LeftWpRefInfo.Abbrev,
                                                                      " >"))),
                                                                      new XAttribute("formula", "1"),
                                        new XAttribute("refmapid", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("colWidth", (8.14).ToString())));
                                    result++;
                                }
                           
                        }
                        // Rebuilt per variance column; a previous column's value is never carried
                        // over.
                        isFundTypeSubTypeEmpty = string.Empty;

                        // Bare ids in braces, for example "{5}" and "{6}".
                        string column1Attr = "{" + columnInfo.VarianceColumn1 + "}";
                        string column2Attr = "{" + columnInfo.VarianceColumn2 + "}";
                        string variance = string.Empty;
                        // A "12.5%" threshold becomes 0.125 in the binding and stays "12.5" in
                        // varianceThreshold.
                        if (columnInfo.VariancePercent)
                        {
                            decimal percentdata;
                            percentdata = 0;
                            string thresholdpct = columnInfo.VariancePT.Replace("%", string.Empty);
                            if (decimal.TryParse(thresholdpct, out percentdata))
                            {
                                variance = (percentdata/100).ToString();
                            }
                            else
                            {
                                variance = string.Empty;
                            }
                            thresholdValue = thresholdpct;
                        }
                        else
                        {
                            variance = columnInfo.VarianceDT;
                            thresholdValue = variance;
                        }
                        // Example result: "({5}<>{6}<>0.125)".
                        isFundTypeSubTypeEmpty = "(" + column1Attr + "<>" + column2Attr + "<>" + variance + ")";

                        // APDIFF, PDIFF, ADDIFF or DDIFF is chosen from the percent and absolute
                        // flags; only percent variances use VarPectCol.
                        if (columnInfo.VariancePercent)
                        {
                            if (columnInfo.VarianceAbsolute == CheckState.Checked)
                            {
                                userColumns.Add(new XElement("selection",
                                                             new XAttribute("tag",
                                                                            columnInfo.
                                                                                BalanceTypePeriodMappingIntID),
                                                             new XAttribute("binding", "function.APDIFF" + isFundTypeSubTypeEmpty),
                                                             new XAttribute("balancetypeintid",
                                                                            columnInfo.BalanceTypeIntID),
                                                             new XAttribute("columnStyle", "VarPectCol"),
                                                             new XAttribute("HeaderText", columnInfo.Abbrev),
                                                             new XAttribute("Description", columnInfo.Name),
                                                             new XAttribute("varianceThreshold", thresholdValue),
                                                             new XAttribute("colWidth", (19.29).ToString())));
                                // Each column is visited once here, so Formula matches the binding
                                // of the element just appended and can be reused by later code
                                // reading the column info.
                                columnInfo.Formula = "function.APDIFF" + isFundTypeSubTypeEmpty;
                                result++;
                            }
                            else
                            {
                                userColumns.Add(new XElement("selection",
                                                             new XAttribute("tag",
                                                                            columnInfo.
                                                                                BalanceTypePeriodMappingIntID),
                                                             new XAttribute("binding", "function.PDIFF" + isFundTypeSubTypeEmpty),
                                                             new XAttribute("balancetypeintid",
                                                                            columnInfo.BalanceTypeIntID),
                                                             new XAttribute("columnStyle", "VarPectCol"),
                                                             new XAttribute("HeaderText", columnInfo.Abbrev),
                                                             new XAttribute("Description", columnInfo.Name),
                                                             new XAttribute("varianceThreshold", thresholdValue),
                                                             new XAttribute("colWidth", (19.29).ToString())));
                                columnInfo.Formula = "function.PDIFF" + isFundTypeSubTypeEmpty;
                                result++;
                            }
                        }
                        else
                        {
                            if (columnInfo.VarianceAbsolute == CheckState.Checked)
                            {
                                userColumns.Add(new XElement("selection",
                                                             new XAttribute("tag",
                                                                            columnInfo.
                                                                                BalanceTypePeriodMappingIntID),
                                                             new XAttribute("binding",
                                                                            "function.ADDIFF" + isFundTypeSubTypeEmpty),
                                                             new XAttribute("balancetypeintid",
                                                                            columnInfo.BalanceTypeIntID),
                                                             new XAttribute("columnStyle", "BalanceCol"),
                                                             new XAttribute("HeaderText", columnInfo.Abbrev),
                                                             new XAttribute("Description",
                                                                            columnInfo.Name),
                                                             new XAttribute("varianceThreshold",
                                                                            thresholdValue),
                                                             new XAttribute("colWidth", (19.29).ToString())));
                                columnInfo.Formula = "function.ADDIFF" + isFundTypeSubTypeEmpty;
                                result++;
                            }
                            else
                            {
                                userColumns.Add(new XElement("selection",
                                                             new XAttribute("tag",
                                                                            columnInfo.
                                                                                BalanceTypePeriodMappingIntID),
                                                             new XAttribute("binding", "function.DDIFF" + isFundTypeSubTypeEmpty),
                                                             new XAttribute("balancetypeintid",
                                                                            columnInfo.BalanceTypeIntID),
                                                             new XAttribute("columnStyle", "BalanceCol"),
                                                             new XAttribute("HeaderText", columnInfo.Abbrev),
                                                             new XAttribute("Description",
                                                                            columnInfo.Name),
                                                             new XAttribute("varianceThreshold",
                                                                            thresholdValue),
                                                             new XAttribute("colWidth", (19.29).ToString())));
                                columnInfo.Formula = "function.DDIFF" + isFundTypeSubTypeEmpty;
                                result++;
                            }
                        }
                        // The right reference after a variance column follows the same statement
                        // of changes and reference conditions as the left one.
                        if (wpType == WorkpaperTypeInFund.FundStatementofChanges && columnInfo.RightWpRefInfo != null)
                        {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && reportInfo.ReportSettings.ShowWPRef == CheckState.Checked) ||
                                (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
                                userColumns.Add(new XElement("selection",
                                                             new XAttribute("binding",
                                                                            columnInfo.
                                                                                RightWpRefInfo.
                                                                                BalanceTypePeriodMappingIntID),
                                                             new XAttribute("balancetypeintid",
                                                                            columnInfo.RightWpRefInfo.
                                                                                BalanceTypeIntID),
                                                             new XAttribute("columnStyle", "WPRefCol"),
                                                             new XAttribute("HeaderText", (string.Concat("< ", columnInfo.RightWpRefInfo.Abbrev))),
                                                             new XAttribute("formula", "2"),
                                                             new XAttribute("refmapid", columnInfo.BalanceTypePeriodMappingIntID),
                                                             new XAttribute("colWidth", (8.14).ToString())));
                                result++;
                            }
                        }
                        // Spacers are skipped on statement of changes workpapers.
                        if (wpType != WorkpaperTypeInFund.FundStatementofChanges)
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + "@"),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "@"),
                                new XAttribute("columnStyle", "SpacerCol"),
                                new XAttribute("HeaderText", string.Empty),
                                new XAttribute("colWidth", (4).ToString())));
                            // Spacers are counted like any other element, so the return value
                            // equals the number of children added.
                            result++;
                        }                       
                    }
                    else
                    {
                        // A left reference for a balance column needs a left reference plus the
                        // shared report or detail-view condition.
                        if (columnInfo.LeftWpRefInfo != null)
                        {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && reportInfo.ReportSettings.ShowWPRef == CheckState.Checked) ||
                                    (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
                            userColumns.Add(new XElement("selection",
                                                         new XAttribute("binding",
                                                                        columnInfo.
                                                                            LeftWpRefInfo.
                                                                            BalanceTypePeriodMappingIntID),
                                                         new XAttribute("balancetypeintid",
                                                                        columnInfo.LeftWpRefInfo.BalanceTypeIntID),
                                                         new XAttribute("columnStyle", "WPRefCol"),
                                                         new XAttribute("HeaderText",
                                                                        (string.Concat(columnInfo.LeftWpRefInfo.Abbrev,
                                                                                       " >"))),
                                                                                       new XAttribute("formula", "1"),
                                                         new XAttribute("refmapid", columnInfo.BalanceTypePeriodMappingIntID),
                                                         new XAttribute("colWidth", (8.14).ToString())));
                                result++;
                            }
                        }
                        // Journal entry columns test BalanceTypeIntID against the list and read
                        // SummaryType from the report group.
                        if ((CommonFunctions.IsReport(wpType.ToString()) && lstJEBalanceTypeIntIds.Contains(columnInfo.BalanceTypeIntID) && reportInfo.ReportGroup.SummaryType == 3) ||
                                (wpType == WorkpaperTypeInFund.FundStatementofChanges && lstJEBalanceTypeIntIds.Contains(columnInfo.BalanceTypeIntID) && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + "#"),
                                    new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "#"),
                                    new XAttribute("columnStyle", "JERefCol"),
                                    new XAttribute("viewid", columnInfo.ViewIntID),
                                    new XAttribute("HeaderText", "JE Ref #"),
                                    new XAttribute("colWidth", (7.57).ToString())));
                            result++;
                        }
				    // Balance type 101 on a statement of changes in the named detail view becomes
				    // a formula column from columnInfo.Formula, with no period date and no
				    // tag-free binding.
				    if (wpType == WorkpaperTypeInFund.FundStatementofChanges && columnInfo.BalanceTypeIntID ==101 && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW")
                            {
				  userColumns.Add(new XElement("selection", new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID),
				            new XAttribute("binding","function."+ columnInfo.Formula),
					     new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
					     new XAttribute("columnStyle", "BalanceCol"),
					     new XAttribute("viewid", columnInfo.ViewIntID),
                                         new XAttribute("HeaderText", columnInfo.Abbrev),
                                     new XAttribute("colWidth", (19.29).ToString())));
				    result++;
				  }
				  else
				  {
                            // The date comes from reportInfo's own trial balance id and the report
                            // group's TrialBalanceTypeIntID cast to WorkpaperTypeInFund, not from
                            // wpType, so the Contribution end-date rule follows the report group.
                            userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                new XAttribute("columnStyle", "BalanceCol"),
                                new XAttribute("viewid", columnInfo.ViewIntID),
                                new XAttribute("HeaderText", columnInfo.Abbrev),
                                new XAttribute("PeriodEndDate", CalculatePeriodDate(reportInfo.TrialBalanceIntID, (WorkpaperTypeInFund)reportInfo.ReportGroup.TrialBalanceTypeIntID,(int) columnInfo.BalanceTypeIntID, (int)columnInfo.PriorPeriodNo, bguid)),
                                new XAttribute("PeriodPriorNo", columnInfo.PriorPeriodNo),
                                new XAttribute("colWidth", (19.29).ToString())));
                                result++;
                            }
				// The right reference follows the balance column under the same condition as the
				// left.
				if (columnInfo.RightWpRefInfo != null)
                            {
                            if ((CommonFunctions.IsReport(wpType.ToString()) && reportInfo.ReportSettings.ShowWPRef == CheckState.Checked) ||
                                    (wpType == WorkpaperTypeInFund.FundStatementofChanges && reportDefnName == "TRIAL BALANCE ACCOUNT DETAIL VIEW"))
                            {
                            userColumns.Add(new XElement("selection",
                                                         new XAttribute("binding",
                                                                        columnInfo.
                                                                            RightWpRefInfo.
                                                                            BalanceTypePeriodMappingIntID),
                                                         new XAttribute("balancetypeintid",
                                                                        columnInfo.RightWpRefInfo.
                                                                            BalanceTypeIntID),
                                                         new XAttribute("columnStyle", "WPRefCol"),
                                                         new XAttribute("HeaderText", (string.Concat("< ", columnInfo.RightWpRefInfo.Abbrev))),
                                                         new XAttribute("formula", "2"),
                                                         new XAttribute("refmapid", columnInfo.BalanceTypePeriodMappingIntID),
                                                         new XAttribute("colWidth", (8.14).ToString())));
                                result++;
                            }
                        }
                        // As with variance groups, statement of changes workpapers get no trailing
                        // spacer.
                        if (wpType != WorkpaperTypeInFund.FundStatementofChanges)
                        {
                            userColumns.Add(new XElement("selection", new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID + "@"),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID + "@"),
                                new XAttribute("columnStyle", "SpacerCol"),
                                new XAttribute("HeaderText", string.Empty),
                                new XAttribute("colWidth", (4).ToString())));
                            result++;
                        }                      
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            // Counts every element appended, including reference, journal entry and spacer
            // columns.
            return result;
        }
		
		 /// <summary>
        /// To Create Selected Balance Type Columns
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <param name="selectedBalanceTypeList"></param>
        public static void CreateSelectedBalanceTypeColumns(ReportInfo reportInfo, XElement selectedBalanceTypeList)
        {
            // Writes a flat list of the selected columns into a separate element, one entry per
            // column, each flagged IsSelectedColumnList "1": variance columns get the same
            // function binding as the grid builders and store it in Formula, plain columns keep
            // mapping id, view and prior period number. No spacers, reference columns, styles or
            // period dates are produced, and nothing is counted.
            try
            {
                string isFundTypeSubTypeEmpty = null;
                string thresholdValue = string.Empty;
                // Entries follow ListSelectedColumns order, one per column.
                foreach (SelectedColumnInfo columnInfo in reportInfo.ReportFormatColumns.ListSelectedColumns)
                {
                    if (columnInfo.IsVariance)
                    {
                        isFundTypeSubTypeEmpty = string.Empty;

                        // Operands use bare column ids, so this list's variance bindings match
                        // those CreateUserColumns builds for the same column.
                        string column1Attr = "{" + columnInfo.VarianceColumn1 + "}";
                        string column2Attr = "{" + columnInfo.VarianceColumn2 + "}";
                        string variance = string.Empty;
                        if (columnInfo.VariancePercent)
                        {
                            decimal percentdata;
                            percentdata = 0;
                            string thresholdpct = columnInfo.VariancePT.Replace("%", string.Empty);
                            if (decimal.TryParse(thresholdpct, out percentdata))
                            {
                                variance = (percentdata/100).ToString();
                            }
                            else
                            {
                                variance = string.Empty;
                            }
                            thresholdValue = thresholdpct;
                        }
                        else
                        {
                            variance = columnInfo.VarianceDT;
                            thresholdValue = variance;
                        }
                        // Example: columns 5 and 6 with an amount threshold of 100 give
                        // "({5}<>{6}<>100)".
                        isFundTypeSubTypeEmpty = "(" + column1Attr + "<>" + column2Attr + "<>" + variance + ")";

                        if (columnInfo.VariancePercent)
                        {
                            if (columnInfo.VarianceAbsolute == CheckState.Checked)
                            {
                                // Variance entries carry a tag with the mapping id because their
                                // binding is a formula.
                                selectedBalanceTypeList.Add(new XElement("selection", 
                                        new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("IsSelectedColumnList", "1"),
                                        new XAttribute("binding", "function.APDIFF" + isFundTypeSubTypeEmpty),
                                        new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                        new XAttribute("HeaderText", columnInfo.Abbrev),
                                        new XAttribute("Description", columnInfo.Name),
                                        new XAttribute("varianceThreshold", thresholdValue),
                                        new XAttribute("colWidth", (19.29).ToString())));
                                        // Formula is overwritten with the same text a grid build
                                        // would store for this column.
                                        columnInfo.Formula = "function.APDIFF" + isFundTypeSubTypeEmpty;
                            }
                            else
                            {
                                selectedBalanceTypeList.Add(new XElement("selection",
                                        new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("IsSelectedColumnList", "1"),
                                        new XAttribute("binding", "function.PDIFF" + isFundTypeSubTypeEmpty),
                                        new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                        new XAttribute("HeaderText", columnInfo.Abbrev),
                                        new XAttribute("Description", columnInfo.Name),
                                        new XAttribute("varianceThreshold", thresholdValue),
                                        new XAttribute("colWidth", (19.29).ToString())));
                                columnInfo.Formula = "function.PDIFF" + isFundTypeSubTypeEmpty;
                            }
                        }
                        else
                        {
                            if (columnInfo.VarianceAbsolute == CheckState.Checked)
                            {
                                selectedBalanceTypeList.Add(new XElement("selection",
                                        new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("IsSelectedColumnList", "1"),
                                        new XAttribute("binding", "function.ADDIFF" + isFundTypeSubTypeEmpty),
                                        new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                        new XAttribute("HeaderText", columnInfo.Abbrev),
                                        new XAttribute("Description", columnInfo.Name),
                                        new XAttribute("varianceThreshold", thresholdValue),
                                        new XAttribute("colWidth", (19.29).ToString())));
                                columnInfo.Formula = "function.ADDIFF" + isFundTypeSubTypeEmpty;
                            }
                            else
                            {
                                selectedBalanceTypeList.Add(new XElement("selection",
                                        new XAttribute("tag", columnInfo.BalanceTypePeriodMappingIntID),
                                        new XAttribute("IsSelectedColumnList", "1"),
                                        new XAttribute("binding", "function.DDIFF" + isFundTypeSubTypeEmpty),
                                        new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
                                        new XAttribute("HeaderText", columnInfo.Abbrev),
                                        new XAttribute("Description", columnInfo.Name),
                                        new XAttribute("varianceThreshold", thresholdValue),
                                        new XAttribute("colWidth", (19.29).ToString())));
                                columnInfo.Formula = "function.DDIFF" + isFundTypeSubTypeEmpty;
                            }
                        }
                    }
                    else
                    {
                        // Plain columns bind the mapping id and keep PeriodPriorNo but no
                        // PeriodEndDate, so RefreshPeriodEndDate leaves them unchanged.
                        selectedBalanceTypeList.Add(new XElement("selection",
                                new XAttribute("IsSelectedColumnList", "1"),
                                new XAttribute("binding", columnInfo.BalanceTypePeriodMappingIntID),
                                new XAttribute("balancetypeintid", columnInfo.BalanceTypeIntID),
				  new XAttribute("viewid", columnInfo.ViewIntID),
                                new XAttribute("HeaderText", columnInfo.Abbrev),
                                new XAttribute("PeriodPriorNo", columnInfo.PriorPeriodNo)));
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// To Refresh Period End Date
        /// </summary>
        /// <param name="trialbalanceIntID">Trial-Balance ID</param>
        /// <param name="tbType">tbType</param>
        /// <param name="usercolumns">User-Columns</param>
        public static void RefreshPeriodEndDate(long trialbalanceIntID, WorkpaperTypeInFund tbType, XElement usercolumns, string bguid)
        {
            // Re-dates existing column elements in place: each child with PeriodEndDate and a
            // plain balancetypeintid gets a fresh date from the trial-balance-aware
            // CalculatePeriodDate, using PeriodPriorNo or 0 when absent. Running it after
            // FlushDateCache makes the dates come from WMManager again rather than from the cache.
            try
            {
                // A null element is a no-op.
                if (usercolumns != null)
                {
                    // Only direct children are visited; nested elements are not searched.
                    foreach (XElement ele in usercolumns.Elements())
                    {
                        // Defaults to 0, which makes a column without PeriodPriorNo take
                        // current-period dates.
                        int periodNo = 0;
                        int balanceTypeIntID = 0;
                        // int.Parse throws on a non-numeric value; the exception is traced and
                        // rethrown, and columns already re-dated keep their new values.
                        if (ele.Attribute("PeriodPriorNo") != null)
                        {
                            periodNo = int.Parse(ele.Attribute("PeriodPriorNo").Value);
                        }
                        // Spacer "@" and journal entry "#" ids are skipped, and columns without
                        // PeriodEndDate, such as variance and reference columns, are left
                        // untouched.
                        if (ele.Attribute("PeriodEndDate") != null && ele.Attribute("balancetypeintid") != null &&
                            !ele.Attribute("balancetypeintid").Value.Contains("#") && !ele.Attribute("balancetypeintid").Value.Contains("@"))
                        {
                            // The attribute must be a plain integer here; whatever number it holds
                            // is passed as the balance type, where only the value 1 can select a
                            // start date.
                            balanceTypeIntID = int.Parse(ele.Attribute("balancetypeintid").Value);
                            // An empty result from the called overload is written as an empty
                            // attribute value.
                            ele.Attribute("PeriodEndDate").Value = CalculatePeriodDate(trialbalanceIntID, tbType, balanceTypeIntID, periodNo, bguid);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return;
        }
        /// <summary>
        /// Calculate Period Date
        /// </summary>
        /// <param name="balanceTypeIntID"></param>
        /// <param name="priorPeriodNo"></param>
        /// <param name="binderGuid"></param>
        /// <returns>Period date</returns>
        public static string CalculatePeriodDate(int balanceTypeIntID, int priorPeriodNo, string binderGuid)
        {
            // Returns a period date formatted with the regional date format: balance type 1 asks
            // for a start date, anything else an end date; prior period 0 means the current
            // period, any other number a prior period passed to WMManager as a short. Results are
            // cached per binder and period number in one slot for start and one for end, so each
            // slot is fetched at most once until flushed, as long as WMManager returns a non-empty
            // string.
            try
            {
                string periodDate = string.Empty;
                PeriodDate cachedValue = null;
                // A null cache, from a failed lookup, just disables caching for this call.
                var dateCache = GetDateCacheForBinder(binderGuid);
                // Balance type 1 selects the start-date slot; every other id, including 0 and
                // negative numbers, selects the end-date slot.
                var isStart = balanceTypeIntID == 1;

                // An entry can exist with only the other slot filled, in which case periodDate
                // stays empty and the missing date is fetched below into the same entry.
                if (dateCache != null && dateCache.TryGetValue(priorPeriodNo, out cachedValue))
                {
                    if (isStart && !string.IsNullOrEmpty(cachedValue.StartDate))
                    {
                        periodDate = cachedValue.StartDate;
                    }
                    else if (!isStart && !string.IsNullOrEmpty(cachedValue.EndDate))
                    {
                        periodDate = cachedValue.EndDate;
                    }
                }
                // Reached on a cache miss or an empty slot, and again whenever WMManager
                // previously returned an empty string.
                if (string.IsNullOrEmpty(periodDate))
                {
                    // The entry is created once and filled slot by slot, so asking for the start
                    // and then the end of period 2 makes two WMManager calls and stores both in
                    // one PeriodDate.
                    if (cachedValue == null)
                    {
                        cachedValue = new PeriodDate();

                        // Without a cache the new PeriodDate is filled but dropped after this
                        // call.
                        if(dateCache != null)
                        {
                            dateCache.Add(priorPeriodNo, cachedValue);
                        }  
                        
                    }

                    // Any non-zero number is treated as a prior period number and passed to
                    // WMManager cast to short.
                    if (priorPeriodNo != 0)
                    {
                        if (isStart)
                        {
                            periodDate = WMManager.PPBDate(binderGuid, (short)priorPeriodNo);
                            cachedValue.StartDate = periodDate;
                        }
                        else
                        {
                            periodDate = WMManager.PPEDate(binderGuid, (short)priorPeriodNo);
                            cachedValue.EndDate = periodDate;
                        }
                    }
                    else
                    {

                        // Zero means the current period, which has its own begin and end calls on
                        // WMManager.
                        if (isStart)
                        {
                            periodDate = WMManager.CPBDate(binderGuid);
                            cachedValue.StartDate = periodDate;
                        }
                        else
                        {
                            periodDate = WMManager.CPEDate(binderGuid);
                            cachedValue.EndDate = periodDate;
                        }
                    }
                }
                // An empty date string reaches Convert.ToDateTime, which throws FormatException,
                // traced and rethrown; the five-argument overload returns an empty string instead.
                DateTime dat = Convert.ToDateTime(periodDate);
                // Parsing uses the current culture and output uses
                // RegionalSetting.Settings.DateTimeFormat, so the cache holds WMManager's raw
                // strings while callers receive display text.
                return dat.ToString(RegionalSetting.Settings.DateTimeFormat);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Calculate Period Date
        /// </summary>
        /// <param name="trialbalanceId"></param>
        /// <param name="tbType"></param>
        /// <param name="balanceTypeIntID"></param>
        /// <param name="priorPeriodNo"></param>
        /// <param name="binderGuid"></param>
        /// <returns>Period Date</returns>
        public static string CalculatePeriodDate(long trialbalanceId, WorkpaperTypeInFund tbType, int balanceTypeIntID, int priorPeriodNo, string binderGuid)
        {
            // Same caching and WMManager lookups as the three-argument overload, with two
            // differences: a Contribution trial balance type always asks for end dates, and period
            // numbers of 10000 or more are first translated into a prior period sequence number
            // through ReportsDAL. An empty date comes back as an empty string rather than an
            // exception.
            try
            {
                string periodDate = string.Empty;
                PeriodDate cachedValue = null;
                var dateCache = GetDateCacheForBinder(binderGuid);
                // priorSeqNo is what WMManager receives, while the cache stays keyed by the
                // caller's priorPeriodNo.
                int priorSeqNo = priorPeriodNo;
                // Example: balance type 1 on a Contribution type gives isStart false and so an end
                // date; on any other type it gives a start date.
                var isStart = ((tbType != WorkpaperTypeInFund.Contribution) && (balanceTypeIntID == 1));

                // Both overloads share one cache keyed the same way, so a date fetched by either
                // for the same binder and period number is served to the other.
                if (dateCache != null && dateCache.TryGetValue(priorPeriodNo, out cachedValue))
                {
                    if (isStart && !string.IsNullOrEmpty(cachedValue.StartDate))
                    {
                        periodDate = cachedValue.StartDate;
                    }
                    else if (!isStart && !string.IsNullOrEmpty(cachedValue.EndDate))
                    {
                        periodDate = cachedValue.EndDate;
                    }
                }
                // Only a miss or an empty slot leads to the database and WMManager calls below.
                if (string.IsNullOrEmpty(periodDate))
                {
                    // Numbers of 10000 or more are looked up in the database for the matching
                    // sequence number; a filled cache slot skips this query.
                    if (priorPeriodNo >= 10000)
                    {
                        // The data access object is disposed as soon as the sequence number is
                        // read.
                        using (var dao = new Engine.Data.ReportsDAL())
                        {
                            priorSeqNo = dao.GetPriorPeriodSequenceNo(trialbalanceId, priorPeriodNo);
                        }
                    }
                    // As in the other overload, one PeriodDate per period number collects both
                    // slots.
                    if (cachedValue == null)
                    {
                        cachedValue = new PeriodDate();

                        if (dateCache != null)
                        {
                            dateCache.Add(priorPeriodNo, cachedValue); ;
                        }
                    }

                    // A translated sequence number of 0 selects the current period, the same as
                    // passing 0 directly.
                    if (priorSeqNo != 0)
                    {
                        if (isStart)
                        {
                            periodDate = WMManager.PPBDate(binderGuid, (short)priorSeqNo);
                            cachedValue.StartDate = periodDate; 
                        }
                        else
                        {
                            periodDate = WMManager.PPEDate(binderGuid, (short)priorSeqNo);
                            cachedValue.EndDate = periodDate;
                        }
                    }
                    else
                    {

                        if (isStart)
                        {
                            periodDate = WMManager.CPBDate(binderGuid);
                            cachedValue.StartDate = periodDate;
                        }
                        else
                        {
                            periodDate = WMManager.CPEDate(binderGuid);
                            cachedValue.EndDate = periodDate;
                        }
                    }
                }

                // convert date to display date as per the region settings

                return string.IsNullOrEmpty(periodDate) ? periodDate : Convert.ToDateTime(periodDate).ToString(RegionalSetting.Settings.DateTimeFormat); ;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Get Fund Type Param In String
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns>Fund Type Param in String</returns>
        public static string GetFundTypeParamInString(string[] inputString)
        {
            // Collects the first field of each entry whose second ';'-separated field is exactly
            // "1", trimmed and joined with commas. Example: ["A ;1", "B;2", "C;1;x"] gives "A,C";
            // entries without a ';' are skipped and no match gives an empty string. A null array
            // throws from the foreach.
            string fundTypeSelected = string.Empty;
            foreach (string fundType in inputString)
            {
                // Only the exact text "1" counts, so a second field of " 1" with a leading space
                // does not match.
                if (fundType.Split(';').Count() > 1 && fundType.Split(';')[1] == "1")
                {
                    if (string.IsNullOrEmpty(fundTypeSelected))
                    {
                        // The first match starts the list without a leading comma; later ones are
                        // appended after one.
                        fundTypeSelected = fundType.Split(';')[0].Trim();
                    }
                    else
                    {
                        fundTypeSelected = fundTypeSelected + "," + fundType.Split(';')[0].Trim();
                    }
                }
            }
            return fundTypeSelected;
        }

        /// <summary>
        /// To Get Sub Fund Paramter in String
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns>Sub Fund Parameter</returns>
        public static string GetSubFundParamInString(string[] inputString)
        {
            // Subtype entries carry a '|'-separated prefix: the part after the first '|' is split
            // on ';' and kept when its second field is exactly "2". Example: ["T|S1 ;2", "T|S2;3",
            // "S3;2"] gives "S1"; the last entry has no '|' and is skipped.
            string fundSubTypeSelected = string.Empty;
            foreach (string fundSubType in inputString)
            {
                // All three conditions are checked left to right, so an entry lacking '|' or ';'
                // is skipped before any index could go out of range.
                if (fundSubType.Split('|').Count() > 1 && fundSubType.Split('|')[1].Split(';').Count() > 1 && fundSubType.Split('|')[1].Split(';')[1] == "2")
                {
                    if (string.IsNullOrEmpty(fundSubTypeSelected))
                    {
                        // The kept value is trimmed, so "S1 " is stored as "S1".
                        fundSubTypeSelected = fundSubType.Split('|')[1].Split(';')[0].Trim();
                    }
                    else
                    {
                        fundSubTypeSelected = fundSubTypeSelected + "," + fundSubType.Split('|')[1].Split(';')[0].Trim();
                    }
                }
            }
            return fundSubTypeSelected;
        }

        /// <summary>
        /// To Get Fund Paramter in String
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns>Fund paramter in String</returns>
        public static string GetFundParamInString(string[] inputString)
        {
            // Same pattern as the fund type helper with marker "3": ["F1;3", "F2;1"] gives "F1".
            string fundSelected = string.Empty;
            foreach (string fund in inputString)
            {
                if (fund.Split(';').Count() > 1 && fund.Split(';')[1] == "3")
                {
                    if (string.IsNullOrEmpty(fundSelected))
                    {
                        fundSelected = fund.Split(';')[0].Trim();
                    }
                    else
                    {
                        fundSelected = fundSelected + "," + fund.Split(';')[0].Trim();
                    }
                }
            }
            return fundSelected;
        }

        /// <summary>
        /// To Get Balance Type List
        /// </summary>
        /// <param name="displayFunds"></param>
        /// <param name="columnList"></param>
        /// <returns>Balance Type List</returns>
        public static List<int> GetBalanceTypeList(int displayFunds, IEnumerable<XElement> columnList)
        {
            // Collects distinct ids from built column elements in first-seen order; displayFunds 1
            // reads binding, 2 reads balancetypeintid, and any other value returns an empty list.
            var balanceTypeIntIDLst = new List<int>();
            if (displayFunds == 1)
            {
                foreach (XElement column in columnList)
                {
                    // Mode 1 takes columns with both binding and viewid whose binding has no "#"
                    // or "@"; variance columns carry no viewid and so drop out.
                    if (column.Attribute("binding") != null && column.Attribute("viewid") != null &&
                        !column.Attribute("binding").Value.Contains("#") && !column.Attribute("binding").Value.Contains("@"))
                    {
                        // The whole binding is converted with Convert.ToInt16, so it must be a
                        // bare number in the 16-bit range; other text throws FormatException and
                        // larger numbers throw OverflowException, neither caught here.
                        int balanceTypeIntId = Convert.ToInt16(column.Attribute("binding").Value);
                        // Contains keeps the list free of duplicates, so two columns on the same
                        // id yield one entry.
                        if (!balanceTypeIntIDLst.Contains(balanceTypeIntId))
                        {
                            balanceTypeIntIDLst.Add(balanceTypeIntId);
                        }
                    }
                }
            }
            else if (displayFunds == 2)
            {
                foreach (XElement column in columnList)
                {
                    // Mode 2 skips tagged elements, which include every variance column, and ids
                    // ending in "#" or "@".
                    if ((column.Attribute("tag") == null) && (column.Attribute("balancetypeintid") != null) &&
                        !column.Attribute("balancetypeintid").Value.Contains("#") && !column.Attribute("balancetypeintid").Value.Contains("@"))
                    {
                        // The same Int16 conversion rule as mode 1 applies to balancetypeintid.
                        int balanceTypeIntId = Convert.ToInt16(column.Attribute("balancetypeintid").Value);
                        if (!balanceTypeIntIDLst.Contains(balanceTypeIntId))
                        {
                            balanceTypeIntIDLst.Add(balanceTypeIntId);
                        }
                    }
                }
            }
            // An empty list results when no element qualifies or the mode is neither 1 nor 2.
            return balanceTypeIntIDLst;
        }

        /// <summary>
        /// To Get Fund Info With Selected Settings
        /// </summary>
        /// <param name="settingsParameter"></param>
        /// <returns>Fund Info With Selected Settings</returns>
        public static FundsInfo GetFundsInfoSelected(XElement settingsParameter)
        {
            // Reads setting children with name and value attributes into a FundsInfo; names are
            // matched after trimming and upper-casing, so "hideTypeTotal" works, unknown names are
            // ignored and a later duplicate overwrites an earlier one.
            string settingLabel = string.Empty;
            string settingValue = string.Empty;
            FundsInfo fundsInfo = new FundsInfo();
            // A null element returns FundsInfo with whatever its constructor sets.
            if (settingsParameter != null)
            {
                foreach (XElement setting in settingsParameter.Elements("setting"))
                {
                    // Both attributes must exist: a missing one makes .Value throw
                    // NullReferenceException, which this method does not catch.
                    settingLabel = setting.Attribute("name").Value;
                    settingValue = setting.Attribute("value").Value;
                    switch (settingLabel.Trim().ToUpper())
                    {
                        case "HIDESUBTYPETOTAL":
                            // Convert.ToBoolean accepts "true" or "false" in any letter case and
                            // throws FormatException on other text; true maps to Checked, false to
                            // Unchecked.
                            fundsInfo.HideSubTypeTotalColumns = Convert.ToBoolean(settingValue) ? CheckState.Checked : CheckState.Unchecked;
                            break;

                        case "HIDETYPETOTAL":
                            fundsInfo.HideTypeTotalColumns = Convert.ToBoolean(settingValue) ? CheckState.Checked : CheckState.Unchecked;
                            break;

                        // HIDEEMPTYFUNDS fills HideFundsWithNoAccount and
                        // HIDESUBTYPETYPETOTALWITHNOFUNDS fills HideTotalColumnsWithNoAccount; the
                        // other three names match their properties directly.
                        case "HIDEEMPTYFUNDS":
                            fundsInfo.HideFundsWithNoAccount = Convert.ToBoolean(settingValue) ? CheckState.Checked : CheckState.Unchecked;
                            break;

                        case "HIDESUBTYPETYPETOTALWITHNOFUNDS":
                            fundsInfo.HideTotalColumnsWithNoAccount = Convert.ToBoolean(settingValue) ? CheckState.Checked : CheckState.Unchecked;
                            break;

                        case "HIDEALLFUNDS":
                            // HideAllFunds Checked makes CreateFundsUserColumnsForView keep only
                            // the all-zero fund row's column.
                            fundsInfo.HideAllFunds = Convert.ToBoolean(settingValue) ? CheckState.Checked : CheckState.Unchecked;
                            break;
                    }
                }
            }
            // Settings absent from the element keep the constructor's values.
            return fundsInfo;
        }

        /// <summary>
        /// Return true if you can do filter/sorting on the Defined Column
        /// </summary>
        /// <param name="colElement"></param>
        /// <returns>true/false based on canUserCustomizeColumn</returns>
        public static bool CanUserCustomize(XElement colElement)
        {
            // Returns true exactly when the element's binding ends with "@", which among the
            // columns built here marks spacer columns; a null element gives false.
            try
            {
                // An element without a binding attribute throws NullReferenceException, which is
                // traced and rethrown.
                if (colElement != null && colElement.Attribute("binding").Value.EndsWith("@"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
    }

}

/*
 * Refreshes a workpaper's saved report parameter XML against the current binder and database.
 * RefreshReportParams copies the parameters and commonSettings into a new properties element,
 * overwrites the bguid, lfrguid and wpguid values through WMManager, and resolves tbIntID through
 * ReportsDAL. Then, chosen by the type attribute, it rebuilds the Funds parameter and, for delta
 * and report types, can rebuild the usercolumns parameter. Those rebuilds share one pattern:
 * remove the old parameter, create a new one, fill it with selection children built from database
 * rows, and append it to parameters. The private helpers work through the ReportsDAL connection
 * the public methods open, and every catch block traces the exception and rethrows it.
 */
namespace Galdalin.TrialBalance.Reports.ExcelWorkpaperManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using Galdalin.TrialBalance.Reports.CommonLibrary;
    using Galdalin.TrialBalance.Reports.Delta;
    using Galdalin.TrialBalance.Reports.Engagement;
    using Galdalin.TrialBalance.Reports.Engine.Data;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using Galdalin.TrialBalance.Reports.UI;
    using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// ParameterHelper class is use to handle all parameters
    /// </summary>
    public static class ParameterHelper
    {
        /// <summary>
        /// Get SubFund string param.
        /// </summary>
        /// <param name="inputString">Input string</param>
        /// <returns>string param</returns>
        private static string GetSubFundParamInString(string[] inputString)
        {
            // Joins with commas the first ';' field after the '|' of every entry whose second ';'
            // field there equals "2". Example: {"A|10;2", "B|11;3", "C|12;2"} yields "10,12", and
            // no match yields an empty string. RefreshReportParams passes the result as the
            // sub-fund filter of the six-argument GetFundForRefresh.
            string subFundParam = string.Empty;
            foreach (string listItem in inputString)
            {
                // Entries with no '|', or with no ';' after it, are skipped instead of throwing on
                // the index. Only the second ';' field is compared, exactly and untrimmed, so "10;
                // 2" does not match.
                if (listItem.Split('|').Count() > 1 &&
                    listItem.Split('|')[1].Split(';').Count() > 1 &&
                    listItem.Split('|')[1].Split(';')[1] == "2")
                {
                    // The first match is stored alone so the joined result never starts with a
                    // comma.
                    if (string.IsNullOrEmpty(subFundParam))
                    {
                        subFundParam = listItem.Split('|')[1].Split(';')[0].Trim();
                    }
                    else
                    {
                        subFundParam = subFundParam + "," + listItem.Split('|')[1].Split(';')[0].Trim();
                    }
                }
            }

            return subFundParam;
        }

        /// <summary>
        /// Get FundType string param
        /// </summary>
        /// <param name="inputString">Input string</param>
        /// <returns>FundTypeparam</returns>
        private static string GetFundTypeParamInString(string[] inputString)
        {
            // Uses the same joining pattern as the sub-fund helper, but splits the whole entry on
            // ';' with no '|' step, and the marker is "1". Example: {"5;1", "6;1", "A|10;2"}
            // yields "5,6", because the third entry's second field is "2".
            string fundTypeParam = string.Empty;
            foreach (string listItem in inputString)
            {
                // Only the second ';' field is tested and any further fields are ignored. The
                // first field is trimmed but otherwise taken whole.
                if (listItem.Split(';').Count() > 1 && listItem.Split(';')[1] == "1")
                {
                    if (string.IsNullOrEmpty(fundTypeParam))
                    {
                        fundTypeParam = listItem.Split(';')[0].Trim();
                    }
                    else
                    {
                        fundTypeParam = fundTypeParam + "," + listItem.Split(';')[0].Trim();
                    }
                }
            }

            return fundTypeParam;
        }

        /// <summary>
        /// Get Fund string param
        /// </summary>
        /// <param name="inputString">Input string</param>
        /// <returns>Fund string param</returns>
        private static string GetFundParamInString(string[] inputString)
        {
            // Uses the same pattern with the marker "3". Example: {"7;3", "5;1"} yields "7".
            // Because the entry is not split on '|' first, an entry such as "A|9;3" would
            // contribute "A|9" as a whole.
            string fundParam = string.Empty;
            foreach (string listItem in inputString)
            {
                if (listItem.Split(';').Count() > 1 && listItem.Split(';')[1] == "3")
                {
                    if (string.IsNullOrEmpty(fundParam))
                    {
                        fundParam = listItem.Split(';')[0].Trim();
                    }
                    else
                    {
                        fundParam = fundParam + "," + listItem.Split(';')[0].Trim();
                    }
                }
            }

            return fundParam;
        }

        /// <summary>
        /// Get selected funds as data row list
        /// </summary>
        /// <param name="tbIntID">TB int ID</param>
        /// <param name="reportDAL">Report data access layer</param>
        /// <param name="fundElement">Fund element</param>
        /// <returns>Data row list</returns>
        private static List<DataRow> GetFundForRefreshAll(int tbIntID, ReportsDAL reportDAL, XElement fundElement)
        {
            // Returns the rows of GetFundForRefreshAll for the trial balance. As a side effect it
            // appends one selection child per row to fundElement, so the XML list and the returned
            // list hold the same funds in the same order.
            List<DataRow> fundVisitList = new List<DataRow>();
            try
            {
                fundVisitList = new List<DataRow>();
                DataTable selectedFunds = reportDAL.GetFundForRefreshAll(tbIntID);
                // A null or empty table leaves fundElement unchanged and returns an empty list.
                if (selectedFunds != null && selectedFunds.Rows.Count > 0)
                {
                    foreach (DataRow row in selectedFunds.Rows)
                    {
                        // Each selection records the fund id as value and "FundCharID:Description"
                        // as name. DBNull.ToString() is empty, so a row with FundCharID "F1" and
                        // no description gets the name "F1:". The type and sub-type index and id
                        // columns are copied as four more attributes, so later readers of the
                        // Funds parameter get them without a query.
                        fundElement.Add(new XElement(
                            "selection",
                            new XAttribute("value", row["FundIntID"]),
                            new XAttribute("name", row["FundCharID"]?.ToString() + ":" + row["Description"]?.ToString()),
                            new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                            new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                            new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                            new XAttribute("fundtypeid", row["FundTypeIntID"])));

                        fundVisitList.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // throw; without an argument rethrows the traced exception with its original stack
                // trace.
                throw;
            }

            return fundVisitList;
        }

        /// <summary>
        /// Get selected funds as data row list
        /// </summary>
        /// <param name="tbIntID">TB int ID</param>
        /// <param name="reportDAL">Report data access layer</param>
        /// <param name="fundElement">Fund element</param>
        /// <param name="strFundTypesParam">Fund type param</param>
        /// <param name="strSubFundsParam">Sub Fund param</param>
        /// <param name="strFundsParam">Fund param</param>
        /// <returns>Data row list</returns>
        private static List<DataRow> GetFundForRefresh(int tbIntID, ReportsDAL reportDAL, XElement fundElement, string strFundTypesParam, string strSubFundsParam, string strFundsParam)
        {
            // Has the same shape as the refresh-all helper, but the database query is narrowed by
            // the three comma-joined filters built from SelectedTreeViewData. An empty filter is
            // passed through as an empty string.
            List<DataRow> fundVisitList = new List<DataRow>();
            try
            {
                fundVisitList = new List<DataRow>();
                // The filters go to the DAL in the order fund type, sub-fund, fund, matching the
                // helpers that built them in RefreshReportParams.
                DataTable selectedFunds = reportDAL.GetFundForRefresh(tbIntID, strFundTypesParam, strSubFundsParam, strFundsParam);

                if (selectedFunds != null && selectedFunds.Rows.Count > 0)
                {
                    foreach (DataRow row in selectedFunds.Rows)
                    {
                        fundElement.Add(new XElement(
                            "selection",
                            new XAttribute("value", row["FundIntID"]),
                            new XAttribute("name", row["FundCharID"]?.ToString() + ":" + row["Description"]?.ToString()),
                            new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                            new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                            new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                            new XAttribute("fundtypeid", row["FundTypeIntID"])));

                        fundVisitList.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return fundVisitList;
        }

        /// <summary>
        /// Get selected funds as data row list
        /// </summary>
        /// <param name="tbIntID">TB int ID</param>
        /// <param name="reportDAL">Report data access layer</param>
        /// <param name="fundElement">Fund element</param>
        /// <param name="strFundsParam">Fund param</param>
        /// <returns>Data row list</returns>
        private static List<DataRow> GetFundForRefresh(int tbIntID, ReportsDAL reportDAL, XElement fundElement, string strFundsParam)
        {
            // This fund-only variant is used when SelectedTreeViewData has no fund-type or
            // sub-fund entries. strFundsParam may itself be empty when no entry carries the "3"
            // marker.
            List<DataRow> fundVisitList = new List<DataRow>();
            try
            {
                fundVisitList = new List<DataRow>();
                DataTable selectedFunds = reportDAL.GetFundForRefresh(tbIntID, strFundsParam);

                if (selectedFunds != null && selectedFunds.Rows.Count > 0)
                {
                    foreach (DataRow row in selectedFunds.Rows)
                    {
                        fundElement.Add(new XElement(
                            "selection",
                            new XAttribute("value", row["FundIntID"]),
                            new XAttribute("name", row["FundCharID"]?.ToString() + ":" + row["Description"]?.ToString()),
                            new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                            new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                            new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                            new XAttribute("fundtypeid", row["FundTypeIntID"])));

                        fundVisitList.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return fundVisitList;
        }

        /// <summary>
        /// Reresh Fund And User Column
        /// </summary>
        /// <param name="newPropertiesElement">Properties element</param>
        /// <param name="reportDAL">Report DAL object</param>
        /// <param name="parameters">Parameters element</param>
        /// <param name="allparameters">All parameter list</param>
        /// <param name="columnInfoList">Column info list</param>
        /// <param name="tbIntID">TB Int Id</param>
        /// <param name="rptdefName">Report def name</param>
        private static void RefreshFundAndUserColumnForRefresh(XElement newPropertiesElement, ReportsDAL reportDAL, XElement parameters, IEnumerable<XElement> allparameters, List<SelectedColumnInfo> columnInfoList, int tbIntID, string rptdefName)
        {
            // Builds the fund list for the report-type user-column rebuild, then replaces the
            // usercolumns parameter. fundList order matters to the column builder: first the
            // single row of GetFundNoneDetails called with false, then each selected fund's
            // details in selection order.
            List<DataRow> fundList = null;
            try
            {
                fundList = new List<DataRow>();

                XElement currentParam = null;

                // The journal entry balance type ids are fetched once here and handed to both
                // column-creation paths in GetFundUserColumnsForRefresh.
                List<int> journalEntryBalTypeIntId = reportDAL.GetJournalEntryTypeIDs(tbIntID);

                DataTable result = reportDAL.GetFundNoneDetails(tbIntID, false);

                // Only the first row of the none-details result is used. An empty result adds
                // nothing.
                if (result.Rows.Count > 0)
                {
                    fundList.Add(result.Rows[0]);
                }

                // allparameters is a deferred query over the parameters element, so this lookup
                // sees the Funds element that RefreshReportParams rebuilt just before, not the
                // removed original. A Funds parameter must be present, because its selections are
                // read without a null test.
                currentParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();
                IEnumerable<XElement> selectedFunds = currentParam.Elements("selection");
                List<int> selFunds = new List<int>();
                foreach (XElement selFund in selectedFunds)
                {
                    // Selections without a value attribute are skipped. int.Parse throws on
                    // non-numeric text; the values written by the GetFund helpers come from
                    // FundIntID.
                    if (selFund.Attribute("value") != null)
                    {
                        string value = selFund.Attribute("value").Value;
                        selFunds.Add(int.Parse(value));
                    }
                }

                // Each id triggers its own details query, and ids with no rows drop out, so
                // fundList can be shorter than the selection.
                fundList.AddRange(GetSelectedFundsDetails(tbIntID, reportDAL, selFunds));

                currentParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();

                // When there is no usercolumns parameter, the parameters are left as they are.
                if (currentParam != null)
                {
                    currentParam.Remove();

                    // The replacement starts empty and is appended at the end of parameters, so
                    // its position among the parameter elements changes.
                    // GetFundUserColumnsForRefresh fills it and returns the same element.
                    XElement newParameter = new XElement("parameter", new XAttribute("type", "list"), new XAttribute("name", "usercolumns"));

                    parameters.Add(GetFundUserColumnsForRefresh(reportDAL, rptdefName, newParameter, journalEntryBalTypeIntId, columnInfoList, tbIntID, newPropertiesElement, fundList));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Get fund user columns for refresh
        /// </summary>
        /// <param name="reportDAL">Report DAL Object</param>
        /// <param name="reportDef">Report def name</param>
        /// <param name="userColumns">User Columns</param>
        /// <param name="lstJEBalanceTypeIntIds">Journal entry balance type int Ids</param>
        /// <param name="columnInfoList">Column Info </param>
        /// <param name="TBID">TB Int Id</param>
        /// <param name="propertiesElement">Properties element</param>
        /// <param name="fundList">Fund list</param>
        /// <returns>XML element</returns>
        private static XElement GetFundUserColumnsForRefresh(ReportsDAL reportDAL, string reportDef, XElement userColumns, List<int> lstJEBalanceTypeIntIds, List<SelectedColumnInfo> columnInfoList, long TBID, XElement propertiesElement, List<DataRow> fundList)
        {
            try
            {

                // propertiesElement is the rebuilt properties element, so the bguid and tbIntID
                // read below are the values RefreshReportParams has just written from the binder
                // and the database.
                IEnumerable<XElement> childNodeParams = propertiesElement.Element("parameters").Elements("parameter");

                int iFundLayout = 0;
                int sumType = 0;

                bool showWPRefColumns = false;
                bool includeTotalColumn = false;
                bool showFundTotalColumnOnly = false;

                // Without a type attribute the workpaper type defaults to FundsEnteredView.
                // Enum.Parse throws for a type string that names no member of WorkpaperTypeInFund.
                WorkpaperTypeInFund workPaperType = WorkpaperTypeInFund.FundsEnteredView;

                if (propertiesElement.Attribute("type") != null)
                {
                    workPaperType = (WorkpaperTypeInFund)System.Enum.Parse(typeof(WorkpaperTypeInFund), propertiesElement.Attribute("type").Value);
                }

                // FundLayout and summarytype are read with 0 as the default argument. FundLayout 2
                // later selects the fund-list column builder, and any other value selects the
                // trial-balance one.
                XElement currentParam = childNodeParams.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("FundLayout"));
                if (currentParam != null)
                {
                    iFundLayout = CommonFunctions.GetIntSafely(currentParam.Attribute("value").Value, 0);
                }

                currentParam = childNodeParams.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("summarytype"));
                if (currentParam != null)
                {
                    sumType = CommonFunctions.GetIntSafely(currentParam.Attribute("value").Value, 0);
                }

                // The three flags come from commonSettings, which must exist. Convert.ToBoolean
                // accepts "true" or "false" in any letter case and throws for other text such as
                // "1".
                currentParam = propertiesElement.Element("commonSettings").Elements("setting").Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("ShowWPRefColumns")).FirstOrDefault();

                if (currentParam != null && currentParam.Attribute("value") != null)
                {
                    showWPRefColumns = Convert.ToBoolean(currentParam.Attribute("value").Value);
                }

                currentParam = propertiesElement.Element("commonSettings").Elements("setting").Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("IncludeTotalColumn")).FirstOrDefault();

                if (currentParam != null && currentParam.Attribute("value") != null)
                {
                    includeTotalColumn = Convert.ToBoolean(currentParam.Attribute("value").Value);
                }

                currentParam = propertiesElement.Element("commonSettings").Elements("setting").Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("ShowFundTotalColumnOnly")).FirstOrDefault();

                if (currentParam != null && currentParam.Attribute("value") != null)
                {
                    showFundTotalColumnOnly = Convert.ToBoolean(currentParam.Attribute("value").Value);
                }

                string strBGuid = string.Empty;
                currentParam = childNodeParams.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("bguid"));
                if (currentParam != null)
                {
                    strBGuid = currentParam.Attribute("value").Value;
                }

                string strTbIntID = string.Empty;
                currentParam = childNodeParams.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("tbIntID"));
                if (currentParam != null)
                {
                    strTbIntID = currentParam.Attribute("value").Value;
                }

                // Enum.TryParse accepts member names or numbers. On failure it sets rptType to the
                // enum's zero value, which is not necessarily NotSet.
                WorkpaperTypeInFund rptType = WorkpaperTypeInFund.NotSet;
                currentParam = childNodeParams.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("tbTypeID"));
                if (currentParam != null)
                {
                    Enum.TryParse<WorkpaperTypeInFund>(currentParam.Attribute("value").Value, out rptType);
                }

                // Layout 2 builds the columns from fundList plus the two total-column flags. Other
                // layouts build from the trial balance id and rptType and do not receive fundList
                // or those flags.
                if (iFundLayout == 2)
                {
                    UserColumn.CreateFundsUserColumnsForRefresh(fundList, lstJEBalanceTypeIntIds, userColumns, columnInfoList, sumType, showWPRefColumns, workPaperType, reportDef, includeTotalColumn, showFundTotalColumnOnly, strBGuid);
                }
                else
                {
                    // Convert.ToInt64 throws on the empty default, so a tbIntID parameter is
                    // required whenever this method runs; the period-end refresh below needs it
                    // too.
                    UserColumn.CreateUserColumnsForRefresh(Convert.ToInt64(strTbIntID), rptType, lstJEBalanceTypeIntIds, userColumns, columnInfoList, sumType, showWPRefColumns, workPaperType, reportDef, strBGuid);
                }

                // The period-end date refresh runs after either builder, on the columns they have
                // just written into userColumns.
                UserColumn.RefreshPeriodEndDate(Convert.ToInt64(strTbIntID), rptType, userColumns, strBGuid);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return userColumns;
        }

        /// <summary>
        /// Get Selected Funds Details
        /// </summary>
        /// <param name="tbIntID">FileID of TB file</param>
        /// <param name="reportDAL">Report data accesslayer object</param>
        /// <param name="fundList">Fund details</param>
        /// <returns>Fund list</returns>
        private static List<DataRow> GetSelectedFundsDetails(int tbIntID, ReportsDAL reportDAL, List<int> fundList)
        {
            // Looks up each fund id separately and keeps only the first row returned. Funds with
            // no details are skipped without error, and the output follows the input order.
            List<DataRow> fundVisitList = new List<DataRow>();

            foreach (int intFundID in fundList)
            {
                DataTable outputTable = reportDAL.GetFundAllDetails(tbIntID, intFundID);
                if (outputTable.Rows.Count > 0)
                {
                    DataRow row = outputTable.Rows[0];
                    fundVisitList.Add(row);
                }
            }

            return fundVisitList;
        }

        /// <summary>
        /// Refresh report parameter
        /// </summary>
        /// <param name="wpPath">Workpaper Path</param>
        /// <param name="parameterXML">Workpaper parameter xml</param>
        /// <returns>Refer report parameter xml</returns>
        public static XElement RefreshReportParams(this string wpPath, XElement parameterXML)
        {
            // This extension method on the workpaper path returns a new properties element built
            // from parameterXML. In it the binder, workpaper and trial balance identifiers are
            // refreshed and, depending on the type attribute, the Funds and usercolumns parameters
            // are regenerated from the database.
            XElement reportParamElement = null;

            try
            {
                reportParamElement = new XElement("properties");

                // type and name are copied only when present. A missing type skips all three
                // refresh branches below, so only the GUID updates apply.
                if (parameterXML.Attribute("type") != null)
                {
                    reportParamElement.Add(new XAttribute("type", parameterXML.Attribute("type").Value));
                }

                if (parameterXML.Attribute("name") != null)
                {
                    reportParamElement.Add(new XAttribute("name", parameterXML.Attribute("name").Value));
                }

                // LINQ to XML clones an element that already has a parent when it is added, so
                // these are copies, and every later edit touches the returned element, not
                // parameterXML. Add(null) is ignored, so a missing commonSettings adds nothing;
                // the branches below read commonSettings without a null test.
                reportParamElement.Add(parameterXML.Element("parameters"));
                reportParamElement.Add(parameterXML.Element("commonSettings"));

                int tbIntId = 0;
                int summaryType = 0;
                string strTBGuid = null;
                string strBGuid = null;
                string strWPGuid = null;
                string worngID = null;
                XElement currentParam = null;
                XElement currentBGuid = null;
                // parameters refers to the copy inside reportParamElement. allCurrentParam is a
                // deferred query over its children, so each later lookup sees the elements as they
                // are at that moment, including ones removed and re-added.
                XElement parameters = reportParamElement.Element("parameters");
                IEnumerable<XElement> allCurrentParam = parameters.Elements("parameter");

                // The value of rptdefnname is kept as the report definition name handed to the
                // fund and user-column rebuilds. RefreshFundAndUserColumn compares it with two
                // summary view names.
                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("rptdefnname")).FirstOrDefault();
                if (currentBGuid != null)
                {
                    worngID = currentBGuid.Attribute("value").Value;
                }

                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("bguid")).FirstOrDefault();

                if (currentBGuid != null)
                {
                    // The chained assignment writes the binder GUID into the XML and keeps it for
                    // the trial balance lookups below. Without a bguid parameter, strBGuid stays
                    // null for those lookups.
                    currentBGuid.Attribute("value").Value = strBGuid = WMManager.GetBinderGUID(wpPath);
                }

                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("lfrguid")).FirstOrDefault();

                if (currentBGuid != null)
                {
                    // Unlike the binder and workpaper GUIDs, this value does not depend on wpPath.
                    currentBGuid.Attribute("value").Value = WMManager.GetLongLFR();
                }

                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("wpguid")).FirstOrDefault();

                if (currentBGuid != null)
                {
                    // The workpaper GUID is kept for the delta branch, which resolves the trial
                    // balance from it.
                    currentBGuid.Attribute("value").Value = strWPGuid = WMManager.GetWorkpaperGUID(wpPath);
                }

                #region BEGIN ReportCode
                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("summarytype")).FirstOrDefault();
                if (currentBGuid != null)
                {
                    // A summarytype of 3 later attaches database-defined referenced columns to the
                    // selected ones in the report branch.
                    summaryType = CommonFunctions.GetIntSafely(currentBGuid.Attribute("value").Value, 0);
                }
                #endregion END ReportCode

                // Both DAL objects are connected before any branch runs and are disposed at the
                // end of the try block.
                LocalAdminDAL localAdminDAL = new LocalAdminDAL();

                localAdminDAL.Connect();

                ReportsDAL reportDAL = new ReportsDAL();

                reportDAL.Connect();

                // Three blocks follow: DeltaView, any type that CommonFunctions.IsReport accepts,
                // and FundsEnteredView. The last is a separate if rather than an else-if, so a
                // type that IsReport accepts and that also equals FundsEnteredView runs both the
                // report block and the funds-entered block.
                if (reportParamElement.Attribute("type") != null && (WorkpaperTypeInFund)System.Enum.Parse(typeof(WorkpaperTypeInFund), reportParamElement.Attribute("type").Value) == WorkpaperTypeInFund.DeltaView)
                {
                    bool chkHideEmptyFunds = false;
                    bool chkHideSubTypeTotal = false;

                    currentBGuid = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("tbIntID")).FirstOrDefault();

                    if (currentBGuid != null)
                    {
                        // For delta workpapers the trial balance id comes from the binder and
                        // workpaper GUIDs. It overwrites the tbIntID value, which the later
                        // user-column code reads back.
                        tbIntId = reportDAL.GetTrialBalanceIntID(WMManager.GetTrialBalanceGuid(strBGuid, strWPGuid));

                        currentBGuid.Attribute("value").Value = tbIntId.ToString();
                    }

                    // Both hide flags default to false. They pass through RefreshFundAndUserColumn
                    // to GetFunds, where they narrow the fund query.
                    currentBGuid = reportParamElement.Element("commonSettings").Elements("setting").Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("HideEmptyFunds")).FirstOrDefault();
                    if (currentBGuid != null && currentBGuid.Attribute("value") != null)
                    {
                        chkHideEmptyFunds = Convert.ToBoolean(currentBGuid.Attribute("value").Value);
                    }

                    currentBGuid = reportParamElement.Element("commonSettings").Elements("setting").Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("HideSubTypeTypeTotalWithNoFunds")).FirstOrDefault();

                    if (currentBGuid != null && currentBGuid.Attribute("value") != null)
                    {
                        chkHideSubTypeTotal = Convert.ToBoolean(currentBGuid.Attribute("value").Value);
                    }

                    // reportParamElement is passed as the properties element, so
                    // GetFundUserColumns reads the refreshed bguid and tbIntID from it.
                    RefreshFundAndUserColumn(reportParamElement, reportDAL, parameters, allCurrentParam, tbIntId, worngID, chkHideEmptyFunds, chkHideSubTypeTotal);
                }
                else if (reportParamElement.Attribute("type") != null && CommonFunctions.IsReport(reportParamElement.Attribute("type").Value))
                {
                    // In report workpapers the trial balance id is resolved from the binder GUID
                    // and the saved global trial balance GUID. A missing tbglobalguid leaves
                    // strTBGuid null for that lookup.
                    currentBGuid = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("tbglobalguid")).FirstOrDefault();

                    if (currentBGuid != null)
                    {
                        strTBGuid = currentBGuid.Attribute("value").Value;
                    }

                    currentBGuid = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("tbIntID")).FirstOrDefault();

                    if (currentBGuid != null)
                    {
                        tbIntId = reportDAL.GetTrialBalanceIntID(WMManager.GetTBGuidBasedOnGlobalTBId(strBGuid, strTBGuid));
                        currentBGuid.Attribute("value").Value = tbIntId.ToString();
                    }

                    #region BEGIN ReportCode
                    // The Funds parameter and its FundLevel, FundIndex and SelectedTreeViewData
                    // attributes must all be present, because they are read here before any null
                    // test.
                    XElement fundParameter = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();
                    string fundLevel = fundParameter.Attribute("FundLevel").Value;
                    string fundIndex = fundParameter.Attribute("FundIndex").Value;
                    string selectedTreeView = fundParameter.Attribute("SelectedTreeViewData").Value;

                    XElement newFundParameter = null;

                    List<DataRow> fundVisitList = new List<DataRow>();

                    // The comparison is ordinal and case-sensitive, so only the exact text "All"
                    // rebuilds the list from every fund. The replacement then stores "All" in all
                    // three attributes, whatever the old FundLevel and FundIndex were.
                    if (selectedTreeView.Equals("All"))
                    {
                        if (fundParameter != null)
                        {
                            fundParameter.Remove();
                            newFundParameter = new XElement(
                                                                "parameter",
                                                                new XAttribute("type", "list"),
                                                                new XAttribute("name", "Funds"),
                                                                new XAttribute("FundLevel", "All"),
                                                                new XAttribute("FundIndex", "All"),
                                                                new XAttribute("SelectedTreeViewData", "All"));

                            fundVisitList.AddRange(GetFundForRefreshAll(tbIntId, reportDAL, newFundParameter));
                        }

                        // The new Funds is appended after the old one is removed, so Funds moves
                        // to the end of parameters.
                        parameters.Add(newFundParameter);
                    }
                    else
                    {
                        if (fundParameter != null)
                        {
                            // A partial selection keeps its saved level, index and tree-view text.
                            // Only the selection children are regenerated from the database.
                            newFundParameter = new XElement(
                                                                   "parameter",
                                                                   new XAttribute("type", "list"),
                                                                   new XAttribute("name", "Funds"),
                                                                   new XAttribute("FundLevel", fundLevel),
                                                                   new XAttribute("FundIndex", fundIndex),
                                                                   new XAttribute("SelectedTreeViewData", selectedTreeView));

                            // SelectedTreeViewData is split on commas into entries for the three
                            // helpers. Example: "5;1,A|10;2,7;3" gives fund types "5", sub-funds
                            // "10" and funds "7", so the three-filter query runs. "7;3,8;3" gives
                            // only funds "7,8", so the fund-only query runs.
                            string[] treeViewGrid = selectedTreeView.Split(',');

                            string fundTypeParam = GetFundTypeParamInString(treeViewGrid);
                            string subFundParam = GetSubFundParamInString(treeViewGrid);
                            string fundParam = GetFundParamInString(treeViewGrid);

                            // Both branches remove the old Funds, fill the new one through the
                            // query and append it. They differ only in which DAL overload receives
                            // the filters.
                            if (!string.IsNullOrEmpty(fundTypeParam) || !string.IsNullOrEmpty(subFundParam))
                            {
                                fundParameter.Remove();
                                fundVisitList.AddRange(GetFundForRefresh(tbIntId, reportDAL, newFundParameter, fundTypeParam, subFundParam, fundParam));
                                parameters.Add(newFundParameter);
                            }
                            else
                            {
                                fundParameter.Remove();
                                fundVisitList.AddRange(GetFundForRefresh(tbIntId, reportDAL, newFundParameter, fundParam));
                                parameters.Add(newFundParameter);
                            }
                        }
                    }

                    // Holds the usercolumns parameter element of the copied parameters. It must
                    // exist, because its selection children are read without a null test, and each
                    // selection describes one saved column.
                    XElement newPropertiesElement = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();

                    int iFundLayout = 0;
                    currentParam = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("FundLayout")).FirstOrDefault();
                    if (currentParam != null)
                    {
                        iFundLayout = CommonFunctions.GetIntSafely(currentParam.Attribute("value").Value, 0);
                    }

                    IEnumerable<XElement> selectednodes = newPropertiesElement.Elements("selection");
                    // columnInfoList gathers the columns passed on to the user-column rebuild.
                    // columnInfoListWPRef gathers the selections whose balancetypeintid is 102.
                    List<SelectedColumnInfo> columnInfoList = new List<SelectedColumnInfo>();
                    List<SelectedColumnInfo> columnInfoListWPRef = new List<SelectedColumnInfo>();
                    SelectedColumnInfo selitem = null;
                    DataTable balanceColDataTable = null;
                    // balanceColDataTable stays null when there are no selections. The loops below
                    // then have nothing to iterate, so it is never read.
                    if (selectednodes.Count() > 0)
                    {
                        // The dictionary acts as a set of ids already seen, while the list keeps
                        // them in first-seen order for the single GetBalanceTypesByIds query.
                        Dictionary<int, int> balTypeIntIdList = new Dictionary<int, int>();
                        List<int> aldTypeIntIdList = new List<int>();
                        foreach (XElement xe in selectednodes)
                        {
                            int balanceTypeIntID = 0;
                            // Only plain bindings qualify: no '#', no '@' and no varianceThreshold
                            // attribute.
                            if (xe.Attribute("binding") != null && !xe.Attribute("binding").Value.Contains("#") && !xe.Attribute("binding").Value.Contains("@") && xe.Attribute("varianceThreshold") == null)
                            {
                                // && binds tighter than ||, so this reads as (binding has no '-'
                                // and parses as an int) or balancetypeintid parses. Example:
                                // binding "12" gives id 12, while binding "12 - 3" falls back to
                                // balancetypeintid, which must then exist. If neither parses, no
                                // id is recorded.
                                if (!xe.Attribute("binding").Value.Contains("-") &&
                                   int.TryParse(xe.Attribute("binding").Value, out balanceTypeIntID) ||
                                   int.TryParse(xe.Attribute("balancetypeintid").Value, out balanceTypeIntID))
                                {
                                    if (!balTypeIntIdList.ContainsKey(balanceTypeIntID))
                                    {
                                        aldTypeIntIdList.Add(balanceTypeIntID);
                                        balTypeIntIdList.Add(balanceTypeIntID, balanceTypeIntID);
                                    }
                                }
                            }
                        }

                        // The database is queried only when at least one id was collected.
                        // Otherwise balanceColDataTable is an empty table.
                        if (aldTypeIntIdList != null && aldTypeIntIdList.Count() > 0)
                        {
                            balanceColDataTable = reportDAL.GetBalanceTypesByIds(tbIntId, aldTypeIntIdList);
                        }
                        else
                        {
                            balanceColDataTable = new DataTable();
                        }
                    }

                    // The two loops differ only in parsing. FundLayout 1 converts the whole
                    // binding, tag and variance column text, while other layouts keep the part
                    // before the first '-'. Example: binding "14 - 3" gives 14 under other
                    // layouts, but makes Convert.ToInt16 throw under layout 1.
                    if (iFundLayout == 1)
                    {
                        foreach (XElement xe in selectednodes)
                        {
                            // Bindings with '#' or '@' are skipped here, matching the id
                            // collection above.
                            if (xe.Attribute("binding") != null && !xe.Attribute("binding").Value.Contains("#") && !xe.Attribute("binding").Value.Contains("@"))
                            {
                                short bindingValue = -1;
                                int balanceTypeIntID = 0;

                                // The mapping id comes from binding when a viewid attribute
                                // exists; otherwise it comes from tag for balancetypeintid 101, or
                                // from binding for 102. Any other selection keeps -1 and is
                                // dropped at the duplicate test.
                                if (xe.Attribute("viewid") != null)
                                {
                                    bindingValue = Convert.ToInt16(xe.Attribute("binding").Value);
                                }
                                else if (xe.Attribute("balancetypeintid").Value == "101")
                                {
                                    bindingValue = Convert.ToInt16(xe.Attribute("tag").Value);
                                }
                                else if (xe.Attribute("balancetypeintid").Value == "102")
                                {
                                    bindingValue = Convert.ToInt16(xe.Attribute("binding").Value);
                                }

                                // balanceTypeIntID is used only to find a display abbreviation
                                // below. Selections with a varianceThreshold keep 0 for that
                                // lookup.
                                if (xe.Attribute("varianceThreshold") == null)
                                {
                                    if (!xe.Attribute("binding").Value.Contains("-"))
                                    {
                                        // The fallback runs when binding is not numeric, as with a
                                        // function expression. A failed TryParse leaves 0.
                                        if (!int.TryParse(xe.Attribute("binding").Value, out balanceTypeIntID))
                                        {
                                            int.TryParse(xe.Attribute("balancetypeintid").Value, out balanceTypeIntID);
                                        }
                                    }
                                    else
                                    {
                                        int.TryParse(xe.Attribute("balancetypeintid").Value, out balanceTypeIntID);
                                    }
                                }

                                // Only the first selection for each mapping id is kept, and the
                                // test searches columnInfoList only.
                                if (bindingValue != -1 && columnInfoList.FirstOrDefault(param => param.BalanceTypePeriodMappingIntID == bindingValue) == null)
                                {
                                    // The header text is the starting label. BalanceTypeIntID
                                    // comes from balancetypeintid, which must parse as a short.
                                    SelectedColumnInfo columnInfo = new SelectedColumnInfo()
                                    {
                                        Abbrev = xe.Attribute("HeaderText").Value.ToString(),
                                        Name = xe.Attribute("HeaderText").Value.ToString(),
                                        BalanceTypePeriodMappingIntID = bindingValue,
                                        BalanceTypeIntID = Convert.ToInt16(xe.Attribute("balancetypeintid").Value)
                                    };
                                    selitem = columnInfo;

                                    if (xe.Attribute("PeriodPriorNo") != null)
                                    {
                                        selitem.PriorPeriodNo = Convert.ToInt16(xe.Attribute("PeriodPriorNo").Value);
                                    }

                                    // The balance type table is matched on its
                                    // BalanceTypePeriodMappingIntID column against
                                    // balanceTypeIntID. A hit replaces both label fields with the
                                    // database Abbreviation.
                                    DataRow reCol = balanceColDataTable.AsEnumerable().Where(param => Convert.ToInt16(param["BalanceTypePeriodMappingIntID"]) == balanceTypeIntID).FirstOrDefault();
                                    if (reCol != null)
                                    {
                                        selitem.Abbrev = reCol["Abbreviation"].ToString();
                                        selitem.Name = reCol["Abbreviation"].ToString();
                                    }

                                    // Selections with balance type 102 also need formula and
                                    // refmapid attributes.
                                    if (selitem.BalanceTypeIntID == 102)
                                    {
                                        selitem.Formula = xe.Attribute("formula").Value.ToString();
                                        selitem.ReferencedMappingIntID = Convert.ToInt16(xe.Attribute("refmapid").Value);
                                    }

                                    // Variance selections need a varianceThreshold attribute and a
                                    // binding that holds two column references in parentheses.
                                    // Example: "FUNCTION.A({3}<>{5})" has '(' at index 10 and ')'
                                    // at 19, so temp is 11, temp1 is 18, and the substring is the
                                    // eight characters between them.
                                    if (selitem.BalanceTypeIntID == 101)
                                    {
                                        selitem.IsVariance = true;
                                        string strVarianceThreshold = xe.Attribute("varianceThreshold").Value;
                                        string strVarRef = xe.Attribute("binding").Value;
                                        strVarRef.Replace("function.", string.Empty);
                                        int temp = strVarRef.IndexOf("(") + 1;
                                        int temp1 = strVarRef.IndexOf(")") - 1;
                                        // temp1 > temp needs at least two characters inside the
                                        // parentheses. With neither parenthesis present, temp is 0
                                        // and temp1 is -2, so the selection gets no variance
                                        // columns.
                                        if (temp1 > temp)
                                        {
                                            // After ConvertOldParameterString the text is split on
                                            // "<>", and each side is trimmed of braces. If the
                                            // example text comes through as "{3}<>{5}", the
                                            // columns become 3 and 5. A split with fewer than two
                                            // parts throws on the second index.
                                            string[] tempScno = System.Text.RegularExpressions.Regex.Split(strVarRef.Substring(temp, temp1 - temp + 1).ConvertOldParameterString(), "<>");
                                            selitem.VarianceColumn1 = Convert.ToInt16(tempScno[0].Trim(new char[] { '{', '}' }));
                                            selitem.VarianceColumn2 = Convert.ToInt16(tempScno[1].Trim(new char[] { '{', '}' }));
                                            // The percent test uses Name, which may already be the
                                            // database abbreviation. Percent thresholds are parsed
                                            // with the current culture and rounded to two places,
                                            // so "7.456" becomes 7.46. An empty threshold stays
                                            // empty.
                                            if (selitem.Name.Contains("%"))
                                            {
                                                selitem.VariancePercent = true;
                                                string strFormatedVarThr = (strVarianceThreshold.Equals(string.Empty)) ? strVarianceThreshold : ((double)(Math.Round(Convert.ToDouble(strVarianceThreshold), 2))).ToString();
                                                selitem.VariancePT = strFormatedVarThr;
                                            }
                                            else
                                            {
                                                selitem.VariancePercent = false;
                                                selitem.VarianceDT = xe.Attribute("varianceThreshold").Value;
                                            }

                                            // ToUpper makes the prefix test case-insensitive, so a
                                            // binding starting "function.a" also sets the absolute
                                            // flag.
                                            if (xe.Attribute("binding").Value.ToUpper().StartsWith("FUNCTION.A"))
                                            {
                                                selitem.VarianceAbsolute = System.Windows.Forms.CheckState.Checked;
                                            }
                                            else
                                            {
                                                selitem.VarianceAbsolute = System.Windows.Forms.CheckState.Unchecked;
                                            }
                                        }
                                    }

                                    // Selections with balance type 102 go to the separate list.
                                    // All others join columnInfoList, which later receives the
                                    // summary-type pairing and goes to the user-column rebuild.
                                    if (selitem.BalanceTypeIntID != 102)
                                    {
                                        columnInfoList.Add(selitem);
                                    }
                                    else
                                    {
                                        columnInfoListWPRef.Add(selitem);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This loop builds the columns as the layout-1 loop does, but cuts every
                        // numeric conversion of binding, tag and variance text at the first '-'.
                        foreach (XElement xe in selectednodes)
                        {
                            if (xe.Attribute("binding") != null && !xe.Attribute("binding").Value.Contains("#") && !xe.Attribute("binding").Value.Contains("@"))
                            {
                                short bindingValue = -1;
                                int balanceTypeIntID = 0;

                                if (xe.Attribute("viewid") != null)
                                {
                                    // Example: binding "14 - 3" gives mapping id 14.
                                    bindingValue = Convert.ToInt16(xe.Attribute("binding").Value.Split('-')[0].Trim());
                                }
                                else if (xe.Attribute("balancetypeintid").Value == "101")
                                {
                                    bindingValue = Convert.ToInt16(xe.Attribute("tag").Value.Split('-')[0].Trim());
                                }
                                else if (xe.Attribute("balancetypeintid").Value == "102")
                                {
                                    bindingValue = Convert.ToInt16(xe.Attribute("binding").Value.Split('-')[0].Trim());
                                }

                                if (xe.Attribute("varianceThreshold") == null)
                                {
                                    if (!xe.Attribute("binding").Value.Contains("-"))
                                    {
                                        if (!int.TryParse(xe.Attribute("binding").Value, out balanceTypeIntID))
                                        {
                                            int.TryParse(xe.Attribute("balancetypeintid").Value, out balanceTypeIntID);
                                        }
                                    }
                                    else
                                    {
                                        int.TryParse(xe.Attribute("balancetypeintid").Value, out balanceTypeIntID);
                                    }
                                }

                                if (bindingValue != -1 && columnInfoList.FirstOrDefault(param => param.BalanceTypePeriodMappingIntID == bindingValue) == null)
                                {
                                    SelectedColumnInfo columnInfo = new SelectedColumnInfo()
                                    {
                                        Abbrev = xe.Attribute("HeaderText").Value.ToString(),
                                        Name = xe.Attribute("HeaderText").Value.ToString(),
                                        BalanceTypePeriodMappingIntID = bindingValue,
                                        BalanceTypeIntID = Convert.ToInt16(xe.Attribute("balancetypeintid").Value)
                                    };
                                    selitem = columnInfo;

                                    if (xe.Attribute("PeriodPriorNo") != null)
                                    {
                                        selitem.PriorPeriodNo = Convert.ToInt16(xe.Attribute("PeriodPriorNo").Value);
                                    }

                                    DataRow reCol = balanceColDataTable.AsEnumerable().Where(param => Convert.ToInt16(param["BalanceTypePeriodMappingIntID"]) == balanceTypeIntID).FirstOrDefault();
                                    if (reCol != null)
                                    {
                                        selitem.Abbrev = reCol["Abbreviation"].ToString();
                                        selitem.Name = reCol["Abbreviation"].ToString();
                                    }

                                    if (selitem.BalanceTypeIntID == 102)
                                    {
                                        selitem.Formula = xe.Attribute("formula").Value.ToString();
                                        selitem.ReferencedMappingIntID = Convert.ToInt16(xe.Attribute("refmapid").Value);
                                    }

                                    if (selitem.BalanceTypeIntID == 101)
                                    {
                                        selitem.IsVariance = true;
                                        string strVarianceThreshold = xe.Attribute("varianceThreshold").Value;
                                        string strVarRef = xe.Attribute("binding").Value;
                                        strVarRef.Replace("function.", string.Empty);
                                        int temp = strVarRef.IndexOf("(") + 1;
                                        int temp1 = strVarRef.IndexOf(")") - 1;
                                        if (temp1 > temp)
                                        {
                                            string[] tempScno = System.Text.RegularExpressions.Regex.Split(strVarRef.Substring(temp, temp1 - temp + 1).ConvertOldParameterString(), "<>");
                                            // The variance sides are cut at '-' too: "{3 - 1}" is
                                            // trimmed of braces to "3 - 1" and then cut to 3.
                                            selitem.VarianceColumn1 = Convert.ToInt16(tempScno[0].Trim(new char[] { '{', '}' }).Split('-')[0].Trim());
                                            selitem.VarianceColumn2 = Convert.ToInt16(tempScno[1].Trim(new char[] { '{', '}' }).Split('-')[0].Trim());
                                            if (selitem.Name.Contains("%"))
                                            {
                                                selitem.VariancePercent = true;
                                                string strFormatedVarThr = (strVarianceThreshold.Equals(string.Empty)) ? strVarianceThreshold : ((double)(Math.Round(Convert.ToDouble(strVarianceThreshold), 2))).ToString();
                                                selitem.VariancePT = strFormatedVarThr;
                                            }
                                            else
                                            {
                                                selitem.VariancePercent = false;
                                                selitem.VarianceDT = xe.Attribute("varianceThreshold").Value;
                                            }

                                            if (xe.Attribute("binding").Value.ToUpper().StartsWith("FUNCTION.A"))
                                            {
                                                selitem.VarianceAbsolute = System.Windows.Forms.CheckState.Checked;
                                            }
                                            else
                                            {
                                                selitem.VarianceAbsolute = System.Windows.Forms.CheckState.Unchecked;
                                            }
                                        }
                                    }

                                    if (selitem.BalanceTypeIntID != 102)
                                    {
                                        columnInfoList.Add(selitem);
                                    }
                                    else
                                    {
                                        columnInfoListWPRef.Add(selitem);
                                    }
                                }
                            }
                        }
                    }

                    // For summary type 3, each mapping row with BalanceTypeIntID "102" and a
                    // non-null ReferencedMappingIntID becomes a column info. That column info is
                    // attached to the column in columnInfoList that has the same mapping id.
                    if (summaryType == 3)
                    {
                        IEnumerable<DataRow> wpRefDatafromDB = reportDAL.GetBalanceTypePeriodMapping(tbIntId).AsEnumerable().Where(pred => (!DBNull.Value.Equals(pred["ReferencedMappingIntID"]) && pred["BalanceTypeIntID"].ToString() == "102"));
                        if (wpRefDatafromDB != null && wpRefDatafromDB.Count() > 0)
                        {
                            foreach (DataRow rows in wpRefDatafromDB)
                            {
                                if (rows["Formula"] != null)
                                {                                   
                                    SelectedColumnInfo wpRefcolumnInfo = new SelectedColumnInfo();
                                    wpRefcolumnInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(rows["BalanceTypePeriodMappingIntID"]);
                                    wpRefcolumnInfo.Abbrev = rows["Abbreviation"].ToString();
                                    wpRefcolumnInfo.Formula = rows["Formula"].ToString();
                                    wpRefcolumnInfo.ReferencedMappingIntID = Convert.ToInt16(rows["ReferencedMappingIntID"]);
                                    wpRefcolumnInfo.BalanceTypeIntID = Convert.ToInt16(rows["BalanceTypeIntID"]);
                                    wpRefcolumnInfo.Name = rows["Abbreviation"].ToString();

                                    SelectedColumnInfo channelGridRow = columnInfoList.FirstOrDefault(param => param.BalanceTypePeriodMappingIntID == wpRefcolumnInfo.ReferencedMappingIntID);

                                    if (channelGridRow != null)
                                    {
                                        // Formula "2" sets the right reference and "1" the left.
                                        // Other formulas, and rows whose referenced column was not
                                        // selected, are ignored. Example: a row referencing 14
                                        // with formula "2" becomes RightWpRefInfo of column 14.
                                        if (wpRefcolumnInfo.Formula == "2")
                                        {
                                            channelGridRow.RightWpRefInfo = wpRefcolumnInfo;
                                        }
                                        else if (wpRefcolumnInfo.Formula == "1")
                                        {
                                            channelGridRow.LeftWpRefInfo = wpRefcolumnInfo;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Selections whose binding contains " - 0" are removed when
                    // GetFundNoneDetails, called with true, returns no rows. The Remove extension
                    // on a sequence copies it before removing. This happens after columnInfoList
                    // was built, so those selections have already been processed above.
                    IEnumerable<XElement> templist = newPropertiesElement.Elements().Where(param => param.Attribute("binding") != null && param.Attribute("binding").Value.Contains(" - 0"));
                    DataTable fundNoneSelected = reportDAL.GetFundNoneDetails(tbIntId, true);
                    if (templist != null && templist.Count() > 0 && fundNoneSelected.Rows.Count <= 0)
                    {
                        templist.Remove();
                    }

                    // The report branch ends by rebuilding the fund list and the usercolumns
                    // parameter with the gathered column list. reportParamElement serves as the
                    // properties element, so the refreshed ids are read from it.
                    RefreshFundAndUserColumnForRefresh(reportParamElement, reportDAL, parameters, allCurrentParam, columnInfoList, tbIntId, worngID);

                    // Removing and re-adding the same element moves selectedbalancetypelist to the
                    // end of parameters, after the new Funds and usercolumns.
                    currentParam = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("selectedbalancetypelist")).FirstOrDefault();
                    if (currentParam != null)
                    {
                        currentParam.Remove();
                        parameters.Add(currentParam);
                    }

                    #endregion
                }

                // Funds-entered workpapers get the same trial balance id refresh and Funds rebuild
                // as reports, but the usercolumns parameter is left as saved.
                if (reportParamElement.Attribute("type") != null && (WorkpaperTypeInFund)System.Enum.Parse(typeof(WorkpaperTypeInFund), reportParamElement.Attribute("type").Value) == WorkpaperTypeInFund.FundsEnteredView)
                {
                    currentBGuid = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("tbglobalguid")).FirstOrDefault();

                    if (currentBGuid != null)
                    {
                        strTBGuid = currentBGuid.Attribute("value").Value;
                    }

                    currentBGuid = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("tbIntID")).FirstOrDefault();

                    if (currentBGuid != null)
                    {
                        tbIntId = reportDAL.GetTrialBalanceIntID(WMManager.GetTBGuidBasedOnGlobalTBId(strBGuid, strTBGuid));
                        currentBGuid.Attribute("value").Value = tbIntId.ToString();
                    }

                    #region BEGIN ReportCode
                    XElement fundParameter = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();
                    string fundLevel = fundParameter.Attribute("FundLevel").Value;
                    string fundIndex = fundParameter.Attribute("FundIndex").Value;
                    string selectedTreeView = fundParameter.Attribute("SelectedTreeViewData").Value;

                    XElement newFundParameter = null;

                    if (selectedTreeView.Equals("All"))
                    {
                        List<DataRow> fundVisitList = new List<DataRow>();

                        if (fundParameter != null)
                        {
                            fundParameter.Remove();
                            newFundParameter = new XElement(
                                                                "parameter",
                                                                new XAttribute("type", "list"),
                                                                new XAttribute("name", "Funds"),
                                                                new XAttribute("FundLevel", "All"),
                                                                new XAttribute("FundIndex", "All"),
                                                                new XAttribute("SelectedTreeViewData", "All"));

                            fundVisitList.AddRange(GetFundForRefreshAll(tbIntId, reportDAL, newFundParameter));
                        }

                        parameters.Add(newFundParameter);
                    }
                    else
                    {
                        List<DataRow> fundVisitList = new List<DataRow>();

                        if (fundParameter != null)
                        {
                            newFundParameter = new XElement(
                                                                   "parameter",
                                                                   new XAttribute("type", "list"),
                                                                   new XAttribute("name", "Funds"),
                                                                   new XAttribute("FundLevel", fundLevel),
                                                                   new XAttribute("FundIndex", fundIndex),
                                                                   new XAttribute("SelectedTreeViewData", selectedTreeView));

                            string[] treeViewGrid = selectedTreeView.Split(',');

                            string fundTypeParam = GetFundTypeParamInString(treeViewGrid);
                            string subFundParam = GetSubFundParamInString(treeViewGrid);
                            string fundParam = GetFundParamInString(treeViewGrid);

                            if (!string.IsNullOrEmpty(fundTypeParam) || !string.IsNullOrEmpty(subFundParam))
                            {
                                fundParameter.Remove();
                                fundVisitList.AddRange(GetFundForRefresh(tbIntId, reportDAL, newFundParameter, fundTypeParam, subFundParam, fundParam));
                                parameters.Add(newFundParameter);
                            }
                            else
                            {
                                fundParameter.Remove();
                                fundVisitList.AddRange(GetFundForRefresh(tbIntId, reportDAL, newFundParameter, fundParam));
                                parameters.Add(newFundParameter);
                            }
                        }
                    }

                    #endregion
                }

                // Disposal comes after all branches, so every DAL call above shares the same two
                // connections.
                localAdminDAL.Dispose();
                reportDAL.Dispose();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return reportParamElement;
        }

        /// <summary>
        /// Refresh tb report parameter
        /// </summary>
        /// <param name="wpPath">Workpaper Path</param>
        /// <param name="parameterXML">Workpaper parameter xml</param>
        public static void RefreshTBReportParams(string wpPath, XElement parameterXML)
        {
            // Updates parameterXML in place, unlike RefreshReportParams, which works on a copy.
            // The binder, LFR and workpaper GUIDs are always written, and for DeltaView workpapers
            // the tbIntID value is written too.
            int tbIntId = 0;
            string strBGuid = null;
            string strWPGuid = null;
            XElement currentBGuid = null;

            try
            {
                // parameterXML must have a parameters child. The lookups are deferred, so they see
                // the in-place edits.
                IEnumerable<XElement> allCurrentParam = parameterXML.Element("parameters").Elements("parameter");

                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("bguid")).FirstOrDefault();

                if (currentBGuid != null)
                {
                    currentBGuid.Attribute("value").Value = strBGuid = WMManager.GetBinderGUID(wpPath);
                }

                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("lfrguid")).FirstOrDefault();

                if (currentBGuid != null)
                {
                    currentBGuid.Attribute("value").Value = WMManager.GetLongLFR();
                }

                currentBGuid = allCurrentParam.Where(pred => pred.Attribute("name").Value.IsStringEqual("wpguid")).FirstOrDefault();

                if (currentBGuid != null)
                {
                    currentBGuid.Attribute("value").Value = strWPGuid = WMManager.GetWorkpaperGUID(wpPath);
                }

                ReportsDAL reportDAL = new ReportsDAL();

                reportDAL.Connect();

                // For other types only the GUIDs change. A type string that names no enum member
                // makes Enum.Parse throw.
                if (parameterXML.Attribute("type") != null && (WorkpaperTypeInFund)System.Enum.Parse(typeof(WorkpaperTypeInFund), parameterXML.Attribute("type").Value) == WorkpaperTypeInFund.DeltaView)
                {
                    currentBGuid = allCurrentParam.Where(p => p.Attribute("name").Value.IsStringEqual("tbIntID")).FirstOrDefault();

                    if (currentBGuid != null)
                    {
                        // This is the same delta lookup as in RefreshReportParams: binder GUID
                        // plus workpaper GUID. If either parameter is missing, a null GUID goes
                        // into the lookup.
                        tbIntId = reportDAL.GetTrialBalanceIntID(WMManager.GetTrialBalanceGuid(strBGuid, strWPGuid));
                        currentBGuid.Attribute("value").Value = tbIntId.ToString();
                    }
                }

                reportDAL.Dispose();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Refreshs the fund and user column.
        /// </summary>
        /// <param name="newPropertiesElement">The new properties element.</param>
        /// <param name="reportDAL">The report dal.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="allparameters">The allparameters.</param>
        /// <param name="tbIntID">The tb int ID.</param>
        /// <param name="rptdefName">Name of the rptdef.</param>
        /// <param name="hideFundwithNoAccount">if set to <c>true</c> [hide fundwith no account].</param>
        /// <param name="hideTypeSubTypeWithNoFunds">if set to <c>true</c> [hide type sub type with no funds].</param>
        private static void RefreshFundAndUserColumn(XElement newPropertiesElement, ReportsDAL reportDAL, XElement parameters, IEnumerable<XElement> allparameters, int tbIntID, string rptdefName, bool hideFundwithNoAccount, bool hideTypeSubTypeWithNoFunds)
        {
            // Rebuilds Funds and usercolumns for delta workpapers only when an isFundSelected
            // parameter exists and its fundsSelected attribute is exactly "false". Otherwise
            // nothing changes.
            List<DataRow> fundList = new List<DataRow>();
            try
            {
                XElement currentParam = null;
                XElement newParameter = null;

                currentParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("isFundSelected")).FirstOrDefault();

                XElement newFundParameter = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();
                if (currentParam != null)
                {
                    // Unlike the report path, the none-fund query is called with true here. Its
                    // first row, if there is one, heads fundList.
                    DataTable result = reportDAL.GetFundNoneDetails(tbIntID, true);

                    if (result.Rows.Count > 0)
                    {
                        fundList.Add(result.Rows[0]);
                    }

                    // This is an exact, case-sensitive text match, so "False" does not trigger the
                    // rebuild.
                    if (currentParam.Attribute("fundsSelected").Value == "false")
                    {
                        // Only the two named summary definitions replace Funds with an "All" list
                        // from GetFunds. For other definitions Funds is kept, and fundList holds
                        // at most the none row.
                        if (rptdefName == "FUND GROUP SUMMARY VIEW" || rptdefName == "FUND SUB GROUP SUMMARY VIEW")
                        {
                            if (newFundParameter != null)
                            {
                                newFundParameter.Remove();
                                newParameter = new XElement("parameter", new XAttribute("type", "list"), new XAttribute("name", "Funds"), new XAttribute("FundLevel", "All"), new XAttribute("FundIndex", "All"), new XAttribute("SelectedTreeViewData", "All"));

                                // The new Funds is appended before GetFunds fills it. Because the
                                // same element object is filled, the added parameter receives the
                                // selections.
                                parameters.Add(newParameter);
                                fundList.AddRange(GetFunds(tbIntID, reportDAL, newParameter, hideFundwithNoAccount, hideTypeSubTypeWithNoFunds));
                            }
                        }

                        currentParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();

                        if (currentParam != null)
                        {
                            currentParam.Remove();

                            // usercolumns is rebuilt whatever the definition name, provided the
                            // parameter exists.
                            XElement newParameter1 = new XElement("parameter", new XAttribute("name", "usercolumns"), new XAttribute("type", "list"));
                            parameters.Add(GetFundUserColumns(reportDAL, rptdefName, newParameter1, tbIntID, newPropertiesElement, fundList));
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
        /// Get fund list
        /// </summary>
        /// <param name="tbIntID">TB int Id</param>
        /// <param name="reportDAL">Report DAL object</param>
        /// <param name="fundEle">Fund element</param>
        /// <param name="hideFundwithNoAccount">Hide fund with no account</param>
        /// <param name="hideTypeSubTypeWithNoFunds">Hide type sub type with no funds.</param>
        /// <returns>Data row list</returns>
        private static List<DataRow> GetFunds(int tbIntID, ReportsDAL reportDAL, XElement fundEle, bool hideFundwithNoAccount, bool hideTypeSubTypeWithNoFunds)
        {
            List<DataRow> fundVisitList = new List<DataRow>();
            try
            {
                // The two flags narrow the fund query. The returned table must not be null,
                // because its rows are counted directly. Each row is written as a selection in the
                // same format as in the refresh helpers and is returned in table order.
                DataTable dt = reportDAL.GetFundForViewRefreshAll(tbIntID, hideFundwithNoAccount, hideTypeSubTypeWithNoFunds);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        fundEle.Add(new XElement(
                            "selection",
                            new XAttribute("value", row["FundIntID"]),
                            new XAttribute("name", row["FundCharID"]?.ToString() + ":" + row["Description"]?.ToString()),
                            new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                            new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                            new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                            new XAttribute("fundtypeid", row["FundTypeIntID"])));

                        fundVisitList.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return fundVisitList;
        }

        /// <summary>
        /// Gets the fund user columns.
        /// </summary>
        /// <param name="reportDAL">The report dal.</param>
        /// <param name="reportDef">The report def.</param>
        /// <param name="userColumns">The user columns.</param>
        /// <param name="TBID">The TBID.</param>
        /// <param name="propertiesElement">The properties element.</param>
        /// <param name="fundList">The fund list.</param>
        /// <returns>The user columns element.</returns>
        private static XElement GetFundUserColumns(ReportsDAL reportDAL, string reportDef, XElement userColumns, long TBID, XElement propertiesElement, List<DataRow> fundList)
        {
            try
            {
                // Reads the balancyTypeFund parameter, whose BalanceTypeId and PeriodId
                // attributes, not a value attribute, pick the balance column. Both attributes must
                // exist when the parameter does; without the parameter both ids stay 0.
                IEnumerable<XElement> childNodeParams = propertiesElement.Element("parameters").Elements("parameter");

                int balTypeId = 0;
                int periodId = 0;
                XElement currentParam = null;

                currentParam = childNodeParams.Where(p => p.Attribute("name").Value.IsStringEqual("balancyTypeFund")).FirstOrDefault();
                if (currentParam != null)
                {
                    balTypeId = CommonFunctions.GetIntSafely(currentParam.Attribute("BalanceTypeId").Value, 0);
                    periodId = CommonFunctions.GetIntSafely(currentParam.Attribute("PeriodId").Value, 0);
                }

                string strBGuid = string.Empty;
                currentParam = childNodeParams.Where(p => p.Attribute("name").Value.IsStringEqual("bguid")).FirstOrDefault();
                if (currentParam != null)
                {
                    strBGuid = currentParam.Attribute("value").Value;
                }

                string strTbIntID = string.Empty;
                currentParam = childNodeParams.Where(p => p.Attribute("name").Value.IsStringEqual("tbIntID")).FirstOrDefault();
                if (currentParam != null)
                {
                    strTbIntID = currentParam.Attribute("value").Value;
                }

                WorkpaperTypeInFund workPaperType = WorkpaperTypeInFund.NotSet;
                currentParam = childNodeParams.Where(p => p.Attribute("name").Value.IsStringEqual("tbTypeID")).FirstOrDefault();
                if (currentParam != null)
                {
                    // Parsed as in GetFundUserColumnsForRefresh, so a failed parse yields the
                    // enum's zero value.
                    Enum.TryParse<WorkpaperTypeInFund>(currentParam.Attribute("value").Value, out workPaperType);
                }

                // Balance types are fetched for the period. The first row whose mapping id equals
                // balTypeId becomes the single column info, and the loop stops there. With no
                // match, selItem stays null and is passed on as null.
                DataTable outData = reportDAL.GetbalanceTypes(TBID, periodId);

                SelectedColumnInfo selItem = null;
                foreach (DataRow dr in outData.Rows)
                {
                    if (Convert.ToInt16(dr["BalanceTypePeriodMappingIntID"]) == balTypeId)
                    {
                        SelectedColumnInfo columnInfo = new SelectedColumnInfo()
                        {
                            Abbrev = dr["Abbreviation"].ToString(),
                            Name = dr["Abbreviation"].ToString(),
                            BalanceTypePeriodMappingIntID = Convert.ToInt16(dr["BalanceTypePeriodMappingIntID"]),
                            BalanceTypeIntID = Convert.ToInt16(dr["BalanceTypeIntID"])
                        };

                        selItem = columnInfo;
                        break;
                    }
                }

                // The fund display flags come from commonSettings. A missing commonSettings yields
                // a FundsInfo whose flags were never set here.
                FundsInfo currentFundInfo = GetFundsInfoSelected(propertiesElement.Element("commonSettings"));
                // A tbIntID parameter is required here, because Convert.ToInt64 throws on the
                // empty default.
                UserColumn.CreateFundsUserColumnsForView(Convert.ToInt64(strTbIntID), workPaperType, fundList, userColumns, selItem, currentFundInfo, strBGuid);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return userColumns;
        }

        /// <summary>
        /// Gets the fund info selected.
        /// </summary>
        /// <param name="settingsParameter">The settings parameter.</param>
        /// <returns>The selected fund settings.</returns>
        public static FundsInfo GetFundsInfoSelected(XElement settingsParameter)
        {
            // Maps the known commonSettings entries onto a FundsInfo. Every setting must have name
            // and value attributes and a value that Convert.ToBoolean accepts, even when the name
            // is not one of the handled ones.
            string settingName = string.Empty, settingValue = string.Empty;

            FundsInfo currentFundInfo = new FundsInfo();
            if (settingsParameter != null)
            {
                foreach (XElement sitem in settingsParameter.Elements("setting"))
                {
                    settingName = sitem.Attribute("name").Value;
                    settingValue = sitem.Attribute("value").Value;

                    // Names are trimmed and upper-cased, so " HideEmptyFunds " matches
                    // HIDEEMPTYFUNDS. Unknown names are ignored, and a repeated name keeps the
                    // last value. Example: HideEmptyFunds "true" sets HideFundsWithNoAccount to
                    // Checked.
                    switch (settingName.Trim().ToUpper())
                    {
                        case "HIDESUBTYPETOTAL":
                            {
                                currentFundInfo.HideSubTypeTotalColumns = (Convert.ToBoolean(settingValue)) ? CheckState.Checked : CheckState.Unchecked;
                                break;
                            }

                        case "HIDETYPETOTAL":
                            {
                                currentFundInfo.HideTypeTotalColumns = (Convert.ToBoolean(settingValue)) ? CheckState.Checked : CheckState.Unchecked;
                                break;
                            }

                        case "HIDEEMPTYFUNDS":
                            {
                                currentFundInfo.HideFundsWithNoAccount = (Convert.ToBoolean(settingValue)) ? CheckState.Checked : CheckState.Unchecked;
                                break;
                            }

                        case "HIDESUBTYPETYPETOTALWITHNOFUNDS":
                            {
                                currentFundInfo.HideTotalColumnsWithNoAccount = (Convert.ToBoolean(settingValue)) ? CheckState.Checked : CheckState.Unchecked;
                                break;
                            }

                        case "HIDEALLFUNDS":
                            {
                                currentFundInfo.HideAllFunds = (Convert.ToBoolean(settingValue)) ? CheckState.Checked : CheckState.Unchecked;
                                break;
                            }
                    }
                }
            }
            // With a null settings element, the FundsInfo is returned as constructed.
            return currentFundInfo;
        }

        /// <summary>
        /// Sets the Version info
        /// </summary>
        /// <param name="reportParamElement">Report parameter element</param>
        /// <param name="defenitionXML">Defenition XML</param>
        public static void SetVersionInfo(XElement reportParamElement, XElement defenitionXML)
        {
            try
            {
                // Copies the definition's version onto the report parameters, adding the attribute
                // when it is absent and overwriting it otherwise. defenitionXML must carry a
                // version attribute, or the failure is traced and rethrown.
                if (reportParamElement.Attribute("version") == null)
                {
                    reportParamElement.SetAttributeValue("version", defenitionXML.Attribute("version").Value);
                }
                else
                {
                    reportParamElement.Attribute("version").Value = defenitionXML.Attribute("version").Value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}

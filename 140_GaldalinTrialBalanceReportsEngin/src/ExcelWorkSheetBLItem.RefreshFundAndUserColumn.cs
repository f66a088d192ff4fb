/*
 * Keeps an Excel report sheet and its XML parameter document in step with fund data. GetRowRange
 * finds worksheet rows by the tag in column A. It caches every tag it passes in m_ExcelRowRanges
 * and resumes from m_LastVisitedRowIndex, so that state carries over between calls; RenderCell
 * then writes a value and a style into one column of such a row. RefreshPropertySettings copies
 * workbook custom document properties into the commonSettings element. The two
 * RefreshFundAndUserColumn methods collect fund DataRows from ReportsDAL, rebuild the Funds
 * selections where needed, and replace the usercolumns parameter with an element built from those
 * rows. Three of the four Get helpers also append a selection element per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.UI;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Engine.CommonObjects;
using System.Collections;
using Microsoft.Office.Interop;
using Galdalin.CommonLibrary.Tracing;
using System.Data;
using PostSharp;
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
        
        /// <summary>
        /// Returns the cached row for tagValue when one exists; otherwise scans forward and returns
        /// null if the tag is not found by lastIndex.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetRowRange(Worksheet sheet, string tagValue, int lastIndex)
        {
            
            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                // A cache hit skips the COM reads entirely, which matters because each cell read
                // crosses into Excel.
                if (m_ExcelRowRanges.TryGetValue(tagValue, out  range))
                    return range;

                int i;
                // The scan starts after the last visited row. Earlier rows were either cached or
                // had no tag, so rereading them would find nothing new.
                for (i = m_LastVisitedRowIndex + 1; i <= lastIndex; i++)
                {
                    // The tag is the raw value of column A; empty cells give null and are passed
                    // over.
                    object tag = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[i, "A"]).Value;
                    if (tag != null)
                    {
                        Microsoft.Office.Interop.Excel.Range r = (Microsoft.Office.Interop.Excel.Range)sheet.Rows[i, missing];
                        // Empty tags are not cached. When a tag repeats, the first row that
                        // carries it stays in the cache.
                        if (tag.ToString() != string.Empty && !m_ExcelRowRanges.ContainsKey(tag.ToString()))
                        {
                            m_ExcelRowRanges.Add(tag.ToString(), r);
                        }
                        // The match is exact ordinal string equality, so case and surrounding
                        // spaces must agree.
                        if (tag != null && tag.ToString() == tagValue)
                        {
                            range = r;
                            break;
                        }
                    }
                }

                // A break leaves i on the matched row, so the next scan starts just after it.
                // Example: last index 4, match at row 7, so rows 5 to 7 are read and 7 is stored.
                // If no match is found, i ends at lastIndex + 1.
                m_LastVisitedRowIndex = i;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return range;
        }

        private void RenderCell(
            Worksheet sheet,
            Microsoft.Office.Interop.Excel.Range rowRange,
            string colIndex,
            string cellValue,
            string style)
        {
            try
            {
                // The column is addressed by its letter within the given row, so colIndex is a
                // column name such as "C" rather than a number.
                Range cell = (Microsoft.Office.Interop.Excel.Range)rowRange.Cells[missing, colIndex];

                // A style that cannot be applied is only logged, so the value below is still
                // written.
                try
                {
                    // A null or empty style leaves the cell's current style in place.
                    if (!string.IsNullOrEmpty(style))
                        cell.Style = style;

                }
                catch
                {
                    GaldalinTrace.WriteLine("Style not found");
                }

                // The marker "cellHeaderEmpty" keeps the existing cell value while still allowing
                // the style to change.
                if (!cellValue.IsStringEqual("cellHeaderEmpty"))
                    cell.Value2 = cellValue;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
 
        private void RefreshPropertySettings(
            XElement newPropertiesElement       
           )
        {
            using(new FunctionTimer())
            {
            try
            {
            // Each of the five workbook properties is read independently. A null result leaves the
            // matching setting unchanged.
            object hideHeader = ExcelInteropHelper.GetCDP(m_Application.ActiveWorkbook, "bHideHeader");
            object hideEmptyAccounts = ExcelInteropHelper.GetCDP(m_Application.ActiveWorkbook, "bHideEmptyAccounts");
            object hideEmptygroups = ExcelInteropHelper.GetCDP(m_Application.ActiveWorkbook, "bHideEmptyGroups");
            object hideNetInc = ExcelInteropHelper.GetCDP(m_Application.ActiveWorkbook, "bHideNI");
            object isPrintBlackwit = ExcelInteropHelper.GetCDP(m_Application.ActiveWorkbook, "bPrintASBlackWhite");


            // Settings are matched by their name attribute through IsStringEqual, and only the
            // value attribute is rewritten.
            IEnumerable<XElement> listOfSettings = newPropertiesElement.Element("commonSettings").Elements("setting");

            if (hideHeader != null)
                listOfSettings.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("HideHeader"))
                    .Attribute("value").Value = hideHeader.ToString();

            if (hideEmptyAccounts != null)
                listOfSettings.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("HideZeroAccountBalance"))
                .Attribute("value").Value = hideEmptyAccounts.ToString();

            if (hideEmptygroups != null)
                listOfSettings.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("HideEmptyGroupsandSubGroups"))
                .Attribute("value").Value = hideEmptygroups.ToString();

            // The parsed flag is negated, because the property stores "hide net income" while the
            // setting stores "net income at bottom". For example, a true flag writes "False".
            if (hideNetInc != null)
                listOfSettings.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("NetIncomeAtBottom"))
                .Attribute("value").Value = (!CommonFunctions.GetBoolSafely(hideNetInc.ToString(), true)).ToString();

            if (isPrintBlackwit != null)
                listOfSettings.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("PrintAsBlackAndWhite"))
                .Attribute("value").Value = isPrintBlackwit.ToString();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            }
        }


      
        private void RefreshFundAndUserColumn(
            XElement newPropertiesElement, 
            ReportsDAL reportDAL,
            XElement parameters,
            IEnumerable<XElement> allparameters,
            int tbIntID, string rptdefName,
            bool hideFundwithNoAccount, bool hideTypeSubTypeWithNoFunds)
        {
            using(new FunctionTimer())
            {
            try
            {
            
            // Collects the fund rows handed to GetFundUserColumns. The "none" fund row goes first
            // and the chosen funds follow.
            List<DataRow> fundUsercols = new List<DataRow>();      

            XElement fundParam = null;
            XElement isFundParam = null;
            // If there is no isFundSelected parameter, no fund rows are fetched. Funds is still
            // emptied below, so it ends with no selections.
            isFundParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("isFundSelected")).FirstOrDefault();
            

            
            fundParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();

            DataTable funds = null;
            // Removes the old selection children but keeps the element and its attributes, so the
            // list is rebuilt from fresh data. SelectedTreeViewData is read from this element
            // later.
            fundParam.RemoveNodes();
            if (isFundParam != null)
            {
                // Only the first row of the "none" fund query is used.
                DataTable dtUnexpFund = reportDAL.GetFundNoneDetails(tbIntID, true);
                if (dtUnexpFund.Rows.Count > 0)
                {
                    fundUsercols.Add(dtUnexpFund.Rows[0]);
                }

                // The exact text "false" means no funds were picked. Only the two summary views
                // then default to all funds; other reports keep just the "none" row.
                if (isFundParam.Attribute("fundsSelected").Value == "false")
                {
                    //Add funds by default
                    if ((rptdefName == "FUND GROUP SUMMARY VIEW" || rptdefName == "FUND SUB GROUP SUMMARY VIEW") && fundParam != null)
                    {
                        // The old Funds element is detached and a new one set to All is appended
                        // to parameters, so it moves to the end of the list.
                        fundParam.Remove();
                        XElement newFundParam = new XElement("parameter",
                            new XAttribute("type", "list"),
                            new XAttribute("name", "Funds"),
                            new XAttribute("FundLevel", "All"),
                            new XAttribute("FundIndex", "All"),
                             new XAttribute("SelectedTreeViewData", "All"));
                        parameters.Add(newFundParam);                    

                        // GetFunds writes the selections into newFundParam itself. funds stays
                        // null on this path, so the selection block below adds nothing to it.
                        fundUsercols.AddRange(GetFunds(tbIntID, reportDAL, newFundParam, hideFundwithNoAccount, hideTypeSubTypeWithNoFunds));

                    }
                }
                else
                {
                    string[] arrfundlist = null;
                    string fundtypevalue = string.Empty;
                    string subfundvalue = string.Empty;
                    string fundvalue = string.Empty;

                    string selectedtreeviewvalue = fundParam.Attribute("SelectedTreeViewData").Value;
                    // "ALL" is compared case-insensitively and loads every fund with the hide
                    // flags applied.
                    if (!string.IsNullOrEmpty(selectedtreeviewvalue) && selectedtreeviewvalue.ToUpper() == "ALL")
                    {
                        funds = reportDAL.GetFundForViewRefreshAll(tbIntID, hideFundwithNoAccount, hideTypeSubTypeWithNoFunds);
                        foreach (DataRow row in funds.Rows)
                        {
                            fundUsercols.Add(row);
                        }
                    }
                    else
                    {

                        if (!string.IsNullOrEmpty(selectedtreeviewvalue))
                        {
                            // The tree data is a comma-separated list. Three helpers split it into
                            // fund type, sub fund and fund filter strings for the query.
                            arrfundlist = selectedtreeviewvalue.Split(new char[] { ',' });
                            fundtypevalue = GetFundTypeParamInString(arrfundlist);
                            subfundvalue = GetSubFundParamInString(arrfundlist);
                            fundvalue = GetFundParamInString(arrfundlist);


                            funds = reportDAL.GetFundAllDetailsForTBView(tbIntID, fundtypevalue, subfundvalue, fundvalue, hideFundwithNoAccount, hideTypeSubTypeWithNoFunds);
                            if (funds.Rows.Count > 0)
                            {
                                foreach (DataRow row in funds.Rows)
                                {
                                    fundUsercols.Add(row);
                                    // Contains is a substring test on the comma list, so id 12
                                    // counts as present when the list holds 123.
                                    if (!string.IsNullOrEmpty(fundvalue) && !fundvalue.Contains(row["FundIntId"].ToString()))
                                    {
                                        // Drops "<id>;3" entries for returned rows not in the fund
                                        // filter. For example, "5;1,12;3" becomes "5;1". The
                                        // second Replace covers an entry at the start of the list,
                                        // which has no leading comma.
                                        selectedtreeviewvalue = selectedtreeviewvalue.Replace("," + row["FundIntId"].ToString() + ";3", "");
                                        selectedtreeviewvalue = selectedtreeviewvalue.Replace(row["FundIntId"].ToString() + ";3", "");
                                    }
                                }
                            }
                            else
                            {
                                // When the query returns no rows, every id in the fund filter is
                                // removed from the tree data the same way.
                                foreach (string funditem in fundvalue.Split(','))
                                {
                                    if (!string.IsNullOrEmpty(funditem))
                                    {
                                        selectedtreeviewvalue = selectedtreeviewvalue.Replace("," + funditem.ToString() + ";3", "");
                                        selectedtreeviewvalue = selectedtreeviewvalue.Replace(funditem.ToString() + ";3", "");
                                    }
                                }
                            }
                            // Writes the pruned text back so the stored selection matches the
                            // funds actually shown.
                            fundParam.Attribute("SelectedTreeViewData").Value = selectedtreeviewvalue;

                        }
                    }

                }


                // funds is non-null only on the ALL path or the filtered tree path. Those are the
                // only paths whose selections are written here.
                if (funds != null && funds.Rows.Count > 0)
                {
                    foreach (DataRow row in funds.Rows)
                    {
                        // The name is "CharID:Description", or empty when the fund has no
                        // character id.
                        fundParam.Add(new XElement("selection",
                      new XAttribute("value", row["FundIntID"]),
                      new XAttribute("name", !string.IsNullOrEmpty(row["FundCharID"].ToString()) ? row["FundCharID"]?.ToString() + ":" + row["Description"]?.ToString() : string.Empty),                    
                      new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                      new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                      new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                      new XAttribute("fundtypeid", row["FundTypeIntID"])
                      ));
                    }
                }

                // usercolumns

                fundParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();
                // The old usercolumns element is removed before a rebuilt one is added, so
                // parameters holds exactly one. fundParam is reused here for a different
                // parameter.
                if (fundParam != null)
                {
                    fundParam.Remove();

                    XElement newUsercolParam = new XElement("parameter",
                        new XAttribute("type", "list"),
                        new XAttribute("name", "usercolumns"));
                    parameters.Add(GetFundUserColumns(reportDAL, rptdefName, newUsercolParam, tbIntID, newPropertiesElement,fundUsercols));

                }
            }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            }
        }

        /// <summary>
        /// Refresh Fund and User column data
        /// </summary>
        /// <param name="newPropertiesElement"></param>
        /// <param name="reportDAL"></param>
        /// <param name="parameters"></param>
        /// <param name="allparameters"></param>
        /// <param name="columnInfoList"></param>
        /// <param name="tbIntID"></param>
        /// <param name="rptdefName"></param>
        private void RefreshFundAndUserColumnForRefresh(
            XElement newPropertiesElement,
            ReportsDAL reportDAL,
            XElement parameters,
            IEnumerable<XElement> allparameters,
            List<SelectedColumnInfo> columnInfoList,
            int tbIntID, string rptdefName
            )

        {
            using (new FunctionTimer())
            {
            try
            {
            // Unlike RefreshFundAndUserColumn, this leaves the Funds selections as they are and
            // reloads details for the ids they already hold.
            List<DataRow> fundUsercols = new List<DataRow>();

            XElement fundParam = null;
            // The journal entry type ids are fetched once and passed only to
            // GetFundUserColumnsForRefresh.
            List<int> jetypes = reportDAL.GetJournalEntryTypeIDs(tbIntID);

            // Passes false where RefreshFundAndUserColumn passes true; only the first returned row
            // is used.
            DataTable funds = reportDAL.GetFundNoneDetails(tbIntID, false);
            if (funds.Rows.Count > 0)
            {
                fundUsercols.Add(funds.Rows[0]);
            }


            fundParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();
            IEnumerable<XElement> selectedfunds = fundParam.Elements("selection");

            List<int> funcslist = new List<int>();
            foreach (XElement seletedcolumninfo in selectedfunds)
            {
                // Selections without a value attribute are skipped. A non-numeric value makes
                // int.Parse throw, which is logged and rethrown below.
                if (seletedcolumninfo.Attribute("value") != null)
                {

                    string ifund = seletedcolumninfo.Attribute("value").Value;
                    funcslist.Add(int.Parse(ifund));

                }
            }

            // Row order is the "none" row first, then the funds in selection order.
            fundUsercols.AddRange(GetSelectedFundsDetails(tbIntID, reportDAL, funcslist));

            fundParam = allparameters.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();

            if (fundParam != null)
            {
                // Replaces usercolumns in the same way as RefreshFundAndUserColumn, but uses the
                // refresh variant, which also receives jetypes and columnInfoList.
                fundParam.Remove();

                XElement newUsercolParam = new XElement("parameter",
                    new XAttribute("type", "list"),
                    new XAttribute("name", "usercolumns"));
                parameters.Add(GetFundUserColumnsForRefresh(reportDAL, rptdefName, newUsercolParam, jetypes, columnInfoList, tbIntID, newPropertiesElement, fundUsercols));
            }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            }
        }

        /// <summary>
        /// Runs one query per fund id and keeps only the first row of each. Ids with no rows are
        /// dropped, so [3, 8] with 8 missing yields one row. This method adds no selection
        /// elements.
        /// </summary>
        List<DataRow> GetSelectedFundsDetails(
            int tbIntID,
            ReportsDAL reportDAL, 
            List<int> fundList)
        {

            using (new FunctionTimer())
            {

            List<DataRow> fundUsercols = new List<DataRow>();

            foreach (int fundId in fundList)
            {
                // There is no catch here, so a query failure goes straight to the caller and is
                // logged by that caller's handler.
                DataTable funds = reportDAL.GetFundAllDetails(tbIntID, fundId);
                if (funds.Rows.Count > 0)
                {
                    DataRow row = funds.Rows[0];
                    fundUsercols.Add(row);
                }
            }

            return fundUsercols;

            }

        }

        /// <summary>
        /// Loads every fund with the hide flags applied, adds one selection per row to fundEle, and
        /// returns the same rows in order.
        /// </summary>
        List<DataRow> GetFunds(int tbIntID, ReportsDAL reportDAL, XElement fundEle,
            bool hideFundwithNoAccount,
            bool hideTypeSubTypeWithNoFunds
            )
        {
            using (new FunctionTimer())
            {

            List<DataRow> fundUsercols = null;
            try
            {
                fundUsercols = new List<DataRow>();

                DataTable funds = reportDAL.GetFundForViewRefreshAll(tbIntID, hideFundwithNoAccount, hideTypeSubTypeWithNoFunds);

                // A null or empty table gives an empty list and leaves fundEle unchanged.
                if (funds != null && funds.Rows.Count > 0)
                {
                    foreach (DataRow row in funds.Rows)
                    {
                        // The name is built without checking for an empty character id, so such a
                        // fund gets ":Description" here. RefreshFundAndUserColumn would give it an
                        // empty name instead.
                        fundEle.Add(new XElement("selection",
                            new XAttribute("value", row["FundIntID"]),
                          new XAttribute("name", row["FundCharID"] + ":" + row["Description"]),
                          new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                          new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                          new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                          new XAttribute("fundtypeid", row["FundTypeIntID"])
                          ));
                        fundUsercols.Add(row);
                    }
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

            return fundUsercols;
            }
        }


        /// <summary>
        /// Has the same shape as GetFunds but uses a query that takes no hide flags, so its row set
        /// comes only from that query.
        /// </summary>
        List<DataRow> GetFundForRefreshAll(int tbIntID, ReportsDAL reportDAL, XElement fundElement)
        {
            using (new FunctionTimer())
            {

            List<DataRow> fundUsercols = null;
            try
            {
                fundUsercols = new List<DataRow>();


                DataTable funds = reportDAL.GetFundForRefreshAll(tbIntID);
                if (funds != null && funds.Rows.Count > 0)
                {
                    foreach (DataRow row in funds.Rows)
                    {
                        fundElement.Add(new XElement("selection",
                            new XAttribute("value", row["FundIntID"]),
                          new XAttribute("name", row["FundCharID"] + ":" + row["Description"]),
                          new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                          new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                          new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                          new XAttribute("fundtypeid", row["FundTypeIntID"])
                          ));
                        fundUsercols.Add(row);
                    }
                }


            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

            return fundUsercols;
            }
        }

        /// <summary>
        /// Passes the three filter strings to the query unchanged and turns each returned row into
        /// a selection, as GetFunds does.
        /// </summary>
        List<DataRow> GetFundForRefresh(int tbIntID, ReportsDAL reportDAL, XElement fundElement, string strFundTypesParam, string strSubFundsParam, string strFundsParam)
        {
            using (new FunctionTimer())
            {

            List<DataRow> fundUsercols = null;
            try
            {
                fundUsercols = new List<DataRow>();


                DataTable funds = reportDAL.GetFundForRefresh(tbIntID, strFundTypesParam, strSubFundsParam, strFundsParam);
                if (funds != null && funds.Rows.Count > 0)
                {
                    foreach (DataRow row in funds.Rows)
                    {
                        fundElement.Add(new XElement("selection",
                            new XAttribute("value", row["FundIntID"]),
                           new XAttribute("name", row["FundCharID"] + ":" + row["Description"]),
                          new XAttribute("fundtypeintid", row["FundTypeIndex"]),
                          new XAttribute("fundsubtypeintid", row["FundSubTypeIndex"]),
                          new XAttribute("fundsubtypeid", row["FundSubTypeIntID"]),
                          new XAttribute("fundtypeid", row["FundTypeIntID"])
                          ));
                        fundUsercols.Add(row);
                    }
                }


            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

            return fundUsercols;
            }
        }
    }
}

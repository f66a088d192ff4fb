/*
 * Rebuilds a worksheet from a report definition and turns fund selections into parameter and
 * display strings. Each selection string holds a key and a type code separated by ';'. A sub-fund
 * key also carries its fund-type id before a '|'. The four Get…ParamInString helpers pick one kind
 * of key out of such an array and join the ids with commas. GetFundIndex pairs comma-separated id
 * lists with the values returned by ReportsDAL and builds readable text from them.
 * RefreshSheetWithoutDelta builds the report through ReportEngine and m_DataSource, clears the
 * sheet and writes the header, then the body. It then applies print, cursor, column and outline
 * settings and sets HasChanged.
 */
#region Namespaces
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Apidtos;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.ICommon;
using Galdalin.TrialBalance.Reports.Interfaces;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.UI;

#endregion

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
        /// <summary>
        /// Builds display text for the selections in inputString. It fills three maps, one each for
        /// fund types, sub funds and funds, from rptDAL's results. It then resolves each selection
        /// through the map for its type code, so a key missing from its map throws
        /// KeyNotFoundException, which is logged and rethrown.
        /// </summary>
        private string GetFundIndex(ReportsDAL rptDAL, int tbId, string[] inputString, string fundTypesId, string subFundsId, string fundsId)
        {
            try
            {
                // A null or empty array gives null, while a non-empty array that produces no text
                // gives an empty string.
                if (inputString == null || inputString.Length == 0)
                {
                    return null;
                }

                //param:fundTypesId
                Dictionary<string, string> fundTypeIndex = new Dictionary<string, string>() { };
                // Pairing is by position: the n-th distinct trimmed id in fundTypesId gets the
                // n-th returned value. For example, "10, 20,10" with ["Alpha","Beta"] gives
                // {10:Alpha, 20:Beta}.
                List<string> fundTypes = rptDAL.GetFundIndex(tbId, fundTypesId, (int)SearchList.FundType);
                int index = 0;
                if (fundTypes != null && fundTypes.Count() > 0)
                {
                    index = 0;
                    foreach (string fund in fundTypesId.Split(','))
                    {
                        // A repeated id is skipped without advancing index, so it doesn't shift
                        // the values paired with later ids.
                        if (!fundTypeIndex.ContainsKey(fund.Trim()))
                        {
                            // Ids beyond the number of returned values still advance index but get
                            // no entry, so a later lookup of such an id throws.
                            if (index < fundTypes.Count())
                            {
                                fundTypeIndex.Add(fund.Trim(), fundTypes[index]);
                            }
                            index++;
                        }
                    }
                }

                //param:subFundsId
                Dictionary<string, string> subFundIndex = new Dictionary<string, string>(); ;
                // Sub-fund ids are paired the same way, with index restarted at zero.
                List<string> subFunds = rptDAL.GetFundIndex(tbId, subFundsId, (int)SearchList.SubFund);
                if (subFunds != null && subFunds.Count() > 0)
                {
                    index = 0;
                    foreach (string subfund in subFundsId.Split(','))
                    {
                        if (!subFundIndex.ContainsKey(subfund.Trim()))
                        {
                            if (index < subFunds.Count())
                            {
                                subFundIndex.Add(subfund.Trim(), subFunds[index]);
                            }
                            index++;
                        }
                    }
                }

                //param:fundsId
                Dictionary<string, string> fundIndxuey = new Dictionary<string, string>(); ;
                // Fund ids are paired the same way as fund types and sub funds.
                List<string> folds = rptDAL.GetFundIndex(tbId, fundsId, (int)SearchList.Fund);
                if (folds != null && folds.Count() > 0)
                {
                    index = 0;
                    foreach (string fold in fundsId.Split(','))
                    {
                        if (!fundIndxuey.ContainsKey(fold.Trim()))
                        {
                            if (index < folds.Count())
                            {
                                fundIndxuey.Add(fold.Trim(), folds[index]);
                            }
                            index++;
                        }
                    }
                }

                string[] elements = null;
                string[] subelements = null;
                string keyword = string.Empty;
                foreach (string item in inputString)
                {
                    // The text before ';' is the key and the text after it is the type code; items
                    // without ';' add nothing.
                    elements = item.Split(';');
                    if (elements.Length > 1)
                    {
                        int queryType = elements[1].GetIntSafely(0);
                        if (queryType == (int)SearchList.FundType)
                        {
                            keyword = keyword + fundTypeIndex[elements[0].Trim()] + ", ";
                        }
                        else if (queryType == (int)SearchList.SubFund)
                        {
                            // A sub-fund key is "fundTypeId|subFundId". Both halves are looked up,
                            // the fund-type half in the fund-type map, so that id must also appear
                            // in fundTypesId. Keys that don't split into exactly two parts are
                            // skipped.
                            subelements = elements[0].Split('|');
                            if (subelements.Length == 2)
                            {
                                // For example, "10|5;2" with 10→Alpha and 5→Gamma appends
                                // "Alpha|Gamma, ".
                                keyword = keyword + fundTypeIndex[subelements[0].Trim()] + "|" + subFundIndex[subelements[1].Trim()] + ", ";
                            }
                        }
                        else if (queryType == (int)SearchList.Fund)
                        {
                            keyword = keyword + fundIndxuey[elements[0].Trim()] + ", ";
                        }
                    }
                }

                if (!string.IsNullOrEmpty(keyword))
                {
                    // Trim removes the trailing space of the last ", " so that TrimEnd can remove
                    // the final comma. For example, "Alpha, Beta, " becomes "Alpha, Beta".
                    keyword = keyword.Trim();
                    keyword = keyword.TrimEnd(',');
                    return keyword;
                }

                return keyword;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // A bare throw keeps the original stack trace after the exception is logged.
                throw;
            }
        }

        /// <summary>
        /// Collects sub-fund ids from items shaped "fundType|subFund;2". It takes the segment after
        /// the first '|' and keeps its id when the code after ';' is exactly "2". For example,
        /// ["10|5;2","10|6;2","7;1"] gives "5,6", and a null array gives an empty string.
        /// </summary>
        private string GetSubFundParamInString(string[] inputString)
        {
            try
            {
                string param = string.Empty;
                
                if (inputString != null)
                {
                    foreach (string item in inputString)
                    {
                        if (item.Split('|').Count() > 1)
                        {
                            // Only the second '|' segment is examined, so text after a further '|'
                            // is ignored.
                            string tempItem = item.Split('|')[1];
                            if ((tempItem?.Split(';')).Count() > 1)
                            {
                                if (tempItem.Split(';')[1] == "2")
                                {
                                    if (string.IsNullOrEmpty(param))
                                    {
                                        // The first id starts the string, and later ids are
                                        // appended with a comma and no space.
                                        param = tempItem.Split(';')[0].Trim();
                                    }
                                    else
                                    {
                                        param = param + "," + tempItem.Split(';')[0].Trim();
                                    }
                                }
                            }
                        }
                    }
                }

                return param;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Collects the ids whose code after ';' is exactly "1", trimmed and comma-joined. For
        /// example, ["10;1"," 20 ;1","5;3"] gives "10,20".
        /// </summary>
        private string GetFundTypeParamInString(string[] inputString)
        {
            try
            {
                string param = string.Empty;
                if (inputString != null)
                {
                    foreach (string item in inputString)
                    {
                        if (item.Split(';').Count() > 1)
                        {
                            if ((item?.Split(';')).Count() > 1)
                            {
                                if (item.Split(';')[1] == "1")
                                {
                                    if (string.IsNullOrEmpty(param))
                                    {
                                        param = item.Split(';')[0].Trim();
                                    }
                                    else
                                    {
                                        param = param + "," + item.Split(';')[0].Trim();
                                    }
                                }
                            }
                        }
                    }
                }

                return param;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gathers every fund-type id that GetFundIndex looks up in its fund-type map. These are
        /// the keys of type-"1" items plus the fund-type half of "fundType|subFund;2" items. For
        /// example, ["10;1","20|5;2"] gives "10,20".
        /// </summary>
        private string GetFundTypeParamInStringForIndex(string[] inputString)
        {
            try
            {
                string param = string.Empty;
                if (inputString != null)
                {
                    foreach (string item in inputString)
                    {
                        if (item.Split(';').Count() > 1)
                        {
                           if(item.Split(';')[1] == "1")
                            {
                                if (string.IsNullOrEmpty(param))
                                {
                                    param = item.Split(';')[0].Trim();
                                }
                                else
                                {
                                    param = param + "," + item.Split(';')[0].Trim();
                                }
                            }                           
                            else if (item.Contains('|') && item.Split(';')[1] == "2")
                            {
                                if (string.IsNullOrEmpty(param))
                                {
                                    param = item.Split('|')[0].Trim();
                                }
                                else
                                {
                                    param = param + "," + item.Split('|')[0].Trim();
                                }
                            }
                        }
                    }
                }

                return param;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Collects the ids whose code after ';' is exactly "3". For example, ["7;3","8;1"] gives
        /// "7".
        /// </summary>
        private string GetFundParamInString(string[] inputString)
        {
            try
            {
                string param = string.Empty;
                if (inputString != null)
                {
                    foreach (string item in inputString)
                    {
                        if (item.Split(';').Count() > 1)
                        {
                            if (item.Split(';')[1] == "3")
                            {
                                if (string.IsNullOrEmpty(param))
                                {
                                    param = item.Split(';')[0].Trim();
                                }
                                else
                                {
                                    param = param + "," + item.Split(';')[0].Trim();
                                }
                            }
                        }
                    }
                }

                return param;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Regenerates the whole sheet from scratch. If parameterXML has no "rptdefnname"
        /// parameter, nothing is built and the sheet is left untouched.
        /// </summary>
        public void RefreshSheetWithoutDelta(Microsoft.Office.Interop.Excel.Worksheet workSheet, String definitionXML, XElement parameterXML, ProgressBarManager m_ProgressBar)
        {
            try
            {
                using (new FunctionTimer())
                {
                    ReportEngine rptGenerator = new ReportEngine();

                    //Step 1: Generate report data using ReportEngine
                    var rptNameElement = parameterXML.Element("parameters").Elements("parameter")
                        .FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("rptdefnname"));
                    if (rptNameElement != null)
                    {
                        var rptName = rptNameElement.Attribute("value").Value;

                        // Keeps the definition in a shared field before the build.
                        m_reportDefinitionXML = definitionXML;
                        using (new FunctionTimer("Build report...."))
                        {
                            // The order matters: parameters are set before the data sets load, and
                            // both happen before BuildReport reads m_DataSource.
                            m_DataSource.SetReportParameters(parameterXML);
                            m_DataSource.LoadDataSets();
                            rptGenerator.BuildReport(rptName, XElement.Parse(definitionXML), parameterXML, m_DataSource, false);
                            GaldalinTrace.WriteLine("Total number of rows processed : " + rptGenerator.RowCount.ToString());
                            // Both objects are reset once the build is done, and the layout used
                            // below is read from rptGenerator.ReportOutputXML.
                            m_DataSource.Reset();
                            rptGenerator.Reset();
                        }

                        // These maps are replaced with empty ones before the header and body are
                        // written, so entries from an earlier refresh don't carry over.
                        m_ExcelRowRanges = new Dictionary<string, Microsoft.Office.Interop.Excel.Range>();
                        m_mapColHeaderTagPosition = new Dictionary<string, string>();

                        // Progress is reported as fractions of m_ProgressPercentRange: 0.4 after
                        // the build, then 0.6, 0.8 and 0.85.
                        m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.4, m_ProgressPercentRange));

                        // Outline grouping and all cell contents and formats are removed so the
                        // new output doesn't mix with old rows.
                        workSheet.UsedRange.ClearOutline();
                        workSheet.Cells.Clear();

                        Microsoft.Office.Interop.Excel.Range currentRange = null;

                        m_ColElements = rptGenerator.ReportOutputXML.Element("layout").Element("reportBody").Element("columns");
                        var _rowElements = rptGenerator.ReportOutputXML.Element("layout").Element("reportBody").Element("rows").Elements("row");
                        // Where(index > 3) drops the first four names the helper returns for the
                        // output's column count. Later steps start at allColumns[2], which is the
                        // seventh name.
                        var allColumns = Galdalin.TrialBalance.Reports.CommonLibrary.ExcelStringHelper.ExcelColumnNames(m_ColElements.Elements("column").Count()).Where((cellName, index) => index > 3).ToList();

                        //Step 2: Create the reports
                        //Step 2a: Refresh report header
                        currentRange = RefreshSheet(workSheet, rptGenerator.ReportOutputXML, parameterXML, rptGenerator.ReportOutputXML.Element("layout").Element("reportHeader"), currentRange);

                        //Step 2b: Refresh report body
                        currentRange = RefreshSheet(workSheet, rptGenerator.ReportOutputXML, parameterXML, rptGenerator.ReportOutputXML.Element("layout").Element("reportBody"), currentRange);

                        m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.6, m_ProgressPercentRange));

                        // Print settings
                        XElement printSettings = parameterXML.Element("commonSettings").Elements("setting").Where(pre => pre.Attribute("name") != null
                                                && pre.Attribute("name").Value.IsStringEqual("PrintAsBlackAndWhite")).FirstOrDefault();

                        // Black-and-white printing is changed only when the setting and its value
                        // attribute exist; otherwise the sheet's current PageSetup value stays.
                        if (printSettings != null && printSettings.Attribute("value") != null)
                        {
                            workSheet.PageSetup.BlackAndWhite = printSettings.Attribute("value").Value.GetBoolSafely(false);
                        }

                        //If only this sheet is being refreshed and it is active, set the cell cursor to the appropriate position
                        if (!m_RefreshAll)
                        {
                            var activeWindow = m_Application.ActiveWindow;

                            var sheetName = workSheet.Name;

                            if (activeWindow.ActiveSheet.Name == sheetName)
                            {
                                // The row is the header's row count plus five, so a three-row
                                // header selects G8. Freezing panes then fixes the rows above and
                                // the columns left of that cell.
                                var firstColIndex = rptGenerator.ReportOutputXML.Element("layout").Element("reportHeader").Element("rows").Elements("row").Count();
                                ((Microsoft.Office.Interop.Excel.Range)workSheet.Cells[firstColIndex + 5, "G"]).Select();
                                m_Application.ActiveWindow.FreezePanes = true;
                            }
                        }

                        m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.8, m_ProgressPercentRange));
                        // The last used row sets how far down the column ranges below extend.
                        int maxLastRowIndex = GetLastRowIndex(workSheet);
                        var rowElementsWithNoFormula = _rowElements.Where(p => p.Attribute("sumFormulaTags") != null);

                        // Enum.Parse throws when the type value isn't a WorkpaperTypeInFund name,
                        // which ends the refresh through the catch block. BankDetails sheets skip
                        // the width and bold step.
                        if (parameterXML.Attribute("type") != null
                            && (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), parameterXML.Attribute("type").Value) != WorkpaperTypeInFund.BankDetails)
                        {
                            //Step 3: Update the user specified column widths
                            int colIndex = 2;
                            Microsoft.Office.Interop.Excel.Range rangeStart = null;
                            Microsoft.Office.Interop.Excel.Range rangeEnd = null;
                            Microsoft.Office.Interop.Excel.Range columnRange = null;

                            if (parameterXML.Attribute("type") != null && CommonFunctions.IsReport(parameterXML.Attribute("type").Value))
                            {
                                // Each child of the "usercolumns" parameter sizes the next column
                                // in turn, starting at allColumns[2].
                                foreach (var element in parameterXML.Element("parameters").Elements("parameter").Where(p => p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("usercolumns")).Elements())
                                {
                                    rangeStart = workSheet.Cells[1, allColumns[colIndex]];
                                    rangeEnd = workSheet.Cells[maxLastRowIndex, allColumns[colIndex]];
                                    columnRange = workSheet.Range[rangeStart, rangeEnd];
                                    if (element != null && element.Attribute("colWidth") != null)
                                    {
                                        columnRange.ColumnWidth = Convert.ToDouble(element.Attribute("colWidth").Value);
                                    }

                                    // A child without colWidth still advances to the next column,
                                    // so widths stay aligned with their column position.
                                    colIndex++;
                                }
                            }
                            else
                            {
                                // For non-report types, each column from allColumns[2] onward is
                                // checked in the column-header row.
                                var colHeaderRow = GetColHeaderRow(workSheet, allColumns, maxLastRowIndex);
                                Microsoft.Office.Interop.Excel.Range cellObj = null;
                                string cellValue = null;
                                string cellColPosition = null;

                                for (int index = 2; index < allColumns.Count(); index++)
                                {
                                    cellColPosition = allColumns[index];
                                    cellObj = colHeaderRow.Cells[missing, cellColPosition];
                                    cellValue = Convert.ToString((object)cellObj.Value2);

                                    if (cellValue != null)
                                    {
                                        // The match is a case-sensitive substring test, so any
                                        // header text containing "FS" or "FT" makes the entire
                                        // column bold.
                                        if (cellValue.Contains("FS") || cellValue.Contains("FT"))
                                        {
                                            workSheet.Columns[cellColPosition, Type.Missing].EntireColumn.Font.Bold = true;
                                        }
                                    }
                                }
                            }

                            GaldalinTrace.WriteLine("Usercolumns Calculation");
                        }

                        m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.85, m_ProgressPercentRange));

                        // The outline is collapsed to level 1, with summary rows shown above their
                        // detail rows.
                        workSheet.Outline.ShowLevels(1, System.Type.Missing);
                        workSheet.Outline.SummaryRow =
                            Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;


                        // The output XML and the engine are released, and HasChanged marks the
                        // sheet as rewritten.
                        rptGenerator.ReportOutputXML = null;
                        rptGenerator = null;
                        HasChanged = true;
                    }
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

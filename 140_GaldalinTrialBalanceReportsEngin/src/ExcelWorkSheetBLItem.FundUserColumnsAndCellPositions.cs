/*
 * Builds fund-related user-column XML for report views and refreshes, and finds worksheet cell
 * names by matching column header tags. GetFundForRefresh loads fund rows, adds each one to the
 * fund element as a "selection" child and returns the same rows; callers can pass these rows as
 * fundList to GetFundUserColumns or GetFundUserColumnsForRefresh. Those two methods read named
 * parameters and common settings from the properties element, let UserColumn fill the userColumns
 * element, and return that element. The cell lookups share cached state: the header row range and
 * two dictionaries, which Reset clears while it reloads m_ColElements from the output layout.
 * Index lookups depend on m_ColElements, so they find a tag only after Reset has set it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;
using System.ComponentModel;
using System.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Reports.UI;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Excel;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Integration;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {

        #region Methods
        /// <summary>
        /// Get the funds for refresh and add them as selections to the fund element.
        /// </summary>
        private List<DataRow> GetFundForRefresh(int tbIntID, ReportsDAL reportDAL, XElement fundElement, string strFundsParam)
        {
            // The method declares the list here and creates it inside the try. It returns an empty
            // list, not null, when the data layer returns a null or empty table.
            List<DataRow> lstFundsLayout = null;

            using (new FunctionTimer())
            {
                try
                {
                    lstFundsLayout = new List<DataRow>();
                    DataTable distinctFunds = reportDAL.GetFundForRefresh(tbIntID, strFundsParam);

                    if (distinctFunds != null && distinctFunds.Rows.Count > 0)
                    {
                        foreach (DataRow fundsColumns in distinctFunds.Rows)
                        {
                            // Each selection's name joins the fund code and description with a
                            // colon, so "F01" and "General" give "F01:General". Convert.ToString
                            // turns a DBNull into an empty string, so a missing description gives
                            // "F01:".
                            fundElement.Add(
                                 new XElement("selection",
                                                new XAttribute("value", fundsColumns["FundIntID"]),
                                                new XAttribute("name", Convert.ToString(fundsColumns["FundCharID"]) + ":" + Convert.ToString(fundsColumns["Description"])),
                                               new XAttribute("fundtypeintid", fundsColumns["FundTypeIndex"]),
                                               new XAttribute("fundsubtypeintid", fundsColumns["FundSubTypeIndex"]),
                                               new XAttribute("fundsubtypeid", fundsColumns["FundSubTypeIntID"]),
                                               new XAttribute("fundtypeid", fundsColumns["FundTypeIntID"])
                                               ));

                            // The method returns the same DataRow objects it used to build the
                            // selections, so the rows and the XML stay in the same order.
                            lstFundsLayout.Add(fundsColumns);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Every catch block in this class logs the exception and then rethrows it with
                    // the bare throw, which keeps the original stack trace for the caller.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
            return lstFundsLayout;
        }


        private XElement GetFundUserColumns(ReportsDAL reportDAL, string reportDef, XElement userColumns, long TBID, XElement propertiesElement, List<DataRow> fundList)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Each parameter element needs a "name" attribute. The lambdas below read it
                    // without a null check, so a parameter without a name throws.
                    var parameters = propertiesElement.Element("parameters").Elements("parameter");
                    int intBalanceTypeID = 0;
                    int intPeriodID = 0;
                    SelectedColumnInfo curColumnInfo = null;

                    // The "balancyTypeFund" parameter supplies both the balance type mapping id
                    // and the period id. If the parameter is absent, both stay 0.
                    XElement parameter = parameters.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("balancyTypeFund"));
                    if (parameter != null)
                    {
                        intBalanceTypeID = CommonFunctions.GetIntSafely(parameter.Attribute("BalanceTypeId").Value);
                        intPeriodID = CommonFunctions.GetIntSafely(parameter.Attribute("PeriodId").Value);
                    }

                    string bGuid = string.Empty;
                    parameter = parameters.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("bguid"));
                    if (parameter != null)
                    {
                        bGuid = parameter.Attribute("value").Value;
                    }

                    string strTBId = string.Empty;
                    parameter = parameters.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("tbIntID"));
                    if (parameter != null)
                    {
                        strTBId = parameter.Attribute("value").Value;
                    }

                    WorkpaperTypeInFund tbType = WorkpaperTypeInFund.JETB;
                    parameter = parameters.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("tbTypeID"));
                    if (parameter != null)
                    {
                        // When tbTypeID is absent, the default JETB is kept.
                        Enum.TryParse(parameter.Attribute("value").Value, out tbType);
                    }

                    // The TBID argument chooses the balance types. Later, the tbIntID parameter
                    // string, not TBID, is passed to UserColumn.
                    DataTable distinctBalanceTypes = reportDAL.GetbalanceTypes(TBID, intPeriodID);

                    // The loop takes the first row whose mapping id equals the requested one. If
                    // no row matches, curColumnInfo stays null and is passed on as null.
                    foreach (DataRow distinctBalanceTypeRow in distinctBalanceTypes.Rows)
                    {
                        if (Convert.ToInt16(distinctBalanceTypeRow["BalanceTypePeriodMappingIntID"]) == intBalanceTypeID)
                        {
                            curColumnInfo = new SelectedColumnInfo();
                            curColumnInfo.Abbrev = distinctBalanceTypeRow["Abbreviation"].ToString();
                            curColumnInfo.Name = distinctBalanceTypeRow["Abbreviation"].ToString();
                            curColumnInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(distinctBalanceTypeRow["BalanceTypePeriodMappingIntID"]); ;
                            curColumnInfo.BalanceTypeIntID = Convert.ToInt16(distinctBalanceTypeRow["BalanceTypeIntID"]);
                            // The period id from the parameter is stored as the prior period
                            // number. For example, PeriodId "3" gives PriorPeriodNo 3.
                            curColumnInfo.PriorPeriodNo = Convert.ToInt16(intPeriodID.ToString());
                            break;
                        }
                    }

                    // populate funds info
                    FundsInfo fundsInfoSelected = UserColumn.GetFundsInfoSelected(propertiesElement.Element("commonSettings"));

                    // The tbIntID parameter is required here. Without it, strTBId stays empty,
                    // Convert.ToInt64 throws a FormatException, and the catch block logs and
                    // rethrows it.
                    UserColumn.CreateFundsUserColumnsForView(Convert.ToInt64(strTBId), tbType, fundList, userColumns,
                                                            curColumnInfo, fundsInfoSelected, bGuid);

                    return userColumns;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }





        /// <summary>
        /// Works like GetFundUserColumns but for a refresh. The layout parameter decides whether
        /// fund columns or ordinary user columns are rebuilt, and both paths then refresh period
        /// end dates.
        /// </summary>
        private XElement GetFundUserColumnsForRefresh(ReportsDAL reportDAL, string reportDef, XElement userColumns,
                                                            List<int> lstJEBalanceTypeIntIds, List<SelectedColumnInfo> columnInfoList, long TBID, XElement propertiesElement, List<DataRow> fundList)
        {
            using (new FunctionTimer())
            {
                try
                {
                    var parameters = propertiesElement.Element("parameters").Elements("parameter");
                    int intFundLayout = 0;
                    int intColumnLayout = 0;
                    bool showWPRefColumns = false;
                    bool IncludeTotalColumn = false;
                    bool ShowFundTotalColumnOnly = false;
                    WorkpaperTypeInFund enmCurWPType = WorkpaperTypeInFund.Undefined;

                    // The workpaper type stays Undefined when the properties element has no "type"
                    // attribute. If the attribute is present, Enum.Parse throws on any value that
                    // is not a member name or number.
                    if (propertiesElement.Attribute("type") != null)
                    {
                        enmCurWPType = (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), propertiesElement.Attribute("type").Value);
                    }

                    // FundLayout and summarytype are read as integers through GetIntSafely and
                    // default to 0 when they are absent.
                    XElement parameter = parameters.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("FundLayout"));
                    if (parameter != null)
                    {
                        intFundLayout = CommonFunctions.GetIntSafely(parameter.Attribute("value").Value);
                    }

                    parameter = parameters.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("summarytype"));
                    if (parameter != null)
                    {
                        intColumnLayout = CommonFunctions.GetIntSafely(parameter.Attribute("value").Value);
                    }

                    // The properties element must contain commonSettings, because the setting
                    // queries below are run on it without a null check.
                    XElement commonSettingsElement = propertiesElement.Element("commonSettings");
                    // Unlike the parameter lookups, these queries skip setting elements that have
                    // no name attribute. Convert.ToBoolean accepts "true" or "false" in any letter
                    // case and throws on other text.
                    XElement settingElement = commonSettingsElement.Elements("setting")
                                                .Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("ShowWPRefColumns")).FirstOrDefault();
                    if (settingElement != null && settingElement.Attribute("value") != null)
                    {
                        showWPRefColumns = Convert.ToBoolean(settingElement.Attribute("value").Value);
                    }

                    settingElement = commonSettingsElement.Elements("setting")
                                                .Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("IncludeTotalColumn")).FirstOrDefault();
                    if (settingElement != null && settingElement.Attribute("value") != null)
                    {
                        IncludeTotalColumn = Convert.ToBoolean(settingElement.Attribute("value").Value);
                    }

                    settingElement = commonSettingsElement.Elements("setting")
                                               .Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("ShowFundTotalColumnOnly")).FirstOrDefault();
                    if (settingElement != null && settingElement.Attribute("value") != null)
                    {
                        ShowFundTotalColumnOnly = Convert.ToBoolean(settingElement.Attribute("value").Value);
                    }

                    string bGuid = string.Empty;
                    parameter = parameters.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("bguid"));
                    if (parameter != null)
                    {
                        bGuid = parameter.Attribute("value").Value;
                    }

                    string strTBId = string.Empty;
                    parameter = parameters.FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("tbIntID"));
                    if (parameter != null)
                    {
                        strTBId = parameter.Attribute("value").Value;
                    }



                    WorkpaperTypeInFund enmPassTBType = WorkpaperTypeInFund.JETB;
                    parameter = parameters.FirstOrDefault(p => p.Attribute("name").Value.IsStringEqual("tbTypeID"));
                    if (parameter != null)
                    {
                        Enum.TryParse(parameter.Attribute("value").Value, out enmPassTBType);
                    }



                    // Only the FundsReportingRow layout uses fundList, IncludeTotalColumn and
                    // ShowFundTotalColumnOnly. Every other layout builds standard user columns
                    // from the TB id and type, and does not use those three values.
                    if (intFundLayout == (int)eFundsLayout.FundsReportingRow)
                    {
                        UserColumn.CreateFundsUserColumnsForRefresh(fundList, lstJEBalanceTypeIntIds, userColumns, columnInfoList, intColumnLayout,
                                                                                            showWPRefColumns, enmCurWPType, reportDef, IncludeTotalColumn, ShowFundTotalColumnOnly, bGuid);

                    }
                    else
                    {
                        UserColumn.CreateUserColumnsForRefresh(Convert.ToInt64(strTBId), enmPassTBType, lstJEBalanceTypeIntIds, userColumns,
                                            columnInfoList, intColumnLayout, showWPRefColumns, enmCurWPType, reportDef, bGuid);

                    }

                    // This step runs after either branch, so period end dates are refreshed
                    // whichever kind of columns was built. It needs a numeric tbIntID in the same
                    // way.
                    UserColumn.RefreshPeriodEndDate(Convert.ToInt64(strTBId), enmPassTBType, userColumns, bGuid);
                    return userColumns;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }



        /// <summary>
        /// Finds the header row through the named row "Col_Metadata_row_2" the first time it is
        /// called and caches the range. Reset does not clear this cache, so later calls return the
        /// same range no matter which sheet is passed.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetColHeaderRow(Microsoft.Office.Interop.Excel.Worksheet sheet, List<string> cellNames, int lastIndex)
        {
            try
            {
                if (m_colHeaderRange == null)
                {
                    m_colHeaderRange = GetRowRange(sheet, "Col_Metadata_row_2", lastIndex);
                }

                return this.m_colHeaderRange;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }


        /// <summary>
        /// Method to see the correct position of the cell based on the tag given.
        /// </summary>
        private string GetCorrectCellpositionBasedOnTag(Microsoft.Office.Interop.Excel.Worksheet sheet, List<string> cellNames, string tag, int lastIndex)
        {
            // Stays null when no header cell matches the tag, and the method then returns null.
            string cellPosition = null;

            using (new FunctionTimer())
            {
                try
                {
                    Microsoft.Office.Interop.Excel.Range colHeaderCell = null;

                    // A cached hit skips the header scan completely. The dictionary maps each tag
                    // to the header cell found for it.
                    if (!m_mapColHeaderPosition.TryGetValue(tag, out colHeaderCell))
                    {
                        // The tag lookup fills the header range cache in the same way as
                        // GetColHeaderRow, so either method can run first.
                        if (m_colHeaderRange == null)
                        {
                            m_colHeaderRange = GetRowRange(sheet, "Col_Metadata_row_2", lastIndex);
                        }



                        Microsoft.Office.Interop.Excel.Range cell = null;

                        for (int i = 0; i < cellNames.Count(); i++)
                        {

                            // Each name in cellNames is used as the column key into the cached
                            // header row range, and the cells are tested in list order.
                            cell = m_colHeaderRange.Cells[missing, cellNames[i]];


                            object cellValue = cell.Value;
                            string value = string.Empty;

                            if (cellValue != null)
                            {
                                // Leading apostrophes are removed before the comparison, so a cell
                                // value of "'Amt" matches the tag "Amt". The comparison is exact
                                // and case-sensitive.
                                value = cellValue.ToString().TrimStart('\'');
                            }

                            if (value == tag)
                            {
                                // The cache stores only matches. A tag with no matching header is
                                // not remembered, so every later call for it scans the whole row
                                // again.
                                m_mapColHeaderPosition.Add(tag, cell);
                                colHeaderCell = cell;
                                break;
                            }
                        }
                    }
                    if (colHeaderCell != null)
                    {
                        // The list index comes from the worksheet column number minus 5, which
                        // makes column 5 match cellNames[0]. For example, a header found in column
                        // 7 returns cellNames[2].
                        cellPosition = cellNames[colHeaderCell.Column - 5];
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

            return cellPosition;

        }

        /// <summary>
        /// Method to see the correct cell name using the tag associated with object at a given position in the xml.
        /// </summary>
        private string GetCorrectCellpositionBasedOnIndex(Microsoft.Office.Interop.Excel.Worksheet sheet, List<string> cellNames, string position, int lastIndex)
        {
            // Starts empty, but the value the tag lookup returns replaces it, and that value can
            // be null.
            string cellPosition = string.Empty;
            try
            {
                string tag = null;


                // The position-to-tag dictionary is a second cache that sits in front of the
                // tag-to-cell cache. A repeated position needs neither an XML query nor a sheet
                // scan.
                if (!m_mapColHeaderTagPosition.TryGetValue(position, out tag))
                {
                    // If Reset has not yet loaded m_ColElements, no tag is found and tag stays
                    // null.
                    if (m_ColElements != null)
                    {
                        // The query selects column elements whose "pos" attribute equals the
                        // requested position. Each column element needs a "pos" attribute, because
                        // its value is read without a null check.
                        var elements = from p in m_ColElements.Elements()
                                       where p.Attribute("pos").Value.IsStringEqual(position)
                                       select p;


                        // get the corresponding column header from xml using position
                        if (elements != null)
                        {
                            // The first matching column's "tag" attribute is cached for the
                            // position. Later column elements with the same position are ignored.
                            tag = elements.FirstOrDefault().Attribute("tag").Value;
                            m_mapColHeaderTagPosition.Add(position, tag);
                        }
                    }

                }


                // using the column header tag get the corresponding cell position.
                cellPosition = GetCorrectCellpositionBasedOnTag(sheet, cellNames, tag, lastIndex);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return cellPosition;


        }


        /// <summary>
        /// Method to Reset all mappings in dicionaries
        /// </summary>
        private void Reset(XElement xmlCurOutput)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both dictionaries are cleared so that tags and cells cached from the
                    // previous output are not used again for the new layout.
                    this.m_mapColHeaderPosition.Clear();
                    this.m_mapColHeaderTagPosition.Clear();

                    // The output must contain layout, then reportBody, then columns. The chained
                    // Element calls throw if any of them is missing, and the catch block logs and
                    // rethrows the exception.
                    m_ColElements = xmlCurOutput.Element("layout").Element("reportBody").Element("columns");



                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

        }
        #endregion
    }
}

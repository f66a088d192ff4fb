/*
 * Builds the XML report parameters for the trial balance views and fund summary views of one
 * binder. SetParameters must run first: it stores the binder, LFR and workpaper identifiers and
 * opens the ReportsDAL connection that later steps query. GetReportParamsCreate then creates a
 * fresh ReportInfo and fills its grouping and column settings from binder and trial balance data
 * through SetupInfo. It emits one XML element per view name, adds the fund list through
 * SetUpFundInfo, and emits the fund views. Variance columns have their formula text parsed into
 * flags and column numbers by SetVarianceXMLForTBView.
 */
namespace Galdalin.TrialBalance.Reports.UI
{
    using System;
    using System.Data;
    using Galdalin.TrialBalance.Reports.Engine.Data;
    using Galdalin.TrialBalance.Reports.CommonLibrary;
    using System.Collections.Generic;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using System.Linq;
    using System.Xml.Linq;
    using Galdalin.CommonLibrary.Tracing;

    [Serializable]
    public class TBViewInfo : MarshalByRefObject
    {
        #region Private Members

        /// <summary>
        /// Created and connected only in SetParameters, so any report call made before it has no
        /// data access layer.
        /// </summary>
        private ReportsDAL _reportDAL = null;

        private string _binderID = null;

        private string _lfrID = null;

        /// <summary>
        /// Held without surrounding braces, so "{abc}" is stored as "abc" and compared
        /// case-insensitively against the "did" column in SetupInfo.
        /// </summary>
        private string _tbWpID = null;
        
        /// <summary>
        /// Stays -1 until SetParameters supplies a value, which SetupInfo copies into the matched
        /// trial balance's grouping.
        /// </summary>
        private int _defaultGroupinglistIntID = -1;
        
        /// <summary>
        /// The binder's data from SetupInfo is cached on the instance; each GetXML call overwrites
        /// it.
        /// </summary>
        private DataTable _dtBinderTrialBalances;

        private DataTable _dtBinderTabs;

        private DataRow _drBinderInfo;

        /// <summary>
        /// Stored as int but received as short, and cast back to short when written into the report
        /// columns.
        /// </summary>
        private int _viewIntID;

        #endregion

        [GaldalinTracingAspects]
        public TBViewInfo()
        {
        }

        [GaldalinTracingAspects]
        public void SetParameters(string bid, string lfrGuid, string tbWpGuid, int defaultGroupinglistIntID, short viewIntID)
        {
            _binderID = bid;
            _lfrID = lfrGuid;
            _tbWpID = tbWpGuid;
            if (_tbWpID != null)
                _tbWpID = _tbWpID.TrimStart('{').TrimEnd('}');
            _viewIntID = viewIntID;
            _defaultGroupinglistIntID = defaultGroupinglistIntID;
            // Each call opens a new connection; the instance keeps only the latest one.
            _reportDAL = new ReportsDAL();
            _reportDAL.Connect();
        }

        [GaldalinTracingAspects]
        public Dictionary<string, XElement> GetReportParamsCreate(bool includeOnlyFund)
        {
            return GetXML(includeOnlyFund);
        }

        [GaldalinTracingAspects]
        private Dictionary<string, XElement> GetXML(bool includeOnlyFund)
        {
            // A single ReportInfo is reused for every view. Only ReportDefinitionName changes
            // between the per-view XML calls, so settings made earlier carry into later views.
            XElement temp = null;

            Dictionary<string, XElement> result = null;
            ReportInfo reportInfo = null;
            try
            {
                result = new Dictionary<string, XElement>();
                reportInfo = new ReportInfo(_binderID, _lfrID, WorkpaperTypeInFund.TrialBalance);
                if (reportInfo != null && reportInfo.ReportSettings != null)
                {
                    // ReportSettings is null-checked here only; SetupInfo dereferences other
                    // ReportInfo members without such a check.
                    reportInfo.ReportSettings.PrintBW = System.Windows.Forms.CheckState.Unchecked;
                }
                this.SetupInfo(ref reportInfo);

                // With includeOnlyFund true the result holds just the two fund views; otherwise it
                // holds five. Dictionary keys are distinct, so Add cannot collide within one call.
                if (!includeOnlyFund)
                {
                    reportInfo.ReportDefinitionName = "TRIAL BALANCE ACCOUNT DETAIL VIEW";
                    // Only the first element returned by GetXML is used. Its string form is parsed
                    // and tagged with a display name attribute.
                    temp = XElement.Parse(reportInfo.GetXML(false)[0].ToString());
                    temp.Add(new XAttribute("name", "Account Detail"));
                    result.Add("TRIAL BALANCE ACCOUNT DETAIL VIEW", temp);
                    reportInfo.ReportDefinitionName = "TRIAL BALANCE GROUP DETAIL VIEW";
                    temp = XElement.Parse(reportInfo.GetXML(false)[0].ToString());
                    temp.Add(new XAttribute("name", "Account Group Summary"));
                    result.Add("TRIAL BALANCE GROUP DETAIL VIEW", temp);
                    reportInfo.ReportDefinitionName = "TRIAL BALANCE SUB GROUP DETAIL VIEW";
                    temp = XElement.Parse(reportInfo.GetXML(false)[0].ToString());
                    temp.Add(new XAttribute("name", "Account Sub-Group Summary"));
                    result.Add("TRIAL BALANCE SUB GROUP DETAIL VIEW", temp);
                }

                // The fund list is filled only after the account and group views are serialized,
                // so only the fund views carry it.
                this.SetUpFundInfo(ref reportInfo);

                reportInfo.ReportDefinitionName = "FUND GROUP SUMMARY VIEW";
                temp = XElement.Parse(reportInfo.GetXML(false)[0].ToString());
                temp.Add(new XAttribute("name", "Fund Group Summary"));
                result.Add("FUND GROUP SUMMARY VIEW", temp);

                reportInfo.ReportDefinitionName = "FUND SUB GROUP SUMMARY VIEW";
                temp = XElement.Parse(reportInfo.GetXML(false)[0].ToString());
                temp.Add(new XAttribute("name", "Fund Sub-Group Summary"));
                result.Add("FUND SUB GROUP SUMMARY VIEW", temp);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // A bare throw rethrows the original exception with its stack trace after it is
                // logged.
                throw;
            }

            return result;
        }

        [GaldalinTracingAspects]
        private void SetUpFundInfo(ref ReportInfo reportInfo)
        {
            try
            {
                reportInfo.ReportFunds.DisplayFunds = FundsInfo.DisplayFundsType.AllFunds;
                // Depends on TrialBalanceIntID, which SetupInfo set from the matched trial balance
                // row; every fund returned is added to the list.
                DataTable dtFunds = _reportDAL.GetAllFunds(reportInfo.ReportGroup.TrialBalanceIntID);
                foreach (DataRow dr in dtFunds.Rows)
                {
                    reportInfo.ReportFunds.ListFunds.Add(Int32.Parse(dr["FundIntID"].ToString()));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        [GaldalinTracingAspects]
        private void SetupInfo(ref ReportInfo reportInfo)
        {
            try
            {
                LocalAdminDAL localDAL = new LocalAdminDAL();
                localDAL.Connect();

                GaldalinTrace.WriteLine("SetupReportInfo : BinderID : " + _binderID);
                GaldalinTrace.WriteLine("SetupReportInfo : LfrID : " + _lfrID);
                DataTable dt = new DataTable();
                // The empty table created above is replaced at once by the query result.
                dt = localDAL.GetBinderTrialBalances(_binderID, _lfrID, true);
                _dtBinderTrialBalances = dt;
                _drBinderInfo = localDAL.GetBinderInfo(_binderID, _lfrID);
                // The tab order is looked up with the LFR guid read back from the binder row, not
                // with the _lfrID passed in.
                DataTable dtTabs = localDAL.GetBinderTabsOrder(_binderID, _drBinderInfo["lfrguid"].ToString());
                _dtBinderTabs = dtTabs;
                // The local connection is closed before ReportInfo is filled; the remaining
                // queries go through _reportDAL.
                localDAL.dbClose();

                reportInfo.ReportFormatColumns.ReportInfo = reportInfo;
                FormatColumnsInfo formatCols = reportInfo.ReportFormatColumns;
                // The binder begin and end dates become strings in the regional date-time format
                // before they are stored on the column settings.
                DateTime dateTime = Convert.ToDateTime(_drBinderInfo["enddate"]);
                formatCols.BinderYEdate = dateTime.ToString(RegionalSetting.Settings.DateTimeFormat);
                formatCols = reportInfo.ReportFormatColumns;
                dateTime = Convert.ToDateTime(_drBinderInfo["begdate"]);
                formatCols.BinderSTdate = dateTime.ToString(RegionalSetting.Settings.DateTimeFormat);
                reportInfo.ReportGroup.SummaryType = SummaryTypeInfo.SummaryType.NameCode;
                reportInfo.ReportGroup.CombineGroups = System.Windows.Forms.CheckState.Checked;
                reportInfo.ReportGroup.Classified = System.Windows.Forms.CheckState.Checked;

                DataRow tbDataRow = null;
                if (dt.Rows.Count > 0)
                {
                    // Only the first row whose did matches the workpaper id is used, because of
                    // the break. With no match the grouping fields keep ReportInfo's own values.
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr["did"].ToString().ToUpper() == _tbWpID.ToUpper())
                        {
                            reportInfo.ReportGroup.EETBGuid = dr["ee_tbguid"].ToString();
                            reportInfo.ReportGroup.WBGuid = dr["did"].ToString();
                            reportInfo.ReportGroup.Index = dr["indx"].ToString();
                            reportInfo.ReportGroup.GroupingListIntID = _defaultGroupinglistIntID;
                            reportInfo.ReportGroup.TBGuid = dr["TrialBalanceGuid"].ToString();
                            // The trial balance guid from the binder row is resolved through
                            // ReportsDAL to its integer id and type id.
                            tbDataRow = _reportDAL.GetTrialBalance(dr["TrialBalanceGuid"].ToString());
                            reportInfo.ReportGroup.TrialBalanceIntID = Convert.ToInt64(tbDataRow["TrialBalanceIntID"]);
                            reportInfo.ReportGroup.TrialBalanceTypeIntID = Convert.ToInt16(tbDataRow["TrialBalanceTypeIntID"]);
                            break;
                        }
                    }
                }

                // This fixed location value is set whether or not a trial balance row matched.
                reportInfo.ReportGroup.Location = "D0AFCF60-7D0E-11D2-BAA8-0020AF740601";
                reportInfo.ReportFormatColumns.ViewIntID = (short)_viewIntID;
                // Period columns are fetched for the resolved trial balance and the view id set on
                // the line above.
                DataTable dtPeriodColumns = _reportDAL.GetBalanceTypePeriodMapping(reportInfo.ReportGroup.TrialBalanceIntID, 0, reportInfo.ReportFormatColumns.ViewIntID, true);

                var leftColumns = new List<SelectedColumnInfo>();
                var columns = new List<SelectedColumnInfo>();
                SelectedColumnInfo column = null;

                foreach (DataRow dr in dtPeriodColumns.Rows)
                {
                    column = new SelectedColumnInfo
                    {
                        Abbrev = dr["Abbreviation"].ToString(),
                        Name = dr["Description"].ToString(),
                        BalanceTypePeriodMappingIntID = Convert.ToInt16(dr["BalanceTypePeriodMappingIntID"]),
                        BalanceTypeIntID = Convert.ToInt16(dr["BalanceTypeIntID"]),
                        Formula = dr["Formula"].ToString(),
                        ReferencedMappingIntID = dr["ReferencedMappingIntID"] != DBNull.Value ? Convert.ToInt16(dr["ReferencedMappingIntID"]) : (short)0,
                    };

                    // Figure columns are held aside and never placed in the final list; they are
                    // only attached to other columns below. Variance columns get their formula
                    // parsed first.
                    if (column.BalanceTypeIntID == (int)BalanceTypeInfo.BalanceType.Figure)
                    {
                        leftColumns.Add(column);
                    }
                    else if (column.BalanceTypeIntID == (int)BalanceTypeInfo.BalanceType.Variance)
                    {
                        this.SetVarianceXMLForTBView(dr, column);
                        columns.Add(column);
                    }
                    else
                    {
                        columns.Add(column);
                    }
                }

                // Linking runs after all rows are read, so a figure column can reference a column
                // that appears later in the table. A figure with no reference, no matching column,
                // or a formula other than "1" or "2" is dropped.
                foreach (var wpRefColumn in leftColumns)
                {
                    if (wpRefColumn.ReferencedMappingIntID != 0)
                    {
                        var linkFigureColumn = columns.FirstOrDefault(pred => pred.BalanceTypePeriodMappingIntID == wpRefColumn.ReferencedMappingIntID);
                        if (linkFigureColumn != null)
                        {
                            // Formula "1" attaches the figure on the left of the referenced
                            // column, and "2" attaches it on the right.
                            if (wpRefColumn.Formula == "1")
                            {
                                linkFigureColumn.LeftWpRefInfo = wpRefColumn;
                            }
                            else if (wpRefColumn.Formula == "2")
                            {
                                linkFigureColumn.RightWpRefInfo = wpRefColumn;
                            }
                        }
                    }
                }

                // Only non-figure columns, in query order, become the selected columns.
                reportInfo.ReportFormatColumns.ListSelectedColumns = columns;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        [GaldalinTracingAspects]
        public void SetVarianceXMLForTBView(System.Data.DataRow row, SelectedColumnInfo oInfo)
        {
            // Percent is reset to false first and set to true only by the two percent prefixes.
            oInfo.IsVariance = true;
            oInfo.Abbrev = row["Abbreviation"].ToString();
            oInfo.Name = row["Description"].ToString();
            oInfo.BalanceTypeIntID = Convert.ToInt16(row["BalanceTypeIntID"].ToString());
            oInfo.VariancePercent = false;
            string formula = row["Formula"].ToString();
            // Only the trailing parenthesis is removed. Each branch then cuts off the prefix and
            // opening parenthesis by length, 6 characters for "PDIFF(" and "DDIFF(", 7 for
            // "APDIFF(" and for anything else.
            formula = formula.TrimEnd(')');
            if (formula.Trim().ToUpper().StartsWith("PDIFF"))
            {
                oInfo.VarianceAbsolute = System.Windows.Forms.CheckState.Unchecked;
                // For example "PDIFF({3},{5})" becomes "PDIFF({3},{5}" after the trim, then
                // "{3},{5}" here.
                formula = formula.Substring(6);
                oInfo.VariancePercent = true;
            }
            else if (formula.Trim().ToUpper().StartsWith("APDIFF"))
            {
                oInfo.VarianceAbsolute = System.Windows.Forms.CheckState.Checked;
                formula = formula.Substring(7);
                oInfo.VariancePercent = true;
            }
            else if (formula.Trim().ToUpper().StartsWith("DDIFF"))
            {
                oInfo.VarianceAbsolute = System.Windows.Forms.CheckState.Unchecked;
                formula = formula.Substring(6);
            }
            else
            {
                oInfo.VarianceAbsolute = System.Windows.Forms.CheckState.Checked;
                formula = formula.Substring(7);
            }

            // At least two comma-separated values are required; each has its braces stripped and
            // is converted to short. In the example, "{3}" gives 3 and "{5}" gives 5, and any
            // extra values are ignored.
            string[] varCols = formula.Split(',');
            string varCol1 = varCols[0].TrimStart('{');
            varCol1 = varCol1.TrimEnd('}');
            oInfo.VarianceColumn1 = Convert.ToInt16(varCol1);

            varCol1 = varCols[1].TrimStart('{');
            varCol1 = varCol1.TrimEnd('}');
            oInfo.VarianceColumn2 = Convert.ToInt16(varCol1);
        }

    }
}

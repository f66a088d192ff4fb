/*
 * Holds the options of a journal entry report workpaper and converts them to and from the XML
 * parameter blocks the workpaper is stored with. A constructor fixes the binder and tab
 * identifiers, and the caller then sets the public fields and flags. GetXML turns them into one
 * "properties" element per workpaper, using GetReportDefinitionName for the layout and
 * SetReportName, through LocalAdminDAL, to make each name unique in the binder tab. SetXML does
 * the reverse for one stored element, filling the same fields and looking up entry types through
 * ReportsDAL when the stored list is marked as all. GetXML reads Index and ReportWorkSheetName and
 * can also change them, so the object's state after a call may differ from before it. Every method
 * logs an exception through GaldalinTrace and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Interfaces;
using System.Windows.Forms;
using System.Data;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Engine.Reports.Rdlc.Report.Common;
using Galdalin.TrialBalance.Reports.Engine.CommonLibrary.TBInfo;
using Galdalin.TrialBalance.Infrastructure.LogTablesHelper;
using Galdalin.Engagement.BL;
using Galdalin.TrialBalance.BL.Helper;

namespace Galdalin.TrialBalance.Reports.UI
{
    /// <summary>
    /// Mutable state shared by GetXML and SetXML. When entry types are not combined, one instance
    /// describes several workpapers, because GetXML emits one element for each entry in
    /// ListJEIndex.
    /// </summary>
    public class JEReportInfo
    {
        /// <summary>
        /// Stays -1 until the caller or SetXML's TBINTID case sets it. GetXML writes it unchanged
        /// as tbIntID and passes it to the fund lookup, and SetXML uses it to load all entry types.
        /// </summary>
        public Int64 TrialBalanceIntID = -1;
        public Int16 TrialBalanceTypeIntID = -1;
        /// <summary>
        /// Read only by GetReportDefinitionName, where it chooses between the fund and non-fund
        /// by-type-only layouts when neither sort flag is set.
        /// </summary>
        public Boolean IsFundTB { get; set; }
        public Boolean IsWriteUpTB { get; set; }
        public Boolean IsConsolidatedTB { get; set; }
        public String TBGuid = String.Empty;
        public String WBGuid = String.Empty;
        public String EETBGuid = String.Empty;
        /// <summary>
        /// GetXML treats this default text as a signal to name each workpaper after its entry type.
        /// The value "&lt;Various&gt;" gets " Report" appended, and any other value is used as
        /// given.
        /// </summary>
        public String Name = "Journal Entry Report";
        /// <summary>
        /// Passed to SetReportName and written as wpIndex. GetXML clears the value
        /// "&lt;Various&gt;" to empty after the first workpaper's name is built, and the cleared
        /// value stays on the object.
        /// </summary>
        public String Index = String.Empty;
        public String Location = String.Empty;
        /// <summary>
        /// GetXML takes the text after the first comma of each entry as the workpaper and worksheet
        /// name. Outside combined mode, an entry without a comma throws IndexOutOfRangeException
        /// there.
        /// </summary>
        public List<String> ListJEIndex;
        /// <summary>
        /// GetXML sets it for each per-type workpaper before writing it. In combined mode, or when
        /// Name is "&lt;Various&gt;", it keeps whatever value it held, including one left from an
        /// earlier call.
        /// </summary>
        public String ReportWorkSheetName = String.Empty;
        /// <summary>
        /// Defaults to rdlgJE, which the open-workpaper constructor keeps. Any other type makes
        /// GetReportDefinitionName return empty and skips GetXML's naming block.
        /// </summary>
        WorkpaperTypeInFund _wpType = WorkpaperTypeInFund.rdlgJE;
        public readonly char[] invalidChars = new char[] { ':', '\\', '/', '?', '*', '[', ']' };
        public FundsInfo ReportFunds { get; set; }
        public String ReportDefinitionName { get; set; }
        /// <summary>
        /// Binder identifier used by SetReportName's uniqueness check and written as bguid. SetXML
        /// overwrites it when a stored BGUID parameter is read.
        /// </summary>
        String _binderID { get; set; }
        /// <summary>
        /// Tab identifier passed to the uniqueness check and written as lfrguid. Only the
        /// constructors set it, because SetXML does not read lfrguid back.
        /// </summary>
        String _lfrGuid { get; set; }
        /// <summary>
        /// When true, SetReportName returns a duplicate name unchanged instead of adding a numeric
        /// suffix. All three constructors start it as false.
        /// </summary>
        public Boolean EditMode { get; set; }
        /// <summary>
        /// Read only in combined mode. False uses the fixed combined name, and true uses Name.
        /// </summary>
        public Boolean IsReportNameManuallyChanged { get; set; }
        public Boolean IsReportIndexManuallyChanged { get; set; }
        /// <summary>
        /// Written as the DisplayJEType parameter. SetXML also maps the three values it recognises
        /// onto the sort flags below.
        /// </summary>
        public String DisplayJEType { get; set; }
        /// <summary>
        /// Holds the integer value of a SummaryType member and is written as its decimal text.
        /// SetXML reads it back with Convert.ToInt16.
        /// </summary>
        public int SummaryJEType = (int)SummaryType.NotForSummary;
        /// <summary>
        /// Layout name GetReportDefinitionName chooses when SortByJEType is set.
        /// </summary>
        private const string RPT_JE_TYPE = "JOURNAL ENTRY REPORT BY TYPE";
        /// <summary>
        /// Checked makes GetXML emit a single workpaper covering every entry in ListJEIndex. It is
        /// stored as a true/false setting and mapped back by SetXML.
        /// </summary>
        public CheckState CombineJETypes { get; set; }
        /// <summary>
        /// Carried only through the PrintAsBlackAndWhite setting. No method here reads it for
        /// anything else.
        /// </summary>
        public CheckState PrintBW { get; set; }
        public CheckState SortJELinesByType { get; set; }
        /// <summary>
        /// GetReportDefinitionName checks this first, so it wins over SortByFund and IsFundTB when
        /// several are true.
        /// </summary>
        public Boolean SortByJEType { get; set; }
        public Boolean SortByFund { get; set; }
        /// <summary>
        /// SetXML sets it, but GetReportDefinitionName does not read it. The by-type-only layouts
        /// follow from neither of the other two sort flags being set.
        /// </summary>
        public Boolean SortByJETypeOnly { get; set; }

        /// <summary>
        /// Constructor - Save workpaper
        /// </summary>
        /// <param name="bid">Binder WPGUID</param>
        /// <param name="lfrGuid">Selected Tab ID</param>
        /// <param name="wpType">Workpaper Type</param>
        public JEReportInfo(String bid, String lfrGuid, WorkpaperTypeInFund wpType)
        {
            try
            {
                // Creates the list, the fund selection and the three check states, so GetXML and
                // SetXML can use them without null checks.
                ListJEIndex = new List<String>();
                _binderID = bid;
                _lfrGuid = lfrGuid;
                // The passed type replaces the rdlgJE default and decides whether GetXML builds
                // workpaper names at all.
                _wpType = wpType;
                EditMode = false;
                ReportFunds = new FundsInfo();
                CombineJETypes = CheckState.Unchecked;
                PrintBW = CheckState.Unchecked;
                SortJELinesByType = CheckState.Unchecked;
            }
            catch (Exception ex)
            {
                // Logs and rethrows with a bare throw, so the caller sees the original stack
                // trace. The same pattern closes every method below.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// For save as
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="lfrGuid"></param>
        /// <param name="reportDefName"></param>
        /// <param name="wpType"></param>
        public JEReportInfo(String bid, String lfrGuid, String reportDefName, WorkpaperTypeInFund wpType)
        {
            try
            {
                ListJEIndex = new List<String>();
                _binderID = bid;
                _lfrGuid = lfrGuid;
                // Only this overload presets ReportDefinitionName. A later GetReportDefinitionName
                // call on an rdlgJE workpaper overwrites it.
                ReportDefinitionName = reportDefName;
                _wpType = wpType;
                EditMode = false;
                ReportFunds = new FundsInfo();
                CombineJETypes = CheckState.Unchecked;
                PrintBW = CheckState.Unchecked;
                SortJELinesByType = CheckState.Unchecked;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Constructor - Open workpaper
        /// </summary>
        /// <param name="bid">Binder WPGUID</param>
        /// <param name="lfrGuid">Selected Tab ID</param>
        public JEReportInfo(String bid, String lfrGuid)
        {
            try
            {
                // Leaves _wpType at its rdlgJE default and ReportDefinitionName null. The
                // remaining fields keep their defaults until SetXML or the caller sets them.
                ListJEIndex = new List<String>();
                _binderID = bid;
                _lfrGuid = lfrGuid;
                EditMode = false;
                ReportFunds = new FundsInfo();
                CombineJETypes = CheckState.Unchecked;
                PrintBW = CheckState.Unchecked;
                SortJELinesByType = CheckState.Unchecked;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets report definition name based on selected options.
        /// </summary>
        /// <returns></returns>
        public String GetReportDefinitionName()
        {
            try
            {
                // Only journal entry workpapers get a layout name. For other types,
                // ReportDefinitionName is left as it was and empty text is returned.
                if (_wpType == WorkpaperTypeInFund.rdlgJE)
                {
                    // Flags are checked in order. With SortByJEType and SortByFund both true, the
                    // by-type layout is chosen; with neither set, IsFundTB picks the fund or
                    // non-fund by-type-only layout.
                    if (SortByJEType)
                        ReportDefinitionName = RPT_JE_TYPE;
                    else if (SortByFund)
                        ReportDefinitionName = "JOURNAL ENTRY REPORT BY FUND";
                    else if (IsFundTB)
                        ReportDefinitionName = "JOURNAL ENTRY REPORT BY TYPE ONLY";
                    else
                        ReportDefinitionName = "NON FUND JOURNAL ENTRY REPORT BY TYPE ONLY";

                    return ReportDefinitionName;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets workpaper parameters XML.
        /// </summary>
        /// <returns></returns>
        public List<XElement> GetXML()
        {
            try
            {
                List<XElement> jeWPXML = new List<XElement>();
                List<string> lstJETypes = null;
                // Computed once before the loop, so every workpaper returned by this call carries
                // the same rptdefnname value and overwrites ReportDefinitionName first.
                string rptDesign = GetReportDefinitionName();
                // One DAL instance is reused across the loop. It is connected and closed around
                // the fund lookup on every pass.
                ReportsDAL reportsDAL = new ReportsDAL();
                try
                {
                    // Combined mode produces a single workpaper under the pseudo type "ALL".
                    // Otherwise each selected entry type gets its own workpaper, in list order. A summary
                    // type only changes the "summarytype" parameter written below.
                    if (CombineJETypes == CheckState.Checked)
                    {
                        lstJETypes = new List<string>();
                        lstJETypes.Add("ALL");
                    }
                    else
                    {
                        // GetRange over the full count copies the list, so the loop walks a
                        // separate List holding the same entry strings.
                        lstJETypes = ListJEIndex.GetRange(0, ListJEIndex.Count);
                    }

                    // Each pass builds a properties element with a parameters child and a
                    // commonSettings child. For example, two selected entries with CombineJETypes
                    // unchecked return two elements.
                    foreach (string jeType in lstJETypes)
                    {
                        XElement xml = new XElement("properties");
                        XElement parameters = new XElement("parameters");
                        XElement commonSettings = new XElement("commonSettings");
                        string WpName = null;

                        #region Build Workpaper Name
                        if (_wpType == WorkpaperTypeInFund.rdlgJE)
                        {
                            if (CombineJETypes == CheckState.Checked)
                            {
                                // Combined mode uses the fixed text unless the name was changed by
                                // hand, in which case Name is used. Either way the name goes
                                // through SetReportName for uniqueness.
                                if (!IsReportNameManuallyChanged)
                                {
                                    WpName = "Combined Journal Entries Report";
                                    WpName = SetReportName(WpName, Index);
                                }
                                else
                                {
                                    WpName = Name;
                                    WpName = SetReportName(WpName, Index);
                                }
                            }
                            else
                            {
                                // "<Various>" becomes "<Various> Report", and SetReportName does
                                // check that text, because it only skips the exact text
                                // "<Various>".
                                if (Name == "<Various>")
                                {
                                    WpName = Name + " Report";
                                    WpName = SetReportName(WpName, Index);
                                }
                                else if (Name == "Journal Entry Report")
                                {
                                    // For the default name, the text after the first comma names
                                    // the workpaper. For example, entry "A,B" gives "B Report" and
                                    // worksheet "B", and SetReportName turns a taken "B Report"
                                    // into "B Report - 2".
                                    WpName = jeType.Split(new Char[] { ',' })[1].ToString() + " Report";
                                    WpName = SetReportName(WpName, Index);
                                    ReportWorkSheetName = jeType.Split(new Char[] { ',' })[1].ToString();
                                }
                                else
                                {
                                    // A custom Name is used for each entry, while the worksheet
                                    // name still comes from the entry's text after the first
                                    // comma.
                                    WpName = Name;
                                    WpName = SetReportName(WpName, Index);
                                    ReportWorkSheetName = jeType.Split(new Char[] { ',' })[1].ToString();
                                }
                            }
                        }
                        #endregion

                        #region Reset for Group By Summary Report
                        // Clearing the sentinel here affects this pass and every later one, so
                        // wpIndex is written as empty. SetReportName already treated "<Various>"
                        // as an empty index when building the name.
                        if (Index == "<Various>")
                        {
                            Index = "";
                        }
                        #endregion

                        #region Assign XML Properties
                        xml.Add(new XAttribute("type", _wpType.ToString()));
                        xml.Add(parameters);
                        xml.Add(commonSettings);

                        // Scalar parameters are written as string-typed name/value pairs. SetXML
                        // matches them by trimmed, upper-cased name, so renaming one here requires
                        // changing the matching case there.
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "FundLayout"), new XAttribute("value", ReportFunds.DisplayFunds)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "wpguid"), new XAttribute("value", WBGuid)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "tbguid"), new XAttribute("value", TBGuid)));
                        // tbIntID is written before JETypes, which lets SetXML have
                        // TrialBalanceIntID set when it resolves an "all" entry type list.
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "tbIntID"), new XAttribute("value", TrialBalanceIntID)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "tbTypeID"), new XAttribute("value", TrialBalanceTypeIntID)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "bguid"), new XAttribute("value", _binderID)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "lfrguid"), new XAttribute("value", _lfrGuid)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "rptdefnname"), new XAttribute("value", rptDesign)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "wpName"), new XAttribute("value", WpName)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "tabGuid"), new XAttribute("value", Location)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "wpIndex"), new XAttribute("value", Index)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "tbglobalguid"), new XAttribute("value", EETBGuid)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "summarytype"), new XAttribute("value", SummaryJEType.ToString())));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "DisplayJEType"), new XAttribute("value", DisplayJEType)));
                        parameters.Add(new XElement("parameter", new XAttribute("type", "string"), new XAttribute("name", "ReportWorkSheetName"), new XAttribute("value", ReportWorkSheetName.ToString())));

                        // The pseudo type lists every selected entry as a selection. The all
                        // attribute is written empty, so SetXML reads these selections back rather
                        // than reloading every entry type.
                        if (jeType == "ALL")
                        {
                            XElement jeTypes = null;
                            jeTypes = new XElement("parameter", new XAttribute("type", "list"), new XAttribute("name", "JETypes"), new XAttribute("all", string.Empty));
                            foreach (String selectedjeType in ListJEIndex)
                            {
                                jeTypes.Add(new XElement("selection", new XAttribute("value", selectedjeType)));
                            }

                            parameters.Add(jeTypes);
                        }
                        else
                        {
                            // A per-type workpaper lists only its own entry, using the full
                            // comma-separated text.
                            var collection = new XElement("parameter", new XAttribute("type", "list"), new XAttribute("name", "JETypes"));
                            collection.Add(new XElement("selection", new XAttribute("value", jeType)));

                            parameters.Add(collection);
                        }

                        // The fund level, index and tree text are kept on the element so SetXML
                        // can restore them. The fund ids become selection children below.
                        XElement funds = new XElement("parameter", new XAttribute("type", "list"), new XAttribute("name", "Funds"),
                                                new XAttribute("FundLevel", ReportFunds.DisplayFundLevel),
                                                new XAttribute("FundIndex", ReportFunds.DisplayFundIndex),
                                                new XAttribute("SelectedTreeViewData", ReportFunds.SelectedTreeViewData));

                        reportsDAL.Connect();
                        List<DataRow> listFunds = new List<DataRow>();

                        // Each fund id is looked up for this trial balance. Only the first row is
                        // used, and ids with no row are left out of the selection list without an
                        // error.
                        foreach (int fundID in ReportFunds.ListFunds)
                        {
                            DataTable dt = reportsDAL.GetFundAllDetails(TrialBalanceIntID, fundID);
                            if (dt.Rows.Count > 0)
                            {
                                DataRow drFund = dt.Rows[0];
                                // The name joins FundCharID and Description with a colon. A DBNull
                                // column gives empty text on that side of the colon.
                                funds.Add(new XElement("selection", new XAttribute("value", fundID),
                                                                    new XAttribute("name", drFund["FundCharID"]?.ToString() + ":" + drFund["Description"]?.ToString()),
                                                                    new XAttribute("fundtypeintid", drFund["FundTypeIndex"]),
                                                                    new XAttribute("fundsubtypeintid", drFund["FundSubTypeIndex"]),
                                                                    new XAttribute("fundsubtypeid", drFund["FundSubTypeIntID"]),
                                                                    new XAttribute("fundtypeid", drFund["FundTypeIntID"])));

                                listFunds.Add(drFund);
                            }
                        }
                        reportsDAL.dbClose();

                        parameters.Add(funds); ;

                        // Check states are stored as true/false, which SetXML reads back with
                        // Convert.ToBoolean. An indeterminate state is written as false.
                        commonSettings.Add(new XElement("setting", new XAttribute("name", "CombineJETypes"), new XAttribute("value", CombineJETypes == CheckState.Checked)));
                        commonSettings.Add(new XElement("setting", new XAttribute("name", "PrintAsBlackAndWhite"), new XAttribute("value", PrintBW == CheckState.Checked)));
                        commonSettings.Add(new XElement("setting", new XAttribute("name", "SortJELinesByType"), new XAttribute("value", SortJELinesByType == CheckState.Checked)));

                        #endregion

                        jeWPXML.Add(xml);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged here and again by the outer handler before it
                    // reaches the caller.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }

                return jeWPXML;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Checks whether the report name is unique or not. If it is duplicate then appends ' - n' to name.
        /// </summary>
        /// <param name="wpName"></param>
        private string SetReportName(string wpName, string reportGroupIndex)
        {
            try
            {
                // The bare text "<Various>" is returned unchanged, without a uniqueness check or a
                // database connection.
                if (wpName != "<Various>")
                {
                    // A "<Various>" index is checked as an empty index, matching how GetXML later
                    // writes wpIndex.
                    if (reportGroupIndex == "<Various>")
                    {
                        reportGroupIndex = "";
                    }

                    LocalAdminDAL localAdminDAL = new LocalAdminDAL();
                    localAdminDAL.Connect();
                    // When the name is not unique outside edit mode, the loop tries numeric
                    // suffixes from 2 upward. For example, if "B Report" and "B Report - 2" are
                    // taken, the result is "B Report - 3". In edit mode the duplicate is returned
                    // as is.
                    if (!localAdminDAL.IsWorkpaperUnique(_binderID, _lfrGuid, wpName, reportGroupIndex))
                    {
                        string strWPName = wpName;
                        int i = 1;

                        if (EditMode == false)
                        {
                            // The first test repeats the check of the unchanged name, so i has
                            // reached 2 before any suffixed name is tried.
                            while (!localAdminDAL.IsWorkpaperUnique(_binderID, _lfrGuid, wpName, reportGroupIndex))
                            {
                                i++;
                                wpName = strWPName + " - " + i;
                            }
                        }
                    }
                    localAdminDAL.dbClose();
                }

                return wpName;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Fill report list funds based on fund selection(Fund Grouping Tree)
        /// </summary>
        /// <param name="displayFundIndex">Fund selected indexes as string</param>
        private void FillReportFundsOnDisplayFundIndex(string displayFundIndex, SortedList<string, SortedList<string, List<string>>> trialBalanceFund)
        {
            try
            {

                ReportsDAL rptDAL = new ReportsDAL();
                try
                {
                    // The list is rebuilt from scratch on every call, so ids from an earlier
                    // selection never carry over.
                    ReportFunds.ListFunds.Clear();

                    // Keys and entries are colon-separated: the first field is an integer fund id,
                    // the second a marker "1", "2" or "3", and the third the text matched against
                    // displayFundIndex. With "All", a marker "2" sub-entry adds the ids of its
                    // listed funds, and a marker "3" sub-entry adds its own id.
                    if (displayFundIndex == "All")
                    {
                        foreach (var fundType in trialBalanceFund)
                        {
                            foreach (var fundSubType in fundType.Value)
                            {
                                if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "2")
                                {
                                    foreach (string fundIntID in fundSubType.Value)
                                    {
                                        // Convert.ToInt32 throws FormatException when the first
                                        // field is not an integer, and the exception is logged and
                                        // rethrown.
                                        ReportFunds.ListFunds.Add(Convert.ToInt32(fundIntID.Split(new char[] { ':' })[0]));
                                    }
                                }
                                else if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "3")
                                {
                                    ReportFunds.ListFunds.Add(Convert.ToInt32(fundSubType.Key.Split(new char[] { ':' })[0]));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null or empty selection leaves ListFunds empty.
                        if (!String.IsNullOrEmpty(displayFundIndex))
                        {
                            foreach (var fundType in trialBalanceFund)
                            {
                                var blnFundTypeFlag = false;

                                // displayFundIndex is a comma-separated token list. A marker "1"
                                // type whose third field equals any token selects every fund under
                                // it, in the same way as "All".
                                if (fundType.Key.ToString().Split(new Char[] { ':' })[1] == "1" && displayFundIndex.Split(new Char[] { ',' }).Where(param => param.IsStringEqual(fundType.Key.ToString().Split(new Char[] { ':' })[2])).FirstOrDefault() != null)
                                {
                                    blnFundTypeFlag = true;
                                    foreach (var fundSubType in fundType.Value)
                                    {
                                        if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "2")
                                        {
                                            foreach (string fundIntID in fundSubType.Value)
                                            {
                                                ReportFunds.ListFunds.Add(Convert.ToInt32(fundIntID.Split(new char[] { ':' })[0]));
                                            }
                                        }
                                        else
                                        {
                                            if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "3")
                                            {
                                                ReportFunds.ListFunds.Add(Convert.ToInt32(fundSubType.Key.Split(new char[] { ':' })[0]));
                                            }
                                        }
                                    }
                                }


                                // Sub-entries are matched one by one only when the whole type was
                                // not selected.
                                if (!blnFundTypeFlag)
                                {
                                    foreach (var fundSubType in fundType.Value)
                                    {
                                        bool blnFundSubTypeFlag = false;

                                        // A marker "2" sub-entry matches the token "type|sub"
                                        // built from both third fields. For example, type "7:1:A"
                                        // with sub "8:2:B" listing "11:x" and "12:y", and
                                        // displayFundIndex "A|B", adds 11 and 12.
                                        if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "2" && displayFundIndex.Split(new Char[] { ',' }).Where(param => param.IsStringEqual(fundType.Key.ToString().Split(new Char[] { ':' })[2] + '|' + fundSubType.Key.ToString().Split(new Char[] { ':' })[2])).FirstOrDefault() != null)
                                        {
                                            blnFundSubTypeFlag = true;

                                            foreach (string fundIntID in fundSubType.Value)
                                            {
                                                ReportFunds.ListFunds.Add(Convert.ToInt32(fundIntID.Split(new char[] { ':' }).ElementAt(0)));
                                            }
                                        }
                                        else if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "3" && displayFundIndex.Split(new Char[] { ',' }).Where(param => param.IsStringEqual(fundSubType.Key.ToString().Split(new Char[] { ':' })[2])).FirstOrDefault() != null)
                                        {
                                            // A marker "3" sub-entry matched by its own third
                                            // field adds its own id here.
                                            ReportFunds.ListFunds.Add(Convert.ToInt32(fundSubType.Key.Split(new char[] { ':' })[0]));
                                        }

                                        // Only a marker "2" match sets blnFundSubTypeFlag. A
                                        // matched marker "3" sub-entry therefore also adds the id
                                        // of each fund listed under it in the loop below.
                                        if (!blnFundSubTypeFlag)
                                        {
                                            if (fundSubType.Value != null)
                                            {
                                                foreach (String fundIntID in fundSubType.Value)
                                                {
                                                    if (fundSubType.Key.ToString().Split(new Char[] { ':' })[1] == "3")
                                                    {
                                                        if (displayFundIndex.Split(new Char[] { ',' }).Where(param => param.IsStringEqual(fundSubType.Key.ToString().Split(new Char[] { ':' })[2])).FirstOrDefault() != null)
                                                        {
                                                            ReportFunds.ListFunds.Add(Convert.ToInt32(fundIntID.Split(new char[] { ':' }).ElementAt(0)));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets XML data.
        /// </summary>
        /// <param name="reportParams"></param>
        public void SetXML(XElement reportParams)
        {
            try
            {
                // reportParams must have both a parameters child and a commonSettings child;
                // otherwise Element returns null and the Elements call throws
                // NullReferenceException. The variable named commonSettings holds the parameters
                // children, and Parameters holds the commonSettings children.
                IEnumerable<XElement> commonSettings = reportParams.Element("parameters").Elements();
                IEnumerable<XElement> Parameters = reportParams.Element("commonSettings").Elements();

                string strtype = string.Empty;
                string strValue = string.Empty;
                ReportsDAL csVDAL = new ReportsDAL();
                try
                {
                    // The connection is opened before either loop because the JETypes case may
                    // query entry types. The finally block closes it on every path.
                    csVDAL.Connect();
                    // Reads the three check states from the commonSettings children. Unknown
                    // setting names are ignored, and a value Convert.ToBoolean cannot parse throws
                    // FormatException.
                    foreach (XElement param in Parameters)
                    {
                        strtype = param.Attribute("name").Value;
                        strValue = param.Attribute("value").Value;
                        switch (strtype.Trim().ToUpper())
                        {
                            case "COMBINEJETYPES":
                                {
                                    CombineJETypes = Convert.ToBoolean(strValue) == false ? CheckState.Unchecked : CheckState.Checked;
                                    break;
                                }
                            case "PRINTASBLACKANDWHITE":
                                {
                                    PrintBW = Convert.ToBoolean(strValue) == false ? CheckState.Unchecked : CheckState.Checked;
                                    break;
                                }
                            case "SORTJELINESBYTYPE":
                                {
                                    SortJELinesByType = Convert.ToBoolean(strValue) == false ? CheckState.Unchecked : CheckState.Checked;
                                    break;
                                }
                        }
                    }

                    // Reads the scalar and list parameters by trimmed, upper-cased name. Names
                    // without a case here, such as lfrguid and tbglobalguid, are ignored.
                    foreach (XElement param in commonSettings)
                    {
                        strtype = param.Attribute("name").Value;
                        switch (strtype.Trim().ToUpper())
                        {
                            case "WPNAME":
                                {
                                    Name = param.Attribute("value").Value;
                                    break;
                                }
                            case "SUMMARYTYPE":
                                {
                                    SummaryJEType = Convert.ToInt16(param.Attribute("value").Value);
                                    break;
                                }
                            case "WPINDEX":
                                {
                                    Index = param.Attribute("value").Value;
                                    break;
                                }
                            case "TABGUID":
                                {
                                    Location = param.Attribute("value").Value;
                                    break;
                                }
                            case "FUNDLAYOUT":
                                {
                                    ReportFunds.DisplayFunds = Convert.ToInt32(param.Attribute("value").Value);
                                    break;
                                }
                            case "WPGUID":
                                {
                                    WBGuid = param.Attribute("value").Value;
                                    break;
                                }
                            case "TBGUID":
                                {
                                    TBGuid = param.Attribute("value").Value;
                                    break;
                                }
                            case "TBINTID":
                                {
                                    // Read with ToInt32 into the Int64 field, so a stored value
                                    // above Int32.MaxValue throws OverflowException.
                                    TrialBalanceIntID = Convert.ToInt32(param.Attribute("value").Value);
                                    break;
                                }
                            case "TBTYPEID":
                                {
                                    TrialBalanceTypeIntID = Convert.ToInt16(param.Attribute("value").Value);
                                    break;
                                }
                            case "BGUID":
                                {
                                    // Replaces the binder identifier given to the constructor,
                                    // which SetReportName then uses for uniqueness checks.
                                    _binderID = param.Attribute("value").Value;
                                    break;
                                }
                            case "DISPLAYJETYPE":
                                {
                                    DisplayJEType = param.Attribute("value").Value;
                                    // Only these three texts set a flag, and this code only ever
                                    // sets flags to true, so a flag that is already true stays
                                    // true.
                                    switch (DisplayJEType)
                                    {
                                        case "SortByJEType":
                                            SortByJEType = true;
                                            break;
                                        case "SortByJETypeOnly":
                                            SortByJETypeOnly = true;
                                            break;
                                        case "SortByFund":
                                            SortByFund = true;
                                            break;
                                    }
                                    break;
                                }
                            case "REPORTWORKSHEETNAME":
                                {
                                    ReportWorkSheetName = param.Attribute("value").Value;
                                    break;
                                }
                            case "RPTDEFNNAME":
                                {
                                    string value = param.Attribute("value").Value;
                                    if (value.Trim().ToUpper() != RPT_JE_TYPE)
                                    {
                                    }
                                    break;
                                }
                            case "JETYPES":
                                {
                                    // With all="true" in any case, every entry type of the trial
                                    // balance is loaded using TrialBalanceIntID, which must
                                    // already have been read from an earlier TBINTID parameter.
                                    // GetXML writes the attribute empty, so its elements go on to
                                    // the selection loop.
                                    var jetypes = param.Attribute("all");
                                    if (jetypes != null)
                                    {
                                        if (jetypes.Value.Trim().ToUpper() == Boolean.TrueString.Trim().ToUpper())
                                        {
                                            foreach (DataRow dr in csVDAL.GetluJournalEntryType(TrialBalanceIntID).Rows)
                                            {
                                                ListJEIndex.Add(dr["JETypeRef"].ToString());
                                            }

                                            break;
                                        }
                                    }

                                    foreach (XElement jet in param.Elements("selection"))
                                    {
                                        // Entries are appended without clearing ListJEIndex, so
                                        // calling SetXML twice on one object repeats them.
                                        ListJEIndex.Add(jet.Attribute("value").Value);
                                    }
                                    break;
                                }
                            case "FUNDS":
                                {
                                    // Each fund attribute is optional, and a missing one leaves
                                    // the current ReportFunds value. The selection children are
                                    // not read, so ListFunds is not restored here.
                                    XAttribute fundLevel = param.Attribute("FundLevel");
                                    if (fundLevel != null)
                                    {
                                        ReportFunds.DisplayFundLevel = fundLevel.Value;
                                    }

                                    XAttribute fundIndex = param.Attribute("FundIndex");
                                    if (fundIndex != null)
                                    {
                                        ReportFunds.DisplayFundIndex = fundIndex.Value;
                                    }

                                    XAttribute categories = param.Attribute("SelectedTreeViewData");
                                    if (categories != null)
                                    {
                                        ReportFunds.SelectedTreeViewData = categories.Value;
                                    }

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
                finally
                {
                    // Runs whether or not the loops succeed, so the DAL connection is closed even
                    // after a parse error.
                    csVDAL.dbClose();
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

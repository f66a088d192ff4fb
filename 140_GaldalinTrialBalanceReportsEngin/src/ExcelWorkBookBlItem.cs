/*
 * Drives the refresh of Trial Balance report worksheets inside an open Excel workbook and keeps
 * the report state saved in that workbook in step. Load builds a dictionary of per-sheet business
 * items and records the application, workbook and path that every later call relies on. The public
 * RefreshWorkpaper and ShowUI follow one sequence. Each picks the parameter entry for the active
 * sheet and gets new parameters, either by refreshing them or from a dialog. It builds a temporary
 * workbook in a separate AppDomain and copies its output into the live sheet. Then it writes the
 * output XML into a custom XML part and the parameter list into the parameter sheet. Fund and
 * display settings are cached in fields between sheet refreshes.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;

    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office.ExtensionFunctions;
    using Galdalin.TrialBalance.Reports.CommonLibrary;
    using Galdalin.TrialBalance.Reports.ExcelWorkpaperManager;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using Galdalin.TrialBalance.Reports.Resources;
    using Galdalin.TrialBalance.Reports.UI.Tabs;

    using Excel = Microsoft.Office.Interop.Excel;
    using Galdalin.CommonLibrary.Office.Excel;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Reports.Integration;
    using Galdalin.TrialBalance.Reports.UI;
    using Galdalin.TrialBalance.Reports.Delta;
    using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data;
    using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations;

    /// <summary>
    /// All state lives in instance fields that are filled lazily and then reused. The report
    /// definitions, the parameter list and the workbook output are read from resources or from the
    /// workbook only while their field is still null or empty. Later calls therefore work on the
    /// in-memory copies and write them back after a refresh that produced output.
    /// </summary>
    public class ExcelWorkBookBlItem
    {
        #region Fields

        /// <summary>
        /// Set only by the Retry button of the timeout dialog in ShowUI. The next ShowUI call then
        /// skips its selection dialogs, clears this flag and replays the request held in the
        /// _Retry_ fields, so one press of Retry repeats exactly one refresh.
        /// </summary>
        private bool _Retry;
        /// <summary>
        /// Span handed to every ProgressBarManager.CalcPercentInRefresh call together with a
        /// fraction of the work done, such as 0.33, 0.9 or 1.1. The constructor sets it to 60, and
        /// because the field is readonly it cannot change afterwards.
        /// </summary>
        private readonly double m_ProgressPercentRange;

        #endregion

        #region Private Data Members
        /// <summary>
        /// Cached copy of the "balancyTypeFund" parameter element. With fundParameter,
        /// userColumnsParameter and isFundSelectedParameter it is taken from one sheet's parameters
        /// and substituted into the parameters of the next summary sheet that is refreshed, so that
        /// summary uses the same funds, columns and balance type.
        /// </summary>
        XElement balanceTypeParameter;

        /// <summary>
        /// Worksheet item of the sheet being refreshed by the public RefreshWorkpaper. It is
        /// compared by reference with previousWorkSheet. When the two differ, the refresh has moved
        /// to another sheet and the cached parameters replace that sheet's own.
        /// </summary>
        ExcelWorkSheetBLItem currentWorkSheet;

        XElement fundParameter;

        /// <summary>
        /// This field and the hide fields around it hold cached "setting" elements from the
        /// commonSettings block. They are captured and substituted in the same way as the parameter
        /// caches, so display options carry over from one sheet to the next.
        /// </summary>
        XElement hideAllFundsParam;

        XElement hideEmptyFundParam;

        XElement hideEmptyTotalColParam;

        XElement hideSubTypeTotalParam;

        XElement hideTypeTotalParam;

        XElement isFundSelectedParameter;

        /// <summary>
        /// Snapshot of the last request that ShowUI passed to ShowUIRefreshPart, taken together
        /// with the two fields below just before the refresh starts. If that refresh times out and
        /// the user chooses Retry, the snapshot is replayed so the selection dialog is not shown
        /// again.
        /// </summary>
        System.Xml.Linq.XElement _Retry_newReportParams;

        int _Retry_reportParameterIndex;

        Excel.Worksheet _Retry_workSheet;

        /// <summary>
        /// Workbook captured by LoadData. The protection scopes, the custom XML writes and the
        /// parameter sheet writes use this field. Several reads go through
        /// m_Application.ActiveWorkbook instead, which resolves to whichever workbook Excel has
        /// active at the moment of the call.
        /// </summary>
        private Excel.Workbook m_ActiveWorkBook;

        /// <summary>
        /// Backing field for ActiveWorkSheet. It is filled from Excel on first read and replaced
        /// when a refresh returns a different sheet object, so later steps such as protection and
        /// the name fallback act on the refreshed sheet.
        /// </summary>
        private Excel.Worksheet m_ActiveWorkSheet;

        private Excel.Worksheet m_ActiveWorkSheetBeforePrint;

        private Excel.Application m_Application;

        /// <summary>
        /// Path passed to Load; it starts empty. ShowUI hands it to the RefreshReportParams
        /// extension when it first reads the parameter list, and that call updates the first
        /// parameter entry.
        /// </summary>
        private string m_FullPath;

        /// <summary>
        /// Raised when a refresh produced new output XML. Only then are the custom XML part and the
        /// parameter sheet rewritten. It is lowered again afterwards, so a later refresh that
        /// produces nothing writes nothing.
        /// </summary>
        private bool m_IsDirty;

        /// <summary>
        /// Root "WorkBook" element holding one child per refreshed sheet, each matched to its sheet
        /// by a name attribute. It is decompressed from the workbook on first use, or created empty
        /// by CreateWorkbookOutput when the workbook has none, and is saved back whole through
        /// AddCustomXmlPart.
        /// </summary>
        private XElement m_WorkbookOutput;

        private ProgressBarManager m_ProgressBarManager;

        /// <summary>
        /// When true, the private RefreshWorkpaper leaves the selection where it is instead of
        /// moving it to the refreshed data. The value is also copied to each worksheet item before
        /// that item refreshes its parameters.
        /// </summary>
        private bool m_RefreshAll;

        /// <summary>
        /// Report definitions XML string, loaded once from the "Report_Definitions" resource. While
        /// it is null or empty, the private RefreshWorkpaper returns null without building
        /// anything.
        /// </summary>
        string m_ReportDefinitionXml;

        /// <summary>
        /// One parameter element per report in the workbook, read from the parameter sheet. Callers
        /// pick an entry by matching its name attribute to the active sheet's name, defaulting to
        /// index 0, and write the updated entry back at that same index.
        /// </summary>
        private List<XElement> m_ReportPropertiesList;

        /// <summary>
        /// Worksheet items keyed by sheet name trimmed and upper-cased, so " Fund Group Summary" is
        /// stored under "FUND GROUP SUMMARY". A sheet added or renamed after Load has no entry, and
        /// the refresh paths then skip the build for it.
        /// </summary>
        Dictionary<string, ExcelWorkSheetBLItem> m_WorkSheetBLItems;

        /// <summary>
        /// Worksheet item refreshed last by the public RefreshWorkpaper. It is assigned at the end
        /// of each pass and read by SetParameterBasedOnPreviosSheet to detect a change of sheet.
        /// </summary>
        ExcelWorkSheetBLItem previousWorkSheet;

        System.Xml.Linq.XElement userColumnsParameter;

        /// <summary>
        /// Shared helper for unprotecting, protecting and adjusting worksheets. The private
        /// RefreshWorkpaper also creates a local helper, used only to ask whether a sheet name
        /// denotes a trial balance workpaper.
        /// </summary>
        private readonly ExcelWorksheetHelper m_worksheetHelper = new ExcelWorksheetHelper();

        /// <summary>
        /// Temporary name given to the old sheet while its replacement is copied in. Formulas that
        /// pointed at the old sheet follow the rename, so FixLinkReferences searches for this text
        /// to repoint them. DeleteTrashSheet removes the hidden sheet before the next refresh.
        /// </summary>
        private const string RefreshTrashSheetName = "RefreshTrash";


        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Replaces the workbook's stored instance XML with the given element. With
        /// UseLargeStreamFactory on, the old part whose root is "instanceXML" is deleted, and the
        /// new content is rendered to a temporary file that a fresh custom XML part then loads.
        /// Otherwise the element is compressed to a string and handed to the string overload.
        /// Failures inside are traced and shown in a message box but not rethrown, so the caller
        /// carries on as if the save had worked.
        /// </summary>
        public static void AddCustomXmlPart(Excel.Workbook workBook, XElement customXmlPartContents)
        {
            try
            {
                using (var ft = new FunctionTimer(workBook.Name))
                {
                    try
                    {
                        // The reader must use the same setting:
                        // DecompressAndLoadInstanceXMLintoXElement branches on this flag to choose
                        // how it reads the part back.
                        if (Configuration.UseLargeStreamFactory)
                        {
                            CustomXmlPartHelper.DeleteCustomXmlPart(workBook, "instanceXML");

                            // Path.GetTempPath ends with a directory separator, so the
                            // concatenation names a file directly inside the temp folder. The GUID
                            // keeps concurrent saves from sharing a file.
                            var tempFileName = Path.GetTempPath()  + Guid.NewGuid() + ".tmp";

                            try
                            {
                                // The writer and the stream are disposed before the part loads the
                                // file. This flushes all buffered text and releases the file
                                // handle before Excel reads it; loading inside these blocks could
                                // see a truncated file.
                                using (var fileStream = new FileStream(path: tempFileName, mode: FileMode.Create, access: FileAccess.ReadWrite))
                                using (var streamWriter = new StreamWriter(fileStream))
                                {
                                    OpenXMLRender.ConstructCustomXmlPart(customXmlPartContents, streamWriter);
                                }
                                
                                
                                // An empty string creates an empty part, which Load then fills
                                // from the file path. When Add returns null the load is simply
                                // skipped and no error is raised.
                                var cXMLPart = workBook.CustomXMLParts.Add("", Type.Missing);
                                if (cXMLPart != null)
                                    cXMLPart.Load(tempFileName);
                            }
                            finally
                            {
                                // Runs whether or not the load succeeded. A failed delete is
                                // ignored so that cleanup never replaces an exception already in
                                // flight; the file is then left in the temp folder.
                                try
                                {
                                    File.Delete(tempFileName);
                                }
                                catch 
                                {
                                    // ignored
                                }
                            }
                        }
                        else
                        {
                            // On this path the string overload deletes the first part whose XML
                            // contains "instanceXML" and then adds the compressed string as a new
                            // part.
                            var cachedCompressedString = ExcelCommonFunctions.GetCompressedStringFromXML(customXmlPartContents);
                            AddCustomXmlPart(workBook: workBook, xmlCurOutput: cachedCompressedString);
                        }
                        return;

                    }
                    catch (Exception exp)
                    {
                        // The user sees the raw exception message, and the exception is then
                        // swallowed, so the outer catch never receives it.
                        GaldalinTrace.WriteException(exp);
                        MessageBox.Show(exp.Message);
                    }
                }
            }
            catch
                (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Retrieve XElement from Instance XML
        /// </summary>
        /// <param name="workBook">Current ActiveWorkBook Object</param>
        /// <returns></returns>
        public static XElement DecompressAndLoadInstanceXMLintoXElement(Excel.Workbook workBook)
        {
            // Picks the reader that matches the writer used by AddCustomXmlPart. With
            // UseLargeStreamFactory on, it reads the part rooted at "instanceXML". Otherwise it
            // scans the parts as strings through GetCustomXmlPart and hands the XML it finds, or
            // null, to the decompressor. Errors are traced and rethrown.
            try
            {

                if (Configuration.UseLargeStreamFactory)
                {
                    return ExcelWorkBookBlItem.DecompressAndLoadInstanceXMLintoXElement(workBook, "instanceXML");
                }
                else
                {
                    return ExcelCommonFunctions.DecompressAndLoadInstanceXMLintoTemp(ExcelWorkBookBlItem.GetCustomXmlPart(workBook));
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);

                throw;
            }
        }
        /// <summary>
        /// Retrieve XElement from Instance XML
        /// </summary>
        /// <param name="workBook">Current ActiveWorkBook Object</param>
        /// <param name="rootElementName">name of root element</param>
        /// <returns></returns>
        public static XElement DecompressAndLoadInstanceXMLintoXElement(Excel.Workbook workBook, string rootElementName)
        {
            // Finds the custom XML part rooted at the given element name, takes the text of that
            // root node, which holds the encoded compressed output, and decodes it into an
            // element. Returns null when the part or its root node is missing. Callers such as the
            // public RefreshWorkpaper then keep a null output and create an empty root later.
            try
            {

                using (var ft = new FunctionTimer(workBook.Name))
                {
                    try
                    {

                        var customXmlPart = CustomXmlPartHelper.GetCustomXmlPart(workBook, rootElementName);
                        if (customXmlPart != null)
                        {
                            // The XPath "/" plus the name matches only when the document element
                            // itself has that name, so a part with a different root yields null
                            // here.
                            var customXmlNode = customXmlPart.SelectSingleNode("/" + rootElementName);
                            if (customXmlNode != null)
                            {
                                var memoryStream = LargeStreamFactory.CreateStream();

                                // The writer is flushed but not disposed, because disposing a
                                // StreamWriter also closes its underlying stream, which the
                                // decoder still needs.
                                var sw = new StreamWriter(memoryStream);
                                sw.Write(customXmlNode.Text);
                                sw.Flush();
                                // Writing leaves the position at the end of the stream, so without
                                // this rewind the decoder would read nothing.
                                memoryStream.Position = 0;
                                return ExcelCommonFunctions.DecodeDecompressAndLoadIntoXElement(memoryStream);
                            }
                        }
                        return null;
                    }
                    catch (Exception exp)
                    {
                        GaldalinTrace.WriteException(exp);

                        throw;
                    }
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelWorkBookBlItem"/> class.
        /// </summary>
        public ExcelWorkBookBlItem()
        {
            this.m_FullPath = string.Empty;
            try
            {
                // Every CalcPercentInRefresh call scales its fraction against this span of 60.
                this.m_ProgressPercentRange = 60;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// This property will point to the worksheet that is currently active
        /// </summary>
        public Excel.Worksheet ActiveWorkSheet
        {
            // Reads Excel's active sheet only while the cached field is null. After that the same
            // sheet object is returned, even if the user activates another sheet, until the setter
            // replaces it. The cast requires the active sheet to be a worksheet.
            get
            {
                try
                {
                    if (this.m_ActiveWorkSheet == null)
                    {
                        this.m_ActiveWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)m_Application.ActiveWorkbook.ActiveSheet;
                    }
                    return this.m_ActiveWorkSheet;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.m_ActiveWorkSheet = value;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// This property will point to the worksheet that is currently invisble because of CoverPage
        /// </summary>
        public Excel.Worksheet ActiveWorkSheetBeforePrint
        {
            // Plain get and set over the backing field; no method in this class reads or writes
            // the value.
            get
            {
                try
                {
                    return this.m_ActiveWorkSheetBeforePrint;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.m_ActiveWorkSheetBeforePrint = value;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [refresh all], need to display pop message.
        /// </summary>
        /// <value>
        /// <c>true</c> if [refresh all]; otherwise, <c>false</c>.
        /// </value>
        public bool RefreshAll
        {
            // Plain get and set over m_RefreshAll; that field describes how the value changes
            // refresh behaviour.
            get
            {
                try
                {
                    {
                        return this.m_RefreshAll;
                    }
                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.m_RefreshAll = value;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads Data at the time of WorkBook Open
        /// </summary>
        /// <param name="application">Top Level Object in Excel to trigger operations</param>
        /// <param name="fullPath">Location of the Excel File Name that opens up</param>
        public void Load(object application, string fullPath)
        {
            // Must run before any other public method, because those dereference the application,
            // the workbook, the worksheet dictionary and the progress bar that it sets up. One new
            // ProgressBarManager is shared with every worksheet item. The delta generator and the
            // data source are passed as null.
            try
            {
                // The as-cast yields null for anything other than an Excel Application, and
                // LoadData then fails when it reads ActiveWorkbook.
                var appl = application as Excel.Application;
                this.m_ProgressBarManager = new ProgressBarManager();
                this.LoadData(appl, fullPath, null, null);

                return;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Refreshes the active sheet and shows a selection dialog only when the column limit is
        /// exceeded. Inside Excel state scopes it loads the definitions, the parameter list and the
        /// saved output, and finds the parameter entry for the sheet. It lets the sheet item
        /// recompute the parameters from the given GUIDs and view IDs, builds and copies in the new
        /// report, and saves output and parameters when new output was produced. A SQL timeout
        /// offers Retry or the selection UI, other SQL errors are traced and swallowed, and
        /// anything else closes the progress bar and is rethrown.
        /// </summary>
        public void RefreshWorkpaper(string binderGuid, string wpGuid, string lfrGuid, int viewID, int groupViewID)
        {
            try
            {
                using (var ft = new FunctionTimer())
                {
                    // Stays 0 when no parameter entry's name matches the active sheet, so such a
                    // sheet is refreshed with the first entry's parameters.
                    var workSheetIndex = 0;
                    XElement reportParamToRefresh = null;
                    XElement newReportParams = null;
                    ExcelWorkSheetBLItem workSheetBlItem = null;
                    // Declared outside the try so the timeout handler can choose between the
                    // report wording and the view wording of its dialog. If the timeout happens
                    // before the sheet name is checked, the value is still false.
                    bool isViewSelected = false;
                    try
                    {
                        // Each scope object receives the Excel state to hold while its block runs:
                        // workbook protection lifted with an empty password, alerts off, events
                        // off, manual calculation, screen updating off and page breaks hidden. The
                        // using blocks dispose them in reverse order when the block exits, whether
                        // normally or by exception.
                        using (ScopeExcelWorkbookProtection newProtect = new ScopeExcelWorkbookProtection(workbook: m_ActiveWorkBook, password: string.Empty))
                        {
                            using (var newAlerts = new ScopeExcelDisplayAlerts(excelApp: m_Application, stateDuringScope: false))
                            {
                                using (var newEvent = new ScopeExcelEnableEvents(excelApp: m_Application, stateDuringScope: false))
                                {
                                    using (var newCalculation = new ScopeExcelCalculation(excel: m_Application, stateDuringScope: XlCalculation.xlCalculationManual))
                                    {
                                        using (var scopeUpdating = new ScopeExcelScreenUpdating(excelApp: m_Application, stateDuringScope: false))
                                        {
                                            // This scope reads ActiveWorkSheet on entry, so it
                                            // stays bound to the sheet object cached at that
                                            // moment even if the refresh later swaps in a copied
                                            // sheet.
                                            using (var scopeDisplayPageBreaks = new ScopeExcelWorksheetDisplayPageBreaks(worksheet: this.ActiveWorkSheet, stateDuringScope: false))
                                            {
                                                // The binder GUID is passed without its surrounding
                                                // braces; for example "{1A2B}" becomes "1A2B". The
                                                // same cache is flushed again after the refresh.
                                                UserColumn.FlushDateCache(binderGuid.TrimStart('{').TrimEnd('}'));

                                                this.m_ProgressBarManager.Show();


                                                // Each of these three loads happens only on the
                                                // first call; later calls reuse the in-memory
                                                // copies.
                                                if (string.IsNullOrEmpty(this.m_ReportDefinitionXml))
                                                {
                                                    this.m_ReportDefinitionXml = ResourceHelper.GetString("Report_Definitions");
                                                }

                                                if (this.m_ReportPropertiesList == null)
                                                {
                                                    ExcelInteropParameterSheetReader parameterSheetReader = new ExcelInteropParameterSheetReader(m_ActiveWorkBook);
                                                    this.m_ReportPropertiesList = parameterSheetReader.ReadParametersForAllReports();
                                                }
                                                if (this.m_WorkbookOutput == null)
                                                {
                                                    this.m_WorkbookOutput = ExcelWorkBookBlItem.DecompressAndLoadInstanceXMLintoXElement(m_Application.ActiveWorkbook);
                                                }

                                                // Chooses the parameter entry. With a single entry
                                                // the index is 0; otherwise the loop stops at the
                                                // first entry whose name attribute equals the active
                                                // sheet name. For example, with entries named "Trial
                                                // Balance", "Fund Group Summary" and "Fund Sub-Group
                                                // Summary" and the last sheet active, the index is
                                                // 2.
                                                if (this.m_ReportPropertiesList.Count == 1)
                                                {
                                                    workSheetIndex = 0;
                                                }
                                                else
                                                {
                                                    for (var reportParameterEnumerable = 0; reportParameterEnumerable < m_ReportPropertiesList.Count(); reportParameterEnumerable++)
                                                    {
                                                        var newReportParam = this.m_ReportPropertiesList[reportParameterEnumerable];
                                                        var newWorkSheetName = this.ActiveWorkSheet.Name;
                                                        if (newReportParam.GetNameAttributeValue().IsStringEqual(newWorkSheetName))
                                                        {
                                                            workSheetIndex = reportParameterEnumerable;
                                                            break;
                                                        }

                                                    }
                                                }
                                                this.m_ProgressBarManager.Update(9);

                                                Thread.Sleep(500);

                                                
                                                // Cleared before the refresh so that only output
                                                // produced by this pass triggers the write-back
                                                // below.
                                                this.m_IsDirty = false;
                                                var newWorkSheet = this.ActiveWorkSheet;
                                                // The sheet's item is found by its normalized name.
                                                // When there is none, the whole build block is
                                                // skipped: nothing is built, m_IsDirty stays false,
                                                // nothing is saved, and only the progress bar is
                                                // closed.
                                                if (m_WorkSheetBLItems.TryGetValue(newWorkSheet.Name.Trim().ToUpper(), out workSheetBlItem))
                                                {
                                                    currentWorkSheet = workSheetBlItem;
                                                    workSheetBlItem.HasChanged = false;
                                                    workSheetBlItem.ActiveWorkSheet = newWorkSheet;
                                                    workSheetBlItem.RefreshAll = this.m_RefreshAll;
                                                    // The stored entry is kept as the old parameters for
                                                    // comparison. The sheet item returns a new parameter
                                                    // element built from it, the GUIDs, the view IDs and
                                                    // the report definitions.
                                                    reportParamToRefresh = this.m_ReportPropertiesList[workSheetIndex];
                                                    newReportParams = workSheetBlItem.RefreshReportParams(reportParamToRefresh, lfrGuid, binderGuid, wpGuid, viewID, groupViewID, this.m_ReportDefinitionXml);

                                                    this.m_ProgressBarManager.Update(20);
                                                    var reportType = newReportParams.GetAttributeValue("type", "");



                                                    // Only these two summary sheets count as views. For
                                                    // them, parameters cached from the previous sheet
                                                    // are carried into the new parameters, and if any of
                                                    // the three main caches is still empty, the caches
                                                    // are filled from the new parameters.
                                                    if (newWorkSheet.Name.IsStringEqual("Fund Sub-Group Summary") ||
                                                        newWorkSheet.Name.IsStringEqual("Fund Group Summary"))
                                                    {
                                                        isViewSelected = true;
                                                    }
                                                    else
                                                    {
                                                        isViewSelected = false;
                                                    }


                                                    if (isViewSelected)
                                                    {
                                                        this.SetParameterBasedOnPreviosSheet(newReportParams);
                                                        if (fundParameter == null || userColumnsParameter == null || balanceTypeParameter == null)
                                                        {
                                                            this.GetParametersToUpdateNextSheet(newReportParams);
                                                        }
                                                    }

                                                    // Counts the children of every parameter named
                                                    // "usercolumns". Parameters without a name attribute
                                                    // are skipped here rather than causing a failure.
                                                    var newUserColumns = newReportParams.Element("parameters").Elements("parameter").Where(p => p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("usercolumns")).Elements().ToList();
                                                    var allowableColLimit = 0;
                                                    var colLimitExceedMsg = string.Empty;
                                                    // The column limit is 500 for report types and 2000
                                                    // for trial balances. For example, a trial balance
                                                    // with 2,150 user columns exceeds 2000, so the user
                                                    // sees the message and then the fund selection
                                                    // dialog opens with its limit flag set.
                                                    if (CommonFunctions.IsReport(reportType))
                                                    {
                                                        allowableColLimit = 500;
                                                        colLimitExceedMsg = String.Format(format: ResourceHelper.GetString("ERROR_COLUMN_LIMIT_EXCEEDS_REPORTS"), arg0: newUserColumns.Count());
                                                    }
                                                    else if (reportType.IsStringEqual(WorkpaperTypeInFund.TrialBalance.ToString()))
                                                    {
                                                        allowableColLimit = 2000;
                                                        colLimitExceedMsg = String.Format(format: ResourceHelper.GetString("ERROR_COLUMN_LIMIT_EXCEEDS_TB"), arg0: newUserColumns.Count());
                                                    }

                                                    if (newUserColumns.Count() > allowableColLimit)
                                                    {
                                                        // The box offers only an OK button. When it returns
                                                        // OK, the selection dialog for the report type is
                                                        // opened with its limit flag set to true.
                                                        if (
                                                            MessageBox.Show(
                                                                text: colLimitExceedMsg,
                                                                caption: "Trial Balance Workpapers",
                                                                buttons: MessageBoxButtons.OK,
                                                                icon: MessageBoxIcon.Hand) == DialogResult.OK)
                                                        {
                                                            if (CommonFunctions.IsReport(reportType))
                                                            {
                                                                // ShowTBFundUI returns null when its dialog is not
                                                                // accepted. With null parameters the private
                                                                // RefreshWorkpaper builds nothing, so m_IsDirty
                                                                // stays false and nothing is saved.
                                                                newReportParams = ShowTBFundUI(wpGuid, newReportParams, true);
                                                            }
                                                            else if (reportType.IsStringEqual(WorkpaperTypeInFund.TrialBalance.ToString()))
                                                            {
                                                                // Here a cancelled dialog keeps the current
                                                                // parameters instead. The accepted or kept
                                                                // parameters then refresh the caches used for the
                                                                // next sheet.
                                                                newReportParams = ShowFundSelectionUI(newReportParams, true) ?? newReportParams;
                                                                if (reportType.Equals(WorkpaperTypeInFund.TrialBalance.ToString()))
                                                                {
                                                                    this.GetParametersToUpdateNextSheet(newReportParams);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    m_ProgressBarManager.Update(progress: 30);
                                                    //Create the root element of workbookOutput for Instance XML if it does not exist yet
                                                    this.CreateWorkbookOutput();

                                                    //Get the ReportOutput of the active sheet from WorkbookOutput
                                                    XElement oldReportOutput = this.GetReportOutputFromWorkbookOutput();

                                                    m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(0.33, m_ProgressPercentRange));

                                                    // The sheet is unprotected only for the build and
                                                    // copy, and ActiveWorkSheet is protected again
                                                    // afterwards. Because the private RefreshWorkpaper
                                                    // may replace ActiveWorkSheet with the copied sheet,
                                                    // protection lands on the sheet that now holds the
                                                    // report.
                                                    m_worksheetHelper.UnprotectWorksheet(ActiveWorkSheet);
                                                    var refreshWorkpaperOutputXml = this.RefreshWorkpaper(oldReportOutput, reportParamToRefresh, newReportParams, this.m_ReportDefinitionXml, wpGuid, newWorkSheet);
                                                    m_worksheetHelper.ProtectWorksheet(ActiveWorkSheet);


                                                    m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(0.9, m_ProgressPercentRange));

                                                    // A non-null result is a new output element. Any
                                                    // existing entries carrying the old entry's name are
                                                    // removed, the new element gets the sheet name if it
                                                    // has no name attribute, and it is appended to the
                                                    // workbook output.
                                                    if (refreshWorkpaperOutputXml != null)
                                                    {
                                                        this.m_IsDirty = true;

                                                        if (oldReportOutput != null)
                                                        {
                                                            // ToList takes a snapshot first, because removing
                                                            // elements while lazily enumerating Elements() could
                                                            // end the enumeration early and leave duplicates
                                                            // behind.
                                                            foreach (var newElement in this.m_WorkbookOutput.Elements().Where(p => p.GetNameAttributeValue().IsStringEqual(oldReportOutput.GetNameAttributeValue())).ToList())
                                                            {
                                                                newElement.Remove();
                                                            }
                                                            oldReportOutput = null;
                                                        }
                                                        if (refreshWorkpaperOutputXml.GetNameAttributeValue() == null)
                                                        {
                                                            // At this point ActiveWorkSheet is the refreshed
                                                            // sheet, which carries the original sheet name, so
                                                            // GetReportOutputFromWorkbookOutput can find this
                                                            // entry next time.
                                                            refreshWorkpaperOutputXml.Add(new XAttribute("name", ActiveWorkSheet.Name));
                                                        }
                                                        this.m_WorkbookOutput.Add(refreshWorkpaperOutputXml);

                                                    }

                                                    // Recorded so that the next call's
                                                    // SetParameterBasedOnPreviosSheet can tell whether
                                                    // the sheet changed.
                                                    this.previousWorkSheet = this.currentWorkSheet;
                                                    m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(1.1, m_ProgressPercentRange));
                                                }

                                                // The save runs in a fixed order. The whole workbook
                                                // output goes to the custom XML part first; then the
                                                // parameter entry at the chosen index is replaced
                                                // and the full list is rewritten to the parameter
                                                // sheet.
                                                if (this.m_IsDirty)
                                                {

                                                    if (this.m_WorkbookOutput != null)
                                                    {
                                                        ExcelWorkBookBlItem.AddCustomXmlPart(this.m_ActiveWorkBook, this.m_WorkbookOutput);
                                                    }
                                                    m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(1.15, m_ProgressPercentRange));

                                                    // The index was fixed at the start of this pass, so
                                                    // the new parameters overwrite the entry that was
                                                    // refreshed.
                                                    this.m_ReportPropertiesList[workSheetIndex] = newReportParams;
                                                    ExcelInteropParameterSheetWriter parameterSheetWriter = new ExcelInteropParameterSheetWriter(m_ActiveWorkBook);
                                                    parameterSheetWriter.WriteParameterSheet(this.m_ReportPropertiesList);

                                                    m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(1.2, m_ProgressPercentRange));

                                                    this.m_IsDirty = false;
                                                }

                                                Thread.Sleep(1000);
                                                m_ProgressBarManager.Update(
                                                    progress:
                                                        ProgressBarManager.CalcPercentInRefresh(1.2, m_ProgressPercentRange));
                                                // The progress bar is closed here on the normal
                                                // path; the catch blocks close it on failure.
                                                this.m_ProgressBarManager.UnloadBar();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        if (this.m_ProgressBarManager != null)
                        {
                            this.m_ProgressBarManager.UnloadBar();
                        }
                        if (ex.Number == -2)
                        {
                            // Reports get the Retry, TryAgainInExcel and OK buttons; the two
                            // summary views get Retry, ShowSelectionCriteria and OK.
                            GaldalinMessageBox msgBoxrefresh = new GaldalinMessageBox("Trial Balance Workpapers", MessageBoxIcon.Hand);
                            if (!isViewSelected)
                            {
                                msgBoxrefresh.DisplayMessage = ResourceHelper.GetString("MsgSqlTimeOut_TBReport_1");
                                msgBoxrefresh.AddButton(GaldalinButtonTypes.Retry);
                                msgBoxrefresh.AddButton(GaldalinButtonTypes.TryAgainInExcel);
                                msgBoxrefresh.AddButton(GaldalinButtonTypes.OK);
                            }
                            else
                            {
                                msgBoxrefresh.DisplayMessage = ResourceHelper.GetString("MsgSqlTimeOut_TBView_1");
                                msgBoxrefresh.AddButton(GaldalinButtonTypes.Retry);
                                msgBoxrefresh.AddButton(GaldalinButtonTypes.ShowSelectionCriteria);
                                msgBoxrefresh.AddButton(GaldalinButtonTypes.OK);
                            }

                            var dialogResult = msgBoxrefresh.ShowGALDALINDialog();
                            switch (dialogResult)
                            {
                                // Retry calls this whole method again, recursively, with the same
                                // arguments. Each further timeout shows the dialog one level
                                // deeper, and the outer call still runs its own final cache flush
                                // after the inner call returns.
                                case GaldalinButtonTypes.Retry:
                                    {
                                        msgBoxrefresh.Close();
                                        this.RefreshWorkpaper(binderGuid: binderGuid, wpGuid: wpGuid, lfrGuid: lfrGuid, viewID: viewID, groupViewID: groupViewID);
                                        break;
                                    }
                                case GaldalinButtonTypes.OK:
                                    {
                                        msgBoxrefresh.Close();
                                        break;
                                    }
                                // Both choices go to ShowUI, which reopens the selection dialog
                                // because _Retry is false unless an earlier ShowUI retry left it
                                // set.
                                case GaldalinButtonTypes.TryAgainInExcel:
                                case GaldalinButtonTypes.ShowSelectionCriteria:
                                    {
                                        msgBoxrefresh.Close();
                                        this.ShowUI(wpGuid);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // Any other failure closes the progress bar and propagates to the caller;
                        // the final cache flush below is skipped.
                        GaldalinTrace.WriteException(exp);
                        if (this.m_ProgressBarManager != null)
                        {
                            this.m_ProgressBarManager.UnloadBar();
                        }
                        throw;
                    }
                    // Second flush of the binder's date cache, reached after a successful refresh
                    // or a handled SqlException.
                    UserColumn.FlushDateCache(binderGuid.TrimStart('{').TrimEnd('}'));
                    return;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Makes sure a root element exists before outputs are added; an output already loaded from
        /// the workbook is kept.
        /// </summary>
        private void CreateWorkbookOutput()
        {
            try
            {
                if (this.m_WorkbookOutput == null)
                {
                    this.m_WorkbookOutput = new XElement("WorkBook");
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first child of the workbook output whose name attribute matches the active
        /// sheet's name. Returns null when the output is missing, has no children, or has no match.
        /// Callers look this up before the build so the old output and its dataset checksums can be
        /// passed in and then replaced.
        /// </summary>
        private XElement GetReportOutputFromWorkbookOutput()
        {
            try
            {
                if (this.m_WorkbookOutput == null)
                {
                    return null;
                }
                var newSheets = this.m_WorkbookOutput.Elements().ToList();
                if (!newSheets.Any())
                {
                    return null;
                }
                foreach (var newSheet in newSheets)
                {
                    if (newSheet.GetNameAttributeValue().IsStringEqual(this.ActiveWorkSheet.Name))
                        return newSheet;
                }
                return null;
            }
            catch (Exception e)
            {
                throw;
            }
        }


        /// <summary>
        /// Carries cached fund, column and display choices into a summary sheet's parameters, and
        /// does nothing until at least one of the fund, user column or balance type caches is set.
        /// For each item, if the sheet changed since the last pass and the new parameters contain
        /// that item, the local element is removed and the cached one added. Otherwise the cache is
        /// overwritten with the local element, which is null when the item is absent.
        /// </summary>
        private void SetParameterBasedOnPreviosSheet(System.Xml.Linq.XElement newReportParam)
        {

            try
            {
                if (fundParameter != null || userColumnsParameter != null || balanceTypeParameter != null)
                {
                    var xElement = newReportParam;
                    var parameters = xElement.Element("parameters");

                    var newParams = parameters.Elements("parameter");
                    // Each parameter must carry a name attribute; a parameter without one makes
                    // Value throw a NullReferenceException here.
                    var fundParamLocal =
                        newParams.Where(p => p.Attribute("name").Value.IsStringEqual("FUNDS")).FirstOrDefault();
                    var userColumnsParamLocal =
                        newParams.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();
                    var isFundSelectedParamLocal =
                        newParams.Where(p => p.Attribute("name").Value.IsStringEqual("isFundSelected")).FirstOrDefault();
                    var balanceTypeParamLocal =
                        newParams.Where(p => p.Attribute("name").Value.IsStringEqual("balancyTypeFund")).FirstOrDefault();
                    // A sheet change is detected by reference inequality of the two worksheet
                    // items. When a cached element still belongs to another tree, Add inserts a
                    // copy, because LINQ to XML clones an element that already has a parent.
                    if (fundParamLocal != null && previousWorkSheet != currentWorkSheet)
                    {

                        fundParamLocal.Remove();
                        parameters.Add(fundParameter);
                    }
                    else
                    {
                        fundParameter = fundParamLocal;
                    }

                    if (userColumnsParamLocal != null && previousWorkSheet != currentWorkSheet)
                    {
                        userColumnsParamLocal.Remove();
                        parameters.Add(userColumnsParameter);
                    }
                    else
                    {
                        userColumnsParameter = userColumnsParamLocal;
                    }

                    // Add(null) adds nothing. For example, with no cached isFundSelected and a
                    // changed sheet, the sheet's own isFundSelected is removed and no replacement
                    // appears.
                    if (isFundSelectedParamLocal != null && previousWorkSheet != currentWorkSheet)
                    {
                        isFundSelectedParamLocal.Remove();
                        parameters.Add(isFundSelectedParameter);
                    }
                    else
                    {
                        isFundSelectedParameter = isFundSelectedParamLocal;
                    }

                    if (balanceTypeParamLocal != null && previousWorkSheet != currentWorkSheet)
                    {
                        balanceTypeParamLocal.Remove();
                        parameters.Add(balanceTypeParameter);
                    }
                    else
                    {
                        balanceTypeParameter = balanceTypeParamLocal;
                    }

                    // Display settings follow the same scheme with one difference. When the sheet
                    // changed, the cached HideAllFunds setting is added even if the new parameters
                    // had none, while the other four settings are replaced only when they are
                    // present.
                    parameters = xElement.Element("commonSettings");
                    if (parameters != null)
                    {
                        var newSettings = parameters.Elements("setting");
                        var hideAllFundsLocal =
                            newSettings.FirstOrDefault(
                                pred => pred.Attribute("name").Value.IsStringEqual("HideAllFunds"));
                        var hideSubTypeTotLocal =
                            newSettings.FirstOrDefault(
                                pred => pred.Attribute("name").Value.IsStringEqual("HideSubTypeTotal"));
                        var hideTypeTotLocal =
                            newSettings.FirstOrDefault(
                                pred => pred.Attribute("name").Value.IsStringEqual("HideTypeTotal"));
                        var hideEmptyFundsLocal =
                            newSettings.FirstOrDefault(
                                pred => pred.Attribute("name").Value.IsStringEqual("HideEmptyFunds"));
                        var hideEmptyTotColLocal =
                            newSettings.FirstOrDefault(
                                pred => pred.Attribute("name").Value.IsStringEqual("HideSubTypeTypeTotalWithNoFunds"));

                        if (previousWorkSheet != currentWorkSheet)
                        {
                            if (hideAllFundsLocal != null)
                            {
                                hideAllFundsLocal.Remove();
                            }
                            parameters.Add(hideAllFundsParam);
                        }
                        else
                        {
                            this.hideAllFundsParam = hideAllFundsLocal;
                        }

                        if (hideSubTypeTotLocal != null && previousWorkSheet != currentWorkSheet)
                        {
                            hideSubTypeTotLocal.Remove();
                            parameters.Add(hideSubTypeTotalParam);
                        }
                        else
                        {
                            this.hideSubTypeTotalParam = hideSubTypeTotLocal;
                        }

                        if (hideTypeTotLocal != null && previousWorkSheet != currentWorkSheet)
                        {
                            hideTypeTotLocal.Remove();
                            parameters.Add(hideTypeTotalParam);
                        }
                        else
                        {
                            this.hideTypeTotalParam = hideTypeTotLocal;
                        }

                        if (hideEmptyFundsLocal != null && previousWorkSheet != currentWorkSheet)
                        {
                            hideEmptyFundsLocal.Remove();
                            parameters.Add(hideEmptyFundParam);
                        }
                        else
                        {
                            this.hideEmptyFundParam = hideEmptyFundsLocal;
                        }

                        if (hideEmptyTotColLocal != null && previousWorkSheet != currentWorkSheet)
                        {
                            hideEmptyTotColLocal.Remove();
                            parameters.Add(hideEmptyTotalColParam);
                        }
                        else
                        {
                            this.hideEmptyTotalColParam = hideEmptyTotColLocal;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                throw;
            }

        }

        /// <summary>
        /// Opens the selection dialog that matches the report type. If the user accepts, it
        /// refreshes the active sheet with the chosen parameters through ShowUIRefreshPart. Report
        /// and transaction list types first move ActiveWorkSheet to sheet 1, and trial balances
        /// refresh the field caches. The chosen inputs are saved so a timeout retry can replay them
        /// through the else branch without the dialog.
        /// </summary>
        public void ShowUI(string wpGuid)
        {
            try
            {
                using (var ft = new FunctionTimer())
                {
                    var reportType = String.Empty;
                    int reportParameterIndex = 0;
                    Excel.Worksheet workSheet = null;
                    XElement newReportParams = null;
                    try
                    {

                        if (!this._Retry)
                        {
                            if (string.IsNullOrEmpty(this.m_ReportDefinitionXml))
                            {
                                this.m_ReportDefinitionXml = ResourceHelper.GetString("Report_Definitions");
                            }
                            if (this.m_ReportPropertiesList == null)
                            {
                                ExcelInteropParameterSheetReader parameterSheetReader = new ExcelInteropParameterSheetReader(m_Application.ActiveWorkbook);
                                this.m_ReportPropertiesList = parameterSheetReader.ReadParametersForAllReports();
                                // Only on this first read is entry 0 passed through
                                // RefreshReportParams with the workbook path; later calls use the
                                // list as it stands.
                                this.m_ReportPropertiesList[reportParameterIndex] = this.m_FullPath.RefreshReportParams(this.m_ReportPropertiesList[reportParameterIndex]);
                            }

                            // The type is always read from entry 0, even when a later entry is
                            // refreshed. An entry without a type attribute throws here.
                            reportType = this.m_ReportPropertiesList[reportParameterIndex].Attribute("type").Value;

                            if (CommonFunctions.IsReport(reportType))
                            {
                                newReportParams = this.ShowTBFundUI(wpGuid, this.m_ReportPropertiesList[reportParameterIndex], false);
                            }
                            else if (reportType.Equals(WorkpaperTypeInFund.TransactionList.ToString()))
                            {
                                newReportParams = this.ShowJEUI(wpGuid, this.m_ReportPropertiesList[reportParameterIndex]);
                            }
                            else if (reportType.Equals(WorkpaperTypeInFund.TrialBalance.ToString()))
                            {
                                // Trial balances use entry 0 when the active sheet is named
                                // exactly "Fund Group Summary" or there is only one entry, and
                                // entry 1 otherwise. A trial balance workbook with several entries
                                // therefore needs at least two.
                                if (this.ActiveWorkSheet.Name == "Fund Group Summary" || this.m_ReportPropertiesList.Count == 1)
                                    reportParameterIndex = 0;
                                else
                                    reportParameterIndex = 1;
                                newReportParams = this.ShowFundSelectionUI(this.m_ReportPropertiesList[reportParameterIndex], false);
                            }

                            // Null means the dialog was not accepted. Nothing is refreshed, and
                            // the retry snapshot keeps its earlier values.
                            if (newReportParams != null)
                            {
                                if (CommonFunctions.IsReport(reportType) || reportType.Equals(WorkpaperTypeInFund.TransactionList.ToString()))
                                {
                                    //go to first sheet
                                    if (this.ActiveWorkSheet.Index != 1)
                                    {
                                        // Only the cached reference changes. Nothing here
                                        // activates sheet 1 in Excel, so later steps act on sheet
                                        // 1 while the user may still be looking at another sheet.
                                        this.ActiveWorkSheet
                                            = (Excel.Worksheet)this.m_Application.ActiveWorkbook.Sheets[1];
                                    }
                                }
                                // Stamps version information from the definitions into the new
                                // parameters; the definitions string is parsed anew on each call.
                                ExcelInteropHelper.SetVersionInfo(
                                    reportParamElement: newReportParams,
                                    definitionXML: XElement.Parse(this.m_ReportDefinitionXml));

                                if (this.m_WorkbookOutput == null)
                                {
                                    this.m_WorkbookOutput = ExcelWorkBookBlItem.DecompressAndLoadInstanceXMLintoXElement(m_Application.ActiveWorkbook);
                                }

                                this.m_ProgressBarManager.Show();
                                this.m_ProgressBarManager.Update(9);

                                Thread.Sleep(500);

                                // The trial balance's chosen funds, columns and settings are
                                // cached here so that a summary sheet refreshed next can reuse
                                // them.
                                if (reportType.Equals(WorkpaperTypeInFund.TrialBalance.ToString()))
                                {
                                    this.GetParametersToUpdateNextSheet(newReportParams);
                                }

                                workSheet = this.ActiveWorkSheet;

                                //Retry Variables
                                this._Retry_reportParameterIndex = reportParameterIndex;
                                this._Retry_workSheet = workSheet;
                                this._Retry_newReportParams = newReportParams;

                                ShowUIRefreshPart(reportParameterIndex, wpGuid, workSheet, newReportParams);
                            }
                        }
                        else
                        {
                            // The flag is cleared before replaying, so a second timeout needs
                            // another explicit Retry rather than replaying again on its own.
                            this._Retry = false;
                            ShowUIRefreshPart(_Retry_reportParameterIndex, wpGuid, _Retry_workSheet, _Retry_newReportParams);
                        }
                    }

                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        // Handled like the public RefreshWorkpaper, except that the wording
                        // follows reportType. In the retry branch reportType is still empty, so a
                        // timeout during a replay always shows the report wording with
                        // TryAgainInExcel, even for a trial balance.
                        if (this.m_ProgressBarManager != null)
                        {
                            this.m_ProgressBarManager.UnloadBar();
                        }
                        if (ex.Number == -2)
                        {
                            GaldalinMessageBox msgBoxui = null;
                            if (reportType.Equals(WorkpaperTypeInFund.TrialBalance.ToString()))
                            {
                                msgBoxui = new GaldalinMessageBox(title: "Trial Balance Workpapers", displayMessage: ResourceHelper.GetString("MsgSqlTimeOut_TBView_1"), messageBoxIcon: MessageBoxIcon.Hand);
                                msgBoxui.AddButton(GaldalinButtonTypes.Retry);
                                msgBoxui.AddButton(GaldalinButtonTypes.ShowSelectionCriteria);
                                msgBoxui.AddButton(GaldalinButtonTypes.OK);
                            }
                            else
                            {
                                msgBoxui = new GaldalinMessageBox(title: "Trial Balance Workpapers", displayMessage: ResourceHelper.GetString("MsgSqlTimeOut_TBReport_1"), messageBoxIcon: MessageBoxIcon.Hand);
                                msgBoxui.AddButton(GaldalinButtonTypes.Retry);
                                msgBoxui.AddButton(GaldalinButtonTypes.TryAgainInExcel);
                                msgBoxui.AddButton(GaldalinButtonTypes.OK);
                            }

                            var dialogResult = msgBoxui.ShowGALDALINDialog();
                            switch (dialogResult)
                            {
                                // Reopens the progress bar, which the handler closed above, then
                                // sets _Retry so the recursive call replays the saved request
                                // instead of showing the dialog.
                                case GaldalinButtonTypes.Retry:
                                    {
                                        this.m_ProgressBarManager.Show();
                                        this.m_ProgressBarManager.Update(9);

                                        Thread.Sleep(500);

                                        this._Retry = true;
                                        msgBoxui.Close();
                                        this.ShowUI(wpGuid);
                                        break;
                                    }
                                // Clears _Retry so the recursive call shows the selection dialog
                                // again.
                                case GaldalinButtonTypes.TryAgainInExcel:
                                    {
                                        this._Retry = false;
                                        msgBoxui.Close();
                                        this.ShowUI(wpGuid);
                                        break;
                                    }

                                case GaldalinButtonTypes.ShowSelectionCriteria:
                                    {
                                        this._Retry = false;
                                        msgBoxui.Close();
                                        this.ShowUI(wpGuid);
                                        break;
                                    }
                                case GaldalinButtonTypes.OK:
                                    {
                                        msgBoxui.Close();
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }

                        // Every SqlException is traced after the dialog closes and is not
                        // rethrown, so a SQL error other than a timeout ends the call without
                        // reaching the caller.
                        GaldalinTrace.WriteException(ex);

                    }
                    catch (Exception exp)
                    {

                        // Other failures close the progress bar and propagate to the caller.
                        GaldalinTrace.WriteException(exp);
                        if (this.m_ProgressBarManager != null)
                        {
                            this.m_ProgressBarManager.UnloadBar();
                        }
                        throw;
                    }
                }
                return;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the build, copy and save steps of the public RefreshWorkpaper for a request
        /// prepared by ShowUI, under the same Excel state scopes. The worksheet item is looked up
        /// by the name of the passed sheet, the old output by the active sheet's name. The old
        /// parameters are the list entry at the given index. Failures are traced and rethrown, and
        /// ShowUI's handlers close the progress bar.
        /// </summary>
        private void ShowUIRefreshPart(int reportParameterIndex, string wpGuid, Worksheet workSheet, XElement newReportParams)
        {
            try
            {
                using (ScopeExcelWorkbookProtection newProtect = new ScopeExcelWorkbookProtection(workbook: m_ActiveWorkBook, password: string.Empty))
                {
                    using (var newAlerts = new ScopeExcelDisplayAlerts(excelApp: m_Application, stateDuringScope: false))
                    {
                        using (var newEvent = new ScopeExcelEnableEvents(excelApp: m_Application, stateDuringScope: false))
                        {
                            using (var newCalculation = new ScopeExcelCalculation(excel: m_Application, stateDuringScope: XlCalculation.xlCalculationManual))
                            {
                                using (var scopeUpdating = new ScopeExcelScreenUpdating(excelApp: m_Application, stateDuringScope: false))
                                {
                                    using (var scopeDisplayPageBreaks = new ScopeExcelWorksheetDisplayPageBreaks(worksheet: this.ActiveWorkSheet, stateDuringScope: false))
                                    {
                                        this.m_ProgressBarManager.Update(20);

                                        Thread.Sleep(1000);

                                        ExcelWorkSheetBLItem workSheetBlItem = null;
                                        // If the passed sheet has no worksheet item, nothing is
                                        // built or saved; the progress bar still advances and
                                        // closes.
                                        if (m_WorkSheetBLItems.TryGetValue(workSheet.Name.Trim().ToUpper(), out workSheetBlItem))
                                        {
                                            //Create the root element of workbookOutput for Instance XML if it does not exist yet
                                            this.CreateWorkbookOutput();

                                            //Get the ReportOutput of the active sheet from WorkbookOutput
                                            var oldReportOutput = this.GetReportOutputFromWorkbookOutput();

                                            this.m_ProgressBarManager.Update(ProgressBarManager.CalcPercentInRefresh(0.33, m_ProgressPercentRange));

                                            m_worksheetHelper.UnprotectWorksheet(ActiveWorkSheet);
                                            // The stored entry at the index serves as the old
                                            // parameters and newReportParams as the new ones. The
                                            // private method compares the two and passes the
                                            // result to the temporary build.
                                            var refreshWorkpaperOutputXml = this.RefreshWorkpaper(oldReportOutput, this.m_ReportPropertiesList[reportParameterIndex], newReportParams, this.m_ReportDefinitionXml, wpGuid, workSheet);
                                            m_worksheetHelper.ProtectWorksheet(ActiveWorkSheet);

                                            this.m_ProgressBarManager.Update(ProgressBarManager.CalcPercentInRefresh(0.9, m_ProgressPercentRange));

                                            // The sheet's output entry is replaced the same way as
                                            // in the public refresh; the name check here reads the
                                            // raw name attribute.
                                            if (refreshWorkpaperOutputXml != null)
                                            {
                                                this.m_IsDirty = true;

                                                if (oldReportOutput != null)
                                                {
                                                    foreach (var newElement in this.m_WorkbookOutput.Elements().Where(e => e.GetNameAttributeValue().IsStringEqual(oldReportOutput.GetNameAttributeValue())).ToList())
                                                    {
                                                        newElement.Remove();
                                                    }
                                                    oldReportOutput = null;
                                                }
                                                if (refreshWorkpaperOutputXml.Attribute("name") == null)
                                                {
                                                    refreshWorkpaperOutputXml.Add(new XAttribute("name", ActiveWorkSheet.Name));
                                                }
                                                this.m_WorkbookOutput.Add(refreshWorkpaperOutputXml);
                                            }
                                        }

                                        this.m_ProgressBarManager.Update(ProgressBarManager.CalcPercentInRefresh(1, m_ProgressPercentRange));

                                        // Saving follows the same order as the public refresh: the
                                        // output part first, then the parameter entry at the
                                        // index, and then the whole parameter sheet.
                                        if (this.m_IsDirty)
                                        {

                                            if (this.m_WorkbookOutput != null)
                                            {
                                                ExcelWorkBookBlItem.AddCustomXmlPart(this.m_ActiveWorkBook, this.m_WorkbookOutput);
                                            }

                                            this.m_ProgressBarManager.Update(ProgressBarManager.CalcPercentInRefresh(1.1, m_ProgressPercentRange));

                                            this.m_ReportPropertiesList[reportParameterIndex] = newReportParams;
                                            ExcelInteropParameterSheetWriter parameterSheetWriter = new ExcelInteropParameterSheetWriter(m_ActiveWorkBook);
                                            parameterSheetWriter.WriteParameterSheet(this.m_ReportPropertiesList);
                                            this.m_ProgressBarManager.Update(ProgressBarManager.CalcPercentInRefresh(1.15, m_ProgressPercentRange));

                                            this.m_IsDirty = false;
                                        }
                                        Thread.Sleep(1000);
                                        this.m_ProgressBarManager.Update(
                                            progress:
                                                ProgressBarManager.CalcPercentInRefresh(1.2, m_ProgressPercentRange));
                                        this.m_ProgressBarManager.UnloadBar();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)

            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        /// <summary>
        /// Modifies the report parameters to be generated in the successive worksheet
        /// </summary>
        /// <param name="newReportParams"></param>
        private void GetParametersToUpdateNextSheet(System.Xml.Linq.XElement newReportParams)
        {
            // Fills the caches from the given parameters. The four parameter caches are
            // overwritten every time and become null when a parameter is missing. Each display
            // setting cache changes only when the new parameters contain that setting, so a
            // HideTypeTotal captured from an earlier sheet survives a later sheet that lacks it.
            try
            {
                // The parameters element must exist and each parameter must have a name attribute;
                // otherwise a NullReferenceException is thrown.
                var parameters = newReportParams.Element("parameters");
                var newParams = parameters.Elements("parameter");
                fundParameter = newParams.Where(p => p.Attribute("name").Value.IsStringEqual("FUNDS")).FirstOrDefault();
                userColumnsParameter =
                    newParams.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();
                isFundSelectedParameter =
                    newParams.Where(p => p.Attribute("name").Value.IsStringEqual("isFundSelected")).FirstOrDefault();
                balanceTypeParameter =
                    newParams.Where(p => p.Attribute("name").Value.IsStringEqual("balancyTypeFund")).FirstOrDefault();

                parameters = newReportParams.Element("commonSettings");
                if (parameters != null)
                {
                    var newSettings = parameters.Elements("setting");
                    var hideAllFundsLocal =
                        newSettings.FirstOrDefault(
                            pred => pred.Attribute("name").Value.IsStringEqual("HideAllFunds"));
                    var hideSubTypeTotLocal =
                        newSettings.FirstOrDefault(
                            pred => pred.Attribute("name").Value.IsStringEqual("HideSubTypeTotal"));
                    var hideTypeTotLocal =
                        newSettings.FirstOrDefault(
                            pred => pred.Attribute("name").Value.IsStringEqual("HideTypeTotal"));
                    var hideEmptyFundsLocal =
                        newSettings.FirstOrDefault(
                            pred => pred.Attribute("name").Value.IsStringEqual("HideEmptyFunds"));
                    var hideEmptyTotColLocal =
                        newSettings.FirstOrDefault(
                            pred => pred.Attribute("name").Value.IsStringEqual("HideSubTypeTypeTotalWithNoFunds"));
                    if (hideAllFundsLocal != null)
                    {
                        this.hideAllFundsParam = hideAllFundsLocal;
                    }
                    if (hideSubTypeTotLocal != null)
                    {
                        this.hideSubTypeTotalParam = hideSubTypeTotLocal;
                    }
                    if (hideTypeTotLocal != null)
                    {
                        this.hideTypeTotalParam = hideTypeTotLocal;
                    }

                    if (hideEmptyFundsLocal != null)
                    {
                        this.hideEmptyFundParam = hideEmptyFundsLocal;
                    }
                    if (hideEmptyTotColLocal != null)
                    {
                        this.hideEmptyTotalColParam = hideEmptyTotColLocal;
                    }
                }
            }
            catch (Exception exp)
            {
                throw;
            }

        }

        /// <summary>
        /// Shows the fund selection dialog while viewing the tb workpaper
        /// </summary>
        public void ShowFundSelectionDialogForTBView()
        {
            // Does nothing when Excel has no active workbook. Otherwise it loads the parameter
            // list if needed, picks the entry the same way as the public RefreshWorkpaper, and
            // opens the fund selection dialog for it.
            try
            {
                var reportParameterIndex = 0;

                if (m_Application.ActiveWorkbook != null)
                {
                    if (this.m_ReportPropertiesList == null)
                    {
                        ExcelInteropParameterSheetReader parameterSheetReader = new ExcelInteropParameterSheetReader(m_Application.ActiveWorkbook);
                        this.m_ReportPropertiesList = parameterSheetReader.ReadParametersForAllReports();
                    }


                    if (this.m_ReportPropertiesList.Count == 1)
                    {
                        reportParameterIndex = 0;
                    }
                    else
                    {
                        for (var reportParameterEnumerable = 0; reportParameterEnumerable < m_ReportPropertiesList.Count(); reportParameterEnumerable++)
                        {
                            var newReportParam = this.m_ReportPropertiesList[reportParameterEnumerable];
                            var newWorkSheetName = this.ActiveWorkSheet.Name;
                            if (newReportParam.Attribute("name").Value.IsStringEqual(newWorkSheetName))
                            {
                                reportParameterIndex = reportParameterEnumerable;
                                break;
                            }
                        }
                    }

                    var ret = ShowFundSelectionUI(this.m_ReportPropertiesList[reportParameterIndex], false);
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the report dialog seeded with the BGUID, lfrguid and columnviewid values read from
        /// the parameters. Returns the dialog's parameters when it closes with OK, or null
        /// otherwise. The date cache is flushed before the dialog; the second flush runs only on
        /// the null path, because OK returns from inside the using block.
        /// </summary>
        public XElement ShowTBFundUI(string wpGuid, XElement newReportParams, bool isColumnLimitExceeded)
        {
            try
            {
                XElement newParam = null;
                string binderGuid = string.Empty;
                string lfrGuid = string.Empty;
                short viewID = 0;

                // First throws InvalidOperationException when no parameter matches, so BGUID,
                // lfrguid and columnviewid must all be present, each with name and value
                // attributes.
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("BGUID"));
                if (newParam != null)
                {
                    binderGuid = newParam.Attribute("value").Value;
                }
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("lfrguid"));
                if (newParam != null)
                {
                    lfrGuid = newParam.Attribute("value").Value;
                }

                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("columnviewid"));
                if (newParam != null)
                {
                    // The view ID must fit a 16-bit integer: "12" gives 12, while "40000"
                    // overflows and throws.
                    viewID = Convert.ToInt16(newParam.Attribute("value").Value);
                }
                UserColumn.FlushDateCache(binderGuid);
                using (ReportMain reportMain = new ReportMain(binderGuid, lfrGuid, wpGuid, viewID, newReportParams, isColumnLimitExceeded))
                {
                    if (reportMain.ShowDialog() == DialogResult.OK)
                    {
                        return reportMain.GetReportParams();
                    }
                }
                UserColumn.FlushDateCache(binderGuid);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Works like ShowTBFundUI but opens the trial balance fund selection dialog. It needs six
        /// parameters: BGUID, lfrguid, columnviewid, wpGuid, tbIntId and rptdefnname. Each is
        /// looked up with First, so all six must be present. Returns the dialog's parameters on OK,
        /// otherwise null.
        /// </summary>
        public XElement ShowFundSelectionUI(XElement newReportParams, bool isLimitExceeded)
        {
            try
            {
                XElement newParam;

                string binderGuid = string.Empty;
                string lfrGuid = string.Empty;
                string wpGuid = string.Empty;
                string tbInst = string.Empty;
                string rptDefName = string.Empty;
                short viewId = 0;

                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("BGUID"));
                if (newParam != null)
                {
                    binderGuid = newParam.Attribute("value").Value;
                }
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("lfrguid"));
                if (newParam != null)
                {
                    lfrGuid = newParam.Attribute("value").Value;
                }
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("columnviewid"));
                if (newParam != null)
                {
                    viewId = Convert.ToInt16(newParam.Attribute("value").Value);
                }
                // The workpaper GUID comes from the parameters here, not from a caller argument.
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("wpGuid"));
                if (newParam != null)
                {
                    wpGuid = newParam.Attribute("value").Value;
                }
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("tbIntId"));
                if (newParam != null)
                {
                    tbInst = newParam.Attribute("value").Value;
                }
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("rptdefnname"));
                if (newParam != null)
                {
                    rptDefName = newParam.Attribute("value").Value;
                }
                UserColumn.FlushDateCache(binderGuid);
                // tbIntId must be an integer string, because int.Parse throws FormatException
                // otherwise. The short view ID is widened to int for the dialog.
                using (var fundSelection = new TBViewFundSelection(binderGuid, lfrGuid, wpGuid, (int)viewId, newReportParams, int.Parse(tbInst), rptDefName, isLimitExceeded))
                {
                    if (fundSelection.ShowDialog() == DialogResult.OK)
                    {
                        return fundSelection.GetReportParamsCreate();
                    }
                }
                UserColumn.FlushDateCache(binderGuid);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Opens the transaction list dialog seeded with the BGUID and lfrguid values, both
        /// required because First is used. Returns its parameters on OK, or null otherwise.
        /// </summary>
        public XElement ShowJEUI(string wpGuid, XElement newReportParams)
        {
            try
            {
                XElement newParam;
                string binderGuid = string.Empty;
                string lfrGuid = string.Empty;
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("BGUID"));
                if (newParam != null)
                {
                    binderGuid = newParam.Attribute("value").Value;
                }
                newParam = newReportParams.Descendants("parameter").First(pred => pred.Attribute("name").Value.IsStringEqual("lfrguid"));
                if (newParam != null)
                {
                    lfrGuid = newParam.Attribute("value").Value;
                }
                UserColumn.FlushDateCache(binderGuid);
                using (JEReportMain jeReport = new JEReportMain(binderGuid, lfrGuid, wpGuid, newReportParams))
                {
                    if (jeReport.ShowDialog() == DialogResult.OK)
                    {
                        return jeReport.GetReportParams();
                    }
                }
                UserColumn.FlushDateCache(binderGuid);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return null;
        }


        public void Startup()
        {
            try
            {
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Performs cleanup operations on ribbon close
        /// </summary>
        public void ShutDown()
        {
            // Calls CleanUp on every worksheet item and then drops the dictionary. Until Load runs
            // again and rebuilds it, any method that looks up a worksheet item throws a
            // NullReferenceException.
            try
            {
                foreach (KeyValuePair<string, ExcelWorkSheetBLItem> item in m_WorkSheetBLItems)
                {
                    item.Value.CleanUp();
                }
                this.m_IsDirty = false;
                this.m_WorkSheetBLItems.Clear();
                this.m_WorkSheetBLItems = null;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes a leftover RefreshTrash sheet under the same Excel state scopes as a refresh.
        /// Workbook protection is lifted because a protected workbook structure blocks deleting
        /// sheets. Failures are only traced.
        /// </summary>
        public void ResetWorkBook()
        {
            try
            {
                try
                {
                    //start Change - Bug Log 31268, Ignore protection if worksheet is protected.
                    using (ScopeExcelWorkbookProtection newProtect = new ScopeExcelWorkbookProtection(workbook: m_ActiveWorkBook, password: string.Empty))
                    {
                        using (var newAlerts = new ScopeExcelDisplayAlerts(excelApp: m_Application, stateDuringScope: false))
                        {
                            using (var newEvent = new ScopeExcelEnableEvents(excelApp: m_Application, stateDuringScope: false))
                            {
                                using (var newCalculation = new ScopeExcelCalculation(excel: m_Application, stateDuringScope: XlCalculation.xlCalculationManual))
                                {
                                    using (var scopeUpdating = new ScopeExcelScreenUpdating(excelApp: m_Application, stateDuringScope: false))
                                    {
                                        using (var scopeDisplayPageBreaks = new ScopeExcelWorksheetDisplayPageBreaks(worksheet: this.ActiveWorkSheet, stateDuringScope: false))
                                        {
                                            this.DeleteTrashSheet();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //end Change - Bug Log 31268
                }

                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        public void CopyTbLink(string binderGuid, string wpGuid, string lfrGuid)
        {
            try
            {
                ExcelWorkSheetBLItem workSheetBlItem = null;
                XElement newParam = null;
                int reportParameterIndex = 0;

                if (this.m_ReportPropertiesList == null)
                {
                    ExcelInteropParameterSheetReader parameterSheetReader = new ExcelInteropParameterSheetReader(m_Application.ActiveWorkbook);
                    this.m_ReportPropertiesList = parameterSheetReader.ReadParametersForAllReports();
                }


                // Chooses the parameter entry the same way as the public RefreshWorkpaper: 0 for a
                // single entry, otherwise the first entry whose name matches the active sheet.
                if (this.m_ReportPropertiesList.Count == 1)
                {
                    reportParameterIndex = 0;
                }
                else
                {
                    for (var reportParameterEnumerable = 0; reportParameterEnumerable < m_ReportPropertiesList.Count(); reportParameterEnumerable++)
                    {
                        var newReportParam = this.m_ReportPropertiesList[reportParameterEnumerable];
                        var newWorkSheetName = this.ActiveWorkSheet.Name;
                        if (newReportParam.Attribute("name").Value.IsStringEqual(newWorkSheetName))
                        {
                            reportParameterIndex = reportParameterEnumerable;
                            break;
                        }
                    }
                }

                if (m_WorkSheetBLItems.TryGetValue(this.ActiveWorkSheet.Name.Trim().ToUpper(), out workSheetBlItem))
                {
                    var tempNewReportParams = this.m_ReportPropertiesList[reportParameterIndex];


                    newParam = tempNewReportParams.Descendants("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("rptdefnname"));

                    if (newParam != null)
                    {
                        var reportName = newParam.Attribute("value").Value;
                        var result = reportName.Trim().ToUpper();
                    }
                    newParam = tempNewReportParams.Descendants("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("wpguid"));
                    if (newParam != null)
                    {
                        var workPaperGuid = newParam.Attribute("value").Value;
                        var result = workPaperGuid.Trim().ToUpper();
                    }
                    newParam = tempNewReportParams.Descendants("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("groupinglistintid"));
                    if (newParam != null)
                    {
                        var glid = newParam.Attribute("value").Value;
                        var result = glid.Trim().ToUpper();
                    }
                }

            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion

        #region Public Member Functions


        /// <summary>
        /// This function performs the heart of the operations of the middle layer
        /// All its dependancies with the Excel Library functions lies in this function
        /// </summary>
        /// <param name="application">Top Level Object in Excel to trigger operations</param>
        /// <param name="fullPath">Location of the Excel File Name that opens up</param>
        private void LoadData(Excel.Application application, string fullPath, IGenerateDelta generateDelta, IDataSource dataSource)
        {
            // Builds a fresh worksheet item for every worksheet in the active workbook, replacing
            // any item already stored under the same normalized name. Each item gets the shared
            // progress bar and is loaded. Then the application, workbook and path are recorded.
            // These fields are set only after every item has loaded, so a failure leaves them as
            // they were.
            try
            {
                ExcelWorkSheetBLItem workSheetBLItem = null;
                if (m_WorkSheetBLItems == null)
                {
                    m_WorkSheetBLItems = new Dictionary<string, ExcelWorkSheetBLItem>();
                }

                // The Worksheets collection excludes chart sheets, so those never get an item.
                foreach (Excel.Worksheet sheet in application.ActiveWorkbook.Worksheets)
                {
                    if (m_WorkSheetBLItems.TryGetValue(sheet.Name.Trim().ToUpper(), out workSheetBLItem))
                    {
                        // Removing the old entry first prevents the ArgumentException that
                        // Dictionary.Add throws for a key that already exists.
                        m_WorkSheetBLItems.Remove(sheet.Name.Trim().ToUpper());
                    }
                    workSheetBLItem = new ExcelWorkSheetBLItem();
                    workSheetBLItem.ProgressBar = this.m_ProgressBarManager;
                    workSheetBLItem.Load(application, fullPath);
                    m_WorkSheetBLItems.Add(sheet.Name.Trim().ToUpper(), workSheetBLItem);
                }
                m_Application = application;
                m_ActiveWorkBook = m_Application.ActiveWorkbook;
                m_FullPath = fullPath;
                return;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// This function queries for the CustomXMLParts and retrieves the XML of the part that holds the instanceXML
        /// </summary>
        /// <param name="workBook">The Current ActiveWorkBook Object</param>
        /// <returns>XML of the CustomXML Part holding the instanceXML, or null</returns>
        private static string GetCustomXmlPart(Excel.Workbook workBook)
        {
            // Scans the workbook's custom XML parts, which Office numbers from 1, and returns the
            // XML of the first part whose text contains "instanceXML" anywhere, or null when none
            // does. The test is a plain substring match, not a check of the root element's name.
            try
            {
                string result = null;
                if ((workBook.CustomXMLParts != null) && (workBook.CustomXMLParts.Count > 0))
                {
                    for (int i = 1; i <= workBook.CustomXMLParts.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(workBook.CustomXMLParts[i].XML))
                        {
                            if (workBook.CustomXMLParts[i].XML.Contains("instanceXML"))
                            {
                                result = workBook.CustomXMLParts[i].XML;
                                break;

                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);

                throw;
            }
        }

        [Obsolete("Was not used")]
        private string GetCustomXMLPartFromFile(string excelFilePath)
        {
            try
            {
                // Reads the side file whose name CommonFunctions derives from the workbook path
                // and returns its whole text, or null when that file does not exist.
                string returnValue = null;
                string newFileName = CommonFunctions.GetCustomXMLFileName(excelFilePath);

                if (File.Exists(newFileName))
                {
                    using (var reader = new StreamReader(newFileName))
                    {
                        returnValue = reader.ReadToEnd();
                    }
                }

                return returnValue;

            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);

                throw;
            }
        }


        /// <summary>
        /// This function performs operations to write content into the CustomXMLParts Collection for the current Workbook as a new CustomXMLPart Object
        /// </summary>
        /// <param name="workBook">The Current ActiveWorkBook Object</param>
        /// <param name="xmlCurOutput">String Contents of the instanceXML to be added in the new CustomXMLPart Object</param>
        [Obsolete("Replaced by ExcelWorkBookBLItem.AddCustomXmlPart(Workbook,XElement)")]
        private static void AddCustomXmlPart(Excel.Workbook workBook, string xmlCurOutput)
        {
            // Deletes the first part containing "instanceXML" and then adds the given string as a
            // new part, so each call replaces one stored copy.
            try
            {
                ExcelWorkBookBlItem.DeleteCustomXmlPart(workBook);
                workBook.CustomXMLParts.Add(xmlCurOutput, System.Type.Missing);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);

                throw;
            }
        }

        /// <summary>
        /// This function queries for an existing InstanceXML and delete it from the CustomXMLParts Collection
        /// </summary>
        /// <param name="workBook">The Current ActiveWorkBook Object</param>
        [Obsolete("Replaced by ExcelInteropHelper.DeleteCustomXmlPart(Workbook,string)")]
        private static void DeleteCustomXmlPart(Excel.Workbook workBook)
        {
            // Deletes only the first part whose XML contains "instanceXML". Stopping right after
            // Delete also avoids walking a collection whose indexes shift once a part is removed.
            try
            {
                Microsoft.Office.Core.CustomXMLPart customXmlPart = null;
                if ((workBook.CustomXMLParts != null) && (workBook.CustomXMLParts.Count > 0))
                {
                    for (int i = 1; i <= workBook.CustomXMLParts.Count; i++)
                    {
                        customXmlPart = workBook.CustomXMLParts[i];
                        if (!string.IsNullOrEmpty(customXmlPart.XML) && (customXmlPart.XML.Contains("instanceXML")))
                        {
                            customXmlPart.Delete();
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the report into a temporary workbook and moves it into the sheet. It first
        /// deletes any leftover RefreshTrash sheet, returns null without definitions or new
        /// parameters, and reads the required rptdefnname parameter. It then asks
        /// CreateTempWorkpaper for an xlsx and xml pair named from the workpaper GUID. If the xml
        /// appears, its content becomes the new output and the xlsx sheet is copied in. Otherwise
        /// the existing sheet is adjusted from the old output and null is returned.
        /// </summary>
        private XElement RefreshWorkpaper(XElement oldReportOutput, XElement oldReportProperties, XElement newReportProperties, string reportDefinitionXml, string wpguid, Worksheet workSheet)
        {

            try
            {
                using (var ft = new FunctionTimer())
                {
                    ExcelWorksheetHelper worksheetHelper = new ExcelWorksheetHelper();

                    DeleteTrashSheet();

                    if (string.IsNullOrEmpty(reportDefinitionXml))
                        return null;

                    XElement newCurrentReportOutput = null;

                    if (newReportProperties != null)
                    {

                        var isTbWorkpaper = worksheetHelper.IsTbWorkpaper(workSheet.Name);
                        this.m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(0.4, m_ProgressPercentRange));
                        // First throws when no parameter is named rptdefnname. A value that is
                        // present but empty makes this method return null without building
                        // anything.
                        var rptDefName = newReportProperties.Descendants("parameter").First(pred => pred.GetNameAttributeValue().IsStringEqual("rptdefnname")).GetAttributeValue("value", "");

                        if (!string.IsNullOrEmpty(rptDefName))
                        {
                            this.m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(.5, m_ProgressPercentRange));
                            // For wpguid "abc" the files are the temp folder plus "tempabc.XLSX"
                            // and "tempabc.XML", so every refresh of the same workpaper uses the
                            // same two paths.
                            var tempFileNameXlsx = Path.GetTempPath() + "temp" + wpguid + ".XLSX";
                            var tempNewReportOutputFileName = Path.GetTempPath() + "temp" + wpguid + ".XML";

                            GenerateDelta generateDelta = new GenerateDelta();

                            // Only oldReportOutput itself is checked for null; an old output
                            // without a data element makes the datasets lookup throw.
                            var oldDatasetCheckSumsXml = oldReportOutput?.Element("data")
                                .Element("datasets");

                            // The result of comparing the new and old parameters, and the old
                            // dataset checksums, are both passed to the temporary build.
                            var isParameterSame = generateDelta.AreInputPropertiesTheSame(newReportProperties, oldReportProperties);

                            CreateTempWorkpaper(tempFileNameXlsx, rptDefName, isParameterSame, newReportProperties, oldDatasetCheckSumsXml);

                            this.m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(.7, m_ProgressPercentRange));


                            // The existence of the xml file is the signal that the build produced
                            // a new report.
                            if (File.Exists(tempNewReportOutputFileName))
                            {

                                newCurrentReportOutput = XElement.Load(tempNewReportOutputFileName);

                                // The row counts of both outputs drive the carrying over of user
                                // customizations, the adjustment of the copied sheet, and the
                                // target cell of the selection.
                                var newReportCounts = new Common.ReportCounts(newCurrentReportOutput);
                                var oldReportCounts = new Common.ReportCounts(oldReportOutput);

                                var copiedSheet = CopyWorkSheet(isTbWorkpaper, tempFileNameXlsx,
                                    ResourceHelper.GetString("ExcelReportOutputSheetName"), workSheet, oldReportCounts,
                                    newReportCounts);
                                // The returned sheet becomes the cached ActiveWorkSheet, so the
                                // caller's protection and naming steps act on it.
                                this.ActiveWorkSheet = copiedSheet;
                                // The xml file is removed once loaded, so a later refresh of the
                                // same workpaper cannot read this output again by mistake.
                                File.Delete(tempNewReportOutputFileName);

                                this.m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(.8, m_ProgressPercentRange));
                                System.GC.Collect();
                                m_worksheetHelper.FixupWorksheetAfterCopy(copiedSheet, newReportProperties, newReportCounts,
                                    newCurrentReportOutput);

                                m_worksheetHelper.ProtectWorksheet(copiedSheet);
                                if (!this.RefreshAll)
                                {
                                    // Moves the selection to column G, five rows below the header
                                    // rows; with 3 header rows the target is G8. The second
                                    // argument scrolls the window so that cell appears at the top
                                    // left.
                                    m_Application.Goto(copiedSheet
                                        .Range["G" + (newReportCounts.HeaderRows + 5),
                                            "G" + (newReportCounts.HeaderRows + 5)]
                                        , true);
                                }
                            }
                            else
                            {
                                // Without a new output file the sheet keeps its content and is
                                // adjusted by FixupWorksheet using the old output's counts. The
                                // method then returns null, so the caller saves nothing.
                                var newReportCounts = new Common.ReportCounts(oldReportOutput);
                                m_worksheetHelper.FixupWorksheet(workSheet, newReportProperties, newReportCounts,
                                    oldReportOutput);
                            }
                            this.m_ProgressBarManager.Update(progress: ProgressBarManager.CalcPercentInRefresh(.85, m_ProgressPercentRange));
                        }
                    }

                    return newCurrentReportOutput;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs ReportIntegration.CreateTempWorkpaper through ExecuteInSeperateAppDomain. The
        /// inputs travel as named AppDomain data, with XML turned into strings because LINQ to XML
        /// elements are not serializable. The lambda reads them back with GetData under the same
        /// keys, so the key strings on both sides must match exactly. A null checksum element is
        /// passed as a null string.
        /// </summary>
        private void CreateTempWorkpaper(string fileName, string rptDefName, bool isParameterSame, XElement parameterXml, XElement datasetCheckSumXml)
        {
            try
            {
                AppDomainExtensions.ExecuteInSeperateAppDomain(
                    new Tuple<string, object>[]
                    {
                        new Tuple<string, object>("fileName", fileName),
                        new Tuple<string, object>("rptDefName", rptDefName),
                        new Tuple<string, object>("isParameterSame", isParameterSame),
                        new Tuple<string, object>("parameterXml", parameterXml.ToString(SaveOptions.DisableFormatting)),
                        new Tuple<string, object>("dataCheckSumXml", datasetCheckSumXml?.ToString((SaveOptions.DisableFormatting)))
                    },
                    () =>
                                 {
                                     var fileName1 = (string)AppDomain.CurrentDomain.GetData("fileName");
                                     var rptDefName1 = (string)AppDomain.CurrentDomain.GetData("rptDefName");
                                     var isParameterSame1 = (bool)AppDomain.CurrentDomain.GetData("isParameterSame");
                                     var parameterXml1 = (string)AppDomain.CurrentDomain.GetData("parameterXml");
                                     var dataCheckSum1 = (string)AppDomain.CurrentDomain.GetData("dataCheckSumXml");

                                     ReportIntegration integration = new ReportIntegration();
                                     integration.CreateTempWorkpaper(wpPath: fileName1, rptDefName: rptDefName1, areReportProertiesTheSame: isParameterSame1, reportParams: parameterXml1, reportDatasetCheckSumXml: dataCheckSum1, insideReportUserCustomizations: null, outsideInteropCellCustomization: null, outsideInteropRowCustomization: null);

                                 });
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the sheet that holds the refreshed report; without the temporary xlsx file it
        /// returns the source sheet unchanged. Otherwise it opens the temporary workbook hidden and
        /// takes its output sheet by the name stored in resources. The registry value
        /// ReverseRefresh, true by default, chooses between copying the new data into the existing
        /// sheet and swapping in a copy of the new sheet. The temporary workbook is always closed
        /// and its file deleted.
        /// </summary>
        private Worksheet CopyWorkSheet(bool isTbWorkpaper, string tempWorkbookPath, string tempWorkSheetName, Worksheet sourceWorksheet, Common.ReportCounts oldReportCounts, Common.ReportCounts newReportCounts)
        {
            try
            {
                if (!File.Exists(tempWorkbookPath))
                {
                    return sourceWorksheet;
                }

                Workbook newTempWorkbook = null;

                try
                {
                    // Opening through the same Excel instance adds the workbook to its Workbooks
                    // collection; hiding its first window keeps it out of view while the copy
                    // runs.
                    newTempWorkbook = m_Application.Workbooks.Open(tempWorkbookPath);
                    newTempWorkbook.Windows[1].Visible = false;
                    // The sheet name comes from the ExcelReportOutputSheetName resource. A
                    // workbook without that sheet makes this lookup throw, and the finally block
                    // still closes the workbook and deletes the file.
                    Worksheet newTempWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)newTempWorkbook.Sheets[tempWorkSheetName];
                    // In this branch the source sheet keeps its identity. A data copier maps
                    // report locations between the two presentations and writes the new data into
                    // the source, and the source itself is returned.
                    if (RegistryHelper.GetBoolSafely(strKeyName: RegKeys.HKCU_WM, strValueName: "ReverseRefresh", bDefaultValue: true))
                    {
                        ExcelReportPresentation sourceReportPresentation = new ExcelReportPresentation(newTempWorksheet);
                        ExcelReportPresentation destReportPresentation = new ExcelReportPresentation(sourceWorksheet);
                        var newPresentationCopier = new ExcelReportPresentationCopier(sourceReportPresentation, destReportPresentation);
                        var newReportDataLocations = new ReportDataLocations(sourceReportPresentation, destReportPresentation);
                        var reportDataCopier = new ReportDataCopier(sourceReportPresentation, destReportPresentation, newPresentationCopier, newReportDataLocations);
                        reportDataCopier.CopyReportData();

                        return sourceWorksheet;
                    }
                    else
                    {
                        // The name, index and workbook are captured before any renaming so that a
                        // rollback can restore them.
                        var sourceSheetName = sourceWorksheet.Name;
                        var sourceSheetIndex = sourceWorksheet.Index;
                        var sourceWorkBook = sourceWorksheet.Application.ActiveWorkbook;

                        Worksheet destinationWorksheet = null;

                        try
                        {
                            //Rename the source sheet so we can name the destination sheet using its original name
                            sourceWorksheet.Name = ExcelWorkBookBlItem.RefreshTrashSheetName;

                            //Give the new sheet the original name of the source sheet
                            newTempWorksheet.Name = sourceSheetName;

                            //Copy the new sheet into the workbook we are refreshing, before the source sheet
                            newTempWorksheet.Copy(Before: sourceWorksheet);

                            //Make the source sheet not visible
                            sourceWorksheet.Visible = XlSheetVisibility.xlSheetVeryHidden;

                            //Put a reference on the destination sheet for the return value of the function
                            destinationWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)sourceWorkBook.Sheets[sourceSheetName];

                            // User customizations are carried from the old sheet to the new one,
                            // using the old and new row counts, only for workpapers that are not
                            // trial balances.
                            if (!isTbWorkpaper)
                            {
                                UserCustomizationCopier customizationCopier = new UserCustomizationCopier();
                                customizationCopier.CopyUserCustomizations(sourceWorksheet, destinationWorksheet, oldReportCounts, newReportCounts);
                            }

                            //Fix all cell references whether they are hyperlinks or formulas
                            FixLinkReferences(sheetName: sourceSheetName);

                            return destinationWorksheet;
                        }
                        catch (Exception e)
                        {
                            // Any failure during the swap is traced, undone by
                            // RollbackWorksheetCopy and then rethrown.
                            GaldalinTrace.WriteException(e);
                            this.RollbackWorksheetCopy(sourceWorksheet: sourceWorksheet, destinationWorksheet: destinationWorksheet, sourceWorksheetName: sourceSheetName, sourceWorkbook: sourceWorkBook, sourceWorksheetIndex: sourceSheetIndex);
                            throw;
                        }
                    }
                }
                finally
                {
                    // The temporary workbook is closed without saving before its file is deleted,
                    // because Excel keeps the file of an open workbook in use.
                    if (newTempWorkbook != null)
                    {
                        newTempWorkbook.Close(false);
                    }

                    //Delete Temp file
                    File.Delete(tempWorkbookPath);
                }

            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Undoes a partial swap. The copy, if any, is renamed "deleteNow" to free the original
        /// name, the source takes that name back, and the copy becomes the very hidden RefreshTrash
        /// sheet for DeleteTrashSheet to remove later. The source is then shown, activated and
        /// moved back to its index, and formulas are repointed. Failures here are only traced, so
        /// the original exception still reaches the caller.
        /// </summary>
        private void RollbackWorksheetCopy(
            Excel.Worksheet sourceWorksheet
            , Excel.Worksheet destinationWorksheet
            , string sourceWorksheetName
            , Excel.Workbook sourceWorkbook
            , int sourceWorksheetIndex)
        {
            try
            {
                //Rename the destination sheet so the source sheet can take its name back
                if (destinationWorksheet != null)
                {
                    // Two sheets cannot share a name, and the copy holds the original name, so it
                    // is moved aside first.
                    destinationWorksheet.Name = "deleteNow";
                }

                sourceWorksheet.Name = sourceWorksheetName;
                if (destinationWorksheet != null)
                {
                    destinationWorksheet.Name = RefreshTrashSheetName;
                    destinationWorksheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                }

                sourceWorksheet.Visible = XlSheetVisibility.xlSheetVisible;
                sourceWorksheet.Activate();

                //Put the source sheet back to its original position
                var givenBefore = (Microsoft.Office.Interop.Excel.Worksheet)sourceWorkbook.Sheets[sourceWorksheetIndex];

                // The copy was inserted before the source, so when a copy exists it is the sheet
                // now at the source's old index. Moving the source before it restores the original
                // order.
                sourceWorksheet.Move(Before: givenBefore);

                //Retarget the links back to the souce sheet
                FixLinkReferences(sourceWorksheetName);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Fixes the link references in the active workbook with the specified
        /// with the specified sheet name
        /// </summary>
        private void FixLinkReferences(string sheetName)
        {
            // Visits every sheet of the captured workbook and, in cells that hold formulas,
            // replaces each occurrence of "RefreshTrash" with the given name in single quotes. For
            // example, "=RefreshTrash!B4*2" becomes "='Trial Balance'!B4*2".
            try
            {
                foreach (var checkWorkSheet in m_ActiveWorkBook.Sheets)
                {
                    //Bugzid:31556 FIX - Loop only through cells having formula.
                    Excel.Range cells = ((Excel.Worksheet)checkWorkSheet).Cells.GetSpecialCellsSafely(XlCellType.xlCellTypeFormulas);
                    if (cells != null)
                    {
                        //Bugzid:31556 FIX - Loop only through cells having formula.
                        foreach (Excel.Range ignore in cells)
                        {
                            if (ignore.Formula.Contains(ExcelWorkBookBlItem.RefreshTrashSheetName))
                            {
                                ignore.Formula = ignore.Formula.Replace(ExcelWorkBookBlItem.RefreshTrashSheetName, "'" + sheetName + "'");

                            }
                        }
                    }
                }
                return;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Destroys the Temp Sheet created for refresh operations
        /// </summary>
        public void DeleteTrashSheet()
        {
            // Removes the sheet named RefreshTrash, compared case-insensitively, when it exists,
            // setting it to normally hidden before Delete. The callers in this class run it inside
            // a DisplayAlerts-off scope, where Excel's delete confirmation does not appear.
            try
            {
                var sheet = m_Application.ActiveWorkbook.Sheets.Cast<Excel._Worksheet>().Any(c => c.Name.Equals(ExcelWorkBookBlItem.RefreshTrashSheetName, StringComparison.OrdinalIgnoreCase));
                if (sheet)
                {
                    Excel.Worksheet sheetInstance = (Microsoft.Office.Interop.Excel.Worksheet)m_Application.ActiveWorkbook.Sheets[ExcelWorkBookBlItem.RefreshTrashSheetName];
                    sheetInstance.Visible = XlSheetVisibility.xlSheetHidden;
                    sheetInstance.Delete();

                }
            }

            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Walks the cells whose formula contains "=" with Find and FindNext until the search wraps
        /// back to the first address found, and assigns each formula to itself, which makes Excel
        /// enter it again. Errors are written to the trace and not rethrown.
        /// </summary>
        private void EvaluateFunctions(Microsoft.Office.Interop.Excel.Worksheet worksheet, int headerRowCount)
        {
            try
            {
                Excel.Range cellWithFormula = worksheet.Cells.Find("=",
                                  Type.Missing,
                                  Excel.XlFindLookIn.xlFormulas,
                                  Excel.XlLookAt.xlPart,
                                  Excel.XlSearchOrder.xlByRows,
                                  Excel.XlSearchDirection.xlNext,
                                  false,
                                  false,
                                  false);

                if (cellWithFormula != null)
                {
                    // Select requires the sheet to be the active sheet in Excel.
                    cellWithFormula.Select();
                    string firstAddress = cellWithFormula.get_Address(ReferenceStyle: Excel.XlReferenceStyle.xlA1);

                    do
                    {
                        if (cellWithFormula.HasFormula)
                        {
                            string mid = string.Empty;
                            mid = cellWithFormula.Formula;
                            cellWithFormula.Formula = mid;
                        }
                        cellWithFormula = worksheet.Cells.FindNext(cellWithFormula);
                    } while (!cellWithFormula.get_Address(ReferenceStyle: Excel.XlReferenceStyle.xlA1).IsStringEqual(firstAddress));
                }

            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteLine("Error in Evaluate Functions : " + exp);
            }
        }

        #endregion
    }
}

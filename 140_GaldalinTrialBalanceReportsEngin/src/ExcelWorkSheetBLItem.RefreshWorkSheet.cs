namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using Galdalin.TrialBalance.Reports.Engine;
    using Galdalin.TrialBalance.Reports.UI;
    using MessageBox = System.Windows.Forms.MessageBox;
    using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
    using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
    using Galdalin.TrialBalance.Reports.CommonLibrary;
    using System.Diagnostics.Eventing.Reader;
    using Galdalin.TrialBalance.Reports.Engine.Data;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// This is the object model for the data of each worksheet on the excel workbook
    /// Each instance holds some info. on current state of worksheet, used internally in the ReportEngine
    /// </summary>
    public partial class ExcelWorkSheetBLItem
    {
        #region Methods

        /// <summary>
        /// Main entry point for refresh
        /// This method is called to refresh a work sheets
        /// </summary>
        /// <param name="workSheet">Work sheet which is to be refresh/rebuild</param>
        /// <param name="reportDefinitionXML">ReDefinition of work sheet</param>
        /// <param name="instanceOutPutXML">Instance xml contain output of work sheet</param>
        /// <param name="newReportParams">New report parameter value</param>
        /// <param name="oldReportParams">Old report parameter value</param>
        public void RefreshWorkSheet(Worksheet workSheet, XElement instanceOutPutXML, string reportDefinitionXML, XElement newReportParams, XElement oldReportParams)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // The two fund summary sheets are matched by exact name through IsStringEqual.
                    // Renaming either sheet in the workbook turns off all of the
                    // workpaper-specific handling below.
                    if ( workSheet.Name.IsStringEqual("Fund Sub-Group Summary") || workSheet.Name.IsStringEqual("Fund Group Summary"))
                    {
                        m_IsTbWorkpaper = true;
                        // This column width applies only to the fund summary sheets. It is set
                        // here, before the rebuild, so that it is in place when ApplyDelta lays
                        // out the columns.
                        TBFundSheetDefaultColWidth = 19.29;
                    }
                    ProgressBar = new ProgressBarManager();
                    // This is the share of the progress bar given to the refresh. ApplyDelta
                    // reports half of it (0.5) once the differences have been found.
                    m_ProgressPercentRange = 60;
                    m_WorkSheet = workSheet;
                    m_reportDefinitionXML = reportDefinitionXML;
                    InstanceXML = instanceOutPutXML;

                    // Protection is lifted before any change, because the rebuild writes to cells
                    // that are locked once the sheet is protected. If unprotecting fails, the
                    // error is only traced, so the refresh goes on and may fail on the first write
                    // to a locked cell.
                    UnprotectWorksheet(m_WorkSheet);

                    // ApplyDelta rebuilds the sheet only when the generator reports a change, so
                    // freeze panes and protection below are applied again even when nothing was
                    // rebuilt.
                    ApplyDelta(m_reportDefinitionXML, newReportParams, oldReportParams, InstanceXML);                    
                    SetFreezePanes(workSheet);

                    // Workpaper sheets keep their cells locked and their print settings unchanged.
                    // Only other sheets get spare rows and columns unlocked and the
                    // black-and-white option applied.
                    if (!m_IsTbWorkpaper)
                    {
                        // If the customer selected the print as black and white check box, apply it here
                        SetExtraColumnStyle();
                        // This needs a commonSettings element in the new parameters; if it is
                        // absent, Element returns null and the chained call throws. Setting
                        // elements without a name attribute are skipped instead of throwing.
                        XElement printAsBlackAndWhiteSetting = newReportParams.Element("commonSettings")
                            .Elements("setting")
                            .Where(pre => pre.Attribute("name") != null &&
                                pre.Attribute("name").Value.IsStringEqual("PrintAsBlackAndWhite")
                            )
                            .FirstOrDefault();
                        if (printAsBlackAndWhiteSetting != null && printAsBlackAndWhiteSetting.Attribute("value") != null)
                        {
                            // A value that cannot be read as a bool falls back to false. When the
                            // setting is absent, the sheet's existing BlackAndWhite value is left
                            // as it is.
                            m_WorkSheet.PageSetup.BlackAndWhite =
                                printAsBlackAndWhiteSetting.Attribute("value").Value.GetBoolSafely(false);
                        }
                    }
                    ProgressBar.UnloadBar();
                    // Protection is re-applied only after every change above, so that the later
                    // writes are not blocked.
                    ProtectWorksheet(m_WorkSheet);
                    // The selection jumps to G13 only on a single-sheet refresh, so a refresh of
                    // all sheets does not keep moving the view.
                    if(m_IsTbWorkpaper && !RefreshAll)
                    {
                        Range defaultCell = ActiveWorkSheet.Range["G13", "G13"];
                        m_Application.Goto(defaultCell, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The exception is rethrown after tracing. The sheet then stays unprotected,
                // because ProtectWorksheet is never reached.
                throw;
            }
        }


        /// <summary>
        /// Set or lock the freeze panes option for current workSheet
        /// </summary>
        /// <param name="workSheet">Work sheet to lock or unlock freeze panes option</param>
        public void SetFreezePanes(Worksheet workSheet)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // Freeze panes act on the active window, so they are skipped during a refresh
                    // of all sheets and applied only when this sheet is the one on screen.
                    if (!m_RefreshAll)
                    {
                        Window activeApplicationWindow = m_Application.ActiveWindow;
                        if (activeApplicationWindow.ActiveSheet.Name == workSheet.Name)
                        {
                            var lastRowIndex = GetLastRowIndex(ActiveWorkSheet);
                            // The anchor is two rows above the row found for "Col_Metadata_row_2".
                            // Freezing at anchor + 5 in column G keeps the header block and
                            // columns A to F fixed while scrolling. For example, a metadata row of
                            // 10 gives an anchor of 8, and the freeze is set at G13.
                            var anchorRowIndex = GetRowRange(ActiveWorkSheet, "Col_Metadata_row_2", lastRowIndex).Row - 2;
                            ((Range) workSheet.Cells[anchorRowIndex + 5, "G"]).Select();
                            m_Application.ActiveWindow.FreezePanes = true; 
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteLine("Setting the freeze panes failed. " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Unlock the current WorkSheet
        /// </summary>
        /// <param name="workSheet"></param>
        public void UnprotectWorksheet(Worksheet workSheet)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // A failure here is swallowed on purpose: it is traced and the refresh
                        // goes on. This covers a sheet that is already unprotected or has a
                        // different password.
                        workSheet.Unprotect("<worksheet-password>");
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteLine("Unprotect worksheet failed : " + workSheet.Name + "\n" + ex.ToString());
                    }
                }
            }
            catch (System.Exception ex)
            { 
                throw;
            }
        }

        /// <summary>
        /// Protect the worksheet
        /// </summary>
        /// <param name="workSheet">worksheet to protect</param>
        public void ProtectWorksheet(Worksheet workSheet)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Outlining is enabled before protecting so that users can still expand
                        // and collapse grouped rows. Excel only allows this on a protected sheet
                        // when the protection is user-interface-only.
                        workSheet.EnableOutlining = true;
                        // An already protected sheet is left alone, so it keeps its existing
                        // options. UserInterfaceOnly lets code still write to the cells, but Excel
                        // does not save that flag, so protection has to be applied again in each
                        // session.
                        if (!workSheet.ProtectContents)
                            workSheet.Protect("<worksheet-password>", DrawingObjects: false, UserInterfaceOnly: true, AllowFormattingCells: true,
                                              AllowFormattingColumns: true, AllowFormattingRows: true, AllowInsertingHyperlinks: true);
                        return;
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteLine("Protect worksheet failed : " + workSheet.Name + "\n" + ex.ToString());
                        throw;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the column style.
        /// </summary>
        public void SetExtraColumnStyle()
        {
            try
            {
                using (new FunctionTimer())
                {
                    var lastRowIndex = GetReportLastRowIndex(ActiveWorkSheet);
                    int lastColumnIndex = GetColumnsInWorkSheet(lastRowIndex);

                    // for unprotecting additional column
                    lastColumnIndex = lastColumnIndex + 1;
                    int MaxAdditionalColumns = 50;
                    int NumberOfRows = 100;

                    Range rangeStart = ActiveWorkSheet.Cells[1, lastColumnIndex];
                    // This unlocks 50 columns from row 1 down to the last report row. For example,
                    // with 12 report columns the unlocked range runs from column 13 to column 62.
                    Range rangeEnd = ActiveWorkSheet.Cells[lastRowIndex, lastColumnIndex + (MaxAdditionalColumns - 1)];
                    ActiveWorkSheet.Range[rangeStart, rangeEnd].Locked = false;

                    // for extra rows
                    rangeStart = ActiveWorkSheet.Cells[lastRowIndex, 5];
                    // This covers 100 rows from the last report row, across the same right edge as
                    // the extra columns above.
                    rangeEnd = ActiveWorkSheet.Cells[lastRowIndex + (NumberOfRows - 1), lastColumnIndex + (MaxAdditionalColumns - 1)];
                    ActiveWorkSheet.Range[rangeStart, rangeEnd].Locked = false;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteLine("Assigning style for additional rows & columns failed : " + ex.ToString() );
                throw;
            }
        }

        /// <summary>
        /// This method is used to clean up all global instances of all objects
        /// </summary>
        public void CleanUp()
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // This clears all state, including the Excel application, the workbook,
                        // the data source and the path. LoadData must run again before this item
                        // can be refreshed.
                        m_reportDefinitionXML = null;
                        InstanceXML = null;
                        if (m_ExcelRowRanges != null)
                        {
                            m_ExcelRowRanges.Clear();
                            m_ExcelRowRanges = null;
                        }
                        m_LastVisitedRowIndex = 0;
                        m_GenerateDelta = null;
                        m_DataSource = null;
                        m_ColElements = null;
                        m_colHeaderRange = null;
                        if (m_mapColHeaderPosition != null)
                        {
                            m_mapColHeaderPosition.Clear();
                            m_mapColHeaderPosition = null;
                        }
                        if (m_mapColHeaderTagPosition != null)
                        {
                            m_mapColHeaderTagPosition.Clear();
                            m_mapColHeaderTagPosition = null;
                        }
                        localDBPath = null;
                        m_Application = null;
                        m_ActiveWorkBook = null;
                        missing = null;
                        m_FullPath = null;
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }  
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to clean up only the work sheet object.
        /// </summary>
        public void CleanUpWorksheet()
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Unlike CleanUp, this keeps InstanceXML, the application, the workbook
                        // and the data source, so the item can refresh another sheet. Failures
                        // here are only traced, not rethrown.
                        m_reportDefinitionXML = null;
                        if (m_ExcelRowRanges != null)
                        {
                            m_ExcelRowRanges.Clear();
                            m_ExcelRowRanges = null;
                        }
                        m_LastVisitedRowIndex = 0;
                        m_GenerateDelta = null;
                        m_ColElements = null;
                        m_colHeaderRange = null;
                        if (m_mapColHeaderPosition != null)
                        {
                            m_mapColHeaderPosition.Clear();
                            m_mapColHeaderPosition = null;
                        }
                        if (m_mapColHeaderTagPosition != null)
                        {
                            m_mapColHeaderTagPosition.Clear();
                            m_mapColHeaderTagPosition = null;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ;
            }
        }

        /// <summary>
        /// Load all xml data in global variables
        /// </summary>
        /// <param name="fullPath">path for .config files in full path</param>
        private void LoadData(Application application, string fullPath, IGenerateDelta generateDelta, IDataSource dataSource)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // The maps are recreated empty on each load, so cached ranges from an earlier
                    // sheet cannot leak into this one.
                    m_ExcelRowRanges = new Dictionary<string, Range>();
                    m_mapColHeaderPosition = new Dictionary<string, Range>();
                    m_mapColHeaderTagPosition = new Dictionary<string, string>();
                    m_Application = application;
                    m_ActiveWorkBook = m_Application.ActiveWorkbook;
                    m_FullPath = fullPath;
                    m_GenerateDelta = generateDelta;
                    m_DataSource = dataSource;

                    // When no delta generator or data source is supplied, the default
                    // implementations are used, so both fields are never null after loading.
                    if (m_GenerateDelta == null)
                    {
                        m_GenerateDelta = new Delta.GenerateDelta();
                    }

                    if(m_DataSource == null)
                    {
                        m_DataSource = new ReportEngineData();
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Register our events for event managing
        /// </summary>
        private void RegisterEvents()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// UnRegister our events from evnet managing
        /// </summary>
        private void UnRegisterEvents()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Event fire when sheet is activated
        /// </summary>
        /// <param name="Sh">Active sheet param</param>
        private void ThisWorkbook_SheetActivate(object Sh)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Refresh/Delta
        /// <summary>
        /// This function does the comparision between 
        /// the old stored initial params (if any ... old params could be blank)
        /// and the new report parameters selected by the user
        /// It basically finds out what changes have happened between old and new parameters
        /// and refreshes the worksheet when changes have occurred.
        /// A delta xml with details of all the changes is also generated
        /// </summary>
        /// <param name="reportDefinitionXML">ReDefinition of work sheet</param>
        /// <param name="newReportParams">New report parameter value</param>
        /// <param name="oldReportParams">Old report parameter value</param>
        /// <param name="oldInstanceXML">Old instance xml coitain output of work sheet</param>
        private void ApplyDelta(string reportDefinitionXML, XElement newReportParams, XElement oldReportParams, XElement oldInstanceXML)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // Nothing is refreshed when the definition is empty, when the new parameters
                    // are null, or when there is no earlier instance XML. In those cases
                    // HasChanged stays as it was.
                    if(!string.IsNullOrEmpty(reportDefinitionXML))
                    {
                        if (newReportParams != null && oldInstanceXML != null)
                        {
                            IReportEngine reportEngine = new ReportEngine();

                            string rptDefName = string.Empty;
                            // This throws if any parameter element has no name attribute, and also
                            // if the matching parameter has no value attribute. The name is
                            // trimmed and upper-cased before it is used.
                            var param = newReportParams.Descendants("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("rptdefnname"));
                            rptDefName = param != null ? param.Attribute("value").Value.Trim().ToUpper() : string.Empty;

                            if(!string.IsNullOrEmpty(rptDefName))
                            {
                                // The data source is reset before the comparison and again after
                                // it, so the parameters of one sheet never carry over into the
                                // next.
                                m_DataSource.Reset();
                                m_DataSource.SetReportParameters(newReportParams);
                                GaldalinTrace.WriteLine("**************** Compare Paremeter and Dataset; Load dataset; Report Instance XML; Delta XML operation");
                                m_GenerateDelta.FindDifferences(rptDefName, reportDefinitionXML, newReportParams, oldReportParams, oldInstanceXML, reportEngine, m_DataSource);
                                ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(0.5, m_ProgressPercentRange));
                                
                                // The delta is read before reportEngine.Reset. The output XML is
                                // read from the engine only after that reset, so
                                // GetReportOutputXML must still return the generated output at
                                // that point.
                                XElement deltaXmlParamValue = m_GenerateDelta.GetDeltaXML();

                                m_DataSource.Reset();
                                reportEngine.Reset();
                                
                                if(m_GenerateDelta.HasChangeOccurred())
                                {
                                    HasChanged = true;
                                    RefreshWorksheet(reportEngine.GetReportOutputXML(), newReportParams, deltaXmlParamValue);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This function refreshes the worksheet instance XML, frozen column value and configuration nodes with
        /// latest set of values.
        /// </summary>
        /// <param name="xmlCurOutput">New InstanceXML value instance xml coitain output of work sheet</param>
        /// <param name="xmlReportParam">report parameters</param>
        /// <param name="deltaXML">Delta value instance xml coitain output of work sheet</param>
        private void RefreshWorksheet(XElement xmlCurOutput, XElement xmlReportParam, XElement deltaXML)
        {
            try
            {
                using (new FunctionTimer())
                {
                    if (m_ActiveWorkBook != null)
                    {
                        //Ensures the group summation row appears at top for collapsed rows
                        m_WorkSheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;

                        //first determine if I should be executing my body or not
                        if (deltaXML != null)
                        {
                            if (m_WorkSheet != null)
                            {
                                // A null output only shows a message; Reset and RefreshSheet still
                                // run with null afterwards.
                                if (xmlCurOutput == null)
                                    MessageBox.Show("Output XML NULL", "Workpaper Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                //first re-initialize all the excel objects/ the object model
                                Reset(xmlCurOutput);
                                RefreshSheet(m_WorkSheet, xmlCurOutput, xmlReportParam, deltaXML);
                                // InstanceXML is replaced only after RefreshSheet succeeds. If the
                                // rebuild throws, the previous output is kept, and it is what the
                                // next delta is compared against.
                                InstanceXML = xmlCurOutput;
                            }
                            else
                            {
                                MessageBox.Show("Work sheet in NULL", "Workpaper Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Active workbook is NULL", "Workpaper Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ;
            }
        }
        #endregion
    }
}

/*
 * Builds report workbooks and files them into a binder on behalf of callers, which may live in
 * another application domain. The dialog-driven entry points collect report parameters and pass
 * each one to the private CreateReport overloads. Those overloads render an .xlsx file in the temp
 * folder through the workpaper manager. InsertReportInWM then registers the file with WMManager
 * and moves it to the path that call returns. Style template bytes and definitions XML are loaded
 * from resources on first need, shared by every build method, and cleared by Reset. The last
 * parameter list and definition name are kept so that a SQL timeout retry can rebuild without
 * showing the dialog again.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.ExcelWorkpaperManager;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.TrialBalance.Reports.UI;
using Galdalin.TrialBalance.Reports.UI.Tabs;

namespace Galdalin.TrialBalance.Reports.Integration
{
    /// <summary>
    /// Summary description for ReportIntegration.
    /// </summary>
    [Serializable]
    public class ReportIntegration : MarshalByRefObject
    {
        #region Private Fields

        /// <summary>
        /// When true, the next CreateJEReport call skips the dialog and rebuilds from the saved
        /// reportParamList and reportDefinitionName; it is set only by the Yes answer to the
        /// timeout prompt.
        /// </summary>
        private bool _JE_Retry;
        /// <summary>
        /// Same retry switch as _JE_Retry, but read and set by the public CreateReport; the two
        /// flags are separate while the saved parameters below are shared by both methods.
        /// </summary>
        private bool _TB_Retry;
        #endregion

        #region Private Fields

        /// <summary>
        /// Caption used on every error message box in this class.
        /// </summary>
        private const string ApplicationTitle = "Ledgerworks Studio";
        /// <summary>
        /// Definitions XML cached from resources; filled lazily by the build methods, reloaded
        /// unconditionally by CreateTempWorkpaper, and nulled by Reset.
        /// </summary>
        private string m_ReportDefinationsXML;
        /// <summary>
        /// Style template bytes cached from resources on first use, so later builds skip the
        /// resource read until Reset clears it.
        /// </summary>
        private byte[] m_ReportStyle;
        /// <summary>
        /// Definition name chosen in the last accepted dialog, kept for a retry after a timeout;
        /// CreateJEReport and CreateReport both overwrite it.
        /// </summary>
        private string reportDefinitionName = string.Empty;
        /// <summary>
        /// Parameter elements from the last accepted dialog, one report build per element; shared
        /// by the JE and TB paths, so a later dialog replaces what an earlier one stored.
        /// </summary>
        private List<XElement> reportParamList;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Adds the new fund page in TB view.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="lfrGuid">The LFR GUID.</param>
        /// <param name="tbwpGuid">The TBWP GUID.</param>
        /// <param name="defaultGroupinglistIntID">The default grouping list.</param>
        /// <param name="viewIntID">The view id.</param>
        public void AddFundPageInTBView(string filePath, string binderGuid, string lfrGuid, string tbwpGuid,
            int defaultGroupinglistIntID, short viewIntID)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    // Unlike the other entry points, this adds a sheet to an existing workpaper at
                    // filePath instead of creating and filing a new file.
                    var tbView = new TBViewInfo();
                    tbView.SetParameters(binderGuid, lfrGuid, tbwpGuid, defaultGroupinglistIntID, viewIntID);
                    // The dictionary goes straight to InsertPageInWorkpaper; passing null
                    // definitions and style there makes it use the cached resource defaults.
                    var xElements = tbView.GetReportParamsCreate(true);
                    InsertPageInWorkpaper(filePath, xElements, null, null);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Errors are logged and shown here, not rethrown, even though
                    // InsertPageInWorkpaper itself rethrows.
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Creates the TB view.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="lfrGuid">The LFR GUID.</param>
        /// <param name="wpGuid">The workpaper GUID.</param>
        /// <param name="defaultGroupinglistIntID">The default grouping list.</param>
        /// <param name="viewIntID">The view id.</param>
        public void CreateTBView(string binderGuid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID,
            short viewIntID)
        {
            using (new FunctionTimer(wpGuid))
            {
                // No try block here, so any exception from the dictionary CreateReport overload,
                // which logs and rethrows, reaches the caller; the filed path it returns is
                // discarded.
                var tbView = new TBViewInfo();
                tbView.SetParameters(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID, viewIntID);
                var xElements = tbView.GetReportParamsCreate(false);
                CreateReport(xElements, (string) null, null);
            }
        }

        /// <summary>
        /// Creates the J report.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="lfrGuid">The LFR GUID.</param>
        /// <param name="wpGuid">The workpaper GUID.</param>
        /// <param name="defaultGroupinglistIntID">The default grouping list.</param>
        /// <param name="viewIntID">The view id.</param>
        public string CreateJEReport(string binderGuid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID,
            short viewIntID)
        {
            // result only turns true when a non-empty filed path came back, and it gates the
            // success message and closing the dialog.
            var result = false;
            var jeReportObj = new JEReportMain();
            var fileFullName = string.Empty;
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    // Set parameters
                    jeReportObj.SetParameters(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID);
                    // call this method only first time , in case of  Retry , need to call CreateReport only
                    if (!_JE_Retry)
                    {
                        // A dialog closed with anything other than OK skips all building, so the
                        // method returns an empty string without a message.
                        if (jeReportObj.ShowDialog() == DialogResult.OK)
                        {
                            // Stored in fields rather than locals so that the retry path, reached
                            // through a recursive call after a timeout, can rebuild without the
                            // dialog.
                            reportParamList = jeReportObj.GetReportParamsCreate();
                            // Get the report defintion name
                            reportDefinitionName = jeReportObj.GetReportDefinitionName();
                            // Call the CreateReport function
                            foreach (XElement reportParam in reportParamList)
                            {
                                // Each element produces its own workbook, and each result
                                // overwrites fileFullName, so only the last element decides
                                // success. For example, with three elements whose filings return a
                                // path, a path and an empty string, no success message appears and
                                // an empty string is returned.
                                fileFullName = CreateReport(reportDefinitionName, reportParam.ToString(),
                                    string.Empty, null);
                            }

                            // InsertReportInWM returns an empty string when filing fails, so an
                            // empty path here means the last report was not filed; an empty
                            // parameter list also leaves it empty.
                            if (!fileFullName.Equals(""))
                            {
                                result = true;
                            }
                            if (result)
                            {
                                MessageBox.Show("The report was successfully created.",
                                    "Report Creation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                jeReportObj.Close();
                            }
                        }
                    }
                    else
                    {
                        // Cleared before rebuilding so that the next independent call shows the
                        // dialog again; if this retry times out too, the prompt can set it once
                        // more.
                        _JE_Retry = false;
                        // Rebuilds from the parameters saved by the earlier dialog; the new
                        // jeReportObj created in this call is never shown.
                        foreach (XElement reportParam in reportParamList)
                        {
                            fileFullName = CreateReport(reportDefinitionName, reportParam.ToString(), string.Empty,
                                null);
                        }

                        if (!fileFullName.Equals(""))
                        {
                            result = true;
                        }
                        if (result)
                        {
                            MessageBox.Show("The report was successfully created.",
                                "Report Creation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            jeReportObj.Close();
                        }
                    }
                    
                    

                }
                catch (SqlException sqlex)
                {
                    GaldalinTrace.WriteException(sqlex);

                    // In SqlClient, error number -2 is a client timeout; only that case offers the
                    // prompt, while other SQL errors go straight to the rethrow below.
                    if (sqlex.Number == -2)
                    {
                        var retryMsgDlg = new GaldalinMessageBox(ApplicationTitle,
                            ResourceHelper.GetString("MsgSqlTimeOut_TBReport_2"),
                            MessageBoxIcon.Error);
                        retryMsgDlg.AddButton(GaldalinButtonTypes.GaldalinYes);
                        retryMsgDlg.AddButton(GaldalinButtonTypes.GaldalinNo);
                        retryMsgDlg.AddButton(GaldalinButtonTypes.GaldalinCancel);

                        // Yes retries with the saved parameters; No reruns the whole method from
                        // the dialog; Cancel falls through to the rethrow.
                        switch (retryMsgDlg.ShowGALDALINDialog())
                        {
                            case GaldalinButtonTypes.GaldalinYes:
                                _JE_Retry = true;
                                retryMsgDlg.Close();
                                // The recursive call's result is returned directly, so the throw
                                // below is skipped; a further timeout in it opens a new prompt in
                                // that call.
                                return CreateJEReport(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID, viewIntID);

                            case GaldalinButtonTypes.GaldalinNo:
                                _JE_Retry = false;
                                retryMsgDlg.Close();
                                return CreateJEReport(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID, viewIntID);

                            case GaldalinButtonTypes.GaldalinCancel:
                                retryMsgDlg.Close();
                                break;
                        }
                    }

                    // The original timeout is rethrown when the prompt is cancelled, and any other
                    // SQL error is rethrown as well.
                    throw;
                }
                catch (Exception ex)
                {
                    // Non-SQL failures are logged and rethrown without any prompt or message box.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

            // Either the filed path of the last built report or an empty string when the dialog
            // was cancelled or filing failed.
            return fileFullName;
        }


        /// <summary>
        /// Creates the report.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="lfrGuid">The LFR GUID.</param>
        /// <param name="wpGuid">The workpaper GUID.</param>
        /// <param name="defaultGroupinglistIntID">The default grouping list.</param>
        /// <param name="viewIntID">The view id.</param>
        public string CreateReport(string binderGuid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID,
            short viewIntID)
        {
            // Same dialog, retry and success flow as CreateJEReport, but driven by ReportMain and
            // the _TB_Retry flag.
            var result = false;
            var reportObj = new ReportMain();
            var fileFullName = string.Empty;
            using (new FunctionTimer(wpGuid))
            {
                try
                {
                    // Unlike CreateJEReport, the view id is passed on to the dialog's parameters
                    // here.
                    reportObj.SetParameters(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID, viewIntID);
                    // call this method only first time , in case of  Retry , need to call CreateReport only

                    if (!_TB_Retry)
                    {
                        if (reportObj.ShowDialog() == DialogResult.OK)
                        {
                            reportParamList = reportObj.GetReportParamsCreate();

                            reportDefinitionName = reportObj.GetReportDefinitionName();
                            // One workbook per parameter element; as in CreateJEReport only the
                            // last returned path is kept and checked.
                            foreach (XElement reportParam in reportParamList)
                            {
                                fileFullName = CreateReport(reportDefinitionName, reportParam.ToString(),
                                    string.Empty, null);
                            }
                            // An empty path means the last filing failed or nothing was built, so
                            // no success message is shown and the dialog stays open.
                            if (!fileFullName.Equals(""))
                            {
                                result = true;
                            }
                            if (result)
                            {
                                MessageBox.Show("The report was successfully created.",
                                    "Report Creation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                reportObj.Close();
                            }
                        }
                    }
                    else
                    {
                        // Cleared first so the following fresh call goes back through the dialog
                        // rather than reusing the saved list.
                        _TB_Retry = false;
                        foreach (XElement reportParam in reportParamList)
                        {
                            fileFullName = CreateReport(reportDefinitionName, reportParam.ToString(),
                                string.Empty, null);
                        }
                        if (!fileFullName.Equals(""))
                        {
                            result = true;
                        }
                        if (result)
                        {
                            MessageBox.Show("The report was successfully created.",
                                "Report Creation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            reportObj.Close();
                        }
                    }
                    

                }
                catch (SqlException sqlex)
                {
                    GaldalinTrace.WriteException(sqlex);

                    // Only a timeout, SqlClient number -2, gets the retry prompt; exceptions other
                    // than SqlException are not caught in this method at all.
                    if (sqlex.Number == -2)
                    {
                        var retryMsgDlg = new GaldalinMessageBox(ApplicationTitle,
                            ResourceHelper.GetString("MsgSqlTimeOut_TBReport_2"),
                            MessageBoxIcon.Error);
                        retryMsgDlg.AddButton(GaldalinButtonTypes.GaldalinYes);
                        retryMsgDlg.AddButton(GaldalinButtonTypes.GaldalinNo);
                        retryMsgDlg.AddButton(GaldalinButtonTypes.GaldalinCancel);

                        switch (retryMsgDlg.ShowGALDALINDialog())
                        {
                            // Setting _TB_Retry makes the recursive call take the else branch and
                            // reuse reportParamList and reportDefinitionName.
                            case GaldalinButtonTypes.GaldalinYes:
                                _TB_Retry = true;
                                retryMsgDlg.Close();
                                return CreateReport(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID, viewIntID);

                            // No restarts from the dialog, so the user can change the parameters
                            // before another attempt.
                            case GaldalinButtonTypes.GaldalinNo:
                                _TB_Retry = false;
                                retryMsgDlg.Close();
                                return CreateReport(binderGuid, lfrGuid, wpGuid, defaultGroupinglistIntID, viewIntID);

                            case GaldalinButtonTypes.GaldalinCancel:
                                retryMsgDlg.Close();
                                break;
                        }
                    }

                    // The timeout is rethrown when the prompt is cancelled, and any other SQL
                    // error is rethrown as well.
                    throw;
                }
            }
            // The filed path, or empty after a cancelled dialog or a failed filing.
            return fileFullName;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Forwards to the five-argument overload with no data source, which makes that overload
        /// create a ReportEngineData.
        /// </summary>
        private string CreateReport(string reportDefinitionName, string reportParams, string reportDefinitionXML,
            byte[] reportStyle)
        {
            using (new FunctionTimer(reportDefinitionName))
            {
                var fileFullName = string.Empty;

                fileFullName = CreateReport(reportDefinitionName, reportParams, reportDefinitionXML, reportStyle, null);

                return fileFullName;
            }
        }

        /// <summary>
        /// Refreshes the report.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void RefreshReport(string filePath)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    // Refresh and open are delegated; any failure is logged and shown, never
                    // rethrown.
                    ExcelWorkpaperManager.ExcelWorkpaperManager.RefreshAndOpenWorkpaper(filePath);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Builds one workbook under a fresh GUID name in the temp folder, files it with
        /// InsertReportInWM, and returns the filed path or an empty string when filing fails; build
        /// errors are logged and rethrown.
        /// </summary>
        private string CreateReport(string reportDefinitionName, string reportParams, string reportDefinitionXML,
            byte[] reportStyle, IDataSource dataSource)
        {
            using (new FunctionTimer(reportDefinitionName))
            {
                // A new GUID per call keeps concurrent or repeated builds from colliding on the
                // temp file name.
                var fileFullName =
                    Path.Combine(Path.GetTempPath(),
                        Convert.ToString(Guid.NewGuid()) + ".xlsx");
                ProgressBarManager m_ProgressBar = null;
                try
                {
                    // The same progress bar is handed to CreateWorkpaper and InsertReportInWM so
                    // both stages report on one display.
                    m_ProgressBar = new ProgressBarManager();
                    m_ProgressBar.Show();

                    // A caller-supplied style wins; otherwise the cached template is used and read
                    // from resources only the first time.
                    if (reportStyle == null)
                    {
                        if (m_ReportStyle == null)
                        {
                            m_ReportStyle = ResourceHelper.GetStream("Report_Style_Templates");
                        }
                        reportStyle = m_ReportStyle;
                    }
                    // Null and empty definitions are both treated as absent and replaced by the
                    // cached resource XML.
                    if (string.IsNullOrEmpty(reportDefinitionXML))
                    {
                        if (string.IsNullOrEmpty(m_ReportDefinationsXML))
                        {
                            m_ReportDefinationsXML = ResourceHelper.GetString("Report_Definitions");
                        }
                        reportDefinitionXML = m_ReportDefinationsXML;
                    }
                    if (dataSource == null)
                    {
                        dataSource = new ReportEngineData();
                    }

                    // Writes the complete workbook to fileFullName; a SqlException from the data
                    // source propagates out through the outer catch to the public callers' timeout
                    // handling.
                    ExcelWorkpaperManager.ExcelWorkpaperManager.CreateWorkpaper
                        (
                            fileFullName,
                            reportDefinitionName,
                            reportDefinitionXML,
                            reportParams,
                            reportStyle, dataSource, m_ProgressBar
                        );

                    try
                    {
                        // InsertReportInWM catches its own errors and returns an empty string
                        // instead, so the inner catch mainly handles what escapes it.
                        return (InsertReportInWM(fileFullName, reportParams, m_ProgressBar));
                    }
                    catch (Exception ex)
                    {
                        if (m_ProgressBar != null)
                        {
                            m_ProgressBar.UnloadBar();
                        }
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        if (m_ProgressBar != null)
                        {
                            // On the success path the bar has already been unloaded inside
                            // InsertReportInWM; this advances it and unloads it again.
                            m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(1.2, 60));
                            m_ProgressBar.UnloadBar();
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
                    if (m_ProgressBar != null)
                    {
                        // Runs after the inner finally too, so the bar is unloaded once more on
                        // every path once it was created.
                        m_ProgressBar.UnloadBar();
                    }
                }
            }
        }

        /// <summary>
        /// Dictionary variant used by CreateTBView: no progress bar, a default data source, and the
        /// whole dictionary passed to the workpaper manager in one build.
        /// </summary>
        private string CreateReport(Dictionary<string, XElement> reportParams, string reportDefinitionXML,
            byte[] reportStyle)
        {
            using (new FunctionTimer())
            {
                var fileFullName =
                    Path.Combine(Path.GetTempPath(),
                        Convert.ToString(Guid.NewGuid()) + ".xlsx");
                IDataSource dataSource = null;
                var insertReportInWmResult = string.Empty;
                try
                {
                    if (reportStyle == null)
                    {
                        if (m_ReportStyle == null)
                        {
                            m_ReportStyle = ResourceHelper.GetStream("Report_Style_Templates");
                        }
                        reportStyle = m_ReportStyle;
                    }
                    if (string.IsNullOrEmpty(reportDefinitionXML))
                    {
                        if (string.IsNullOrEmpty(m_ReportDefinationsXML))
                        {
                            m_ReportDefinationsXML = ResourceHelper.GetString("Report_Definitions");
                        }
                        reportDefinitionXML = m_ReportDefinationsXML;
                    }
                    // dataSource was just set to null above, so this branch always runs and a
                    // ReportEngineData is always created.
                    if (dataSource == null)
                    {
                        dataSource = new ReportEngineData();
                    }

                    ExcelWorkpaperManager.ExcelWorkpaperManager.CreateWorkpaper
                        (
                            fileFullName,
                            reportDefinitionXML,
                            reportParams,
                            reportStyle, dataSource
                        );

                    // Filing reads its type, BGUID, name, tab and index from the first value in
                    // the dictionary's enumeration order; an empty dictionary makes ElementAt
                    // throw, which is logged and rethrown.
                    insertReportInWmResult = InsertReportInWM(fileFullName,
                        reportParams.Values.ElementAt(0).ToString(), null);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                // Empty when InsertReportInWM could not file the workbook.
                return insertReportInWmResult;
            }
        }

        /// <summary>
        /// Inserts the page in workpaper.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="reportParams">The report params.</param>
        /// <param name="reportDefinitionXML">The report definition XML.</param>
        /// <param name="reportStyle">The report style.</param>
        public void InsertPageInWorkpaper(string filePath, Dictionary<string, XElement> reportParams,
            string reportDefinitionXML, byte[] reportStyle)
        {
            // Adds sheets to an existing file in place, so nothing is created in the temp folder
            // and nothing is filed.
            using (new FunctionTimer(filePath))
            {
                IDataSource dataSource = null;
                try
                {
                    if (reportStyle == null)
                    {
                        if (m_ReportStyle == null)
                        {
                            m_ReportStyle = ResourceHelper.GetStream("Report_Style_Templates");
                        }
                        reportStyle = m_ReportStyle;
                    }
                    if (string.IsNullOrEmpty(reportDefinitionXML))
                    {
                        if (string.IsNullOrEmpty(m_ReportDefinationsXML))
                        {
                            m_ReportDefinationsXML = ResourceHelper.GetString("Report_Definitions");
                        }
                        reportDefinitionXML = m_ReportDefinationsXML;
                    }
                    // Always true here because dataSource starts as null, so a ReportEngineData is
                    // created for each insert.
                    if (dataSource == null)
                    {
                        dataSource = new ReportEngineData();
                    }

                    ExcelWorkpaperManager.ExcelWorkpaperManager.InsertSheetInWorkpaper
                    (
                        filePath,
                        reportDefinitionXML,
                        reportParams,
                        reportStyle, dataSource
                    );
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown so callers such as AddFundPageInTBView decide how the error is
                    // reported.
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the workpaper.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void OpenWorkpaper(string filePath)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    // Failures are logged and shown to the user; the caller gets no exception.
                    ExcelWorkpaperManager.ExcelWorkpaperManager.OpenWorkpaper(filePath);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Sets the CustomXML part in the workpaper from file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void SetCustomXMLPartFromFile(string filePath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Same swallow-and-show pattern as OpenWorkpaper.
                    ExcelWorkpaperManager.ExcelWorkpaperManager.SetCustomXMLPartFromFile(filePath);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Builds a workbook through CreateEmptyWorkpaper and files it like the other builders, but
        /// always with the cached definitions XML, because no definitions parameter exists here.
        /// </summary>
        public string CreateEmptyReport(string reportParams, byte[] reportStyle)
        {
            using (new FunctionTimer())
            {
                // Unique temp name, as in the other builders; it only survives as the return value
                // if filing succeeds.
                var fileFullName =
                    Path.Combine(Path.GetTempPath(),
                        Convert.ToString(Guid.NewGuid()) + ".xlsx");
                IDataSource dataSource = null;
                try
                {
                    if (reportStyle == null)
                    {
                        if (m_ReportStyle == null)
                        {
                            m_ReportStyle = ResourceHelper.GetStream("Report_Style_Templates");
                        }
                        reportStyle = m_ReportStyle;
                    }
                    // The cache is filled even when the style came from the caller, since it is
                    // passed directly to CreateEmptyWorkpaper below.
                    if (string.IsNullOrEmpty(m_ReportDefinationsXML))
                    {
                        m_ReportDefinationsXML = ResourceHelper.GetString("Report_Definitions");
                    }

                    dataSource = new ReportEngineData();

                    ExcelWorkpaperManager.ExcelWorkpaperManager.CreateEmptyWorkpaper
                        (
                            fileFullName,
                            m_ReportDefinationsXML,
                            reportParams,
                            reportStyle, dataSource
                        );

                    // On success the temp path is replaced by the binder path. If filing fails
                    // this becomes empty. An exception thrown earlier also leaves it empty.
                    fileFullName = InsertReportInWM(fileFullName, reportParams, null);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Errors are shown and swallowed, so an empty path tells the caller that
                    // creation failed.
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fileFullName = string.Empty;
                }
                return fileFullName;
            }
        }

        /// <summary>
        /// Reads filing details from the report parameter XML, registers the workbook with
        /// WMManager, then moves the temp file to the path WMManager returns; all errors are logged
        /// and shown, and the return is empty whenever filing or the copy did not finish.
        /// </summary>
        private string InsertReportInWM(string filePath, string reportParams, ProgressBarManager m_ProgressBar = null)
        {
            using (new FunctionTimer(filePath))
            {
                XElement parameter = null;
                var fileFullName = string.Empty;
                var strBGUID = string.Empty;
                // Fallback workpaper name: the current local time in the default string format,
                // used when no wpName parameter exists.
                var strWpName = DateTime.Now.ToString();
                var strDisplayOrder = string.Empty;
                var retryForInserWorkpaper = false;

                // Fallback type, replaced by the root's type attribute just below.
                var wpTypeInLFRFund = WorkpaperTypeInFund.TrialBalanceReportTBWP;
                // Fallback tab identifier used when the parameters carry no tabGuid.
                var tabGuid = "{D0AFCF60-7D0E-11D2-BAA8-0020AF740601}";
                try
                {
                    // The root element must carry a type attribute naming a WorkpaperTypeInFund
                    // member; a missing attribute or an unknown name throws and is handled by the
                    // outer catch, leaving an empty result.
                    var mainXmlTag = XElement.Parse(reportParams);
                    wpTypeInLFRFund =
                        (WorkpaperTypeInFund) Enum.Parse(typeof (WorkpaperTypeInFund),
                            mainXmlTag.Attribute("type").Value);

                    // Searches all descendant parameter elements and takes the first whose name
                    // matches; each lookup below follows the same pattern, and an absent parameter
                    // leaves its default in place.
                    parameter =
                        mainXmlTag.Descendants("parameter")
                            .FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("BGUID"));
                    if (parameter != null)
                    {
                        strBGUID = parameter.Attribute("value").Value;
                    }
                    parameter =
                        mainXmlTag.Descendants("parameter")
                            .FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("wpName"));
                    if (parameter != null)
                    {
                        strWpName = parameter.Attribute("value").Value;
                    }
                    parameter =
                        mainXmlTag.Descendants("parameter")
                            .FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("tabGuid"));
                    if (parameter != null)
                    {
                        tabGuid = parameter.Attribute("value").Value;
                    }
                    parameter =
                        mainXmlTag.Descendants("parameter")
                            .FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("wpIndex"));
                    if (parameter != null)
                    {
                        strDisplayOrder = parameter.Attribute("value").Value;
                    }
                    try
                    {
                        // The returned string is the path where the filed workbook must be placed;
                        // it is not the temp path.
                        fileFullName = WMManager.InsertWorkpaper(filePath, strBGUID, tabGuid, strWpName, strDisplayOrder,
                            wpTypeInLFRFund);
                        // Set only after InsertWorkpaper returns, so the copy below happens only
                        // for a successful filing.
                        retryForInserWorkpaper = true;
                        if (m_ProgressBar != null)
                        {
                            m_ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(1.15, 60));
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        // A failed filing is logged but not shown, and fileFullName stays empty,
                        // which callers read as failure.
                        retryForInserWorkpaper = false;
                    }
                    finally
                    {
                        if (m_ProgressBar != null)
                        {
                            // The bar is unloaded whether or not filing succeeded, before the file
                            // copy starts.
                            m_ProgressBar.UnloadBar();
                        }
                    }
                    if (retryForInserWorkpaper)
                    {
                        var insertedPath = fileFullName;
                        // Cleared before the copy so that, if File.Copy throws, the outer catch
                        // returns an empty path rather than a path with no file behind it.
                        fileFullName = string.Empty;
                        // File.Copy without an overwrite flag throws when the destination already
                        // exists, which also ends in the empty result.
                        File.Copy(filePath, insertedPath);
                        fileFullName = insertedPath;
                        // The temp file is removed only after the copy succeeded; if the delete
                        // fails, the filed path is still returned after the error is shown.
                        File.Delete(filePath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return fileFullName;
            }
        }

        /// <summary>
        /// Determines whether [is report document] [the specified file path].
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        ///   <c>true</c> if [is report document] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsReportDocument(string filePath)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    // The custom property value is converted through its string form, so only text
                    // that Convert.ToBoolean accepts, such as True or False, succeeds.
                    var result =
                        CommonFunctions.GetCustomProperty(filePath, "EnhancedReport", PropertyTypes.Binary);
                    if (result != null)
                    {
                        // Any other text throws a FormatException, which is shown and then treated
                        // as false.
                        return Convert.ToBoolean(result.ToString());
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // A missing property or any error gives false.
                return false;
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Clearing both caches makes the next build reload the style template and
                    // definitions from resources.
                    if (m_ReportStyle != null)
                    {
                        m_ReportStyle = null;
                    }
                    if (m_ReportDefinationsXML != null)
                    {
                        m_ReportDefinationsXML = null;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// Creates a temporary workpaper.
        /// </summary>
        /// <returns></returns>
        public string CreateTempWorkpaper(string wpPath, string rptDefName, bool areReportProertiesTheSame, string reportParams, string reportDatasetCheckSumXml, Dictionary<string, UserCustomizationInterop> insideReportUserCustomizations, Dictionary<int, List<UserCustomizationInterop>> outsideInteropCellCustomization, Dictionary<int, List<UserCustomizationInterop>> outsideInteropRowCustomization)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A null parameter string returns empty before the definitions cache is
                    // touched.
                    if (reportParams == null)
                    {
                        return string.Empty;
                    }
                    // Reloaded on every call, overwriting the cache that the other build methods
                    // share.
                    m_ReportDefinationsXML = ResourceHelper.GetString("Report_Definitions");
                    XElement oldDataSetCRCsums = null;
                    // Checksum XML is optional; without it a null element is passed on, while
                    // malformed XML here or in reportParams throws, is logged and rethrown.
                    if (reportDatasetCheckSumXml != null)
                    {
                        oldDataSetCRCsums = XElement.Parse(reportDatasetCheckSumXml);
                    }
                    return ExcelWorkpaperManager.ExcelWorkpaperManager.CreateTempWorkpaper(wpPath, rptDefName, areReportProertiesTheSame, m_ReportDefinationsXML, XElement.Parse(reportParams), oldDataSetCRCsums, insideReportUserCustomizations, outsideInteropCellCustomization, outsideInteropRowCustomization);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion Private Methods

        /// <summary>
        /// Lifetime management for Remoted obects
        /// </summary>
        /// <returns></returns>
        public override Object InitializeLifetimeService()
        {
            // A null lease means the remoting infrastructure never expires this object, so a
            // remote proxy keeps its saved state for as long as the process lives.
            return null;
        }
    }
}

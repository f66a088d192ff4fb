/*
 * Holds the state behind one report form: connection settings, the module and mode for the form
 * state, login-alert settings, and a reference to the form whose controls feed the Excel header.
 * Init sets the server, GUID and module and builds the DCDFormState. It also clears the alert
 * flag, so SetLoginAlert only sticks when it is called after Init. Message helpers look up text
 * and the window title through resMgr. PreFilterMessage and ShowHelp open help topics chosen by
 * the print-preview and CFR flags. InsertReportHeaderIntoExcel writes the criteria rows at the top
 * of a worksheet and returns how many rows it used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices; 
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DBAccessLib;
using CommonLib;
using Galdalin.CommonLibrary.HTML5Help;
using excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;

namespace DCDReportLib
{
    [GuidAttribute("486E5ED4-8E92-4edd-930E-7C4392D4E5E3")]
	public class Handler
	{
        /// <summary>
        /// Static and public, so it is shared by every Handler; while it is true, F1 in
        /// PreFilterMessage opens the print-preview help topic ahead of the CFR check.
        /// </summary>
        public static bool m_bPrintPreview = false;

        private DBAccessMgr     m_dbAccessMgr;
		private DataSet			m_DataSet;
        private string          m_LFRGuid = string.Empty;
        private string          m_strServerName = string.Empty;
		private string 			m_strStaticReportLocation;
        private DCDFormState    m_formState;
        private bool            m_bCFR;
        private bool            m_bLoginAlert;
        private string          m_StaffGuid = string.Empty;
        private int             m_nDays;
        /// <summary>
        /// Resource lookup used for every message, title and header label; it is passed by ref into
        /// DCDFormState in Init.
        /// </summary>
        public  GaldalinResManager   resMgr = new GaldalinResManager("DCDReportLib.GaldalinResources", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Set only through ThisForm. InsertReportHeaderIntoExcel reads this form's checkbox, combo
        /// and date controls when not in login-alert mode, so it must be assigned before a full
        /// header is written.
        /// </summary>
        private DCDReport m_oForm;
        private const int MAX_ROWS_PER_SHEET = 65536;

		public DBAccessMgr	DBAccessManager
		{
			get{ return m_dbAccessMgr; }
			set{ m_dbAccessMgr = value; }
		}

		public DataSet   GridDataSet
		{
			get{ return m_DataSet; }
			set{ m_DataSet = value; }
		}

        public string LFRGuid
        {
            get { return m_LFRGuid; }
            set { m_LFRGuid = value; }
        }

        public string ServerName
        {
            get { return m_strServerName; }
            set { m_strServerName = value; }
        }

		public string 	ReportLocation
		{
			get{ return m_strStaticReportLocation; }
			set{ m_strStaticReportLocation = value; }
		}

        public DCDFormState FormState
        {
            get { return m_formState; }
            set { m_formState = value; }
        }

        public bool CFR
        {
            get { return m_bCFR; }
            set { m_bCFR = value; }
        }

        public bool LoginAlert
        {
            get { return m_bLoginAlert; }
            set { m_bLoginAlert = value; }
        }

        public string StaffGuid
        {
            get { return m_StaffGuid; }
            set { m_StaffGuid = value; }
        }

        public int Days
        {
            get { return m_nDays; }
            set { m_nDays = value; }
        }

        public DCDReport ThisForm
        {
            set { m_oForm = value; }
        }

        public void Init(string serverName, string lfrguid, bool bCFR)
        {
            // The timer label concatenates the arguments, so a null lfrguid throws here before any
            // field is assigned.
            using (FunctionTimer f = new FunctionTimer(serverName + ", " + lfrguid.ToString() + ", " + bCFR.ToString()))
            {
                m_strServerName = serverName;
                m_LFRGuid = lfrguid;
                m_bCFR = bCFR;
                // Init always leaves login-alert mode off; SetLoginAlert has to run afterward for
                // an alert report.
                m_bLoginAlert = false;

                m_formState = new DCDFormState(ref resMgr);

                // A CFR handler runs the form state as eCFR, and any other as eWM. The mode is
                // always dynamic, and both module and mode are set before DCDFormState.Init is
                // called.
                m_formState.RunningModule = (m_bCFR ? GaldalinModule.eCFR : GaldalinModule.eWM);
                m_formState.Mode = ReportMode.eDynamic;
                m_formState.Init();
            }
        }

        public void SetLoginAlert(string staffGuid, int days)
        {
            using (FunctionTimer f = new FunctionTimer(staffGuid + ", " + days.ToString()))
            {
                // Alert mode forces CFR off, which makes ShowHelp, and F1 outside print preview,
                // pick the main help topic.
                m_bLoginAlert = true;
                m_bCFR = false;
                m_nDays = days;
                m_StaffGuid = staffGuid;
            }
        }

		// -----------------------
		public DialogResult  ShowYesNoMessageByID(string msgID)
		{
            // Both the message text and the window title are looked up in resMgr by ID; the return
            // value is the user's Yes or No choice.
            using (FunctionTimer f = new FunctionTimer(resMgr.GetString(msgID)))
			{
				return MessageBox.Show(resMgr.GetString(msgID),resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			}
		}
		// -----------------------
		public void  ShowErrorMessageByID(string msgID)
		{
            using (FunctionTimer f = new FunctionTimer(resMgr.GetString(msgID)))
			{
				MessageBox.Show(resMgr.GetString(msgID),resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		// -----------------------
		public void  ShowInfoMessageByID(string msgID)
		{
            using (FunctionTimer f = new FunctionTimer(resMgr.GetString(msgID)))
			{
                MessageBox.Show(resMgr.GetString(msgID), resMgr.GetString("APPLICATION_TITLE"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		// -----------------------
		public void  ShowWarningMessageByID(string msgID)
		{
            using (FunctionTimer f = new FunctionTimer(resMgr.GetString(msgID)))
			{
				MessageBox.Show(resMgr.GetString(msgID),resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}
		// -----------------------
		public void  ShowErrorMessage(string msg)
		{
            using (FunctionTimer f = new FunctionTimer(msg))
			{
                MessageBox.Show(msg, resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            try
            {
                // For a key message, WParam carries the virtual key; masking with Keys.KeyCode
                // keeps only the key-code bits before comparing with F1.
                Keys keyCode = (Keys)(int)m.WParam & Keys.KeyCode;
                // 0x100 is the Win32 WM_KEYDOWN message, so help opens on key press, not on
                // release; other keys and messages fall through untouched.
                if (m.Msg == 0x100 && keyCode == Keys.F1)
                {
                    if (m_bPrintPreview)
                    {
                        Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 300);
                    }
                    else if (m_bCFR)
                    {
                        Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 272);
                    }
                    else
                    {
                        Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 524);
                    }
                }
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                throw;
            }
            // Returning false leaves the message unfiltered, even after help has been opened, when
            // this is used as a message filter.
            return false;
        }

        // -----------------------
        /// <summary>
        /// inserts the Report header
        /// </summary>
        public int InsertReportHeaderIntoExcel(excel.Application excelApp, excel.Worksheet wsh)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                // Counts header rows, and each row is counted before its cells are set. When
                // nothing throws, the return value equals the last used row: 0 when excelApp is
                // null, 1 in login-alert mode, and 6 otherwise.
                int rowCount = 0;
                string strTime = string.Empty;
                // Characters trimmed from the end of a date-time string, so that an AM/PM
                // designator and trailing spaces are removed before reparsing.
                char[] charTrimers = new char[] { 'A', 'M', 'P', ' ' };

                try
                {
                    if (excelApp != null)
                    {
                        DateTime nowTime = DateTime.Now;

                        rowCount++;
                        wsh.Cells[rowCount, 1] = resMgr.GetString("STR_FILEHDR_DATEOFRPRT");
                        GaldalinTrace.WriteLine((uint)DCDTraceLevel.eDebug, "STR_FILEHDR_DATEOFRPRT");
                        GaldalinTrace.WriteLine((uint)DCDTraceLevel.eDebug, nowTime.ToShortDateString() + " " + nowTime.ToShortTimeString());
                        // The run timestamp is written as short date plus short time, formatted
                        // with the thread's current culture.
                        wsh.Cells[rowCount, 2] = nowTime.ToShortDateString() + " " + nowTime.ToShortTimeString();

                        // Alert reports get only the run-date row; the filter rows below come from
                        // the form's controls.
                        if (!m_bLoginAlert)
                        {
                            rowCount++;
                            wsh.Cells[rowCount, 1] = resMgr.GetString("STR_FILEHDR_BINDERTYPES");
                            wsh.Cells[rowCount, 2] = m_oForm.IncludeBinderTypesCtrl.Checked ? resMgr.GetString("STR_FILEHDR_ONLY_DCD_BINDERS") : resMgr.GetString("STR_FILEHDR_ALL_BINDERS");

                            rowCount++;
                            wsh.Cells[rowCount, 1] = resMgr.GetString("STR_FILEHDR_FINALIZED_BINDERS");
                            wsh.Cells[rowCount, 2] = m_oForm.IncludeFinalizedCtrl.Checked ? resMgr.GetString("STR_FILEHDR_YES") : resMgr.GetString("STR_FILEHDR_NO");

                            rowCount++;
                            GaldalinTrace.WriteLine(resMgr.GetString("STR_FILEHDR_DATERANGE") + ": " + m_oForm.DateRangeCtrl.SelectedItem.ToString());
                            wsh.Cells[rowCount, 1] = resMgr.GetString("STR_FILEHDR_DATERANGE");
                            wsh.Cells[rowCount, 2] = m_oForm.DateRangeCtrl.SelectedItem.ToString();

                            rowCount++;
                            wsh.Cells[rowCount, 1] = resMgr.GetString("STR_FILEHDR_STARTDATE");
                            GaldalinTrace.WriteLine(resMgr.GetString("STR_FILEHDR_STARTDATE") + ": " + m_oForm.StartDateCtrl.Value.ToString());

                            // A picker left at its MinDate counts as no date: the label row is
                            // still written, but column 2 stays blank.
                            if (m_oForm.StartDateCtrl.Value != m_oForm.StartDateCtrl.MinDate)
                            {
                                strTime = m_oForm.StartDateCtrl.Value.ToString();
                                // The value is turned into text, trailing A, M, P and space
                                // characters are trimmed, and the result is parsed back so only
                                // the date part is written. For example, a string ending in " PM"
                                // loses that suffix before DateTime.Parse.
                                nowTime = DateTime.Parse(strTime.TrimEnd(charTrimers));
                                wsh.Cells[rowCount, 2] = nowTime.ToShortDateString();
                            }

                            rowCount++;
                            wsh.Cells[rowCount, 1] = resMgr.GetString("STR_FILEHDR_ENDDATE");
                            GaldalinTrace.WriteLine(resMgr.GetString("STR_FILEHDR_ENDDATE") + ": " + m_oForm.EndDateCtrl.Value.ToString());
                            if (m_oForm.EndDateCtrl.Value != m_oForm.EndDateCtrl.MinDate)
                            {
                                strTime = m_oForm.EndDateCtrl.Value.ToString();
                                nowTime = DateTime.Parse(strTime.TrimEnd(charTrimers));
                                wsh.Cells[rowCount, 2] = nowTime.ToShortDateString();
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    // A failure partway through is only traced; rowCount keeps the rows already
                    // started, so the formatting below still covers them.
                    GaldalinTrace.WriteException(x);
                }
                finally
                {
                    try
                    {
                        // Labels in column A, rows 1 through rowCount, become bold and 8-point.
                        excel.Range oRange = wsh.get_Range(wsh.Cells[1, 1], wsh.Cells[rowCount, 1]);
                        oRange.Font.Bold = true;
                        oRange.Font.Size = 8;

                        excel.Range dataRange = wsh.get_Range(wsh.Cells[1, 2], wsh.Cells[rowCount, 4]);
                        // Merge(true) merges across each row separately, so every value spans
                        // columns B to D without rows being joined together.
                        dataRange.Merge(true);
                        dataRange.Font.Size = 8;
                        dataRange.HorizontalAlignment = excel.XlHAlign.xlHAlignLeft;
                    }
                    catch (Exception x)
                    {
                        // Formatting errors are traced and not rethrown, so the row count is still
                        // returned.
                        GaldalinTrace.WriteException(x);
                    }
                }
                return rowCount;
            }
        }
        // -----------------------
        /// <summary>
        /// Display Help
        /// </summary>
        public void ShowHelp()
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // Unlike F1 in PreFilterMessage, this ignores m_bPrintPreview and chooses a
                    // topic only by the CFR flag.
                    if (m_bCFR)
                    {
                        Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 272);
                    }
                    else
                    {
                        Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 524);
                    }
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    // Unlike the header writer, which swallows its errors, this traces the
                    // exception and then passes it on to the caller.
                    throw;
                }
            }
        }
        // -----------------------
	}
}

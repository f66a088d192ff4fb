using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DBAccessLib;
using Galdalin.CommonLibrary.Tracing;

namespace DCDReportLib
{
    /// <summary>
    /// The report window (not in the tree): what CDCDReportLib and the Handler use of it. Its controls carry the
    /// names DCDFormState finds them by (eControls minus the leading "e"); Connect opens the file room's admin
    /// database and applies the form state.
    /// </summary>
    public class DCDReport : Form
    {
        private readonly Handler m_handler = new Handler();
        private RadioButton radioRunFRReport = new RadioButton { Name = "radioRunFRReport" };
        private RadioButton radioViewReport = new RadioButton { Name = "radioViewReport" };
        private Label labelGeneratedDate = new Label { Name = "labelGeneratedDate" };
        private CheckBox checkBox1 = new CheckBox { Name = "checkBox1" };
        private CheckBox checkBox2 = new CheckBox { Name = "checkBox2" };
        private ComboBox comboDateRange = new ComboBox { Name = "comboDateRange", DropDownStyle = ComboBoxStyle.DropDownList };
        private DateTimePicker dateTimePickerStart = new DateTimePicker { Name = "dateTimePickerStart" };
        private DateTimePicker dateTimePickerEnd = new DateTimePicker { Name = "dateTimePickerEnd" };
        private Button buttonSetasDefault = new Button { Name = "buttonSetasDefault" };
        private Button buttonViewSchedTask = new Button { Name = "buttonViewSchedTask" };
        private Button buttonSchedTaskLog = new Button { Name = "buttonSchedTaskLog" };
        private Button buttonReport = new Button { Name = "buttonReport" };

        public DCDReport(string serverName, string lfrGuid, bool bCFR)
        {
            m_handler.Init(serverName, lfrGuid, bCFR);
            m_handler.ThisForm = this;
            Text = m_handler.resMgr.GetString("APPLICATION_TITLE");
            // The date ranges in eDateRange order.
            foreach (string id in new[] { "STR_FILEHDR_DCD", "STR_FILEHDR_YEAREND", "STR_FILEHDR_PERIODEND", "STR_FILEHDR_RETENTION", "STR_FILEHDR_NODATERANGE" })
                comboDateRange.Items.Add(m_handler.resMgr.GetString(id));
            Control[] controls = { radioRunFRReport, radioViewReport, labelGeneratedDate, checkBox1, checkBox2, comboDateRange,
                                   dateTimePickerStart, dateTimePickerEnd, buttonSetasDefault, buttonViewSchedTask, buttonSchedTaskLog, buttonReport };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].SetBounds(10, 10 + 28 * i, 260, 24);
                Controls.Add(controls[i]);
            }
            ClientSize = new System.Drawing.Size(280, 20 + 28 * controls.Length);
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.F1) m_handler.ShowHelp(); };
        }

        public Handler Handler
        {
            get { return m_handler; }
        }

        public CheckBox IncludeBinderTypesCtrl
        {
            get { return checkBox1; }
        }

        public CheckBox IncludeFinalizedCtrl
        {
            get { return checkBox2; }
        }

        public ComboBox DateRangeCtrl
        {
            get { return comboDateRange; }
        }

        public DateTimePicker StartDateCtrl
        {
            get { return dateTimePickerStart; }
        }

        public DateTimePicker EndDateCtrl
        {
            get { return dateTimePickerEnd; }
        }

        /// <summary>
        /// Opens the admin database of the server (CentralAdmin for the central file room, LocalAdmin for a
        /// workstation's file room). On failure it says so and returns false, and no window opens.
        /// </summary>
        public bool Connect()
        {
            using (new FunctionTimer(m_handler.ServerName))
            {
                SqlConnection sqlConn = new SqlConnection();
                try
                {
                    string sErrMsg;
                    m_handler.DBAccessManager = new DBAccessMgr();
                    string dbName = (m_handler.CFR ? DBAccessMgr.AdminDBType.CentralAdmin : DBAccessMgr.AdminDBType.LocalAdmin).ToString();
                    m_handler.DBAccessManager.ConnectToDB(m_handler.ServerName, dbName, ref sqlConn, out sErrMsg);
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    m_handler.ShowErrorMessageByID("MSG_FAILED_CONNECT_SERVER_SHARED");
                    return false;
                }
                finally
                {
                    sqlConn.Close();
                }
                ApplyFormState();
                return true;
            }
        }

        /// <summary>
        /// Applies the handler's form state to every control; the date range starts at its first entry and the
        /// dates at today.
        /// </summary>
        public void ApplyFormState()
        {
            foreach (Control c in Controls)
            {
                object value = (c is DateTimePicker) ? (object)DateTime.Today : null;
                m_handler.FormState.SetControl(c, value);
            }
        }
    }

    /// <summary>
    /// The login alert (not in the tree): the report window in login-alert mode (the Handler's SetLoginAlert).
    /// </summary>
    public class AlertDCDReport : DCDReport
    {
        public AlertDCDReport(string serverName, string lfrGuid, bool bCFR)
            : base(serverName, lfrGuid, bCFR)
        {
            Text = Handler.resMgr.GetString("LOGIN_ALERT_TITLE");
        }
    }
}

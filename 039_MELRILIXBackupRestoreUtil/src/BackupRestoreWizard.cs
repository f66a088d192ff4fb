using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using PFXPPROXYLib;
using System.Reflection;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.Engagement.Infrastructure;

using MELRILIX.BackupRestoreUtil.Helper;
using MELRILIX.BackupRestoreUtil.BL.Restore;

namespace MELRILIX.BackupRestoreUtil
{
    /// <summary>
    /// Summary description for BackupRestoreWizard.
    /// </summary>
    public class BackupRestoreWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Maps the ProductID value under the product's Software key in HKLM to a culture name in
        /// the static strInstalledProductType. "2" gives en-AU, "1" gives en-CA, and any other
        /// value, or no value at all, gives en-US. Only the static field changes; nothing is
        /// returned.
        /// </summary>
        internal static void GetInstalledProductType()
        {
            RegistryKey baseKey;
            baseKey = Registry.LocalMachine.OpenSubKey("Software\\SelvarenEngagement30");
            Object keyValue = baseKey.GetValue("ProductID");
            if (keyValue != null)
            {
                if (keyValue.ToString() == "2")
                {
                    strInstalledProductType = "en-AU";
                }
                else if (keyValue.ToString() == "1")
                {
                    strInstalledProductType = "en-CA";
                }
                else
                {
                    strInstalledProductType = "en-US";
                }
            }
            else
            {
                strInstalledProductType = "en-US";
            }
        }

        #region Constants
        /// <summary>
        /// A page returns this from OnWizardNext or OnWizardBack to move one step forward or back
        /// in m_pages. Any other non-null string is matched against the pages' Name.
        /// </summary>
        public const string NextPage = "";       // Standard next page
        /// <summary>
        /// A null answer from OnWizardNext or OnWizardBack leaves the current page in place.
        /// </summary>
        public const string NoPageChange = null; // Flag the page doesn't want to change
        #endregion

        #region Variables
        /// <summary>
        /// Used for every message and log text in the wizard. Strings are looked up by key in the
        /// resources embedded in the running assembly.
        /// </summary>
        public static ResourceManager resMgr = new ResourceManager("MELRILIX.BackupRestoreUtil.GaldalinResources",
            Assembly.GetExecutingAssembly());

        /// <summary>
        /// Set only by the constructor, when GetDBVersionAndCFRServerName succeeds. Main reads it
        /// right after building the form to choose between running the wizard and exiting with -1.
        /// </summary>
        private static bool IsEverythingOK = false;
        /// <summary>
        /// Stays en-US until GetInstalledProductType runs.
        /// </summary>
        internal static string strInstalledProductType = "en-US";

        /// <summary>
        /// ConnectToDB uses SqlUserName and SqlPassword only in binder or office-server restore
        /// mode, and only while UseWindowsAuthentication is false.
        /// </summary>
        internal string SqlUserName { get; set; }
        internal string SqlPassword { get; set; }
        public bool UseWindowsAuthentication { get; set; }

        /// <summary>
        /// Wizard pages in the order they were added to Controls. OnControlAdded appends to this
        /// list, and GetSecondPage, GetStatusPage, GetSelectIndividualBindersPage and
        /// GetValidationPage read fixed positions from it.
        /// </summary>
        private ArrayList m_pages = new ArrayList();
        public CLogApp LogApp; //instance of the log file
        /// <summary>
        /// Index into m_pages of the shown page. It is -1 until a page is added, and OnControlAdded
        /// moves it to 0 when the first page arrives.
        /// </summary>
        private int m_selectedIndex = -1;
        /// <summary>
        /// Data folders read by GetDataPathFromReg. GetDBPath and the Temp_ restore methods join
        /// file names onto them, and an empty main path is replaced by the current directory during
        /// Temp_ restores.
        /// </summary>
        internal string strGaldalinDataPath = "";
        internal string strGaldalinDataPath_TB = "";
        internal string strGaldalinDataPath_KC = "";
        /// <summary>
        /// Set to the Data folder under the migration install directory only when that directory is
        /// registered. Otherwise it stays empty and IsMigrationInstalled stays false.
        /// </summary>
        internal string strGaldalinDataPath_MigrationPlan = string.Empty;
        /// <summary>
        /// Office server name, taken from the local CFRServer row by GetDBVersionAndCFRServerName
        /// or, failing that, from the registry. It is passed to the COM lock calls.
        /// </summary>
        private string strGaldalinServerName = "";
        /// <summary>
        /// FileName holds the chosen backup file and FullFileName the full backup a differential
        /// depends on. The restore methods strip surrounding brackets from them before use.
        /// </summary>
        internal string FileName = "";
        internal string FullFileName = "";
        /// <summary>
        /// Version strings read from ydbversion rows 1 and 2. The backup code writes them as the
        /// set description of central and member databases.
        /// </summary>
        internal string AdminDBVersion = "";
        internal string BinDBVersion = "";
        internal string CFRServerTitle = "";
        internal string IncrementalBackupOption = "";
        /// <summary>
        /// IsBinderRestore and IsOSRestore switch ConnectToDB to Windows or explicit SQL
        /// credentials with a sysadmin check. IsMigrationPlanRestore limits RestoreOfficeServer to
        /// the MigrationPlan database; when false, MigrationPlan is skipped.
        /// </summary>
        internal bool IsBinderRestore;
        internal bool IsOSRestore;
        internal bool IsMigrationPlanRestore;
        internal bool IsMigrationInstalled = false;
        internal ExternalBackupType externalBackupType;
        /// <summary>
        /// Must be set before any UI-mode backup or restore reports progress, because
        /// SetProgressBarValue writes to it.
        /// </summary>
        internal ProgressBar pbStatus;
        /// <summary>
        /// Run totals. AddToSuccessDatabases, AddToFailedDatabases and RemoveFromFailedDatabases
        /// keep NoOfSuccess and NoOfFailures in step with their name lists, though some paths
        /// change the counters directly.
        /// </summary>
        internal int NoOfDBs = 0;
        internal int NoOfSuccess = 0;
        internal int NoOfFailures = 0;
        /// <summary>
        /// Health-check failures are counted apart from backup failures. CleanupWhenFinished adds
        /// the two together to decide whether the output gets the FAILED marker.
        /// </summary>
        internal int NoOfHealthFailues = 0;
        /// <summary>
        /// The success and failure lists hold upper-cased names so their Contains checks ignore
        /// case. The health lists keep names as SMO reports them.
        /// </summary>
        internal List<string> HealthyDatabases = new List<string>();
        internal List<string> UnhealthyDatabases = new List<string>();
        internal List<string> FailedDatabases = new List<string>();
        internal List<string> SuccessfulDatabases = new List<string>();
        /// <summary>
        /// Last backup path given to the inner BackupOfficeServer, stored as received, with or
        /// without brackets. CleanupWhenFinished strips the brackets before naming the report or
        /// renaming the file.
        /// </summary>
        private string strBackupFilePath = "";
        private string strHealthCheckReportFilePath = string.Empty;
        /// <summary>
        /// Databases that already had a full backup attempt in the current run. BackupDatabase
        /// skips a second full attempt for them; the list is cleared only at the start of
        /// BackupOfficeServerTransactionLogs.
        /// </summary>
        private List<string> _databasesWithFullBackupAttempt = new List<string>();
        /// <summary>
        /// File name of CentralAdmin's last full backup. The inner BackupOfficeServer fetches it
        /// once per form and compares it with each database's own last full backup name.
        /// </summary>
        private string _lastFullBackupFileName = string.Empty;
        /// <summary>
        /// Cache of upper-cased names of databases whose recovery model changed after their last
        /// backup or restore. DatabasesWithRecoveryModelChangedAfterBackupOrRestore fills it.
        /// </summary>
        private List<string> _databasesWithRecovryModelChanged = new List<string>();
        /// <summary>
        /// Starts true, meaning the cache may still need filling. It turns false once a full query
        /// pass finds no such database; after that, lookups return false without querying the
        /// server.
        /// </summary>
        private bool _recovryModelChangesDetected = true;
        internal string LastFullBackupFileName
        {
            get { return _lastFullBackupFileName; }
            set { _lastFullBackupFileName = value; }
        }

        internal List<string> DatabasesWithRecovryModelChanged
        {
            get { return _databasesWithRecovryModelChanged; }
            set { _databasesWithRecovryModelChanged = value; }
        }

        internal bool RecovryModelChangesDetected
        {
            get { return _recovryModelChangesDetected; }
            set { _recovryModelChangesDetected = value; }
        }
        /// <summary>
        /// Raised by the differential path just before a database is set to single-user mode.
        /// </summary>
        public bool bDatabasesAreinSingleUserMode = false;
        /// <summary>
        /// Set whenever the inner BackupOfficeServer runs for an external Full backup.
        /// CleanupWhenFinished then writes a health report text file instead of renaming the backup
        /// file.
        /// </summary>
        private bool bCreateHealthCheckReportInstead = false;
        /// <summary>
        /// BackupChainBuilder and RestoreHandler are built in the constructor with this form and
        /// are used for restores from transaction-log chains.
        /// </summary>
        internal BackupChainBuilder BackupChainBuilder { get; set; }
        internal RestoreHandler RestoreHandler { get; set; }
        bool _listBackupFilesOnConfirmPage = false;

        internal bool ListBackupFilesOnConfirmPage
        {
            get { return _listBackupFilesOnConfirmPage; }
            set { _listBackupFilesOnConfirmPage = value; }
        }

        #endregion

        #region Control Declaration 
        protected System.Windows.Forms.Button btnFinish;
        protected System.Windows.Forms.Button btnBack;
        internal System.Windows.Forms.Button btnNext;
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.GroupBox mSeperator;
        protected System.Windows.Forms.Button btnHelp;
        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Sets the thread culture before InitializeComponent so the resource lookups inside it use
        /// that culture. It then places Finish on Next's spot so SetWizardButtons can swap them,
        /// adds the pages, reads registry paths, opens the log and probes the server. The probe
        /// result lands in the static IsEverythingOK that Main checks.
        /// </summary>
        public BackupRestoreWizard() // basic constructor
        {
            GaldalinTrace.WriteLine("BackupRestoreWizard SetThreadCulture 1");
            GaldalinResManager.SetThreadCulture();
            GaldalinTrace.WriteLine("BackupRestoreWizard SetThreadCulture 2");

            //
            // required for Windows form designer support
            //
            InitializeComponent();

            // autolayout
            btnFinish.Location = btnNext.Location;

            //Add Pages
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
														  new FirstPage(),
                                                          new BRWarningPage(),
														  new SecondPage(),         	
														  new ConfirmPage(),
														  new StatusPage(),
														  new SelectIndividualBindersPage(),
														  new SummaryPage(),
											              new ValidationPage()
                                                    });
            // The pages added above went through OnControlAdded into m_pages in AddRange order, so
            // the status page is already at index 4 here. Reordering that page list breaks every
            // fixed-index getter.
            StatusPage objStatus = GetStatusPage();
            // Lets the status page ask the form to advance; UserReq turns the request into a Next
            // click.
            objStatus.OnUserRequest +=new StatusPage.UserRequest(UserReq);
            
            //Get Galdalin Data Paths from the registry
            GetDataPathFromReg();
            // The log must be open before GetDBVersionAndCFRServerName runs, because ConnectToDB
            // writes to it.
            LogApp = new CLogApp();
            this.LogApp.OpenLogFile();
            LogApp.WriteToLogFile("B/R Utility Started");
            this.LogApp.SaveLogFile();

            // A false result leaves IsEverythingOK false, and Main then shows the version error
            // instead of running the form.
            if (GetDBVersionAndCFRServerName())
            {
                LogApp.WriteToLogFile("GetDBVersionAndCFRServerName() is true");
                LogApp.SaveLogFile();
                IsEverythingOK = true;
            }

            LogApp.WriteToLogFile("BackupRestoreWizard() constructor returns");
            LogApp.SaveLogFile();

            // Created last, once the log and the server probe are in place.
            BackupChainBuilder = new BackupChainBuilder(this);
            RestoreHandler = new RestoreHandler(this);
        }

        # region Page methods

        /// <summary>
        /// Activates the desired page.
        /// </summary>
        /// <param name="nextIndex">The index of the page to get focus.
        /// This must be a valid index or an exception will be thrown.  It
        /// will also not deactivate or activate pages if they are the
        /// same.</param>
        private void ActivatePage(int nextIndex)
        {
            // Verify index
            if (nextIndex < 0 || nextIndex >= m_pages.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            // Deactivate the current page
            BRWizardPage curPage = null;
            // The current page can refuse to be left by returning false from OnKillActive; nothing
            // changes then.
            if (m_selectedIndex != -1)
            {
                curPage = (BRWizardPage)m_pages[m_selectedIndex];

                if (!curPage.OnKillActive())
                {
                    return;
                }
            }

            // The new page can still refuse in OnSetActive. The old page then stays shown and
            // selected, even though its OnKillActive has already run.
            BRWizardPage nextPage = (BRWizardPage)m_pages[nextIndex];
            if (!nextPage.OnSetActive())
            {
                return;
            }
            // Selection and visibility change only after both pages have agreed.
            m_selectedIndex = nextIndex;

            if (curPage != null)
            {
                curPage.Visible = false;
            }

            nextPage.Visible = true;
            nextPage.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRestoreWizard));
            this.mSeperator = new System.Windows.Forms.GroupBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mSeperator
            // 
            resources.ApplyResources(this.mSeperator, "mSeperator");
            this.mSeperator.Name = "mSeperator";
            this.mSeperator.TabStop = false;
            // 
            // btnFinish
            // 
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BackupRestoreWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.mSeperator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupRestoreWizard";
            this.Load += new System.EventHandler(this.BackupRestoreWizard_Load);
            this.Shown += new System.EventHandler(this.BackupRestoreWizard_Shown);
            this.ResumeLayout(false);

        }
        #endregion
        #region Main
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            bool createdNewApp;
            // Backslash is reserved in kernel object names for the Global\ and Local\ prefixes, so
            // it is replaced. The per-user application data path then names a mutex that allows
            // one running instance per user.
            string appKeyName = Application.UserAppDataPath.Replace(@"\", "_");
            // Requests initial ownership; createdNewApp comes back false when another process
            // already created the mutex, and ownership is then not granted.
            System.Threading.Mutex singleInstanceAppMutex =
                new System.Threading.Mutex(true, appKeyName, out createdNewApp);

            // A second instance exits quietly with code 0.
            if (!createdNewApp)
            {
                return 0;
            }
            // With no arguments the wizard runs. With any argument, BackupOSFromCL performs a
            // command-line backup and its ReturnValue becomes the exit code.
            if (args.Length == 0)
            {
                BackupRestoreWizard frm = new BackupRestoreWizard();
                // Read after the constructor, which sets it from the server probe.
                if (IsEverythingOK == true)
                {
                    Application.Run(frm);

                    // Every return after ownership releases the mutex; in the wizard case this
                    // happens only after the form has closed.
                    singleInstanceAppMutex.ReleaseMutex();
                    return 0;
                }
                else
                {
                    MessageBox.Show(resMgr.GetString("VERSION_40_NEEDED"),
                       resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    frm.LogApp.WriteErrorMsgByID("GetDBVersionAndCFRServerName", "VERSION_40_NEEDED");
                    frm.LogApp.CloseLogFile();
                    singleInstanceAppMutex.ReleaseMutex();
                    return -1;
                }
            }
            else
            {
                BackupOSFromCL bos = new BackupOSFromCL(args);
                ReturnValue rValue = bos.BackupOfficeServer();
                singleInstanceAppMutex.ReleaseMutex();
                // The ReturnValue goes through Int16 before becoming the process exit code.
                return Convert.ToInt16(rValue);
            }
        }
        #endregion

        #region User defined functions

        /// <summary>
        /// Reads the main, TB and KC database folders from the Admin key in HKLM. When a migration
        /// install directory is registered, it also sets the MigrationPlan folder to its Data
        /// subfolder (C:\Mig becomes C:\Mig\Data) and marks migration as installed. A missing key
        /// leaves the fields at their defaults.
        /// </summary>
        private void GetDataPathFromReg()
        {
            string strRegKey = String.Format("Software\\SelvarenEngagement30\\Admin");
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                if (regKey != null)
                {
                    // Once the key opens, all three values are read without a null check, so each
                    // one must be present.
                    strGaldalinDataPath = regKey.GetValue("DatabasePath").ToString();
                    strGaldalinDataPath_TB = regKey.GetValue("TBDatabasePath").ToString();
                    strGaldalinDataPath_KC = regKey.GetValue("KCDatabasePath").ToString();
                }
            }

            string strMigrationRegKey = String.Format("Software\\SelvarenEngagement30\\Migration");
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strMigrationRegKey))
            {
                if (regKey != null)
                {
                    Object keyValue = regKey.GetValue("InstallDir");
                    if (keyValue != null)
                    {
                        strGaldalinDataPath_MigrationPlan = Path.Combine(keyValue.ToString(), "Data");
                        IsMigrationInstalled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SqlCxnName registry value when present, otherwise the machine name.
        /// ConnectToDB appends the instance name to it and also uses it alone to look up the
        /// password.
        /// </summary>
        private static string GetServerNameFromReg()
        {
            string strServerName = System.Environment.MachineName;
            string strRegKey = String.Format("Software\\SelvarenEngagement30\\Admin\\");
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                if (regKey != null)
                {
                    Object keyValue = regKey.GetValue("SqlCxnName");
                    if (keyValue != null)
                    {
                        strServerName = keyValue.ToString();
                    }
                }
            }
            return strServerName;
        }

        /// <summary>
        /// Keeps only the file name from the path LastFullBackupFullPath returns. Any exception
        /// while querying or splitting the path is swallowed and yields an empty string, so callers
        /// cannot tell a failure from a missing backup.
        /// </summary>
        internal string LastFullBackupFileNameForDatabase(string databaseName, bool IsCL)
        {
            string lastFullBackupFileName = string.Empty;

            try
            {
                string lastFullBackupFilePath = LastFullBackupFullPath(databaseName);

                lastFullBackupFileName = Helper.Helper.FileNameFromFileFullPath(lastFullBackupFilePath);
            }
            catch
            {
                lastFullBackupFileName = string.Empty;
            }

            return lastFullBackupFileName;
        }
        /// <summary>
        /// Same lookup as LastFullBackupFileNameForDatabase, split into file name and directory.
        /// Both outputs become empty on any exception.
        /// </summary>
        internal void LastFullBackupFileNameAndDirectory(string databaseName, bool IsCL, out string lastFullBackupFileName, out string lastFullBackupDirectory)
        {
            try
            {
                string lastFullBackupFilePath = LastFullBackupFullPath(databaseName);

                lastFullBackupFileName = Helper.Helper.FileNameFromFileFullPath(lastFullBackupFilePath);
                lastFullBackupDirectory = Helper.Helper.DirectoryFromFileFullPath(lastFullBackupFilePath);
            }
            catch
            {
                lastFullBackupFileName = string.Empty;
                lastFullBackupDirectory= string.Empty;
            }
        }
        /// <summary>
        /// Returns true when the last-log-backup procedure returns at least one row for the
        /// database within the given number of days. The three-argument ConnectToDB call passes
        /// true as isCl, so connection problems show no message box. Any error is logged and
        /// returns false.
        /// </summary>
        public bool TransactionLogBackupHasBeenTaken(string databaseName, int numberOfDays)
        {
            Server srv = null;
            ServerConnection conn = null;
            string strMarkedTransactionName = string.Empty;

            try
            {
                if (!ConnectToDB(ref srv, ref conn, true))
                {
                    return false;
                }

                // Single quotes in the database name are doubled so the value stays inside its
                // literal. numberOfDays is an int and needs no quoting.
                string strQuery = "EXEC [CentralAdmin].[dbo].[USPU_BR_LastTransactionLogBackup] @i_Databasename = '" + EscapeSqlLiteral(databaseName) + "', @i_NumberofDays =" + numberOfDays.ToString();
                using (SqlDataReader dr = conn.ExecuteReader(strQuery))
                {
                    if (dr.Read())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                LogApp.WriteException("TransactionLogBackupHasBeenTaken()", exp);
                LogApp.SaveLogFile();
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(resMgr.GetString("FAILED_TO_CHECK_IF_TRANSACTION_LOG_BACKUP_HAS_BEEN_TAKEN"));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                    conn = null;
                }

                if (srv != null)
                {
                    srv = null;
                }
            }
        }

        /// <summary>
        /// Returns the path of the database's last full backup, taken from the first column of the
        /// procedure's first row. It returns empty when there is no row, when the connection fails,
        /// or when the database's recovery model changed after its last backup or restore. Such a
        /// database therefore reads as having no usable full backup.
        /// </summary>
        private string LastFullBackupFullPath(string databaseName)
        {
            Server srv = null;
            ServerConnection conn = null;
            string strMarkedTransactionName = string.Empty;

            try
            {
                if (RecoveryModelChangedAfterBackupOrRestore(databaseName))
                {
                    return string.Empty;
                }

                if (!ConnectToDB(ref srv, ref conn, true))
                {
                    return string.Empty;
                }

                string strQuery = "EXEC [CentralAdmin].[dbo].[USPU_BR_GetLastFullBackupFileFullPath]	'"
                    + EscapeSqlLiteral(databaseName) + "'";

                // Only the first row is read. The reader is closed explicitly before returning
                // rather than by a using block.
                SqlDataReader dr = conn.ExecuteReader(strQuery);
                if (dr.Read())
                {
                    strMarkedTransactionName = dr[0].ToString();
                }
                else
                {
                    strMarkedTransactionName = string.Empty;
                }

                dr.Close();

                return strMarkedTransactionName;
            }
            catch (Exception exp)
            {
                LogApp.WriteException("LastFullBackupFullPath()", exp);
                LogApp.SaveLogFile();
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(resMgr.GetString("FAILED_TO_RETRIEVE_THE_LAST_FULL_BACKUP_PATH"));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                return strMarkedTransactionName;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                    conn = null;
                }

                if (srv != null)
                {
                    srv = null;
                }
            }
        }

        /// <summary>
        /// Checks by backup name alone, passing an empty database name to the procedure.
        /// </summary>
        internal bool TransactionLogBackupHasBeenConvertedToFullBackup(string backupName)
        {
            return TransactionLogBackupHasBeenConvertedToFullBackup(backupName, string.Empty);
        }

        /// <summary>
        /// Returns true when the procedure returns any row for the given backup name and database.
        /// The inner BackupOfficeServer passes its reason messages as backupName; those same texts
        /// become the full backup's set name. Callers skip a conversion when this returns true.
        /// Errors are logged and return false, which callers read as not yet converted.
        /// </summary>
        internal bool TransactionLogBackupHasBeenConvertedToFullBackup(string backupName, string databaseName)
        {
            Server srv = null;
            ServerConnection conn = null;
            string strMarkedTransactionName = string.Empty;

            try
            {
                if (!ConnectToDB(ref srv, ref conn, true))
                {
                    return false;
                }

                string strQuery = "EXEC [CentralAdmin].[dbo].[USPU_BR_HasLogBackupBeenConvertedToFullBackup] '" + EscapeSqlLiteral(backupName) + "', '" + EscapeSqlLiteral(databaseName) + "'";

                using (SqlDataReader dr = conn.ExecuteReader(strQuery))
                {
                    return dr.Read();
                }
            }
            catch (Exception exp)
            {
                LogApp.WriteException("TransactionLogBackupHasBeenConvertedToFullBackup()", exp);
                LogApp.SaveLogFile();
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile("Failed to detect if a transaction log backup has been auto converted to a full backup after the last successful backup.");
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                    conn = null;
                }
            }
        }

        /// <summary>
        /// Once RecovryModelChangesDetected is cleared, this returns false without any server call.
        /// Otherwise the name is trimmed and upper-cased to match how the cache stores names.
        /// </summary>
        private bool RecoveryModelChangedAfterBackupOrRestore(string database)
        {
            if (RecovryModelChangesDetected)
            {
                if (DatabasesWithRecoveryModelChangedAfterBackupOrRestore().Contains(database.Trim().ToUpper()))
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Fills the cache once and then returns it unchanged; a non-empty list is never refreshed
        /// during the life of the form.
        /// </summary>
        private List<string> DatabasesWithRecoveryModelChangedAfterBackupOrRestore()
        {
            Server srv = null;
            ServerConnection conn = null;
            string strMarkedTransactionName = string.Empty;

            try
            {
                if (DatabasesWithRecovryModelChanged.Count > 0)
                {
                    return DatabasesWithRecovryModelChanged;
                }

                // Uses the four-argument ConnectToDB with Windows authentication and no message
                // boxes. A failed connection returns the empty list but leaves
                // RecovryModelChangesDetected true, so a later call tries again.
                if (!ConnectToDB(ref srv, ref conn, true, true))
                {
                    return DatabasesWithRecovryModelChanged;
                }

                // Runs for log numbers 0 through 6 inclusive, seven procedure calls. A failure for
                // one number is logged and the others still run.
                const int MAX_NO_OF_LOG_TABLES = 6;
                for (int i = 0; i <= MAX_NO_OF_LOG_TABLES; i++ )
                {
                    try
                    {
                        string strQuery = "EXEC [CentralAdmin].[dbo].[USPU_BR_DatabasesWithRecoveryModelChanged] @i_LogNumber=" + i.ToString();

                        using (SqlDataReader dr = conn.ExecuteReader(strQuery))
                        {
                            while (dr.Read())
                            {
                                // Names are trimmed, upper-cased and added once, so a database
                                // reported under several log numbers appears only once.
                                string database = dr[0].ToString().Trim().ToUpper();
                                if (!DatabasesWithRecovryModelChanged.Contains(database))
                                {
                                    DatabasesWithRecovryModelChanged.Add(database);
                                }
                            }
                            dr.Close();
                        }
                    }
                    catch (Exception exp)
                    {
                        LogApp.WriteException("DatabasesWithRecoveryModelChangedAfterBackupOrRestore()", exp);
                        LogApp.SaveLogFile();
                        LogApp.WriteToLogFile("========================================================================================");
                        LogApp.WriteToLogFile("Failed to execute stored procedure [USPU_BR_DatabasesWithRecoveryModelChanged] with @i_LogNumber=" + i.ToString());
                        LogApp.WriteToLogFile("========================================================================================");
                        LogApp.SaveLogFile();    
                    }
                }

                // An empty result after a full pass turns the check off for the rest of the
                // session.
                if (DatabasesWithRecovryModelChanged.Count == 0)
                {
                    RecovryModelChangesDetected = false;
                }

                return DatabasesWithRecovryModelChanged;
            }
            catch (Exception exp)
            {
                LogApp.WriteException("LastFullBackupFullPath()", exp);
                LogApp.SaveLogFile();
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile("Failed to Retrieve the last full backup path.");
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                return DatabasesWithRecovryModelChanged;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                    conn = null;
                }

                if (srv != null)
                {
                    srv = null;
                }
            }
        }

        /// <summary>
        /// Returns the count of log backup files on the last full backup plus one; a count of 3
        /// gives 4. A failed connection returns 0, while no row or any exception returns 1. The
        /// first column must be an int, since it is unboxed with a cast.
        /// </summary>
        internal int NextTransactionLogBackupFileSuffixNumber(bool IsCL)
        {
            Server srv = null;
            ServerConnection conn = null;
            int suffixNumber = 1;

            try
            {
                if (!ConnectToDB(ref srv, ref conn, IsCL))
                {
                    return 0;
                }

                string strQuery = "EXEC [CentralAdmin].[dbo].[USPU_BR_CountTransactionLogBackupFilesOnLastFullBackup] 'CentralAdmin'";

                SqlDataReader dr = conn.ExecuteReader(strQuery);
                if (dr.Read())
                {
                    int numberOfBackupFilesOnLastFullBackup = (int)dr[0];
                    suffixNumber = numberOfBackupFilesOnLastFullBackup + 1;
                }
                dr.Close();

                return suffixNumber;
            }
            catch (Exception e)
            {
                LogApp.WriteException("NextTransactionLogFileSuffixNumber()", e);
                LogApp.SaveLogFile();
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile("Failed to get the Next Transaction Log Backup File Suffix Number");
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                return suffixNumber;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                    conn = null;
                }

                if (srv != null)
                {
                    srv = null;
                }
            }
        }

        /// <summary>
        /// Compression is turned off only when BackupCompressionDisabled is the string 1. A 0, any
        /// other value, a missing value or a missing key all give On.
        /// </summary>
        private BackupCompressionOptions GetCompressionOptionFromReg()
        {
            BackupCompressionOptions result = BackupCompressionOptions.On;

            string strRegKey = String.Format("Software\\SelvarenEngagement30\\Admin\\");
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                if (regKey != null)
                {
                    Object keyValue = regKey.GetValue("BackupCompressionDisabled");
                    if (keyValue != null)
                    {
                        string str = keyValue.ToString();
                        if (str == "1")
                            result = BackupCompressionOptions.Off;
                        else if (str == "0")
                            result = BackupCompressionOptions.On;
                        else
                            result = BackupCompressionOptions.On;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Copies show_Incr from the Admin key into IncrementalBackupOption and blanks it when the
        /// value is missing. A missing key leaves the field untouched.
        /// </summary>
        internal void GetIncrementalBackupOptionFromReg()
        {
            string strRegKey = String.Format("Software\\SelvarenEngagement30\\Admin");
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strRegKey))
            {
                if (regKey != null)
                {
                    if (regKey.GetValue("show_Incr") != null)
                    {
                        this.IncrementalBackupOption = regKey.GetValue("show_Incr").ToString();
                    }
                    else
                    {
                        this.IncrementalBackupOption = "";
                    }
                }
            }
        }

        private void btnFinish_Click(object sender, System.EventArgs e)
        {
            OnClickFinish(sender, e);
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            OnClickBack(sender, e);
        }

        /// <summary>
        /// The current page decides the move. A null answer stays put, NextPage goes to the
        /// following index if there is one, and any other string activates each page whose Name
        /// equals it. Either page can still veto the move inside ActivatePage.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (m_selectedIndex != -1)
            {
                string next = ((BRWizardPage)m_pages[m_selectedIndex]).OnWizardNext();
                if (next != null)
                {
                    if (next == NextPage)
                    {
                        if (m_selectedIndex + 1 < m_pages.Count)
                            ActivatePage(m_selectedIndex + 1);
                    }
                    else
                    {
                        foreach (BRWizardPage page in m_pages)
                        {
                            if (page.Name == next)
                                ActivatePage(m_pages.IndexOf(page));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends sessions tied to databases whose names start with Temp_, drops those databases and
        /// closes the form. Every failure is swallowed so Cancel always closes, and the finally
        /// block closes the log before the form.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            ServerConnection srvConn = null;
            try
            {
                Server srv = null;
                // If ConnectToDB fails, srv can stay null. The exception that follows is caught
                // below, cleanup is skipped and the form still closes.
                ConnectToDB(ref srv, ref srvConn, false);
                DataTable SP_WHO_IsLocked = srv.EnumProcesses(false);

                int NumOfRows = SP_WHO_IsLocked.Rows.Count;
                int ProcessID;

                for (int i = 0; i < NumOfRows; i++)
                {
                    // For rows whose column 7 starts with Temp_, the session id in column 0 is
                    // killed. This frees those databases for DropTempDatabase.
                    if (SP_WHO_IsLocked.Rows[i][7].ToString().StartsWith("Temp_"))
                    {
                        ProcessID = Convert.ToInt32(SP_WHO_IsLocked.Rows[i][0]);
                        srv.KillProcess(ProcessID);
                    }
                }
                DropTempDatabase(srv);
            }
            catch (System.Exception)
            {
                // do nothing, allow user to exit wizard gracefully
            }
            finally
            {
                if (srvConn != null)
                    srvConn.Disconnect();
                LogApp.WriteToLogFileByID("BR_CLOSED");
                LogApp.SaveLogFile();
                LogApp.CloseLogFile();
                Close();
            }
        }

        /// <summary>
        /// Each BRWizardPage added to Controls is hidden, placed at the top left, sized to the form
        /// width and the height above the separator, and appended to m_pages. Other controls, such
        /// as the buttons, are not affected.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            BRWizardPage page = e.Control as BRWizardPage;
            if (page != null)
            {
                page.Visible = false;
                page.Location = new Point(0, 0);

                page.Size = new Size(Width, mSeperator.Location.Y);

                m_pages.Add(page);
                // Because index 0 is selected here, the first ActivatePage from OnLoad sees a
                // current page and calls OnKillActive on page 0 before its OnSetActive.
                if (m_selectedIndex == -1)
                    m_selectedIndex = 0;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // With an empty page list the form shows only its buttons.
            if (m_pages.Count > 0)
                ActivatePage(0);
        }

        public void SetFinishText(String text)
        {
            btnFinish.Text = text;
        }

        /// <summary>
        /// Maps the flag set onto the buttons. Back is enabled when Back is set. Next is enabled by
        /// Next and hidden when Finish or DisabledFinish is set. Finish shows for either of those
        /// and is disabled only by DisabledFinish. For Back plus Next, Next is enabled and shown
        /// and Finish is hidden; for DisabledFinish alone, Back and Next are off and a disabled
        /// Finish shows.
        /// </summary>
        public void SetWizardButtons(BRWizardButton flags)
        {
            btnBack.Enabled = (flags & BRWizardButton.Back) == BRWizardButton.Back;

            // Backup and restore work can call this from another thread, so the method re-enters
            // itself on the UI thread before touching Next.
            if (btnNext.InvokeRequired)
            {
                btnNext.Invoke(new SetWizardButtonsDelegate(SetWizardButtons), new object[] { flags });
            }
            else
            {
                btnNext.Enabled = (flags & BRWizardButton.Next) == BRWizardButton.Next;
                btnNext.Visible = (flags & BRWizardButton.Finish) != BRWizardButton.Finish
                    && (flags & BRWizardButton.DisabledFinish) != BRWizardButton.DisabledFinish;
            }

            if (btnFinish.InvokeRequired)
            {
                btnNext.Invoke(new SetWizardButtonsDelegate(SetWizardButtons), new object[] { flags });
            }
            else
            {
                btnFinish.Enabled = (flags & BRWizardButton.DisabledFinish) != BRWizardButton.DisabledFinish;
                btnFinish.Visible = (flags & BRWizardButton.Finish) == BRWizardButton.Finish
                    || (flags & BRWizardButton.DisabledFinish) == BRWizardButton.DisabledFinish;
            }

            // Enter presses whichever of Finish or Next is visible.
            this.AcceptButton = (btnFinish.Visible ? btnFinish : btnNext);

        }

        /// <summary>
        /// Mirrors btnNext_Click: null stays, NextPage steps to the previous index when there is
        /// one, and any other string selects pages by Name.
        /// </summary>
        private void OnClickBack(object sender, EventArgs e)
        {
            if (m_selectedIndex != -1)
            {
                string back = ((BRWizardPage)m_pages[m_selectedIndex]).OnWizardBack();
                if (back != null)
                {
                    if (back == NextPage)
                    {
                        if (m_selectedIndex - 1 >= 0)
                            ActivatePage(m_selectedIndex - 1);
                    }
                    else
                    {
                        foreach (BRWizardPage page in m_pages)
                        {
                            if (page.Name == back)
                                ActivatePage(m_pages.IndexOf(page));
                        }
                    }
                }
            }
        }

        private void OnClickFinish(object sender, EventArgs e)
        {
            CleanupWhenFinished();
        }

        /// <summary>
        /// Final step of the wizard. It drops Temp_ databases, returns each catalog database found
        /// on the server to multi-user, and closes the log. It then writes a health report or marks
        /// failed output with the word FAILED, and closes the form. Any exception still closes the
        /// form, and the connection is released in finally.
        /// </summary>
        public void CleanupWhenFinished()
        {

            ServerConnection smosvr = null;
            try
            {
                Server srv = null;
                //Cleanup
                ConnectToDB(ref srv, ref smosvr, false);
                DropTempDatabase(srv);

                int NumOfDb = srv.Databases.Count;
                List<string> centralDatabases = new List<string>();
                try
                {
                    // A failure reading the catalog is logged and shown. The list stays empty, so
                    // no database is switched back to multi-user.
                    centralDatabases = GetCentralDatabasesFromEngagementCatalog(false);
                }
                catch (COMException exp)
                {
                    LogApp.WriteException("MakeDBMultiUser", exp);
                    ShowMessageBoxSafely(exp.Message,
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (System.Exception exp)
                {
                    LogApp.WriteException("MakeDBMultiUser", exp);
                    ShowMessageBoxSafely(exp.Message,
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Only server databases whose exact names are in the catalog list are switched;
                // the comparison is case-sensitive.
                for (int i = 0; i < NumOfDb; i++)
                {
                    string strDatabaseName = srv.Databases[i].Name;

                    if (centralDatabases.Contains(strDatabaseName))
                    {
                        MakeDBMultiUser(srv.Databases[i], false);
                    }
                }

                string strLog = LogApp.GetLogFileName();

                // The inner BackupOfficeServer may have stored the path in brackets; they are
                // removed before the path is used for file names.
                if (strBackupFilePath.StartsWith("["))
                {
                    strBackupFilePath = strBackupFilePath.TrimStart(new char[] { '[' });
                    strBackupFilePath = strBackupFilePath.TrimEnd(new char[] { ']' });
                }

                string strFile = strBackupFilePath;
                // Backup failures and health failures together decide the FAILED marking; a single
                // one of either is enough.
                int failedDbs = (this.NoOfFailures + this.NoOfHealthFailues);


                // The log is closed before the renaming below, which includes the log file itself.
                LogApp.WriteToLogFile("B/R End.");
                LogApp.SaveLogFile();
                LogApp.CloseLogFile();
                LogApp.Close();

                // Report mode is set by any Full backup. The report goes next to the backup, with
                // .txt in place of .bak.
                if (bCreateHealthCheckReportInstead)
                {
                    string hfilePath = strBackupFilePath.Replace(".bak", ".txt");
                    if (failedDbs > 0)
                    {
                        int intLast = 0;
                        string PathWithoutFileName = "";
                        string FilenameOnly = "";

                        intLast = hfilePath.LastIndexOf('\\');
                        PathWithoutFileName = hfilePath.Substring(0, intLast + 1);
                        FilenameOnly = hfilePath.Substring(intLast + 1);
                        hfilePath = PathWithoutFileName + "FAILED - " + FilenameOnly;
                    }

                    FileInfo hfile = new FileInfo(hfilePath);

                    // CreateText overwrites any earlier report. Unhealthy databases are listed
                    // first, followed by the support message only when there is at least one.
                    StreamWriter hWriter = hfile.CreateText();

                    hWriter.WriteLine("\nUnhealthy Databases:");
                    foreach (string dbName in this.UnhealthyDatabases)
                    {
                        hWriter.WriteLine("\t" + dbName);
                    }

                    if (this.UnhealthyDatabases.Count > 0)
                    {
                        string message = resMgr.GetString("PLEASE_CALL_ENGAGEMENT_SUPPORT");
                        hWriter.WriteLine("\n" + message + "\n\n\n");
                    }

                    hWriter.WriteLine("\nHealthy Databases:");
                    foreach (string dbName in this.HealthyDatabases)
                    {
                        hWriter.WriteLine("\t" + dbName);
                    }

                    hWriter.Close();
                }
                else
                {
                    // Outside report mode, any failure renames both the backup file and the log
                    // through the helper.
                    if (failedDbs > 0)
                    {
                        strBackupFilePath = Helper.Helper.RenameFileByAddingWordFAILEDToFileName(strBackupFilePath);
                        strLog = Helper.Helper.RenameFileByAddingWordFAILEDToFileName(strLog);
                    }
                }

                Close();
            }
            catch (System.Exception)
            {
                Close();
            }
            finally
            {
                if (smosvr != null)
                    smosvr.Disconnect();

            }
        }

        /// <summary>
        /// Entry point for a whole backup run from the UI or the command line. Depending on the
        /// flags it runs a health-check-only pass, then a Full, Differential or TransactionLog
        /// sequence through the inner BackupOfficeServer overloads. It returns true only when the
        /// final step reports success; any exception is logged and returns false. Per-database
        /// outcomes are not in the result but in the success and failure lists and counters.
        /// </summary>
        internal bool BackupOfficeServer(string backupName, string backupDescription, string BackupFilePath, bool IsAppendToMedia,ExternalBackupType externalBackupType, bool bPerformBackup, bool bPerformHealthcheck, bool IsCL, bool performFullBackupIfLogbackupFails)
        {
            try
            {
                // BackupOfficeServer can be invoked from UI so bPerformHealthcheck is not always true.
                bool bPerformHealthCheckInSingleUserMode = false;
                bool bBackupOfficeServerResult = false;

                // The registry is consulted only when the run both backs up and health-checks; a
                // BackupSkipHealthCheck value of true, default false, then drops the health check.
                if (bPerformBackup & bPerformHealthcheck) 
                {
                    bPerformHealthcheck = !RegistryHelper.GetBoolSafely(RegKeys.HKLM_ADMIN, "BackupSkipHealthCheck", false);
                }

                LogApp.WriteToLogFile(string.Empty);
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile("Trying to backup the office server:");
                LogApp.WriteToLogFile(string.Empty);
                string strBackUpType = string.Empty;

                // This switch only produces text for the log; an unlisted type logs an empty
                // backup type.
                switch (externalBackupType)
                {
                    case ExternalBackupType.Full:
                        strBackUpType = "Full";
                        break;

                    case ExternalBackupType.Differencial:
                        strBackUpType = "Differential";
                        break;

                    case ExternalBackupType.TransactionLog:
                        strBackUpType = "Transaction Log";
                        break;
                }

                LogApp.WriteToLogFile("Initiated from       : " + (IsCL ? "Command Line" : "User Interface"));
                LogApp.WriteToLogFile("Backup type          : " + strBackUpType);
                LogApp.WriteToLogFile("Perform health check : " + (bPerformHealthcheck ? "Yes" : "No"));
                LogApp.WriteToLogFile("Backup file path     : " + BackupFilePath);

                // The logged /x state is the inverse of performFullBackupIfLogbackupFails: true
                // prints Off.
                if (IsCL && (externalBackupType == ExternalBackupType.TransactionLog))
                {
                    LogApp.WriteToLogFile("/x switch            : " + (performFullBackupIfLogbackupFails ? "Off" : "On"));
                }

                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Empty);  

                // The health pass uses InternalBackupType.None and passes false for counting. It
                // only checks tables and fills the health lists, without adding to NoOfDBs.
                if (bPerformHealthcheck)
                {
                    // Health check only, no backup is taken
                    bPerformHealthCheckInSingleUserMode = BackupOfficeServer(backupName, backupDescription, ref BackupFilePath, IsAppendToMedia, externalBackupType, InternalBackupType.None, IsCL, true, false, string.Empty, performFullBackupIfLogbackupFails);
                }

                // A check-only request returns the health pass result.
                if (!bPerformBackup)
                {
                    return bPerformHealthCheckInSingleUserMode;
                }

                //Put Database within backup chain in FULL Recovery model before performing Full Backup 
                if (externalBackupType == ExternalBackupType.Full)
                {
                    // Every catalog database goes to FULL recovery first, since SQL Server takes
                    // log backups only outside the SIMPLE model. The result of this step is not
                    // checked.
                    ChangeRecoveryModelOnAlldatabases(RecoveryModel.Full, IsCL);

                    // The full pass writes full sets without counting and with the caller's append
                    // flag, so a false IsAppendToMedia starts the file afresh.
                    bBackupOfficeServerResult = BackupOfficeServer(backupName, backupDescription, ref BackupFilePath, IsAppendToMedia, externalBackupType, InternalBackupType.Full, IsCL, false, false, string.Empty, performFullBackupIfLogbackupFails);

                    if (bBackupOfficeServerResult)
                    {
                        //Run Marked Transaction across all database
                        string MarkedTransactionName = "MarkedTran_" + (DateTime.Now.Ticks).ToString();

                        if (!RunMarkedTransactionAcrossAllDatabases(IsCL, MarkedTransactionName))
                        {
                            // A failed mark leaves the full sets in the file, but the run reports
                            // failure.
                            bBackupOfficeServerResult = false;
                        }
                        else
                        {
                            // Log sets are appended after the full sets in the same file, and this
                            // pass is the one that counts databases and successes.
                            bBackupOfficeServerResult = BackupOfficeServer(backupName, backupDescription, ref BackupFilePath, true, externalBackupType, InternalBackupType.TransactionLog, IsCL, false, true, MarkedTransactionName, performFullBackupIfLogbackupFails);
                        }
                    }
                }
                else if (externalBackupType == ExternalBackupType.TransactionLog)
                {
                    // Log runs use their own sequence, which may write a second mark.
                    bBackupOfficeServerResult = BackupOfficeServerTransactionLogs(backupName, backupDescription, BackupFilePath, IsAppendToMedia, externalBackupType, bPerformBackup, IsCL, performFullBackupIfLogbackupFails);
                }
                else //  externalBackupType == ExternalBackupType.Differencial
                {
                    // Differential runs are a single counted pass with no mark.
                    bBackupOfficeServerResult = BackupOfficeServer(backupName, backupDescription, ref BackupFilePath, IsAppendToMedia , externalBackupType, InternalBackupType.Differencial, IsCL, false, true, string.Empty, performFullBackupIfLogbackupFails);
                }
                return bBackupOfficeServerResult;
            }
            catch (System.Exception excp)
            {
                LogApp.WriteToLogFile("Failed to back up the Office Server.");
                LogApp.SaveLogFile();
                string errorMessage = excp.Message;
                LogApp.WriteException("BackupOfficeServer", excp);
                LogApp.SaveLogFile();
                return false;
            }
        }

        /// <summary>
        /// Runs a transaction-log backup in up to three passes. A first pass with
        /// InternalBackupType.Full backs up in full only the databases that need it: new since the
        /// last full backup, with a changed recovery model, or off the backup chain. A mark and a
        /// counted log pass follow. If that pass replaced a failed log backup with a full one,
        /// another mark and a final log pass run without the full-backup fallback.
        /// </summary>
        private bool BackupOfficeServerTransactionLogs(string backupName, string backupDBDesc, string backupFilePath, bool isAppendToMedia, ExternalBackupType externalBackupType, bool bPerformBackup, bool isCl, bool performFullBackupIfLogBackupFails)
        {
            bool bResult = false;
            bool bAdditionalMarkNeeded = false;
            // Clearing the guard list allows each database one full attempt in this run.
            _databasesWithFullBackupAttempt = new List<string>();

            string MarkedTransactionName = "MarkedTran_" + (DateTime.Now.Ticks).ToString();

            // This first pass's result is overwritten below; only the log passes decide the return
            // value.
            bResult = this.BackupOfficeServer(backupName, backupDBDesc, ref backupFilePath, isAppendToMedia, externalBackupType, InternalBackupType.Full, isCl, false, false, MarkedTransactionName, performFullBackupIfLogBackupFails);

            // A failed mark stops the run before any log backup.
            if (!RunMarkedTransactionAcrossAllDatabases(isCl, MarkedTransactionName))
            {
                return false;
            }

            // additionalMarkNeeded comes back true when some database got a full backup after its
            // log backup failed; another mark and log pass then follow.
            bResult = BackupOfficeServer(backupName, backupDBDesc, ref backupFilePath, true, externalBackupType, InternalBackupType.TransactionLog, isCl, false, true, MarkedTransactionName, out bAdditionalMarkNeeded, performFullBackupIfLogBackupFails);

            if (!bAdditionalMarkNeeded)
            {
                return bResult;
            }

            // Please note - the postfix value in MarkedTransactionName will
            // be different than the previous one, environment will have at least 1 Tick
            // difference.
            MarkedTransactionName = "MarkedTran_" + (DateTime.Now.Ticks + 1).ToString();
            if (!RunMarkedTransactionAcrossAllDatabases(isCl, MarkedTransactionName))
            {
                bResult = false;
            }
            else
            {
                // The last pass passes false for the fallback flag, so no further conversion to a
                // full backup can happen.
                bResult = BackupOfficeServer(backupName, backupDBDesc, ref backupFilePath, true, externalBackupType, InternalBackupType.TransactionLog, isCl, false, true, MarkedTransactionName, false);
            }

            return bResult;
        }

        /// <summary>
        /// Runs a master procedure for the se login and only logs the outcome. Callers get no
        /// result, and a failed connection shows a box in UI mode.
        /// </summary>
        internal void GrantAuthorizationToSELoginOnAllDatabases(bool IsCL)
        {

            Server srv = null;
            ServerConnection conn = null;

            try
            {
                if (!ConnectToDB(ref srv, ref conn, IsCL))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                string strQuery = "EXEC master.dbo.USP_Master_ConfigureSEAuthorization";

                conn.ExecuteNonQuery(strQuery, ExecutionTypes.Default);

                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_GRANT_DATABASE_AUTHORIZATION_TO_SE_LOGIN")));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();
            }
            catch (System.Exception excp)
            {
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("FAILED_TO_GRANT_DATABASE_AUTHORIZATION_TO_SE_LOGIN")));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();
                string errorMessage = excp.Message;

                LogApp.WriteException("BackupOfficeServer", excp);
                LogApp.SaveLogFile();
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Sends the database to SIMPLE and back to FULL; the FULL step runs in finally even if the
        /// first step throws. In SQL Server, leaving FULL for SIMPLE ends the log backup chain, so
        /// the full backup that follows in the failure path starts a new one. ChangeRecoveryModel
        /// reports problems through its return value, which is not read here.
        /// </summary>
        private void ResetFullRecoveryModel(string database, bool IsCL)
        {
            try
            {
                ChangeRecoveryModel(database, RecoveryModel.Simple, IsCL);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                ChangeRecoveryModel(database, RecoveryModel.Full, IsCL);
            }
        }

        /// <summary>
        /// Switches CentralAdmin, its bins, KC_CentralAdmin, KC, the KC bins, TB_CentralAdmin, the
        /// TB bins and, when present, MigrationPlan to the given model. This is the same set
        /// GetCentralDatabasesFromEngagementCatalog returns. The first failing ALTER ends the loop
        /// and the method returns false, leaving earlier databases already switched.
        /// </summary>
        internal bool ChangeRecoveryModelOnAlldatabases(RecoveryModel recoveryModel, bool IsCL)
        {
            string strRecoveryMode = "FULL";
            if (recoveryModel == RecoveryModel.Simple)
            {
                strRecoveryMode = "SIMPLE";
            }

            Server srv = null;
            ServerConnection conn = null;

            try
            {
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_TO_SET_RECOVERY_MODEL_ON_ALL_DATABASES"), strRecoveryMode));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                List<string> databaseList = new List<string>();

                if (!ConnectToDB(ref srv, ref conn, IsCL))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return false;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                databaseList.Add("CentralAdmin");

                string strQuery = "SELECT BinDBName FROM CentralAdmin.dbo.Bin";
                SqlDataReader dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    string strDbName = dr[0].ToString();
                    databaseList.Add(strDbName);
                }
                dr.Close();

                databaseList.Add("KC_CentralAdmin");
                databaseList.Add("KC");
                strQuery = "SELECT DatabaseName FROM KC_CentralAdmin.dbo.Bin";
                dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    string strDbName = dr[0].ToString();
                    databaseList.Add(strDbName);
                }
                dr.Close();

                databaseList.Add("TB_CentralAdmin");
                strQuery = "SELECT DatabaseName FROM TB_CentralAdmin.dbo.Bin";
                dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    string strDbName = dr[0].ToString();
                    databaseList.Add(strDbName);
                }
                dr.Close();

                // Include MigrationPlan if it is present on CS
                strQuery = "SELECT name FROM sys.databases WHERE name = 'MigrationPlan'";
                // The query returns at most one row, so MigrationPlan is added once when it
                // exists.
                dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    databaseList.Add("MigrationPlan");
                }
                dr.Close();

                //to process all the required databases
                string targetRecoveryModelInText = string.Empty;
                if (recoveryModel == RecoveryModel.Full)
                {
                    targetRecoveryModelInText = "FULL";
                }
                else
                {
                    targetRecoveryModelInText = "SIMPLE";
                }

                foreach (string databaseName in databaseList)
                {
                    // Names come from catalog tables, so each is bracketed with ] doubled to keep
                    // it a single identifier.
                    strQuery = "ALTER DATABASE [" + EscapeSqlIdentifier(databaseName) + "] SET RECOVERY " + targetRecoveryModelInText;

                    conn.ExecuteNonQuery(strQuery);
                }

                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_SET_RECOVERY_MODEL_ON_ALL_DATABASES"), strRecoveryMode));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                conn.Disconnect();

                return true;
            }
            catch (System.Exception excp)
            {
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("FAILED_TO_SET_RECOVERY_MODEL_ON_ALL_DATABASES"), strRecoveryMode));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();
                string errorMessage = excp.Message;

                LogApp.WriteException("BackupOfficeServer", excp);
                LogApp.SaveLogFile();
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Single-database form of ChangeRecoveryModelOnAlldatabases, with the same logging and
        /// failure handling; it returns false instead of throwing.
        /// </summary>
        internal bool ChangeRecoveryModel(string database, RecoveryModel recoveryModel, bool IsCL)
        {
            string strRecoveryMode = "FULL";
            if (recoveryModel == RecoveryModel.Simple)
            {
                strRecoveryMode = "SIMPLE";
            }
            Server srv = null;
            ServerConnection conn = null;

            try
            {
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile("Trying to set recovery model on database [" + database + "] to " + strRecoveryMode + ".");
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                if (!ConnectToDB(ref srv, ref conn, IsCL))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return false;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                string targetRecoveryModelInText = string.Empty;
                if (recoveryModel == RecoveryModel.Full)
                {
                    targetRecoveryModelInText = "FULL";
                }
                else
                {
                    targetRecoveryModelInText = "SIMPLE";
                }

                string strQuery = "ALTER DATABASE [" + EscapeSqlIdentifier(database) + "] SET RECOVERY " + targetRecoveryModelInText;

                conn.ExecuteNonQuery(strQuery);

                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_SET_RECOVERY_MODEL_ON_ALL_DATABASES"), strRecoveryMode));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                conn.Disconnect();

                return true;
            }
            catch (System.Exception excp)
            {
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("FAILED_TO_SET_RECOVERY_MODEL_ON_ALL_DATABASES"), strRecoveryMode));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();
                string errorMessage = excp.Message;

                LogApp.WriteException("BackupOfficeServer", excp);
                LogApp.SaveLogFile();
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Runs the procedure that marks a transaction in all databases under
        /// MarkedTransactionName. Returns true only when it executes without error; a connection
        /// failure shows a box in UI mode.
        /// </summary>
        internal bool RunMarkedTransactionAcrossAllDatabases(bool IsCL, string MarkedTransactionName)
        {
            Server srv = null;
            ServerConnection conn = null;

            try
            {
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRY_TO_RUN_MARKED_TRANSACTION")));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                if (!ConnectToDB(ref srv, ref conn, IsCL))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return false;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                // The name goes into the literal without escaping, so it must contain no quote.
                // Every caller in this class builds it from MarkedTran_ and a tick count.
                string strQuery = "EXEC CentralAdmin.dbo.USPU_BR_MarkTransactionOnAllDatabases '" + MarkedTransactionName + "'";

                conn.ExecuteNonQuery(strQuery);

                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_RUN_MARKED_TRANSACTION")));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();
            }
            catch (System.Exception excp)
            {
                LogApp.WriteException("RunMarkedTransactionAcrossAllDatabases()", excp);
                LogApp.SaveLogFile();
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("FAILED_RUN_MARKED_TRANSACTION")));
                LogApp.WriteToLogFile("========================================================================================");
                LogApp.SaveLogFile();

                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                    conn = null;
                }

                if (srv != null)
                {
                    srv = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Names are upper-cased, so one database in any letter case counts once; NoOfSuccess grows
        /// only on the first add.
        /// </summary>
        internal void AddToSuccessDatabases(string databaseName)
        {
            if (!SuccessfulDatabases.Contains(databaseName.ToUpper()))
            {
                SuccessfulDatabases.Add(databaseName.ToUpper());
                NoOfSuccess++;
            }
        }

        /// <summary>
        /// A new failure also withdraws the database from the success list: KC succeeding and then
        /// failing leaves NoOfSuccess down one and NoOfFailures up one. A repeated failure changes
        /// nothing.
        /// </summary>
        internal void AddToFailedDatabases(string databaseName)
        {
            if (databaseName == null)
            {
                throw new ArgumentNullException("databaseName");
            }

            if (!FailedDatabases.Contains(databaseName.ToUpper()))
            {
                FailedDatabases.Add(databaseName.ToUpper());
                NoOfFailures++;

                if (SuccessfulDatabases.Contains(databaseName.ToUpper()))
                {
                    NoOfSuccess--;
                    SuccessfulDatabases.Remove(databaseName.ToUpper());
                }
            }
        }

        /// <summary>
        /// Used after a fallback full backup succeeds, to take back the failure its log backup
        /// recorded.
        /// </summary>
        internal void RemoveFromFailedDatabases(string databaseName)
        {
            if (FailedDatabases.Contains(databaseName.ToUpper()))
            {
                NoOfFailures--;
                FailedDatabases.Remove(databaseName.ToUpper());
            }
        }

        /// <summary>
        /// Overload that discards the flag asking for another mark.
        /// </summary>
        internal bool BackupOfficeServer(string backupName, string backupDescription, ref string backupFilePath, bool isAppendToMedia, ExternalBackupType externalBackupType, InternalBackupType internalBackupType, bool isCl, bool bPerformHealthCheck, bool bCountSuccessfulDBs, string markedTransactionName, bool performFullbackupIfLogBackupFails)
        {
            bool bResult = false;
            return BackupOfficeServer(backupName, backupDescription, ref backupFilePath, isAppendToMedia, externalBackupType, internalBackupType, isCl, bPerformHealthCheck, bCountSuccessfulDBs, markedTransactionName, out bResult, performFullbackupIfLogBackupFails);
        }
        /// <summary>
        /// Backs up or health-checks every database of the three central groups. For each group it
        /// lists members through getstrQuery, treats the central database as entry 0, finds each
        /// entry by name on the server, and then checks health, takes a full, differential or log
        /// backup, or decides whether a full backup is needed. Outcomes go to the shared lists and
        /// counters; the return value stays true unless an error escapes the per-group handling.
        /// backupFilePath is passed by reference because a failed CentralAdmin log backup switches
        /// the rest of the run to a full backup file.
        /// </summary>
        internal bool BackupOfficeServer(string externalBackupName, string backupDescription, ref string backupFilePath, bool isAppendToMedia, ExternalBackupType externalBackupType, InternalBackupType internalBackupType, bool isCl,bool bPerformHealthCheck, bool bCountSuccessfulDBs, string markedTransactionName, out bool additionalMarkNeeded, bool performFullBackupIfLogBackupFails)
        {
            Server smosvr = null;
            bool bResult = true;
            additionalMarkNeeded = false;
            // Stored before brackets are added, for CleanupWhenFinished.
            strBackupFilePath = backupFilePath;
            ServerConnection srvConn = null;
            ServerConnection srvConnSMO = null;
            try
            {
                Server srv = null;
                DataSet ds = null;
                DataSet dsNew = null;
                string strQuery = "";
                string backupSetDescription = backupDescription;
                bool CentralAdminSpecified = true;
                bool isLogBackupForProductDatabase = false;
                StringCollection sc = null;
                string backupNamePrefix = string.Empty;

                // Any pass of a Full run, including its health pass, selects report mode for
                // CleanupWhenFinished.
                if (externalBackupType == ExternalBackupType.Full)// always check health , check for type != 0
                    this.bCreateHealthCheckReportInstead = true;

                // Fetched once per form; later calls keep the first value.
                if (this.LastFullBackupFileName.Trim().Length == 0 )
                {
                    this.LastFullBackupFileName = LastFullBackupFileNameForDatabase("CentralAdmin", isCl);
                }

                // Brackets are added here and trimmed again in BackUpDB, so a path given with or
                // without them reaches SQL Server the same way.
                if (!backupFilePath.StartsWith("["))
                {
                    backupFilePath = "[" + backupFilePath + "]";
                }

                if (!backupDescription.StartsWith("["))
                {
                    backupDescription = "[" + backupDescription + "]";
                }
                
                LogApp.WriteToLogFile("Trying to connect to SQL Server");
                LogApp.SaveLogFile();
                
                // Two connections are opened. smosvr's connection runs the member queries and
                // lists the server's databases; srv supplies the central database objects used for
                // their health checks and most of their backups.
                if (!ConnectToDB(ref smosvr, ref srvConn, isCl))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!isCl)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return false;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                srvConn.NonPooledConnection = true;

                if (!ConnectToDB(ref srv, ref srvConnSMO, isCl))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!isCl)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return false;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                srvConnSMO.NonPooledConnection = true;
                Database smoDb = srv.Databases["CENTRALADMIN"];

                // Names of bins added after the last full backup, read once from CENTRALADMIN.
                // IsDbAddedAfterFullBackUp compares against the first column.
                strQuery = "Execute USPU_BR_GetNewBinsAfterFullBackUp";
                dsNew = smoDb.ExecuteWithResults(strQuery);

                // The groups run in this order, so CENTRALADMIN is the first entry of a run; only
                // its own entry can use a false append flag.
                string[] databasesToBackup = new string[] { "CENTRALADMIN", "KC_CENTRALADMIN", "TB_CENTRALADMIN" };
                foreach (string databaseName in databasesToBackup)
                {
                    if (externalBackupType == ExternalBackupType.Full)
                    {
                        CentralAdminSpecified = true;
                    }
                    else
                    {
                        CentralAdminSpecified = false;
                    }

                    Database smoDbTranslator = srv.Databases[databaseName];  // FirmAdminDB = CENTRALADMIN, FirmBinDB = CENTRALBIN_
                    try
                    {
                        // The member list of the group; getstrQuery adds the KC and MigrationPlan
                        // extras.
                        strQuery = getstrQuery(databaseName);

                        ds = srvConn.ExecuteWithResults(strQuery);

                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("NUMBER_OF_BIN_DB_IS_X"), ds.Tables[0].Rows.Count.ToString().Trim()));
                        LogApp.SaveLogFile();
                        string backupdatabaseName = "";
                        // Counts the group's members plus the central database itself:
                        // CENTRALADMIN listing three bins and MigrationPlan adds 5.
                        if (bCountSuccessfulDBs)
                        {
                            NoOfDBs = NoOfDBs + ds.Tables[0].Rows.Count + 1;
                        }

                        // Runs one past the last row: j 0 is the central database and j 1..n take
                        // row j-1, so two rows give three iterations. Members always append to the
                        // file, whatever the caller asked.
                        for (int j = 0; j <= ds.Tables[0].Rows.Count; j++)
                        {
                            if (externalBackupType == ExternalBackupType.Full)
                            {
                                CentralAdminSpecified = true;
                                backupSetDescription = backupDescription;
                            }
                            else
                            {
                                CentralAdminSpecified = false;
                                backupSetDescription = backupDescription;
                            }
                             
                             if (j == 0)
                             {
                                 backupdatabaseName = databaseName;
                             }
                             else
                             {
                                 // Members come from column 0 of the group query.
                                 backupdatabaseName = ds.Tables[0].Rows[j - 1][0].ToString();
                                 isAppendToMedia = true;
                             }

                            isLogBackupForProductDatabase = false;

                            // The entry is located by name in the full server list. On a match
                            // with the central database, its object is swapped for the one from
                            // srv and marked as requested.
                            foreach (Database database in smosvr.Databases)
                            {
                                bool bIsRequestedDatabase = false;
                                Database tmpDB = database;
                                if (tmpDB.Name.ToUpper() == databaseName)
                                {
                                    tmpDB = smoDbTranslator;
                                    bIsRequestedDatabase = true;
                                }

                                if (tmpDB.Name.ToUpper() == backupdatabaseName.ToUpper())
                                {
                                    LogApp.WriteToLogFile("========================================================================================");
                                    LogApp.WriteToLogFile("Database name: " + tmpDB.Name);
                                    LogApp.SaveLogFile();
                                    // Marks the entry as found; an entry that matches no server
                                    // database is recorded as failed after the search.
                                    isLogBackupForProductDatabase = true;

                                    if (bPerformHealthCheck)
                                    {
                                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_CHECK_HEALTH_OF_X"), tmpDB.Name));
                                        LogApp.SaveLogFile();
                                        // A suspect database fails the health check at once and
                                        // goes to the failed list, not the unhealthy list.
                                        if (tmpDB.Status == DatabaseStatus.Suspect)
                                        {
                                            LogApp.WriteToLogFile("==========================================================");
                                            LogApp.WriteToLogFile(string.Format(resMgr.GetString("HEALTH_CKECK_FAILED_FOR_X"), tmpDB.Name));
                                            LogApp.WriteToLogFile(resMgr.GetString("ERROR_SUSPECT_DATABASE"));
                                            LogApp.WriteToLogFile("==========================================================");
                                            LogApp.SaveLogFile();
                                            this.AddToFailedDatabases(tmpDB.Name);
                                            // continue moves on to the next server database, which
                                            // cannot match, so this entry gets no backup.
                                            continue;
                                        }

                                        bool bDatabaseIsHealthy = true;
                                        try
                                        {
                                            this.SetDBName("Check health of " + tmpDB.Name + " .....");
                                            // CheckTables with no repair returns messages. Any
                                            // message counts as unhealthy, and so does an
                                            // exception.
                                            sc = tmpDB.CheckTables(RepairType.None);

                                            if (sc != null && sc.Count > 0)
                                            {
                                                throw (new Exception("Health check failed"));
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            bDatabaseIsHealthy = false;
                                            LogApp.WriteToLogFile(string.Format(resMgr.GetString("HEALTH_CKECK_FAILED_FOR_X"), tmpDB.Name));
                                            LogApp.SaveLogFile();
                                            NoOfHealthFailues++;
                                            UnhealthyDatabases.Add(tmpDB.Name);
                                        }

                                        if (bDatabaseIsHealthy)
                                        {
                                            LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_CHECKED_HEALTH"), tmpDB.Name));
                                            LogApp.SaveLogFile();
                                        }

                                        // A health-only pass stops here for each database: healthy
                                        // ones are listed and nothing is backed up.
                                        if (internalBackupType == InternalBackupType.None)
                                        {
                                            if (bDatabaseIsHealthy)
                                            {
                                                HealthyDatabases.Add(tmpDB.Name);
                                            }

                                            continue;
                                        }
                                    }

                                    // A differential backup first puts the database into
                                    // single-user mode. A failure there adds to NoOfFailures
                                    // directly, without touching the failed list, and skips the
                                    // backup.
                                    if (internalBackupType == InternalBackupType.Differencial)
                                    {
                                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_CHANGE_DBOPTION_OF_X"), tmpDB.Name));
                                        LogApp.SaveLogFile();
                                        
                                        //Now Set the Database to SINGLE_USER
                                        bDatabasesAreinSingleUserMode = true;
                                        if (!MakeDBSingleUser(tmpDB, isCl))
                                        {
                                            NoOfFailures++;
                                            LogApp.WriteErrorMsg("BackupOfficeServer", string.Format(resMgr.GetString("FAILED_CHANGE_DBOPTION_OF_X"), tmpDB.Name));
                                            continue;
                                        }

                                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_CHANGED_DBOPTION_OF_X"), tmpDB.Name));
                                        LogApp.SaveLogFile();
                                    }

                                    // The set description carries the admin version for the
                                    // central database and the bin version for members.
                                    if (bIsRequestedDatabase)
                                    {
                                        backupDescription = this.AdminDBVersion;
                                    }
                                    else
                                    {
                                        backupDescription = this.BinDBVersion;
                                    }

                                    backupSetDescription = backupDescription;
                                    // A non-empty external name is used as the set name for full
                                    // backups; otherwise the database name is used.
                                    backupNamePrefix = externalBackupName.Any() ? externalBackupName : tmpDB.Name;
                                    string resourceMessageStringName = "TRYING_TO_BACKUP_X";
                                    if (externalBackupType != ExternalBackupType.TransactionLog)
                                    {
                                        LogApp.WriteToLogFile(string.Format(resMgr.GetString(resourceMessageStringName), tmpDB.Name));
                                        LogApp.SaveLogFile();
                                    }

                                    // backupType is taken afresh for each database from
                                    // internalBackupType, so a switch to Full made further down
                                    // applies from the next database on.
                                    InternalBackupType backupType = internalBackupType;
                                    // A database added after the last full backup gets a full
                                    // backup inside a differential run, which gives it a full
                                    // base.
                                    if (externalBackupType == ExternalBackupType.Differencial
                                        && this.IsDbAddedAfterFullBackUp(dsNew, tmpDB.Name))
                                    {
                                        backupType = InternalBackupType.Full;
                                        backupSetDescription = "MELRILIX found a manual backup was done on this DB";
                                    }

                                    // First pass of a log run: only databases that need a full
                                    // backup get one, and the reason text becomes the set name.
                                    if (externalBackupType == ExternalBackupType.TransactionLog
                                        && internalBackupType == InternalBackupType.Full)
                                    {
                                        bool useFullRecoveryModel = false;

                                        // Three reasons are tried in order: the database is new
                                        // since the last full backup; its recovery model changed;
                                        // or its last full backup file name does not contain
                                        // CentralAdmin's. The last two need
                                        // performFullBackupIfLogBackupFails, exempt CentralAdmin,
                                        // and are skipped when a conversion for that reason is
                                        // already recorded.
                                        if (IsDbAddedAfterFullBackUp(dsNew, tmpDB.Name))
                                        {
                                            useFullRecoveryModel = true;
                                            backupNamePrefix = "Perform a Full backup for the first time on this database after its creation.";

                                            LogApp.WriteToLogFile(backupNamePrefix);
                                            LogApp.SaveLogFile();
                                        }
                                        else if (RecoveryModelChangedAfterBackupOrRestore(tmpDB.Name) & performFullBackupIfLogBackupFails && tmpDB.Name.ToUpper() != "CENTRALADMIN")
                                        {
                                            // The single & above evaluates the recovery-model
                                            // lookup whatever the fallback flag is.
                                            string logMessage1 = "Perform a Full backup because the recovery model of the database has been changed since the last full backup or restore";

                                            if (!TransactionLogBackupHasBeenConvertedToFullBackup(logMessage1, tmpDB.Name))
                                            {
                                                internalBackupType = InternalBackupType.Full;
                                                backupNamePrefix = logMessage1;
                                                useFullRecoveryModel = true;

                                                LogApp.WriteToLogFile(logMessage1);
                                                LogApp.SaveLogFile();
                                            }
                                        }
                                        else if (!LastFullBackupFileNameForDatabase(tmpDB.Name, isCl).Contains(LastFullBackupFileName)
                                                & performFullBackupIfLogBackupFails
                                                && tmpDB.Name.ToUpper() != "CENTRALADMIN")
                                        {
                                            // The single & above runs
                                            // LastFullBackupFileNameForDatabase, a server query,
                                            // whatever the fallback flag is.
                                            string logMessage2 = "Perform a Full backup because the last full backup of this database is not on the database backup chain.";

                                            if (!TransactionLogBackupHasBeenConvertedToFullBackup(logMessage2, tmpDB.Name))
                                            {
                                                useFullRecoveryModel = true;
                                                backupNamePrefix = logMessage2;

                                                LogApp.WriteToLogFile(logMessage2);
                                                LogApp.SaveLogFile();
                                            }
                                        }

                                        // With no reason found, the database keeps its existing
                                        // backups and the search for this entry ends.
                                        if (!useFullRecoveryModel)
                                        {
                                            break;
                                        }

                                        // Full sets in this pass go through smosvr even for
                                        // central databases, and everything after them appends.
                                        BackupDatabase(smosvr, tmpDB, databaseName, backupNamePrefix, backupSetDescription, backupFilePath, isAppendToMedia, InternalBackupType.Full, isCl, markedTransactionName);
                                        isAppendToMedia = true;
                                        break;
                                    }
                                    else if (externalBackupType == ExternalBackupType.TransactionLog
                                        && internalBackupType == InternalBackupType.TransactionLog)
                                    {
                                        // Central databases are backed up through srv, members
                                        // through smosvr.
                                        string strMessage = string.Format(resMgr.GetString("TRYING_TO_BACKUP_LOG_X"), tmpDB.Name);
                                        LogApp.WriteToLogFile(strMessage);
                                        LogApp.SaveLogFile();

                                        //Note: bIsRequestedDatabase is true for any central databases.
                                        if (!BackupDatabase(bIsRequestedDatabase ? srv : smosvr, tmpDB, databaseName, backupNamePrefix, backupSetDescription, backupFilePath, isAppendToMedia, InternalBackupType.TransactionLog, isCl, markedTransactionName))
                                        {
                                            // if Transaction log backup partially completed it can not be re used by the software
                                            if (performFullBackupIfLogBackupFails)
                                            {
                                                bool useFullRecoveryModel = false;

                                                // A failed CentralAdmin log backup turns the rest of
                                                // the run into a full backup. Both type variables
                                                // become Full, the file name becomes a full backup
                                                // name that the caller also receives through the
                                                // reference, and the next set starts a new file.
                                                // Later entries then take the final else branch and
                                                // are backed up in full.
                                                if (tmpDB.Name.ToUpper() == "CENTRALADMIN")
                                                {
                                                    string logMessage3 = "Perform a Full backup because the previous attempt of transaction log backup on CentralAdmin failed.";

                                                    if (!TransactionLogBackupHasBeenConvertedToFullBackup(logMessage3))
                                                    {
                                                        internalBackupType = InternalBackupType.Full;
                                                        externalBackupType = ExternalBackupType.Full;

                                                        backupNamePrefix = logMessage3;
                                                        externalBackupName = backupNamePrefix;
                                                        backupFilePath = Helper.Helper.ConvertLogBackupFileNameToFullBackupFileName(backupFilePath);
                                                        strBackupFilePath = backupFilePath;
                                                        isAppendToMedia = false;
                                                        useFullRecoveryModel = true;
                                                    }
                                                }
                                                else
                                                {
                                                    string logMessage4 = "Perform a Full backup because the previous attempt of transaction log backup failed.";
                                                    // Other databases fall back to a full backup only
                                                    // when their recovery model is unchanged and no
                                                    // conversion for this reason is recorded.
                                                    if (!RecoveryModelChangedAfterBackupOrRestore(tmpDB.Name) && !TransactionLogBackupHasBeenConvertedToFullBackup(logMessage4, tmpDB.Name))
                                                    {
                                                        backupNamePrefix = logMessage4;
                                                        useFullRecoveryModel = true;
                                                    }
                                                }

                                                if (useFullRecoveryModel)
                                                {
                                                    LogApp.WriteToLogFile(backupNamePrefix);
                                                    LogApp.SaveLogFile();
                                                    // The recovery model is cycled before the full
                                                    // backup.
                                                    ResetFullRecoveryModel(tmpDB.Name, isCl);
                                                    // On success the database moves from failed to
                                                    // succeeded, and additionalMarkNeeded tells
                                                    // BackupOfficeServerTransactionLogs to write another
                                                    // mark and log pass.
                                                    if (BackupDatabase(bIsRequestedDatabase ? srv : smosvr, tmpDB, databaseName, backupNamePrefix, backupSetDescription, backupFilePath, isAppendToMedia, InternalBackupType.Full, isCl, markedTransactionName))
                                                    {
                                                        AddToSuccessDatabases(tmpDB.Name);
                                                        RemoveFromFailedDatabases(tmpDB.Name);

                                                        additionalMarkNeeded = true;
                                                    }
                                                }
                                            }
                                        }

                                        // Whatever the outcome, later sets append.
                                        isAppendToMedia = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Full and differential runs, and the rest of a run
                                        // switched to full, back up with the type chosen above.
                                        BackupDatabase(bIsRequestedDatabase ? srv : smosvr, tmpDB, databaseName, backupNamePrefix, backupSetDescription, backupFilePath, isAppendToMedia, backupType, isCl, markedTransactionName);
                                        isAppendToMedia = true;
                                    }
                                    break;
                                }
                            }

                            // An entry with no matching server database counts as failed, with the
                            // backup or log failure message.
                            if (!isLogBackupForProductDatabase)
                            {
                                AddToFailedDatabases(backupdatabaseName);
                                string resource2 = "FAILED_TO_BACKUP_X";
                                if (internalBackupType == InternalBackupType.TransactionLog)
                                {
                                    resource2 = "FAILED_TO_BACKUP_LOG_X";
                                }

                                LogApp.WriteErrorMsg("BackupOfficeServer", string.Format(resMgr.GetString(resource2), backupdatabaseName));
                            }
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // An error in a group makes every counted database that has not succeeded
                        // a failure: NoOfDBs 10 and NoOfSuccess 6 give 4, replacing the earlier
                        // count.
                        NoOfFailures = NoOfDBs - NoOfSuccess;
                        LogApp.WriteToLogFile("BackupOfficeserver error");
                        LogApp.SaveLogFile();
                        string Message1 = ex.Message;
                        LogApp.WriteException("BackupOfficeServer", ex);
                        LogApp.SaveLogFile();
                    }

                    try
                    {
                        // The central database goes back to multi-user after each group, even
                        // after an error.
                        MakeDBMultiUser(smoDbTranslator, isCl);
                    }
                    catch (System.Exception eSmoDB)
                    {
                        LogApp.WriteToLogFile("Error: " + eSmoDB.ToString());
                        LogApp.SaveLogFile();
                    }
                }
            }
            catch (System.Exception exMain)
            {
                LogApp.WriteToLogFile("Error: " + exMain.ToString());
                LogApp.SaveLogFile();
                // Only an error outside the group loops makes the result false.
                bResult = false;
            }
            finally
            {
                if (srvConn != null)
                    srvConn.Disconnect();

                if (srvConnSMO != null)
                    srvConnSMO.Disconnect();
            }

            return bResult;
        }

        /// <summary>
        /// Wraps BackUpDB with a guard, recovery-model set-up and result recording. A full backup
        /// is attempted at most once per database while the guard list holds it; a repeat returns
        /// true without backing up. A full backup is preceded by setting the database to FULL
        /// recovery. Success or failure goes to the shared lists, and a failure of the central
        /// database itself in UI mode returns it to multi-user.
        /// </summary>
        private bool BackupDatabase(Server smosvr, Database database, string adminDatabaseName, string backupName, string backupDBDesc, string backupFilePath, bool isAppendToMedia, InternalBackupType internalBackupType, bool isCl, string markedTransactionName)
        {
            if (internalBackupType == InternalBackupType.Full)
            {
                if (_databasesWithFullBackupAttempt.Contains(database.Name))
                {
                    return true;
                }

                _databasesWithFullBackupAttempt.Add(database.Name);
            }

            // A null mark name becomes empty before it is used as a log set name.
            if (markedTransactionName == null)
            {
                markedTransactionName = string.Empty;
            }

            if (internalBackupType == InternalBackupType.Full)
            {
                ChangeRecoveryModel(database.Name, RecoveryModel.Full, isCl);
            }

            bool bBackUpDB = BackUpDB(smosvr, database, backupName, backupDBDesc, backupFilePath, isAppendToMedia, internalBackupType, isCl, markedTransactionName);

            if (bBackUpDB)
            {
                AddToSuccessDatabases(database.Name);

                string resourceMessageStringName = "SUCCESSFULLY_BACKUP_X";
                if (internalBackupType == InternalBackupType.TransactionLog)
                {
                    resourceMessageStringName = "SUCCESSFULLY_BACKUP_LOG_X";
                }

                LogApp.WriteToLogFile("==========================================================");
                LogApp.WriteToLogFile(string.Format(resMgr.GetString(resourceMessageStringName), database.Name));
                LogApp.WriteToLogFile("==========================================================");
                LogApp.SaveLogFile();
            }
            else
            {
                // adminDatabaseName is the upper-case group name, so only the central database
                // itself matches.
                if (database.Name.ToUpper() == adminDatabaseName)
                {
                    //Now Set the CentralAdmin back to Multi_USER
                    if (!isCl)
                    {
                        MakeDBMultiUser(database, isCl);
                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_CHANGE_DB_OPTION_X_MULTI_USER")
                            , database.Name));
                        LogApp.SaveLogFile();
                    }

                    LogApp.WriteToLogFile("Failed to Backup [" + adminDatabaseName + "]");
                    LogApp.SaveLogFile();
                }

                this.AddToFailedDatabases(database.Name);

                LogApp.WriteErrorMsg("BackupOfficeServer", string.Format(resMgr.GetString("FAILED_TO_BACKUP_X"), database.Name));
            }

            return bBackUpDB;
        }

        /// <summary>
        /// Exact, case-sensitive match on the first column of each row; the scan always runs to the
        /// end.
        /// </summary>
        private bool IsDbAddedAfterFullBackUp(DataSet newBins, string dbName)
        {
            bool result = false;

            foreach (DataRow dr in newBins.Tables[0].Rows)
            {
                if (dr[0].ToString() == dbName)
                {
                    result = true;
                }
            }

            return result;
        }
        /// <summary>
        /// Same test as IsDbAddedAfterFullBackUp, over another result set.
        /// </summary>
        private bool IsLastFullBackUpDB(DataSet validDB, string dbName)
        {
            bool result = false;

            foreach (DataRow dr in validDB.Tables[0].Rows)
            {
                if (dr[0].ToString() == dbName)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the member query for each group. CENTRALADMIN gets its bins plus MigrationPlan
        /// when it exists, KC_CENTRALADMIN gets its list plus the literal KC, and other groups get
        /// their list alone. UNION removes duplicates. The group name is pasted in unquoted, so it
        /// must be one of the constant names.
        /// </summary>
        private string getstrQuery(string databaseName)
        {
            switch (databaseName)
            {
                case "CENTRALADMIN":
                    return "select binDBName from " + databaseName + "..bin union SELECT name FROM sys.databases WHERE name = 'MigrationPlan'"; // Include MigrationPlan if it is present on CS
                case "KC_CENTRALADMIN":
                    return "select DatabaseName from " + databaseName + "..bin union select 'KC'";
                default:
                    return "select DatabaseName from " + databaseName + "..bin"; //DatabaseName - new column name in bin table
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted literal: O'Neil becomes O''Neil. A null
        /// value stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets for use inside [...]: a]b becomes a]]b. A null value stays
        /// null.
        /// </summary>
        private static string EscapeSqlIdentifier(string value)
        {
            return value == null ? value : value.Replace("]", "]]");
        }

        /// <summary>
        /// Windows authentication is used only when binder or office-server restore mode asks for
        /// it.
        /// </summary>
        internal bool ConnectToDB(ref Server smosrv, ref ServerConnection conn, bool isCl)
        {
            return ConnectToDB(ref smosrv, ref conn, isCl, false);
        }
        /// <summary>
        /// Builds a ServerConnection to the named instance on the registry server and, when smosrv
        /// is null, a Server on it. isCl suppresses message boxes. A Server passed in is kept as it
        /// is, so its queries still go through its own connection rather than the new conn.
        /// </summary>
        internal bool ConnectToDB(ref Server smosrv, ref ServerConnection conn, bool isCl, bool windowsAuthentication)
        {
            //Updates from GALDALIN32 code base
            GaldalinTrace.WriteLine("ConnectToDB");
            bool bResult = false;
            LogApp.WriteToLogFile("ConnectToDB started");
            LogApp.SaveLogFile();
            // The instance name is appended to the registry server name; the password lookup uses
            // the server name alone.
            string strServeName = GetServerNameFromReg() + "\\PROFXENGAGEMENT";
            string strLgin = "se";

            string strGivenPassword = DBPasswordManager.GetPassword(GetServerNameFromReg());
            LogApp.WriteToLogFile("GeneratePassword");
            LogApp.SaveLogFile();
            // The stored password must be found even when Windows or explicit credentials are used
            // afterwards.
            if (strGivenPassword == "")
            {
                // no password found, either not set or is not corrected.
                LogApp.WriteErrorMsgByID("ConnectToDB", "SERVER_NAME_OR_PASSWORD_NOT_CORRECT");

                if (!isCl)
                {
                    ShowMessageBoxSafely(resMgr.GetString("SERVER_NAME_OR_PASSWORD_NOT_CORRECT"),
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                return bResult;
            }


            // Restore modes and windowsAuthentication use integrated security or the wizard's SQL
            // credentials, and reject a login without the sysadmin role. Other work logs in as se
            // with the stored password. The | operator evaluates both sides but gives the same
            // result as ||.
            if ((IsBinderRestore || IsOSRestore)|windowsAuthentication)
            {
                // binder restore executed under Windows integrated security 
                try
                {
                    if (this.UseWindowsAuthentication || windowsAuthentication)
                    {
                        conn = new ServerConnection(strServeName);
                    }
                    else
                    {
                        conn = new ServerConnection(strServeName, SqlUserName, SqlPassword);
                    }

                    // A failed login or role query throws here and is returned as false.
                    if ((conn.FixedServerRoles & FixedServerRoles.SysAdmin) != FixedServerRoles.SysAdmin)
                        return false;
                }
                catch (System.Exception)
                {
                    // login failed -maybe not sysadmin
                    return false;
                }
            }
            else
            {
                conn = new ServerConnection(strServeName, strLgin, strGivenPassword);
            }

            // Statements may run for 60*60 = 3600 seconds, one hour, before timing out.
            conn.StatementTimeout = 60*60;

            if (smosrv == null)
            {
                smosrv = new Server(conn);
            }

            try
            {
                LogApp.WriteToLogFile("srv.VerifyConnection ");
                LogApp.SaveLogFile();

                // Success here only means a Server object exists. In the se branch no statement
                // has run yet, so a login problem appears at the caller's first command.
                if (smosrv == null)
                {
                    throw new Exception("Server is not connected");
                }
                else
                {
                    bResult = true;
                }
            }
            catch (System.Runtime.InteropServices.COMException excp)
            {
                LogApp.WriteException("ConnectToDB", excp);
                LogApp.SaveLogFile();

                return bResult;
            }
            catch (System.Exception excp)
            {
                LogApp.WriteException("ConnectToDB", excp);
                if (!isCl)
                {
                    ShowMessageBoxSafely(excp.Message, resMgr.GetString("APPLICATION_TITLE"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return bResult;
            }

            return bResult;
        }

        public void backup_Complete(object sender, ServerMessageEventArgs e)
        {
        }

        /// <summary>
        /// SMO progress callback; passes the percent on to the progress bar.
        /// </summary>
        public void backup_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            SetProgressBarValue(e.Percent);
        }

        /// <summary>
        /// When called from a thread other than the one that owns the progress bar, it re-invokes
        /// itself on the owning thread.
        /// </summary>
        private void SetProgressBarValue(int percent)
        {
            if (pbStatus.InvokeRequired)
            {
                ProgressBarDelegate objProgress = new ProgressBarDelegate(SetProgressBarValue);
                pbStatus.Invoke(objProgress, new object[] { percent });
            }
            else
            {
                pbStatus.Value = percent;
            }
        }

        /// <summary>
        /// Identifies the object by its type name: a name containing BACKUP is cast to Backup and
        /// one containing RESTORE to Restore. The database being processed is then shown on the
        /// status page.
        /// </summary>
        public void UpdateDBName(object sender, PercentCompleteEventArgs strDBNm)
        {
            if (sender.GetType().ToString().ToUpper().Contains("BACKUP"))
            {
                Backup objBackup = (Backup)sender;
                SetDBName(objBackup.Database.ToString());
            }
            else if (sender.GetType().ToString().ToUpper().Contains("RESTORE"))
            {
                Restore objRestore = (Restore)sender;
                SetDBName(objRestore.Database.ToString());
            }
        }

        /// <summary>
        /// Same thread marshalling as SetProgressBarValue, applied to the status page's message
        /// label.
        /// </summary>
        private void SetDBName(string strName)
        {
            if (GetStatusPage().lbl_Message.InvokeRequired)
            {
                DatabaseNameDelegate objProgress = new DatabaseNameDelegate(SetDBName);
                GetStatusPage().lbl_Message.Invoke(objProgress, new object[] { strName });
            }
            else
            {
                GetStatusPage().lbl_Message.Text = strName;
            }
        }

        /// <summary>
        /// Builds one SMO Backup for a full, differential or log set on BackupFilePath and runs it
        /// on smosvr. Full sets take backupName as their name, differential sets the database name,
        /// and log sets the mark name, which restores later read from the header. Any exception
        /// returns false, with a message box in UI mode or a log entry on the command line, and
        /// returns the database to multi-user.
        /// </summary>
        private bool BackUpDB(Server smosvr, Database database, string backupName, string BackupDBDesc, string BackupFilePath, bool IsAppendToMedia, InternalBackupType internalBackupType, bool IsCL, string MarkedTransactionName)
        {
            // Removes the brackets added by the inner BackupOfficeServer.
            char[] charsToTrim = { '[', ']' };
            BackupFilePath = BackupFilePath.Trim(charsToTrim);

            Backup objBackup = new Backup();
            Database objDatabaseBackup = new Database();
            string strDBs = database.Name;
            bool success = true;
            LogApp.WriteToLogFile("BackUpDB start " + strDBs);
            LogApp.SaveLogFile();
            try
            {
                // just to show proper db name with percentage backup completed
                if (!IsCL)
                {
                    // Progress events are wired only in UI mode, where the progress bar and status
                    // page are in use.
                    objBackup.PercentComplete += new PercentCompleteEventHandler(backup_PercentComplete);
                    objBackup.PercentComplete += new PercentCompleteEventHandler(UpdateDBName);
                    objBackup.Complete += new ServerMessageEventHandler(backup_Complete);
                }

                if (internalBackupType == InternalBackupType.Full)
                {
                    objBackup.Action = BackupActionType.Database;
                    objBackup.Database = strDBs;

					BackupDeviceItem device = new BackupDeviceItem(BackupFilePath, DeviceType.File);

					objBackup.Devices.Add(device);

                    objBackup.BackupSetDescription = BackupDBDesc;
                    objBackup.BackupSetName = backupName;
                    objBackup.FormatMedia = false;
                    objBackup.Incremental = false;

                    // Compression follows the registry setting only on Enterprise, Developer and
                    // Standard engines; other editions always back up uncompressed.
                    if ((smosvr.EngineEdition == Edition.EnterpriseOrDeveloper) || (smosvr.EngineEdition == Edition.Standard))
                    {
                        objBackup.CompressionOption = GetCompressionOptionFromReg();
                    }
                    else
                    {
                        objBackup.CompressionOption = BackupCompressionOptions.Off;
                    }
                        
                    // Appending keeps earlier sets in the file. Otherwise Initialize overwrites
                    // the file's existing sets, which is how the first set of a run starts a fresh
                    // file.
                    if (IsAppendToMedia)
                    {
                        objBackup.SkipTapeHeader = false;
                        objBackup.Initialize = false;
                    }
                    else
                    {
                        objBackup.SkipTapeHeader = true;
                        objBackup.Initialize = true;
                    }
                    objBackup.SqlBackup(smosvr);
					// ability to perform multiple backupsets to the same file. Remove from collection to add second
					
					// very important...	
					objBackup.Devices.Remove( device );
                }
                else if(internalBackupType== InternalBackupType.Differencial)
                {
                    LogApp.WriteToLogFile("Differential backup");
                    LogApp.SaveLogFile();

                    objBackup.Action = BackupActionType.Database;
                    objBackup.Database = strDBs;

					BackupDeviceItem device = new BackupDeviceItem(BackupFilePath, DeviceType.File);
					
					objBackup.Devices.Add(device);

                    objBackup.BackupSetDescription = BackupDBDesc;
                    objBackup.BackupSetName = database.Name;
                    objBackup.FormatMedia = false;
                    // In SMO, Incremental set to true makes this a differential backup of the
                    // database.
                    objBackup.Incremental = true;

                    if ((smosvr.EngineEdition == Edition.EnterpriseOrDeveloper) || (smosvr.EngineEdition == Edition.Standard))
                    {
                        objBackup.CompressionOption = GetCompressionOptionFromReg();
                    }
                    else
                    {
                        objBackup.CompressionOption = BackupCompressionOptions.Off;
                    }

                    if (IsAppendToMedia)
                    {
                        objBackup.SkipTapeHeader = false;
                        objBackup.Initialize = false;
                    }
                    else
                    {
                        objBackup.SkipTapeHeader = true;
                        objBackup.Initialize = true;
                    }
                    objBackup.SqlBackup(smosvr);
					
					// ability to perform multiple backupsets to the same file. Remove from collection to add second
					
					// very important...
					objBackup.Devices.Remove( device );
                }
                else if (internalBackupType == InternalBackupType.TransactionLog)
                {
                    objBackup.Action = BackupActionType.Log;
                    objBackup.Database = strDBs;

					BackupDeviceItem device = new BackupDeviceItem(BackupFilePath, DeviceType.File);
					
					objBackup.Devices.Add(device);

                    objBackup.BackupSetDescription = BackupDBDesc;
                    // The mark name becomes the set name, which GetLogBackUpStopAtMarkName later
                    // reads from column 0 of the header.
                    objBackup.BackupSetName = MarkedTransactionName;
                    objBackup.FormatMedia = false;
                    objBackup.Incremental = false;

                    if ((smosvr.EngineEdition == Edition.EnterpriseOrDeveloper) || (smosvr.EngineEdition == Edition.Standard))
                    {
                        objBackup.CompressionOption = GetCompressionOptionFromReg();
                    }
                    else
                    {
                        objBackup.CompressionOption = BackupCompressionOptions.Off;
                    }

                    if (IsAppendToMedia)
                    {
                        objBackup.SkipTapeHeader = false;
                        objBackup.Initialize = false;
                    }
                    else
                    {
                        objBackup.SkipTapeHeader = true;
                        objBackup.Initialize = true;
                    }
                    objBackup.SqlBackup(smosvr);
					
					// ability to perform multiple backupsets to the same file. Remove from collection to add second
					
					// very important...
					objBackup.Devices.Remove( device );
                }
            }
            catch (System.Runtime.InteropServices.COMException excp)
            {
                LogApp.WriteException("BackUpDB", excp);
                success = false;
                if (!IsCL)
                {
                    // Messages containing status = 112 get the disk-full text; others are shown as
                    // they are.
                    if (excp.Message.IndexOf("status = 112") == -1)
                    {
                        ShowMessageBoxSafely(excp.Message, resMgr.GetString("APPLICATION_TITLE"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ShowMessageBoxSafely(resMgr.GetString("TARGET_DISK_FULL"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (excp.Message.IndexOf("status = 112") == -1)
                    {
                        LogApp.WriteException("APPLICATION_TITLE", excp);
                    }
                    else
                    {
                        LogApp.WriteException("TARGET_DISK_FULL", excp);
                    }
                }
                MakeDBMultiUser(database, IsCL);

            }
            catch (System.Exception excp)
            {
                LogApp.WriteException("BackUpDB", excp);
                if (!IsCL)
                {
                    // A message containing status = 0 fails without a box; the other cases mirror
                    // the COM branch.
                    if (excp.Message.IndexOf("status = 0") >= 0)
                    {
                        success = false;
                    }
                    else if (excp.Message.IndexOf("status = 112") == -1)
                    {
                        ShowMessageBoxSafely(excp.Message, resMgr.GetString("APPLICATION_TITLE"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ShowMessageBoxSafely(resMgr.GetString("TARGET_DISK_FULL"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (excp.Message.IndexOf("status = 0") >= 0)
                    {
                        success = false;
                    }
                    else if (excp.Message.IndexOf("status = 112") == -1)
                    {
                        LogApp.WriteException("APPLICATION_TITLE", excp);
                    }
                    else
                    {
                        LogApp.WriteException("TARGET_DISK_FULL", excp);
                    }
                }

                // Any non-COM exception ends as a failure, whichever branch ran above.
                success = false;

                MakeDBMultiUser(database, IsCL);

                return success;
            }
            return success;
        }

        /// <summary>
        /// Chooses the restore by the backup type on the second page. A differential needs its full
        /// backup file and goes to RestoreOfficeServerInc; a log backup goes to RestoreHandler with
        /// the chains from BackupChainBuilder; anything else goes to RestoreOfficeServer.
        /// Afterwards only Next is enabled.
        /// </summary>
        internal void RestoreFullAndIncOfficeServer(Server smosvr, string strBkUpFileName, string strFullBkUpFileName,
            DataTable smoHeader)
        {
            string strQuery = "";
            DataSet ds = null;
            Database smoDbTranslator = null;
            string FileName1 = "";
            string strFullBkUpFileName1 = "";
            if (GetSecondPage().externalBackupType == ExternalBackupType.Differencial)
            {
                smoDbTranslator = smosvr.Databases["CentralAdmin"];
                FileName1 = strFullBkUpFileName;
                FileInfo checkFile = new FileInfo(FileName1);
                // A missing full file shows a message and returns without enabling Next.
                if (!checkFile.Exists)
                {
                    LogApp.WriteErrorMsgByID("RestoreFullAndIncOfficeServer", "UNABLE_TO_LOCATE_FULL_BACKUP_FILE");
                    ShowMessageBoxSafely(resMgr.GetString("UNABLE_TO_LOCATE_FULL_BACKUP_FILE"),
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                RestoreOfficeServerInc(smosvr, strBkUpFileName, FileName1, smoHeader);
            }
            else if (GetSecondPage().externalBackupType == ExternalBackupType.TransactionLog)
            {
                smoDbTranslator = smosvr.Databases["CentralAdmin"];
                RestoreHandler.RestoreOfficeServerFromTransactionLogs(smosvr, BackupChainBuilder.DatabaseBackupChains, BackupChainBuilder.MissingBinsFromLastLogBackup);
            }
            else
            {
                this.RestoreOfficeServer(smosvr, strBkUpFileName, smoHeader, false, false);
            }
            SetWizardButtons(BRWizardButton.Next);
        }

        /// <summary>
        /// Adds relocation entries so each restored file lands in the right folder under its header
        /// name, taken from column 9 of row i in smoHeader. CentralAdmin and CentralBin databases
        /// use fixed logical names. Temp_ databases take the first data and log entries from the
        /// backup's file list. Others take rows 0 and 1 of that list and choose the TB, KC,
        /// MigrationPlan or main folder by name prefix, so TB_Bin_7 lands in the TB folder as
        /// TB_Bin_7.mdf and .ldf.
        /// </summary>
        internal void GetDBPath(Server smosvr, Restore objRestoreDB, string dbname, int i, DataTable smoHeader)
        {
            string PathMdf = "";
            string PathLdf = "";
            if (dbname.ToUpper() == "CENTRALADMIN")
            {
                PathMdf = strGaldalinDataPath + @"\CentralAdmin.mdf";
                PathLdf = strGaldalinDataPath + @"\CentralAdmin.ldf";
                objRestoreDB.RelocateFiles.Add(new RelocateFile("LocalAdmin_data", PathMdf));
                objRestoreDB.RelocateFiles.Add(new RelocateFile("LocalAdmin_log", PathLdf));
            }
            else if (dbname.ToUpper().StartsWith("CENTRALBIN") && dbname.ToUpper() != "CENTRALADMIN")
            {
                PathMdf = strGaldalinDataPath + @"\" + smoHeader.Rows[i][9].ToString() + ".mdf";
                PathLdf = strGaldalinDataPath + @"\" + smoHeader.Rows[i][9].ToString() + ".ldf";
                objRestoreDB.RelocateFiles.Add(new RelocateFile("Bin_Model_data", PathMdf));
                objRestoreDB.RelocateFiles.Add(new RelocateFile("Bin_Model_log", PathLdf));
            }
            else if (dbname.ToUpper().StartsWith("TEMP_"))
            {
                // With no registered data path, the current directory is used and kept in the
                // field for later restores.
                if (strGaldalinDataPath == "")
                {
                    strGaldalinDataPath = System.IO.Directory.GetCurrentDirectory();

                }

                PathMdf = strGaldalinDataPath + @"\" + (dbname + "_Data.mdf");
                DataTable filesHeader = objRestoreDB.ReadFileList(smosvr);

                DataRow[] dataRowOldData = filesHeader.Select("Type = 'D'");
                if (dataRowOldData.Length > 0)
                {
                    String logicalName = dataRowOldData[0]["Logicalname"].ToString();
                    objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalName, PathMdf));
                }

                PathLdf = strGaldalinDataPath + @"\" + (dbname + "_Log.ldf");
                DataRow[] dataRowOldLog = filesHeader.Select("Type = 'L'");
                if (dataRowOldLog.Length > 0)
                {
                    String logicalName = dataRowOldLog[0]["Logicalname"].ToString();
                    objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalName, PathLdf));
                }
            }
            else
            {
                // A KC prefix also matches KC_CentralAdmin and the KC database itself.
                if (smoHeader.Rows[i][9].ToString().StartsWith("TB"))
                {
                    PathMdf = strGaldalinDataPath_TB + @"\" + smoHeader.Rows[i][9].ToString() + ".mdf";
                    PathLdf = strGaldalinDataPath_TB + @"\" + smoHeader.Rows[i][9].ToString() + ".ldf";
                }
                else if (smoHeader.Rows[i][9].ToString().StartsWith("KC"))
                {
                    PathMdf = strGaldalinDataPath_KC + @"\" + smoHeader.Rows[i][9].ToString() + ".mdf";
                    PathLdf = strGaldalinDataPath_KC + @"\" + smoHeader.Rows[i][9].ToString() + ".ldf";
                }
                else if (smoHeader.Rows[i][9].ToString().StartsWith("MigrationPlan"))
                {
                    PathMdf = strGaldalinDataPath_MigrationPlan + @"\" + smoHeader.Rows[i][9].ToString() + ".mdf";
                    PathLdf = strGaldalinDataPath_MigrationPlan + @"\" + smoHeader.Rows[i][9].ToString() + ".ldf";
                }
                else
                {
                    PathMdf = strGaldalinDataPath + @"\" + smoHeader.Rows[i][9].ToString() + ".mdf";
                    PathLdf = strGaldalinDataPath + @"\" + smoHeader.Rows[i][9].ToString() + ".ldf";
                }

                // Rows 0 and 1 of the file list are taken as the data file and the log file, in
                // that order.
                DataTable table = objRestoreDB.ReadFileList(smosvr);

                //populate these variables from table

                string logicalFile = table.Rows[0][0].ToString();    //logical database
                string logicalLog = table.Rows[1][0].ToString();    //logical log

                objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalFile, PathMdf));
                objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalLog, PathLdf));
            }
        }

        /// <summary>
        /// Drops the master copies of yDBVersion and CFRServer, but only when CentralAdmin's state
        /// is 0. A CentralAdmin in any other state leaves the copies in master. Returns false on
        /// any error.
        /// </summary>
        internal bool DeleteDatabaseVersionFromMasterDatabase(Server smosvr)
        {
            ServerConnection srConn = null;
            try
            {
                bool bDone = false;

                // The Server passed in is kept; only the new connection is closed in finally.
                ConnectToDB(ref smosvr, ref srConn, false);
                GaldalinTrace.WriteLine(srConn.ServerInstance);

                Server srv = smosvr;
                Database smoDb = smosvr.Databases["master"];

                string strQueryToMasterDB = @"
                    IF 0 = (SELECT state FROM sys.databases WHERE name = 'CentralAdmin')
                    BEGIN
                        IF EXISTS ( SELECT * FROM master.sys.tables WHERE name = 'ydbversion')
                        BEGIN
	                        DROP TABLE master..yDBVersion
                        END

                        IF EXISTS ( SELECT * FROM master.sys.tables WHERE name = 'CFRServer')
                        BEGIN
	                        DROP TABLE master..CFRServer
                        END
                    END
                    ";

                smoDb.ExecuteNonQuery(strQueryToMasterDB);

                bDone = true;
                return bDone;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                if (srConn != null)
                {
                    srConn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Kills every session sysprocesses lists for the database and ignores each kill that
        /// fails, such as one aimed at the caller's own session. Returns true whenever the list
        /// could be read; a null name returns false.
        /// </summary>
        internal bool ForceAllSQLConnectionsToBeDropped(Server smosvr, string databaseName)
        {
            ServerConnection srConn = null;
            bool bDone = true;

            try
            {
                if (databaseName == null)
                {
                    return false;
                }

                ConnectToDB(ref smosvr, ref srConn, false);
                GaldalinTrace.WriteLine(srConn.ServerInstance);

                Server srv = smosvr;
                Database smoDb = smosvr.Databases["master"];

                string strQueryToMasterDB = @"select spid from sys.sysprocesses p inner join sys.databases d on ( d.database_id = p.dbid) where d.name = '" + EscapeSqlLiteral(databaseName) + "'";

                DataSet dataSetMasterDB = smoDb.ExecuteWithResults(strQueryToMasterDB);

                foreach (DataRow dr in dataSetMasterDB.Tables[0].Rows)
                {
                    try
                    {
                        string spid = dr[0].ToString();
                        string killquery = @"KILL " + spid;
                        smoDb.ExecuteNonQuery(killquery);
                    }
                    catch
                    {
                    }
                }

                return bDone;
            }
            catch (System.Exception)
            {
                bDone = false;
                return bDone;
            }
            finally
            {
                if (srConn != null)
                {
                    srConn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Copies CentralAdmin's yDBVersion and CFRServer tables into master, replacing older
        /// copies, but only while CentralAdmin's state is 0. GetDBVersionAndCFRServerName falls
        /// back to reading those tables from master, and DeleteDatabaseVersionFromMasterDatabase
        /// removes them after the restore.
        /// </summary>
        internal bool PreserveDatabaseVersionInMasterDatabase(Server smosvr)
        {
            ServerConnection srConn = null;
            try
            {
                bool bDone = false;

                ConnectToDB(ref smosvr, ref srConn, false);
                GaldalinTrace.WriteLine(srConn.ServerInstance);

                Server srv = smosvr;
                Database smoDb = smosvr.Databases["master"];

                string strQueryToMasterDB = @"
                IF 0 = (SELECT state FROM sys.databases WHERE name = 'CentralAdmin')
                BEGIN
                    IF EXISTS ( SELECT * FROM master.sys.tables WHERE name = 'ydbversion')
                    BEGIN
	                    DROP TABLE master..yDBVersion
                    END
                    SELECT * INTO master..yDBVersion FROM CentralAdmin..yDBVersion

                    IF EXISTS ( SELECT * FROM master.sys.tables WHERE name = 'CFRServer')
                    BEGIN
	                    DROP TABLE master..CFRServer
                    END
                    SELECT * INTO master..CFRServer FROM CentralAdmin..CFRServer
                END
                ";

                smoDb.ExecuteNonQuery(strQueryToMasterDB);

                bDone = true;
                return bDone;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                if (srConn != null)
                {
                    srConn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Restores a full backup file. Each full set, tag 1 in column 2 of the header, is restored
        /// without recovery and relocated as GetDBPath decides. The database's last log set is then
        /// restored with recovery up to its mark, and ownership goes to sa. The master copies of
        /// the version tables frame the run; the finally block removes them and re-grants the se
        /// login. A COM failure on CentralAdmin stops the whole restore.
        /// </summary>
        private void RestoreOfficeServer(Server smosvr, string strBkUpFileName, DataTable smoHeader, bool bRestoreMarkedTransactionLog, bool bRecovery)
        {
            ServerConnection conn = null;
            try
            {
                PreserveDatabaseVersionInMasterDatabase(smosvr);
                ConnectToDB(ref smosvr, ref conn, false);
                GaldalinTrace.WriteLine(conn.ServerInstance);
                Server srv = smosvr;
                DataSet ds = null;
                char[] charsToTrim = { '[', ']' };
                string strQuery = "";
                string Result = "";
                NoOfDBs = 0;
                strBkUpFileName = strBkUpFileName.Trim(charsToTrim);
                FileName = FileName.Trim(charsToTrim);
                LogApp.WriteToLogFileByID("RESTORE_OFFICE_SERVER_INVOKED");
                LogApp.SaveLogFile();

                // A refused lock returns at once; the finally block still runs.
                if (!LockCFRServer(conn))
                {
                    return;
                }

                int dbRows = smoHeader.Rows.Count;

                for (int i = 0; i < dbRows; i++)
                {
                    Restore objRestoreDB = new Restore();

                    objRestoreDB.Action = RestoreActionType.Database;
                    objRestoreDB.ReplaceDatabase = true;
                    objRestoreDB.Partial = false;

                    string dbTag = smoHeader.Rows[i][2].ToString();

                    // Only full sets start a database restore; log sets are reached through
                    // GetLogBackUpFileNumber.
                    if (dbTag != "1")
                    {
                        continue;
                    }

                    string dbName = smoHeader.Rows[i][9].ToString();

                    // A MigrationPlan restore touches only MigrationPlan, and a normal restore
                    // skips it.
                    if (IsMigrationPlanRestore && dbName.ToUpper() != "MIGRATIONPLAN")
                    {
                        continue;
                    }

                    if (!IsMigrationPlanRestore && dbName.ToUpper() == "MIGRATIONPLAN")
                    {
                        continue;
                    }

                    objRestoreDB.Database = dbName;
                    // Header rows follow file order, so row i is backup set i+1.
                    objRestoreDB.FileNumber = i + 1;

                    // Left without recovery so the log set can still be applied.
                    objRestoreDB.NoRecovery = true;

                    // Sessions in the target database are killed before the replace.
                    this.ForceAllSQLConnectionsToBeDropped(smosvr, dbName);
                    
                    objRestoreDB.Devices.AddDevice(strBkUpFileName, DeviceType.File);
                    LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_TO_RESTORE_X"), dbName));
                    LogApp.SaveLogFile();

                    NoOfDBs++;
                    try
                    {
                        strQuery = "select count(name) as 'DoesExists'  from sys.databases where name = '" + EscapeSqlLiteral(dbName) + "'";

                        ds = conn.ExecuteWithResults(strQuery);

                        Result = ds.Tables[0].Rows[0][0].ToString();

                        // An existing database is replaced with relocated files. A missing one is
                        // restored to the paths recorded in the backup when no data path is known,
                        // and relocated otherwise.
                        if (Result != "0")
                        {
                            LogApp.WriteToLogFileByID("THIS_DATABASE_EXISTS_THIS_UTILITY_WILL_REPLACE");
                            LogApp.SaveLogFile();

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(UpdateDBName);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            GetDBPath(smosvr, objRestoreDB, dbName, i, smoHeader);
                            objRestoreDB.SqlRestore(srv);
                        }
                        else
                        {
                            LogApp.WriteToLogFileByID("THIS_DATABASE_DOES_NOT_EXIST");
                            LogApp.WriteToLogFileByID("DETERMINING_IF_PROFXENGAGEMENT_ADMIN_INSTALLED");
                            LogApp.SaveLogFile();

                            if (strGaldalinDataPath.Length == 0)
                            {
                                LogApp.WriteToLogFileByID("GALDALIN_NOT_INSTALLED");
                                LogApp.WriteToLogFileByID("SINCE_GALDALIN_NOT_INSTALLED_UTILITY_WILL");
                                LogApp.SaveLogFile();

                                objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                                objRestoreDB.PercentComplete += new PercentCompleteEventHandler(UpdateDBName);
                                objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                                objRestoreDB.SqlRestore(srv);
                            }
                            else
                            {
                                LogApp.WriteToLogFileByID("GALDALIN_IS_INSTALLED");
                                LogApp.WriteToLogFileByID("TRYING_TO_FIND_DATAPATH");
                                LogApp.WriteToLogFile(string.Format(resMgr.GetString("THE_DATAPATH_IS_X"), strGaldalinDataPath));
                                LogApp.SaveLogFile();

                                GetDBPath(smosvr, objRestoreDB, dbName, i, smoHeader);

                                objRestoreDB.Action = RestoreActionType.Database;
                                objRestoreDB.Database = smoHeader.Rows[i][9].ToString();
                                objRestoreDB.FileNumber = i + 1;
                                objRestoreDB.ReplaceDatabase = true;

                                objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                                objRestoreDB.PercentComplete += new PercentCompleteEventHandler(UpdateDBName);
                                objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                                objRestoreDB.SqlRestore(srv);

                                objRestoreDB.ReplaceDatabase = false;
                                objRestoreDB.RelocateFiles.Remove("LocalAdmin_data");
                                objRestoreDB.RelocateFiles.Remove("LocalAdmin_log");
                            }
                        }

                        Restore objRestoreLogDB = new Restore();

                        objRestoreLogDB.Action = RestoreActionType.Log;
                        objRestoreLogDB.ReplaceDatabase = false;
                        objRestoreLogDB.Partial = false;
                        int intRestoreDBFileNumber = 0;                            
                        string dbStopAtMarkName = string.Empty;

                        objRestoreLogDB.Database = dbName;
                        // The database's last log set in the same file, stopped at its mark,
                        // brings it online at the marked point. A database with no log set gets
                        // FileNumber -1.
                        objRestoreLogDB.FileNumber = GetLogBackUpFileNumber(dbName, smoHeader);
                        objRestoreLogDB.StopAtMarkName = GetLogBackUpStopAtMarkName(dbName, smoHeader);
                        objRestoreLogDB.NoRecovery = false;
                        objRestoreLogDB.Devices.AddDevice(strBkUpFileName, DeviceType.File);

                        objRestoreLogDB.SqlRestore(srv);

                        // After recovery the owner becomes sa and TRUSTWORTHY is turned off.
                        SetDatabaseSecurityOptions(conn, dbName);
                        AddToSuccessDatabases(dbName);
                    }
                    catch (System.Runtime.InteropServices.COMException excp)
                    {
                        // A COM failure on a database whose name starts with CENTRALADMIN records
                        // CENTRALADMIN as failed and ends the restore. Other databases are
                        // reported and the loop goes on.
                        if (dbName.ToUpper().StartsWith("CENTRALADMIN"))
                        {
                            LogApp.WriteErrorMsg("RestoreOfficeServer", resMgr.GetString("FAILED_RESTORE_CENTRAL_ADMIN") + excp.Message);

                            ShowMessageBoxSafely(resMgr.GetString("FAILED_RESTORE_CENTRAL_ADMIN"),
                                resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                            this.AddToFailedDatabases("CENTRALADMIN");

                            return;
                        }
                        else
                        {
                            LogApp.WriteException("RestoreOfficeServer", excp);
                            LogApp.SaveLogFile();
                            ShowMessageBoxSafely(excp.Message,
                                resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        this.AddToFailedDatabases(dbName);
                    }
                    catch (System.Exception excp)
                    {
                        LogApp.WriteException("RestoreOfficeServer", excp);
                        LogApp.SaveLogFile();
                        ShowMessageBoxSafely(excp.Message,
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        this.AddToFailedDatabases(dbName);
                    }

                    LogApp.SaveLogFile();

                    try
                    {
                        // In marked-log mode, the download table's change date is set to the
                        // current UTC time after each database.
                        if (bRestoreMarkedTransactionLog)
                        {
                            LogApp.WriteToLogFileByID("TRYING_UPDATE_DOWNLOADTABLE");
                            LogApp.SaveLogFile();

                            strQuery = "UPDATE CentralAdmin..downloadtable set lastchangeddate = getUTCDate()";
                            ds = conn.ExecuteWithResults(strQuery);

                            LogApp.WriteToLogFileByID("SUCCESSFULLY_UPDATED_DOWNLOADTABLE");
                            LogApp.SaveLogFile();
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException excp)
                    {
                        LogApp.WriteException("RestoreOfficeServer", excp);

                        ShowMessageBoxSafely(excp.Message,
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }

                foreach (Database tmpDB in smosvr.Databases)
                {
                    string dbName = tmpDB.Name;
                    if (dbName.StartsWith("Central"))
                    {
                    }
                }

                return;
            }
            finally
            {
                // clean up
                if (conn != null)
                {
                    conn.Disconnect();

                }
                DeleteDatabaseVersionFromMasterDatabase(smosvr);
                GrantAuthorizationToSELoginOnAllDatabases(false);
            }
        }

        /// <summary>
        /// Restores a differential backup on top of its full backup file. For each row of the
        /// differential header, it looks up that database's last full set and last log set in the
        /// full file's header. Rows tagged 5 restore that full set and log set without recovery,
        /// then the differential row with recovery; other rows restore their own set from the
        /// differential file. Each database is returned to multi-user afterwards, and failures are
        /// recorded per database.
        /// </summary>
        private void RestoreOfficeServerInc(Server smosvr, string strBkUpFileName, string LastFullBackupFile, DataTable smoHeader)
        {
            ServerConnection conn = null;
            try
            {
                PreserveDatabaseVersionInMasterDatabase(smosvr);
                ConnectToDB(ref smosvr, ref conn, false);
                GaldalinTrace.WriteLine(conn.ServerInstance);
                if (!LockCFRServer(conn))
                {
                    return;
                }
                Server srv = smosvr;
                NoOfDBs = 0;

                char[] charsToTrim = { '[', ']' };
                if (strBkUpFileName.StartsWith("["))
                {
                    strBkUpFileName = strBkUpFileName.Trim(charsToTrim);
                }
                if (LastFullBackupFile.StartsWith("["))
                {
                    LastFullBackupFile = LastFullBackupFile.Trim(charsToTrim);
                }
                LogApp.WriteToLogFileByID("RESTORE_INCREMENTAL_INVOKED");
                LogApp.SaveLogFile();
                int dbRows = smoHeader.Rows.Count;

                //Restore object to get latest fileheaders of full backup file.
                Restore objRestoreFull = new Restore();

                objRestoreFull.Devices.AddDevice(LastFullBackupFile, DeviceType.File);
                DataTable FullbkHeader = objRestoreFull.ReadBackupHeader(smosvr);

                for (int i = 0; i < dbRows; i++)
                {
                    Restore objRestoreDiffDB = new Restore();
                    Restore objRestoreDB = new Restore();
                    Restore objRestoreLogDB = new Restore();

                    objRestoreDiffDB.Action = RestoreActionType.Database;
                    objRestoreDiffDB.Devices.AddDevice(LastFullBackupFile, DeviceType.File);
                    objRestoreDiffDB.ReplaceDatabase = true;

                    // Throughout these restore methods, column 2 of the header is the set tag and
                    // column 9 the database name.
                    int dbTag = int.Parse(smoHeader.Rows[i][2].ToString());
                    string dbName = smoHeader.Rows[i][9].ToString();

                    objRestoreDiffDB.Database = dbName;
                    // GetFullBackUpFileNumber gives -1 when the full file holds no full set for
                    // the database.
                    objRestoreDiffDB.FileNumber = GetFullBackUpFileNumber(dbName, FullbkHeader);


                    objRestoreLogDB.Action = RestoreActionType.Log;
                    objRestoreLogDB.Devices.AddDevice(LastFullBackupFile, DeviceType.File);
                    objRestoreLogDB.ReplaceDatabase = false;
                    
                    objRestoreLogDB.StopAtMarkName = GetLogBackUpStopAtMarkName(dbName, FullbkHeader);
                    objRestoreLogDB.NoRecovery = false;

                    objRestoreLogDB.Database = dbName;
                    objRestoreLogDB.FileNumber = GetLogBackUpFileNumber(dbName, FullbkHeader);



                    // Tag 5 rows get the incremental log messages.
                    if (dbTag == 5)
                    {
                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_TO_RESTORE_INCREMENTAL_X"), dbName));
                    }
                    else
                    {
                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_TO_RESTORE_X"), dbName));
                    }

                    LogApp.SaveLogFile();

                    objRestoreDiffDB.NoRecovery = true;


                    objRestoreDB.Action = RestoreActionType.Database;
                    objRestoreDB.Devices.AddDevice(strBkUpFileName, DeviceType.File);
                    objRestoreDB.Database = dbName;
                    // The differential row is set i+1 of its own file.
                    objRestoreDB.FileNumber = i + 1; // fix: FileNumber of differential backup is wrongly identified in a mixed backup (FULL+INSTANCE) scenario
                    objRestoreDB.NoRecovery = false;
                    NoOfDBs++;

                    this.ForceAllSQLConnectionsToBeDropped(smosvr, dbName);

                    try
                    {
                        try
                        {
                            // For tag 5, the base full set and its log set are restored without
                            // recovery before the differential row.
                            if (dbTag == 5)
                            {
                                objRestoreDiffDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                                objRestoreDiffDB.PercentComplete += new PercentCompleteEventHandler(UpdateDBName);
                                objRestoreDiffDB.Complete += new ServerMessageEventHandler(restore_Complete);
                                objRestoreDiffDB.NoRecovery = true;

                                GetDBPath(smosvr, objRestoreDiffDB, dbName, i, smoHeader);
                                objRestoreDiffDB.SqlRestore(srv);
                                objRestoreLogDB.NoRecovery = true;
                                objRestoreLogDB.SqlRestore(srv);
                            }

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(UpdateDBName);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            // Relocation comes from the differential header when the full file has
                            // no set for the database, and otherwise from the full set's row;
                            // FileNumber 3 reads row 2 of FullbkHeader.
                            if (objRestoreDiffDB.FileNumber == -1) // when latest backup is FULL fragment of Instance
                            {
                                GetDBPath(smosvr, objRestoreDB, dbName, i, smoHeader);
                            }
                            else
                            {
                                GetDBPath(smosvr, objRestoreDB, dbName, objRestoreDiffDB.FileNumber - 1, FullbkHeader);
                            }

                            objRestoreDB.SqlRestore(srv);

                            AddToSuccessDatabases(dbName);
                        }
                        catch (System.Runtime.InteropServices.COMException excp)
                        {
                            LogApp.WriteException("RestoreOfficeServerInc", excp);

                            ShowMessageBoxSafely(excp.Message,
                                resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                            this.AddToFailedDatabases(dbName);
                        }
                        catch (System.Exception excp)
                        {
                            LogApp.WriteException("RestoreOfficeServerInc", excp);

                            ShowMessageBoxSafely(excp.Message,
                                resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                            this.AddToFailedDatabases(dbName);
                        }
                    }
                    finally
                    {
                        // Runs whether the restore succeeded or not.
                        MakeDBMultiUser(srv.Databases[dbName], false);
                    }

                    if (dbTag == 5)
                    {
                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_RESTORE_INCREMENTAL_X"), dbName));
                    }
                    else
                    {
                        LogApp.WriteToLogFile("Successfully restored database : " + dbName);
                    }
                    LogApp.SaveLogFile();
                }
            }
            catch (System.Exception)
            {
                // Errors outside the per-database handling, such as an unreadable full file
                // header, propagate to the caller after the finally block runs.
                throw;
            }
            finally
            {
                // clean up
                if (conn != null)
                {
                    conn.Disconnect();

                }
                DeleteDatabaseVersionFromMasterDatabase(smosvr);
                GrantAuthorizationToSELoginOnAllDatabases(false);
            }
        }

        /// <summary>
        /// Returns the current page only when it is a RestoreOfficeServer page, otherwise null.
        /// </summary>
        internal RestoreOfficeServer GetPreviousPage()
        {
            RestoreOfficeServer thisPage = null;
            if (m_pages[m_selectedIndex] is RestoreOfficeServer)
            {
                thisPage = (RestoreOfficeServer)m_pages[m_selectedIndex];

            }
            return thisPage;
        }

        /// <summary>
        /// Fixed positions follow the page order in the constructor: 2 is the second page, 4 the
        /// status page, 5 binder selection and 7 validation.
        /// </summary>
        internal SecondPage GetSecondPage()
        {
            SecondPage thisPage = null;
            thisPage = (SecondPage)m_pages[2];
            return thisPage;
        }

        internal SelectIndividualBindersPage GetSelectIndividualBindersPage()
        {
            SelectIndividualBindersPage thisPage = null;
            thisPage = (SelectIndividualBindersPage)m_pages[5];
            return thisPage;
        }

        internal ValidationPage GetValidationPage()
        {
            ValidationPage thisPage = null;
            thisPage = (ValidationPage)m_pages[7];
            return thisPage;
        }

        internal StatusPage GetStatusPage()
        {
            StatusPage thisPage = null;
            thisPage = (StatusPage)m_pages[4];
            return thisPage;
        }

        /// <summary>
        /// Copies one binder from Temp_CentralAdmin, along with its KC and TB counterparts, into
        /// the live databases. If the binder exists live, it must not be in transition, must have
        /// the same CFR in both copies, and the selected CFR's server must be local; the binder is
        /// then locked through COM. Each refusal or error counts one failure and returns false;
        /// success adds one to NoOfSuccess directly.
        /// </summary>
        internal bool RestoreIndividualBinder(string SelectedBinderID, string SelectedCFRID, string SelectedCFRSharePath, Server smosvr)
        {
            Database objDBRestore = null;
            Database objDBSource = null;
            string strQuery = "";
            string strDBPath = "";
            string strVal = "0";
            string strVal1 = "0";
            string uuidCCS_COMPONENT_ID = "{420A97F0-7939-11D4-BD34-0050DAB66630}";  // For AdminDB
            string strAppIndividual = "Admin";

            // A COM lock object created from its class id; the same object both locks and unlocks
            // the binder.
            IPFXLock pCFRServerLock = (PFXPPROXYLib.CPFXLock)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("1231456C-1976-4E63-AE4E-C3DA36CB1A45")));

            LogApp.WriteToLogFile("Function RestoreIndividualBinder invoked.");
            LogApp.SaveLogFile();
            GaldalinTrace.WriteLine("RestoreIndividualBinder SetThreadCulture 1");
            GaldalinResManager.SetThreadCulture();
            GaldalinTrace.WriteLine("RestoreIndividualBinder SetThreadCulture 2");
            try
            {
                LogApp.WriteToLogFileByID("TRYING_FIND_OUT_IF_BINDER_EXIST");
                LogApp.SaveLogFile();
                objDBSource = smosvr.Databases["Temp_CentralAdmin"];
                objDBRestore = smosvr.Databases["CentralAdmin"];

                // Temp_CentralAdmin comes from RestoreTempDatabase or its variants; without it
                // there is nothing to copy.
                if (objDBSource == null)
                {
                    LogApp.WriteErrorMsgByID("RestoreIndividualBinder", "FAILED_LOCATE_TEMP_SOURCE_DB");

                    ShowMessageBoxSafely(resMgr.GetString("FAILED_LOCATE_TEMP_SOURCE_DB"),
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                strQuery = "select count(*)as 'Exists' from binder where bid = '" + EscapeSqlLiteral(SelectedBinderID) + "'";

                DataSet dsDbName = objDBRestore.ExecuteWithResults(strQuery);

                strVal = dsDbName.Tables[0].Rows[0][0].ToString();

                if (strVal != "0")
                {
                    LogApp.WriteToLogFileByID("FOUND_THIS_BINDER_IN_DB");
                    LogApp.SaveLogFile();

                    // A non-zero count from this query is reported as the binder being in
                    // transition.
                    strQuery = "select count(*) as 'InTransition' from binder where bid = '" + EscapeSqlLiteral(SelectedBinderID) + "' and destCFR <> '{00000000-0000-0000-0000-000000000000}'";

                    dsDbName = objDBRestore.ExecuteWithResults(strQuery);

                    strVal1 = dsDbName.Tables[0].Rows[0][0].ToString();

                    if (strVal1 != "0")
                    {
                        this.NoOfFailures++;
                        LogApp.WriteErrorMsg("RestoreIndividualBinder", string.Format(resMgr.GetString("BINDER_X_IN_TRANSITION"), SelectedBinderID));
                        return false;
                    }

                    if (objDBSource != null)
                    {
                        strQuery = "select cfrid from binder where bid = '" + EscapeSqlLiteral(SelectedBinderID) + "'";

                        dsDbName = objDBRestore.ExecuteWithResults(strQuery);
                        string strCFRID = dsDbName.Tables[0].Rows[0][0].ToString();
                        LogApp.WriteToLogFile("Message :The Target CFR ID is : " + strCFRID);

                        strQuery = "select cfrid from binder where bid = '" + EscapeSqlLiteral(SelectedBinderID) + "'";

                        dsDbName = objDBSource.ExecuteWithResults(strQuery);
                        string strCFRIDSource = dsDbName.Tables[0].Rows[0][0].ToString();
                        LogApp.WriteToLogFile("Message :The Source CFR ID is : " + strCFRIDSource);

                        if (strCFRID != strCFRIDSource)
                        {
                            this.NoOfFailures++;
                            LogApp.WriteErrorMsg("RestoreIndividualBinder", string.Format(resMgr.GetString("BINDER_X_MOVED_TO_X_OFFICE_SERVER"), SelectedBinderID, strCFRID));
                            return false;
                        }

                        strQuery = @"SELECT localflag FROM CFRServer WHERE (serverguid = (SELECT serverguid FROM CFR WHERE cfrguid = '" + EscapeSqlLiteral(SelectedCFRID) + @"'))";

                        dsDbName = objDBSource.ExecuteWithResults(strQuery);
                        string strLocalflag = dsDbName.Tables[0].Rows[0][0].ToString();

                        // localflag is compared as text, so only a bit read back as True passes.
                        if (strLocalflag != "True")
                        {
                            this.NoOfFailures++;
                            LogApp.WriteErrorMsg("RestoreIndividualBinder", string.Format(resMgr.GetString("BINDER_X_MOVED_TO_X_OFFICE_SERVER"), SelectedBinderID, strCFRID));
                            return false;
                        }
                    }

                    LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_LOCK_BINDER_X"), SelectedBinderID));
                    LogApp.SaveLogFile();

                    // The lock call must return 1. Any other result counts a failure, logs the
                    // result and shows the message returned in strDBPath.
                    long llResult = pCFRServerLock.LockBinder(SelectedBinderID, SelectedCFRID, uuidCCS_COMPONENT_ID, strAppIndividual, strGaldalinServerName, SelectedCFRSharePath, 0, ref strDBPath);
                    if (llResult != 1)
                    {
                        this.NoOfFailures++;
                        LogApp.WriteErrorMsg("RestoreIndividualBinder", string.Format(resMgr.GetString("FAILED_LOCK_BINDER_X"), SelectedBinderID) + "Result is : " + llResult.ToString() + "Message is : " + strDBPath);

                        ShowMessageBoxSafely(strDBPath,
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;

                    }

                    LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_LOCKED_BINDER_X"), SelectedBinderID));
                    LogApp.SaveLogFile();
                }
                else
                {
                    LogApp.WriteToLogFileByID("BINDER_NOT_EXIST_IN_DB");
                    LogApp.SaveLogFile();
                }

                // A binder absent from the live database skips every check and the lock and is
                // copied directly.
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_RESTORE_BINDER_X"), SelectedBinderID));
                LogApp.SaveLogFile();
                // The three procedures run in the Temp_CentralAdmin, KC_CentralAdmin and
                // TB_CentralAdmin databases, in that order. An error in a later one leaves the
                // earlier copies in place.
                strQuery = "EXECUTE USPU_BR_RestoreIndividualBinder 'Temp_CentralAdmin','CentralAdmin','" + EscapeSqlLiteral(SelectedBinderID) + "'";
                objDBSource.ExecuteWithResults(strQuery);

                objDBSource = smosvr.Databases["KC_CentralAdmin"];
                strQuery = "EXECUTE USP_KC_Admin_BRRestoreIndividualBinder 'Temp_KC_CentralAdmin','" + EscapeSqlLiteral(SelectedBinderID) + "'";
                objDBSource.ExecuteWithResults(strQuery);

                objDBSource = smosvr.Databases["TB_CentralAdmin"];
                strQuery = "EXECUTE USP_TB_Admin_BRRestoreIndividualBinder 'Temp_TB_CentralAdmin','" + EscapeSqlLiteral(SelectedBinderID) + "'";
                objDBSource.ExecuteWithResults(strQuery);
                
                LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_RESTORE_BINDER__X"), SelectedBinderID));
                LogApp.SaveLogFile();

                // Unlock runs here on success and in each catch.
                pCFRServerLock.UnlockBinder();
            }
            catch (System.Runtime.InteropServices.COMException excp)
            {
                NoOfFailures++;
                pCFRServerLock.UnlockBinder();
                LogApp.WriteException("RestoreIndividualBinder", excp);

                ShowMessageBoxSafely(excp.Message,
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Microsoft.SqlServer.Management.Common.SqlServerManagementException excp)
            {
                NoOfFailures++;
                pCFRServerLock.UnlockBinder();
                LogApp.WriteException("RestoreIndividualBinder", excp);

                ShowMessageBoxSafely(excp.GetBaseException().Message,
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (System.Exception excp)
            {
                NoOfFailures++;
                pCFRServerLock.UnlockBinder();
                LogApp.WriteException("RestoreIndividualBinder", excp);

                ShowMessageBoxSafely("RestoreIndividualBinder " + excp.Message,
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            NoOfSuccess++;
            return true;
        }

        /// <summary>
        /// Drops every database whose name starts with Temp_, a case-sensitive test. After a drop
        /// both counters step back, so slot j, which now holds the next database, is checked again
        /// and the bound shrinks with the collection.
        /// </summary>
        internal void DropTempDatabase(Server smosvr)
        {
            LogApp.WriteToLogFileByID("TRYING_DROP_TEMP_DB");
            LogApp.SaveLogFile();

            for (int i = smosvr.Databases.Count, j = 0; j < i; j++)
            {
                if (smosvr.Databases[j].Name.StartsWith("Temp_") == true)
                {
                    smosvr.Databases[j].Drop();
                    i--;
                    j--;
                }
            }

            LogApp.WriteToLogFileByID("SUCCESSFULLY_DROP_TEMP_DB");
            LogApp.SaveLogFile();
        }

        public void restore_Complete(object sender, ServerMessageEventArgs e)
        {

        }

        public void restore_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            SetProgressBarValue(e.Percent);

        }

        /// <summary>
        /// Restores each database in the backup header, except KC, as a Temp_ copy for binder
        /// restore. Full sets (tag 1) are restored without recovery into relocated files; log sets
        /// (tag 2) are restored with recovery, stopping at the mark named in column 0. Rows are
        /// handled in file order, so each database's full set comes before its log set, as the full
        /// backup run writes them. Temp_ databases end in multi-user mode; the first error stops
        /// the loop and is shown.
        /// </summary>
        internal void RestoreTempDatabase(SecondPage prevPage)
        {
            char[] charsToTrim = { '[', ']' };
            FileName = FileName.Trim(charsToTrim);
            pbStatus.Visible = true;
            try
            {
                for (int i = 0; i < (prevPage.smoHeader.Rows.Count); i++)
                {
                    if (prevPage.smoHeader.Rows[i][9].ToString().ToUpper() != "KC")
                    {
                        if (prevPage.smoHeader.Rows[i][9].ToString().ToUpper() == "CENTRALADMIN")
                        {
                            Restore objRestoreDB = new Restore();
                            // The fallback folder set here is also used by later rows, since
                            // CentralAdmin is the first set a backup run writes.
                            if (strGaldalinDataPath == "")
                            {
                                strGaldalinDataPath = System.IO.Directory.GetCurrentDirectory();

                            }
                            string PathAdminMdf = strGaldalinDataPath + @"\Temp_CentralAdmin.mdf";
                            string PathAdminLdf = strGaldalinDataPath + @"\Temp_CentralAdmin.ldf";
                            objRestoreDB.Database = "Temp_CentralAdmin";
                            objRestoreDB.FileNumber = i + 1;
                            objRestoreDB.Devices.AddDevice(FileName, DeviceType.File);

                            string dbTag = prevPage.smoHeader.Rows[i][2].ToString();
                            if (dbTag == "1")
                            {
                                objRestoreDB.ReplaceDatabase = true;
                                objRestoreDB.RelocateFiles.Add(new RelocateFile("LocalAdmin_data", PathAdminMdf));
                                objRestoreDB.RelocateFiles.Add(new RelocateFile("LocalAdmin_log", PathAdminLdf));
                                objRestoreDB.Action = RestoreActionType.Database;
                                objRestoreDB.NoRecovery = true;
                            }
                            else if (dbTag == "2")
                            {
                                objRestoreDB.ReplaceDatabase = false;
                                objRestoreDB.Action = RestoreActionType.Log;
                                objRestoreDB.NoRecovery = false;

                                objRestoreDB.StopAtMarkName = prevPage.smoHeader.Rows[i][0].ToString(); // from marked transaction name of log restore
                            }

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            objRestoreDB.SqlRestore(prevPage.smosvr);
                        }
                        else if (prevPage.smoHeader.Rows[i][9].ToString().ToUpper().StartsWith("CENTRALBIN_"))
                        {
                            Restore objRestoreDB = new Restore();
                            string PathMdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".mdf";
                            string PathLdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".ldf";



                            objRestoreDB.Database = "Temp_" + prevPage.smoHeader.Rows[i][9].ToString();
                            objRestoreDB.FileNumber = i + 1;
                            objRestoreDB.Devices.AddDevice(FileName, DeviceType.File);

                            string dbTag = prevPage.smoHeader.Rows[i][2].ToString();
                            if (dbTag == "1")
                            {
                                objRestoreDB.ReplaceDatabase = true;
                                objRestoreDB.RelocateFiles.Add(new RelocateFile("Bin_model_data", PathMdf));
                                objRestoreDB.RelocateFiles.Add(new RelocateFile("BIN_model_log", PathLdf));
                                objRestoreDB.Action = RestoreActionType.Database;
                                objRestoreDB.NoRecovery = true;
                            }
                            else if (dbTag == "2")
                            {
                                objRestoreDB.ReplaceDatabase = false;
                                objRestoreDB.Action = RestoreActionType.Log;
                                objRestoreDB.NoRecovery = false;

                                objRestoreDB.StopAtMarkName = prevPage.smoHeader.Rows[i][0].ToString(); // from marked transaction name of restore of log backup
                            }

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            objRestoreDB.SqlRestore(prevPage.smosvr);
                        }
                        else
                        {
                            Restore objRestoreDB = new Restore();
                            string PathMdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".mdf";
                            string PathLdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".ldf";



                            objRestoreDB.Database = "Temp_" + prevPage.smoHeader.Rows[i][9].ToString();
                            objRestoreDB.FileNumber = i + 1;
                            objRestoreDB.Devices.AddDevice(FileName, DeviceType.File);
                            string dbTag = prevPage.smoHeader.Rows[i][2].ToString();
                            // Other databases take the first two entries of the backup's file list
                            // as data and log.
                            if (dbTag == "1")
                            {
                                DataTable table = objRestoreDB.ReadFileList(prevPage.smosvr);
                                string logicalFile = table.Rows[0][0].ToString();
                                objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalFile, PathMdf));
                                string logicalLog = table.Rows[1][0].ToString();

                                objRestoreDB.ReplaceDatabase = true;
                                objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalLog, PathLdf));
                                objRestoreDB.Action = RestoreActionType.Database;
                                objRestoreDB.NoRecovery = true;
                            }
                            else if (dbTag == "2")
                            {
                                objRestoreDB.ReplaceDatabase = false;
                                objRestoreDB.Action = RestoreActionType.Log;
                                objRestoreDB.NoRecovery = false;

                                objRestoreDB.StopAtMarkName = prevPage.smoHeader.Rows[i][0].ToString(); // from marked transaction name of restore of log backup
                            }

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            objRestoreDB.SqlRestore(prevPage.smosvr);
                        }
                    }
                }

                // Every Temp_ database on the server, including any left from earlier runs, is
                // returned to multi-user.
                foreach (Database tmpDB in prevPage.smosvr.Databases)
                {
                    string dbName = tmpDB.Name;
                    if (dbName.StartsWith("Temp_"))
                    {
                        MakeDBMultiUser(tmpDB, false);
                    }
                }
            }
            catch (System.Exception excp)
            {
                LogApp.WriteException("RestoreTempDatabase", excp);
                ShowMessageBoxSafely(excp.ToString(),
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores the temp copies from a log chain by delegating to RestoreHandler. Only
        /// DisplayableException is caught and shown.
        /// </summary>
        internal void RestoreTempDatabaseFromTransactionLog(Server smosvr)
        {
            try
            {
                RestoreHandler.RestoreOfficeServerFromTransactionLogs(smosvr, BackupChainBuilder.DatabaseBackupChains, BackupChainBuilder.MissingBinsFromLastLogBackup, true);
            }
            catch (DisplayableException exp)
            {
                ShowMessageBoxSafely(exp.ToString(),
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Differential variant of RestoreTempDatabase. It checks that the full backup file exists
        /// and reads its header. For each row except KC, it restores the Temp_ copy from the full
        /// file when the row is tagged 5, or from the differential file otherwise. CentralAdmin's
        /// full restore is followed by a log restore, and rows tagged 5 end with a differential
        /// restore of set i+1.
        /// </summary>
        internal void RestoreTempDatabaseInc(SecondPage prevPage)
        {
            char[] charsToTrim = { '[', ']' };
            FileName = FileName.Trim(charsToTrim);

            string strQuery = "";
            DataSet ds = null;
            Database smoDb = null;
            string FileName1 = "";
            string strFullBkUpFileName = "";

            smoDb = prevPage.smosvr.Databases["CentralAdmin"];

            strFullBkUpFileName = FullFileName;
            FileInfo checkFile = new FileInfo(strFullBkUpFileName);
            if (!checkFile.Exists)
            {
                LogApp.WriteErrorMsgByID("RestoreFullAndIncOfficeServer", "UNABLE_TO_LOCATE_FULL_BACKUP_FILE");
                ShowMessageBoxSafely(resMgr.GetString("UNABLE_TO_LOCATE_FULL_BACKUP_FILE"),
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (strFullBkUpFileName.StartsWith("["))
            {
                strFullBkUpFileName = strFullBkUpFileName.Trim(charsToTrim);
            }


            //Restore object to get latest fileheaders of full backup file.
            Restore objRestoreFull = new Restore();

            objRestoreFull.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
            DataTable FullbkHeader = objRestoreFull.ReadBackupHeader(prevPage.smosvr);

            pbStatus.Visible = true;
            try
            {
                for (int i = 0; i < (prevPage.smoHeader.Rows.Count); i++)
                {
                    if (prevPage.smoHeader.Rows[i][9].ToString().ToUpper() != "KC")
                    {
                        int iCurFileTag = int.Parse(prevPage.smoHeader.Rows[i][2].ToString());
                        string strCurDbName = prevPage.smoHeader.Rows[i][9].ToString();

                        if (prevPage.smoHeader.Rows[i][9].ToString().ToUpper() == "CENTRALADMIN")
                        {
                            Restore objRestoreDB = new Restore();
                            Restore objRestoreLogDB = new Restore();
                            Restore objRestoreDiffDB = new Restore();
                            if (strGaldalinDataPath == "")
                            {
                                strGaldalinDataPath = System.IO.Directory.GetCurrentDirectory();

                            }
                            string PathAdminMdf = strGaldalinDataPath + @"\Temp_CentralAdmin.mdf";
                            string PathAdminLdf = strGaldalinDataPath + @"\Temp_CentralAdmin.ldf";

                            objRestoreDB.Action = RestoreActionType.Database;
                            objRestoreDB.Database = "Temp_CentralAdmin";
                            // CentralAdmin's full set and log set are looked up by name in the
                            // full file's header.
                            objRestoreDB.FileNumber = GetFullBackUpFileNumber(strCurDbName, FullbkHeader);
                            objRestoreDB.NoRecovery = true;
                            objRestoreDB.ReplaceDatabase = true;

                            objRestoreLogDB.Action = RestoreActionType.Log;
                            objRestoreLogDB.Database = objRestoreDB.Database;
                            objRestoreLogDB.FileNumber = GetLogBackUpFileNumber(strCurDbName, FullbkHeader);
                            objRestoreLogDB.NoRecovery = false;
                            // The log set for this database in the full-file header gives the
                            // mark name for this log restore.
                            objRestoreLogDB.StopAtMarkName = GetLogBackUpStopAtMarkName(strCurDbName, FullbkHeader);

                            // Tag 5 reads the base and the log from the full file; other rows read
                            // them from the differential file.
                            if (iCurFileTag == 5)
                            {
                                objRestoreDB.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
                                objRestoreLogDB.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
                            }
                            else
                            {
                                objRestoreDB.Devices.AddDevice(FileName, DeviceType.File);
                                objRestoreLogDB.Devices.AddDevice(FileName, DeviceType.File);
                            }

                            objRestoreDB.ReplaceDatabase = true;
                            objRestoreDB.Partial = false;




                            objRestoreDB.RelocateFiles.Add(new RelocateFile("LocalAdmin_data", PathAdminMdf));
                            objRestoreDB.RelocateFiles.Add(new RelocateFile("LocalAdmin_log", PathAdminLdf));

                            objRestoreDiffDB.Action = RestoreActionType.Database;
                            objRestoreDiffDB.Devices.AddDevice(FileName, DeviceType.File);
                            objRestoreDiffDB.Database = "Temp_CentralAdmin";
                            objRestoreDiffDB.FileNumber = i + 1;
                            objRestoreDiffDB.NoRecovery = false;


                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            objRestoreDB.SqlRestore(prevPage.smosvr);
                            objRestoreLogDB.SqlRestore(prevPage.smosvr);

                            if (iCurFileTag == 5)
                            {
                                // restore diff
                                objRestoreDiffDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                                objRestoreDiffDB.Complete += new ServerMessageEventHandler(restore_Complete);

                                objRestoreDiffDB.SqlRestore(prevPage.smosvr);
                            }

                        }
                        else if (prevPage.smoHeader.Rows[i][9].ToString().ToUpper().StartsWith("CENTRALBIN_"))
                        {
                            Restore objRestoreDB = new Restore();
                            Restore objRestoreLogDB = new Restore();
                            Restore objRestoreDiffDB = new Restore();
                            string PathMdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".mdf";
                            string PathLdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".ldf";


                            objRestoreDB.Action = RestoreActionType.Database;
                            objRestoreDB.Database = "Temp_" + prevPage.smoHeader.Rows[i][9].ToString();
                            objRestoreDB.FileNumber = i + 1;
                            objRestoreDB.ReplaceDatabase = true;

                            objRestoreLogDB.Action = RestoreActionType.Log;
                            objRestoreLogDB.Database = objRestoreDB.Database;

                            objRestoreLogDB.FileNumber = GetLogBackUpFileNumber(strCurDbName, FullbkHeader);
                            objRestoreLogDB.NoRecovery = false;
                            objRestoreLogDB.StopAtMarkName = GetLogBackUpStopAtMarkName(strCurDbName, FullbkHeader);


                            if (iCurFileTag == 5)
                            {
                                objRestoreDB.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
                                // For tag 5, the full set's number in the full file replaces the
                                // row index, and recovery is held back for the differential set.
                                objRestoreDB.FileNumber = GetFullBackUpFileNumber(strCurDbName, FullbkHeader);
                                objRestoreDB.NoRecovery = true;
                                objRestoreLogDB.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
                            }
                            else
                            {
                                objRestoreDB.Devices.AddDevice(FileName, DeviceType.File);
                                objRestoreLogDB.Devices.AddDevice(FileName, DeviceType.File);
                            }

                            objRestoreDB.ReplaceDatabase = true;
                            objRestoreDB.Partial = false;

                            objRestoreDB.RelocateFiles.Add(new RelocateFile("Bin_model_data", PathMdf));
                            objRestoreDB.RelocateFiles.Add(new RelocateFile("BIN_model_log", PathLdf));

                            objRestoreDiffDB.Action = RestoreActionType.Database;
                            objRestoreDiffDB.Devices.AddDevice(FileName, DeviceType.File);
                            objRestoreDiffDB.Database = "Temp_" + prevPage.smoHeader.Rows[i][9].ToString();
                            objRestoreDiffDB.FileNumber = i + 1;
                            objRestoreDiffDB.NoRecovery = false;

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            objRestoreDB.SqlRestore(prevPage.smosvr);

                            if (iCurFileTag == 5)
                            {
                                // restore diff
                                objRestoreDiffDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                                objRestoreDiffDB.Complete += new ServerMessageEventHandler(restore_Complete);

                                objRestoreDiffDB.SqlRestore(prevPage.smosvr);
                            }
                        }
                        else
                        {
                            Restore objRestoreDB = new Restore();
                            Restore objRestoreLogDB = new Restore();
                            Restore objRestoreDiffDB = new Restore();
                            string PathMdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".mdf";
                            string PathLdf = strGaldalinDataPath + @"\Temp_" + prevPage.smoHeader.Rows[i][9].ToString() + ".ldf";


                            objRestoreDB.Action = RestoreActionType.Database;
                            objRestoreDB.Database = "Temp_" + prevPage.smoHeader.Rows[i][9].ToString();
                            objRestoreDB.FileNumber = i + 1;
                            objRestoreDB.ReplaceDatabase = true;

                            if (iCurFileTag == 5)
                            {
                                objRestoreDB.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
                                objRestoreDB.FileNumber = GetFullBackUpFileNumber(strCurDbName, FullbkHeader);
                                objRestoreDB.NoRecovery = true;
                            }
                            else
                            {
                                objRestoreDB.Devices.AddDevice(FileName, DeviceType.File);
                                objRestoreLogDB.Devices.AddDevice(FileName, DeviceType.File);
                            }

                            objRestoreDB.ReplaceDatabase = true;
                            objRestoreDB.Partial = false;

                            DataTable table = objRestoreDB.ReadFileList(prevPage.smosvr);

                            //populate these variables from table

                            string logicalFile = table.Rows[0][0].ToString();    //logical database
                            objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalFile, PathMdf));
                            string logicalLog = table.Rows[1][0].ToString();    //logical log
                            objRestoreDB.RelocateFiles.Add(new RelocateFile(logicalLog, PathLdf));


                            objRestoreDiffDB.Action = RestoreActionType.Database;
                            objRestoreDiffDB.Devices.AddDevice(FileName, DeviceType.File);
                            objRestoreDiffDB.Database = "Temp_" + prevPage.smoHeader.Rows[i][9].ToString();
                            objRestoreDiffDB.FileNumber = i + 1;
                            objRestoreDiffDB.NoRecovery = false;

                            objRestoreDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                            objRestoreDB.Complete += new ServerMessageEventHandler(restore_Complete);

                            objRestoreDB.SqlRestore(prevPage.smosvr);

                            if (iCurFileTag == 5)
                            {
                                // restore diff
                                objRestoreDiffDB.PercentComplete += new PercentCompleteEventHandler(restore_PercentComplete);
                                objRestoreDiffDB.Complete += new ServerMessageEventHandler(restore_Complete);

                                objRestoreDiffDB.SqlRestore(prevPage.smosvr);
                            }
                        }
                    }
                }

                foreach (Database tmpDB in prevPage.smosvr.Databases)
                {
                    string dbName = tmpDB.Name;
                    if (dbName.StartsWith("Temp_"))
                    {
                        MakeDBMultiUser(tmpDB, false);
                    }
                }
            }
            catch (System.Exception excp)
            {
                LogApp.WriteException("RestoreTempDatabase", excp);
                ShowMessageBoxSafely(excp.ToString(),
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switches every database on the server to multi-user, with MakeDBMultiUser's own retries
        /// and messages.
        /// </summary>
        private void MakeAllDatabasesMultiUser(Server smosvr)
        {
            foreach (Database tmpDB in smosvr.Databases)
            {
                MakeDBMultiUser(tmpDB, false);
            }
        }

        /// <summary>
        /// ROLLBACK IMMEDIATE rolls back other sessions' open transactions and disconnects them so
        /// the switch takes effect at once. Any error returns false, with a message box in UI mode.
        /// </summary>
        private bool MakeDBSingleUser(Database database, bool IsCL)
        {
            try
            {
                int nrOfUsers = database.Users.Count;
                string strSingleUserKillActivity = "ALTER DATABASE [" + EscapeSqlIdentifier(database.Name) + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
                database.ExecuteNonQuery(strSingleUserKillActivity);
            }
            catch (System.Runtime.InteropServices.COMException excp)
            {
                LogApp.WriteException("MakeDBSingleUser", excp);
                if (!IsCL)
                {
                    ShowMessageBoxSafely(excp.Message,
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }
            catch (System.Exception excp)
            {
                LogApp.WriteException("MakeDBSingleUser", excp);
                if (!IsCL)
                {
                    ShowMessageBoxSafely(excp.Message,
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Lists CentralAdmin, its bins, KC_CentralAdmin, KC, the KC bins, TB_CentralAdmin, the TB
        /// bins, and MigrationPlan when present. A failed connection returns the list empty; query
        /// errors are rethrown.
        /// </summary>
        internal List<string> GetCentralDatabasesFromEngagementCatalog(bool IsCL)
        {
            Server srv = null;
            ServerConnection conn = null;
            List<string> databaseList = new List<string>();

            try
            {
                if (!ConnectToDB(ref srv, ref conn, IsCL))
                {
                    LogApp.WriteToLogFile("ConnectToDB failed");
                    LogApp.SaveLogFile();
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");

                    return databaseList;
                }

                LogApp.WriteToLogFileByID("CONNECTED_TO_SQLSVR2005_Express");
                LogApp.SaveLogFile();

                //to process all the required databases

                databaseList.Add("CentralAdmin");

                string strQuery = "SELECT BinDBName FROM CentralAdmin.dbo.Bin";
                SqlDataReader dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    string strDbName = dr[0].ToString();
                    databaseList.Add(strDbName);
                }
                dr.Close();

                databaseList.Add("KC_CentralAdmin");
                databaseList.Add("KC");
                strQuery = "SELECT DatabaseName FROM KC_CentralAdmin.dbo.Bin";
                dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    string strDbName = dr[0].ToString();
                    databaseList.Add(strDbName);
                }
                dr.Close();

                databaseList.Add("TB_CentralAdmin");
                strQuery = "SELECT DatabaseName FROM TB_CentralAdmin.dbo.Bin";
                dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    string strDbName = dr[0].ToString();
                    databaseList.Add(strDbName);
                }
                dr.Close();

                // Include MigrationPlan if it is present on CS
                strQuery = "SELECT name FROM sys.databases WHERE name = 'MigrationPlan'";
                dr = conn.ExecuteReader(strQuery);
                while (dr.Read())
                {
                    databaseList.Add("MigrationPlan");
                }
                dr.Close();

                conn.Disconnect();

                return databaseList;
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Disconnect();
                }
            }
        }

        /// <summary>
        /// Asks for deadlock priority 6 first and ignores any error; on the session that runs the
        /// ALTER, a higher priority makes it less likely to be chosen as a deadlock victim. SET
        /// MULTI_USER is then tried up to three times. Only failures are followed by the one-second
        /// pause, so two failures and then a success wait two seconds. Each failure shows a box in
        /// UI mode.
        /// </summary>
        private void MakeDBMultiUser(Database database, bool IsCL)
        {
            try
            {
                database.ExecuteNonQuery("SET DEADLOCK_PRIORITY 6");
            }
            catch (Exception)
            {
            }

            int i = 0;
            while (i++ < 3)
            {
                try
                {
                    // Progress is logged only for names starting with CENTRAL.
                    if (database.Name.ToUpper().StartsWith("CENTRAL"))
                    {
                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("TRYING_CHANGE_DBOPTION_X_MULTIUSER"), database.Name));
                        LogApp.SaveLogFile();
                    }
                    
                    string strSingleUserKillActivity = "ALTER DATABASE [" + EscapeSqlIdentifier(database.Name) + "] SET MULTI_USER";
                    database.ExecuteNonQuery(strSingleUserKillActivity);
                    if (database.Name.ToUpper().StartsWith("CENTRAL"))
                    {
                        LogApp.WriteToLogFile(string.Format(resMgr.GetString("SUCCESSFULLY_CHANGE_DBOPTION_X_MULTIUSER"), database.Name.ToString()));
                        LogApp.SaveLogFile();
                    }

                    break;
                }
                catch (System.Runtime.InteropServices.COMException excp)
                {
                    LogApp.WriteException("MakeDBMultiUser", excp);
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(excp.Message,
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (System.Exception excp)
                {
                    LogApp.WriteException("MakeDBMultiUser", excp);
                    if (!IsCL)
                    {
                        ShowMessageBoxSafely(excp.Message,
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Switches the known databases to SIMPLE in one server-side batch, using Windows
        /// authentication. In LIKE, the underscore matches any single character, so CentralBin_%
        /// also accepts names with any character in that spot. A failed connection returns
        /// silently; query errors propagate.
        /// </summary>
        public void SetDatabasesRecoveryModelToSimple()
        {
            Server srv = null;
            ServerConnection conn = null;
            string strMarkedTransactionName = string.Empty;
            if (!ConnectToDB(ref srv, ref conn, true, true))
            {
                return;
            }
            string query = @"
                                DECLARE  @Database	VARCHAR(256)
		                                ,@SQL		NVARCHAR(MAX)
                                DECLARE @CURSOR AS CURSOR
                                SET @CURSOR = CURSOR
                                FOR
	                                SELECT name from sys.databases 
	                                 WHERE name IN ( 'CentralAdmin', 'TB_CentralAdmin', 'KC_CentralAdmin', 'KC', 'MigrationPlan')
		                                OR name LIKE 'CentralBin_%'
		                                OR name LIKE 'TB_CentralBin_%'
		                                OR name LIKE 'KC_CentralBin_%'
                                OPEN @CURSOR 
                                FETCH NEXT FROM @CURSOR INTO @Database
                                WHILE (@@FETCH_STATUS = 0)
                                BEGIN
		                            SET @SQL = 'ALTER DATABASE [' + @Database + '] SET RECOVERY SIMPLE'
		                            EXEC(@SQL)
	                                FETCH NEXT FROM @CURSOR INTO @Database
                                END
                                ";
            conn.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Makes sa the owner and turns TRUSTWORTHY off; errors propagate to the caller.
        /// </summary>
        public void SetDatabaseSecurityOptions(ServerConnection conn, string dbname)
        {
            try
            {
                string strQuery = "ALTER AUTHORIZATION ON DATABASE::[" + EscapeSqlIdentifier(dbname) + "] TO sa";
                conn.ExecuteNonQuery(strQuery);
                strQuery = "ALTER DATABASE [" + EscapeSqlIdentifier(dbname) + "] SET TRUSTWORTHY OFF";
                conn.ExecuteNonQuery(strQuery);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each output character is the matching key character lowered by its one-based position:
        /// the first by one, the second by two, and so on. The result is built from a
        /// seven-character buffer.
        /// </summary>
        public void GeneratePassword(out string PssWD)
        {
            char[] k1key = "<KEY_1>".ToCharArray();
            char[] keyVal = new char[7];
            keyVal.Initialize();
            int i = 0;
            string strretval;

            for (i = 0; i < k1key.Length; i++)
            {
                keyVal[i] = (char)(k1key[i] - (i + 1));
            }
            strretval = new string(keyVal);

            PssWD = strretval;
        }

        /// <summary>
        /// Reads version and server details from CentralAdmin. When that returns false or throws,
        /// it reads them from master, where PreserveDatabaseVersionInMasterDatabase keeps copies
        /// during a restore.
        /// </summary>
        internal bool GetDBVersionAndCFRServerName()
        {
            bool bResult = false;
            try
            {
                bResult = GetDBVersionAndCFRServerName("CentralAdmin");

                if (!bResult)
                {
                    bResult = GetDBVersionAndCFRServerName("master");
                }

                return bResult;
            }
            catch (System.Exception)
            {
                bResult = GetDBVersionAndCFRServerName("master");
                return bResult;
            }
        }

        /// <summary>
        /// try to find centraladmin db first, if Centraladmin database is not available then opens master database
        /// </summary>
        /// <param name="DatabaseName"></param>
        /// <returns></returns>
        internal bool GetDBVersionAndCFRServerName(string DatabaseName)
        {
            // Opens the named database and checks through master's sys.databases that it exists
            // and is not in the restoring state. It then reads the admin and bin version strings
            // and the local CFRServer row. Both versions must start with a digit of at least 4:
            // 4.1 passes and 3.9 fails, and a non-digit first character throws and is reported
            // through the catch. Any failure returns false.
            ServerConnection srvConn = null;

            try
            {
                Server srv = null;
                string strQuery = "";

                bool bResult = false;
                Database database = null;
                DataSet ds = null;

                try
                {
                    // Runs as a UI-mode connection, so a failure shows a message box even at
                    // startup.
                    if (!ConnectToDB(ref srv, ref srvConn, false))
                    {
                        LogApp.WriteToLogFile("GetDBVersionAndCFRServerName Failed");
                        LogApp.SaveLogFile();
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return bResult;
                    }

                    try
                    {
                        LogApp.WriteToLogFile("Trying to open " + DatabaseName + " database");
                        LogApp.SaveLogFile();

                        database = srv.Databases[DatabaseName];

                        LogApp.WriteToLogFile("After open " + DatabaseName + " database");
                        LogApp.SaveLogFile();
                    }
                    catch (System.Exception excp)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(excp.ToString());
                        LogApp.WriteToLogFile("GetDBVersionAndCFRServerName error: " + excp.ToString());
                        LogApp.SaveLogFile();
                        // search in db collection
                        foreach (Database tempDb in srv.Databases)
                        {
                            if (tempDb.Name == DatabaseName && DatabaseName.ToLower() != "master")
                            {
                                database = tempDb;
                                break;
                            }
                        }
                    }

                    if (database == null)
                    {
                        // we failed to locate Admin db
                        ShowMessageBoxSafely(resMgr.GetString("FAILED_FIND_CENTRAL_ADMIN"),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        LogApp.WriteErrorMsgByID("GetDBVersionAndCFRServerName", "FAILED_FIND_CENTRAL_ADMIN");

                        return bResult;
                    }

                    // make sure DB status is ONLINE and not SUSPECT
                    database = srv.Databases["master"];

                    // The name is pasted into the literal unescaped, so only the constant names
                    // the caller uses belong here.
                    strQuery = "SELECT state FROM sys.databases WHERE name = '" + DatabaseName + "'";
                    ds = database.ExecuteWithResults(strQuery);
                    database = srv.Databases[DatabaseName];

                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        //db does not exists return false;
                        return false;
                    }

                    string Result = ds.Tables[0].Rows[0][0].ToString();

                    if (Result == "1") // 0 = ONLINE, 1 = RESTORING----others not important, 3 = RECOVERING, 6 = OFFLINE
                    {
                        // we found Admin Database in restore mode, hence return;
                        return false;
                    }

                    //Some customer DB names on CS do not follow convention - hence, not checking for database.Name == "CentralAdmin" anymore
                    strQuery = "Select VersionName AS 'AdminVersion' from ydbversion where VersionID = 1";

                    ds = database.ExecuteWithResults(strQuery);
                    AdminDBVersion = ds.Tables[0].Rows[0][0].ToString();
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(AdminDBVersion);
                    int intVal = 0;
                    intVal = System.Convert.ToInt32(AdminDBVersion.Substring(0, 1));
                    if (intVal < 4)
                    {
                        LogApp.WriteToLogFile("GetDBVersionAndCFRServerName AdminDBVersion not start with 4");
                        LogApp.SaveLogFile();
                        return bResult;
                    }

                    strQuery = "Select VersionName AS 'BinVersion' from ydbversion where VersionID = 2";
                    ds = database.ExecuteWithResults(strQuery);
                    BinDBVersion = ds.Tables[0].Rows[0][0].ToString();
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(BinDBVersion);
                    int intVal2 = 0;
                    intVal2 = System.Convert.ToInt32(BinDBVersion.Substring(0, 1));
                    if (intVal2 < 4)
                    {
                        return bResult;
                    }
                    
                    //Some customer DB names on CS do not follow convention - hence, not checking for database.Name == "CentralAdmin" anymore
                    strQuery = "select title, servername from CFRServer where localflag = 1";

                    ds = database.ExecuteWithResults(strQuery);

                    // Without a local CFRServer row, the server name falls back to the registry,
                    // the condition is logged, and the method still succeeds.
                    if (ds.Tables[0].Columns.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        CFRServerTitle = ds.Tables[0].Rows[0][0].ToString();
                        strGaldalinServerName = ds.Tables[0].Rows[0][1].ToString();
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(strGaldalinServerName);
                    }
                    else
                    {
                        // this will never come into picture as under user validation we set flag that is checked here
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Office server not configured");
                        if (String.IsNullOrEmpty(strGaldalinServerName))
                        {
                            strGaldalinServerName = GetServerNameFromReg();
                        }

                        LogApp.WriteErrorMsgByID("GetDBVersionAndCFRServerName", "OFFICE_SERVER_NOT_CONFIGURED");
                        LogApp.WriteToLogFile(String.Format("Office server name: {0}", strGaldalinServerName));
                    }

                    bResult = true;
                }
                catch (System.Exception excp)
                {
                    LogApp.WriteException("GetDBVersionAndCFRServerName", excp);
                    ShowMessageBoxSafely(excp.Message,
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return bResult;
                }

                LogApp.WriteToLogFile("GetDBVersionAndCFRServerName returns: " + bResult.ToString());
                LogApp.SaveLogFile();
                return bResult;
            }
            finally
            {
                if (srvConn != null)
                {
                    srvConn.Disconnect();
                }
            }
        }

        internal void SetNextButtonText(string NextText)
        {
            btnNext.Text = NextText;
        }

        internal void ResetNextButtonText()
        {
            // Restores the default label; & marks the access key.
            btnNext.Text = "&Next >";
        }

        internal void DisableCancellButton()
        {
            btnCancel.Enabled = false;
        }

        /// <summary>
        /// Turns the status page's NextPage request into a Next click. The sender's ToString must
        /// equal the page's full type name exactly.
        /// </summary>
        private void UserReq(object sender, System.EventArgs e)
        {
            if (sender.ToString() == "MELRILIX.BackupRestoreUtil.StatusPage")
            {
                UserRequestEventArgs ep = (UserRequestEventArgs)e;
                if (ep.Request == RequestType.NextPage)
                {
                    btnNext_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Locks the office server through the COM lock object and returns true only when the lock
        /// call returns 1. A result of 0 means another user holds the lock: the holder is looked up
        /// in staff and shown together with the machine name. Other results, COM errors and
        /// exceptions show messages and return false; one specific COM error code gets the
        /// sync-service message.
        /// </summary>
        internal bool LockCFRServer(ServerConnection conn)
        {
            GaldalinTrace.WriteLine("LockCFRServer");
            long IsLock = 1;
            string strMessage = "";
            string strQuery = "";

            GaldalinTrace.WriteLine(conn.ServerInstance);

            DataSet dsUN = null;
            try
            {
                //locking the CFRServer
                IPFXLock pCFRServerLock = (PFXPPROXYLib.CPFXLock)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("1231456C-1976-4E63-AE4E-C3DA36CB1A45")));
                GaldalinTrace.WriteLine(strGaldalinServerName);

                IsLock = pCFRServerLock.LockCFRServer("420A97F0-7939-11D4-BD34-0050DAB66630", strGaldalinServerName, "", System.Windows.Forms.SystemInformation.ComputerName, 1);
                GaldalinTrace.WriteLine("pCFRServerLock.LockCFRServer");
                if (IsLock == 0)
                {
                    string sLockUserGUID;
                    string sLockMachineName;
                    string resultName;

                    if (pCFRServerLock.GetCFRServerLockInfo(out sLockUserGUID, out sLockMachineName) == 1)
                    {
                        GaldalinTrace.WriteLine("pCFRServerLock.GetCFRServerLockInfo");
                        // A holder missing from staff makes Rows[0] throw, which the general catch
                        // reports as an unknown locking error.
                        strQuery = @"Select lastName,FirstName from CentralAdmin..staff where staffguid = '" + EscapeSqlLiteral(sLockUserGUID) + "'";

                        dsUN = conn.ExecuteWithResults(strQuery);
                        GaldalinTrace.WriteLine("conn.ExecuteWithResults");
                        resultName = dsUN.Tables[0].Rows[0][0].ToString() + ", " + dsUN.Tables[0].Rows[0][1].ToString();

                        GaldalinTrace.WriteLine(resultName);

                        if (resultName.Length == 0)
                            resultName = sLockUserGUID;

                        ShowMessageBoxSafely(String.Format(resMgr.GetString("CENTRAL_ADMIN_IN_USE"),
                            resultName, sLockMachineName),
                            resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (IsLock != 1)
                {
                    strMessage = String.Format(resMgr.GetString("UNKNOWN_ERROR_OCCURRED"),
                        strGaldalinServerName, IsLock);

                    ShowMessageBoxSafely(strMessage,
                        resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }
            catch (System.Runtime.InteropServices.COMException excp)
            {
                if (excp.ErrorCode == -2147220961)
                {
                    strMessage = String.Format(resMgr.GetString("SYNC_SERVICE_NOT_RUNNING"),
                        strGaldalinServerName);
                }
                else
                {
                    strMessage = String.Format(resMgr.GetString("UNKNOWN_ERROR_LOCKING_OFFICE_SERVER"),
                        strGaldalinServerName, excp.ErrorCode, excp.Source, excp.Message);
                }

                ShowMessageBoxSafely(strMessage,
                     resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (System.Exception excp)
            {
                strMessage = String.Format(resMgr.GetString("UNKNOWN_ERROR_LOCKING_OFFICE_SERVER"),
                    strGaldalinServerName, "", excp.Source, excp.Message);

                ShowMessageBoxSafely(strMessage,
                    resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Target of the Invoke in ShowMessageBoxSafely, so it runs on the UI thread.
        /// </summary>
        private void ShowMessage(System.Windows.Forms.IWin32Window topWindow,
            string strError, string strTitle, System.Windows.Forms.MessageBoxButtons msgBoxButtons, 
            System.Windows.Forms.MessageBoxIcon msgBoxIcon)
        {
            MessageBox.Show(topWindow, strError, strTitle, msgBoxButtons, msgBoxIcon);
        }

        /// <summary>
        /// Safe to call from any thread: off the UI thread the box is shown through Invoke with the
        /// form as owner, which blocks the caller until the box closes.
        /// </summary>
        internal void ShowMessageBoxSafely(string strMsg, string strCaption, MessageBoxButtons btns, MessageBoxIcon icon)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowMsgBoxDelegate(ShowMessage),
                    new object[] { this, strMsg, strCaption, btns, icon });
            }
            else
            {
                MessageBox.Show(this, strMsg, strCaption, btns, icon);
            }
        }

        /// <summary>
        /// Returns the one-based position of the last full set (tag 1) for the database, or -1 when
        /// there is none. With rows (1, CentralAdmin), (1, CentralBin_1), (2, CentralAdmin), (2,
        /// CentralBin_1), CentralBin_1 gives 2. Names compare case-sensitively, and a non-numeric
        /// tag throws.
        /// </summary>
        private int GetFullBackUpFileNumber(string diffDbName, DataTable fullBackupSet)
        {
            try
            {
                int fileNumResult = -1;

                for (int i = fullBackupSet.Rows.Count, j = 0; j < i; j++)
                {
                    int dbTag = int.Parse(fullBackupSet.Rows[j][2].ToString());

                    if (fullBackupSet.Rows[j][9].ToString() == diffDbName && dbTag == 1)
                        fileNumResult = j + 1;
                }

                return fileNumResult;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same scan for log sets (tag 2); in the same example CentralBin_1 gives 4.
        /// </summary>
        private int GetLogBackUpFileNumber(string DbName, DataTable fullBackupSet)
        {
            try
            {
                int fileNumResult = -1;

                for (int i = fullBackupSet.Rows.Count, j = 0; j < i; j++)
                {
                    int dbTag = int.Parse(fullBackupSet.Rows[j][2].ToString());

                    if (fullBackupSet.Rows[j][9].ToString() == DbName && dbTag == 2)
                        fileNumResult = j + 1;
                }

                return fileNumResult;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes column 0 of the database's last log set as the mark. When that value is just the
        /// database name, column 1 is used instead. Returns empty when there is no log set.
        /// </summary>
        private string GetLogBackUpStopAtMarkName(string DbName, DataTable LogBackupSetHeader)
        {
            try
            {
                string markedTransactionName = string.Empty;

                for (int i = LogBackupSetHeader.Rows.Count, j = 0; j < i; j++)
                {
                    int dbTag = int.Parse(LogBackupSetHeader.Rows[j][2].ToString());

                    if (LogBackupSetHeader.Rows[j][9].ToString() == DbName && dbTag == 2)
                    {
                        markedTransactionName = LogBackupSetHeader.Rows[j][0].ToString();

                        if(markedTransactionName.Trim().ToUpper() == DbName.ToUpper())
                        {
                            markedTransactionName = LogBackupSetHeader.Rows[j][1].ToString();
                        }
                    }
                }

                return markedTransactionName;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forces the validation page's grid to initialize when the form loads.
        /// </summary>
        private void BackupRestoreWizard_Load(object sender, EventArgs e)
        {
            GetValidationPage().GcAlternativeOptions.ForceInitialize();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 800);
        }

        /// <summary>
        /// Copies the painted row appearance onto the selected-row appearance of the validation
        /// page's grid.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            GetValidationPage().GvAlternativeOptions.Appearance.SelectedRow.Assign(GetValidationPage().GvAlternativeOptions.PaintAppearance.Row);
        }

        private void BackupRestoreWizard_Shown(object sender, EventArgs e)
        {
        }

        #endregion
    }
}

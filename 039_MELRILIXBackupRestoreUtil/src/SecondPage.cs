/*
 * Runs the wizard step where the user picks either a backup or a restore of the CentralAdmin
 * database, and the .bak file it involves. For a backup, the checkboxes choose a full,
 * differential or transaction-log backup, and the save dialog proposes a timestamped name. For a
 * restore, the user's credentials are tested first. Then the file's header is read through SMO to
 * set externalBackupType and to compare database versions, and a differential also asks for a
 * matching full backup file. The file handlers fill the shared fields smosvr, smoHeader,
 * externalBackupType and Diff_fail and the two path boxes, whose TextChanged handlers toggle Next.
 * OnWizardNext reads all of these to set the wizard's restore flags and to name the next page.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.CommonUI;
using System.Text.RegularExpressions;
using Galdalin.Engagement.Infrastructure;

namespace MELRILIX.BackupRestoreUtil
{
    /// <summary>
    /// Besides holding the controls, the page keeps the header state that ValidateBackupFileChain
    /// reads back through Wizard.GetSecondPage().
    /// </summary>
    public class SecondPage : BRWizardPage
    {
        private System.Windows.Forms.GroupBox cbBackupAndRestore;
        internal System.Windows.Forms.RadioButton rBtnBackup;
        internal System.Windows.Forms.RadioButton rBtnRestoreBin;
        private System.Windows.Forms.CheckBox cb_Incremental;
        private System.Windows.Forms.CheckBox cb_RestoreBinders;
        internal System.Windows.Forms.CheckBox cb_BindersOnly;
        private System.Windows.Forms.Label lblOptionDescriptionMessage;
        private System.Windows.Forms.GroupBox gb_details;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Chosen backup path after mapped-drive conversion. It is read-only, so only the file
        /// buttons and the option handlers change it, and its TextChanged handler turns Next on
        /// whenever it is non-empty.
        /// </summary>
        internal System.Windows.Forms.TextBox tbFileNameValue;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnSelecBackupFile;
        internal System.Windows.Forms.ProgressBar pbBackupRestore;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnSelecFullBackupFile;
        /// <summary>
        /// Full backup path paired with a differential restore file. It is shown only after the
        /// header of the picked file reports a differential.
        /// </summary>
        internal System.Windows.Forms.TextBox tbFullFileNameValue;
        private System.Windows.Forms.Label lblFullBackupFileName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbSqlAuth;
        private System.Windows.Forms.RadioButton rbWindowsAuth;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtLoginName;
        private System.Windows.Forms.Label lblLoginName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.CheckBox cb_TransactionLog;
        /// <summary>
        /// Stays disabled until OnSetActive enables it from Wizard.IsMigrationInstalled; no handler
        /// reacts to its changes.
        /// </summary>
        internal System.Windows.Forms.CheckBox cb_MigrationPlan;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Win32 return codes of WNetGetConnection; ConvertMappedDriveToUNC treats 1200 and 2250 as
        /// "not a network drive" and any other non-zero code as a failure.
        /// </summary>
        private const int NO_ERROR = 0;
        private const int ERROR_BAD_DEVICE = 1200;
        private const int ERROR_NOT_CONNECTED = 2250;

        // A database version such as "12.0.4100.1": exactly four dot-separated numbers.
        private static readonly Regex DbVersionRegex = new Regex(@"^(\d+\.){3}(\d+)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Win32 call that, for a local device name such as "Z:", writes the network name mapped to
        /// it into the buffer; the length is passed in and may be updated.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetGetConnection")]
        public static extern int WNetGetConnection(string strLocalName, StringBuilder strbldRemoteName, ref int intRemoteNameLength);

        /// <summary>
        /// Text of the BackupType column from the last header row ReadRestoreHeader looked at; a
        /// CentralAdmin differential row changes it to "DIFF DB".
        /// </summary>
        internal String Backup_type = "";
        public SecondPage()
        {
            InitializeComponent();
            lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("SELECT_BACKUP_ERSTORE_OPTION");
            lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("SELECT_TO_BACK_UP_OR_RESTORE");
            // Setting Checked raises rBtnBackup_CheckedChanged here, which disables binders-only
            // and empties both path boxes before the page is shown.
            rBtnBackup.Checked = true;
            lblFullBackupFileName.Visible = false;
            tbFullFileNameValue.Visible = false;
            btnSelecFullBackupFile.Visible = false;
            // Re-enabled by OnSetActive only when the wizard reports migration support.
            cb_MigrationPlan.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) 
                    components.Dispose();

            base.Dispose(disposing);
        }

        protected internal override bool OnSetActive()
        {
            // This needs to be called first.
            if (!base.OnSetActive())
                return false;

            Wizard.ResetNextButtonText();
            // Next is off by default; the check below turns it on only when a path is already
            // chosen and no differential is waiting for its full backup.
            Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Help);
            cb_MigrationPlan.Enabled = Wizard.IsMigrationInstalled;
            if (tbFileNameValue.Text.Length > 0 && !Diff_fail)
            {
                Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);
            }

           


            cb_Incremental.Visible = true;
            pbBackupRestore.Visible = false;

            // With no configured server title there is nothing to name a backup after, so the page
            // is forced into restore mode and the backup options are disabled. The information
            // message appears only while no file has been picked, so it does not reappear after a
            // file is chosen.
            if (Wizard.CFRServerTitle == "")
            {
                rBtnRestoreBin.Enabled = true;
                // Checking this radio runs rBtnRestoreBin_CheckedChanged, which resets
                // authentication to Windows and enlarges the option group.
                rBtnRestoreBin.Checked = true;
                rBtnBackup.Enabled = false;
                rBtnBackup.Checked = false;
                cb_BindersOnly.Enabled = false;
                cb_Incremental.Enabled = false;

                Wizard.LogApp.WriteErrorMsgByID("btnSelecBackupFile_Click", "OFFICE_SERVER_NOT_CONFIGURED");
                if (tbFileNameValue.Text == "")
                {

                    MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("OFFICE_SERVER_NOT_CONFIGURED_FULL_MSG"),
                        BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return true;
                }
            }
            return true;
        }
        private void DisplayWarningIfTransactionLogbackupisDetected()
        {
            // A separate wizard instance, disposed after the check, answers whether a
            // transaction-log backup of CentralAdmin already exists; if so, the user is warned not
            // to delete that backup.
            using (var wizard = new BackupRestoreWizard())
            {
                if (true == wizard.TransactionLogBackupHasBeenTaken("CentralAdmin", 7))
                {
                    MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("TRANSACTION_LOG_BACKUP_DETECTED_DO_NOT_DELETE_THIS_BACKUP"),
                        BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Returns the name of the page to move to. Backups store their type on the wizard and go
        /// to ConfirmPage. Restores first validate log chains and credentials and may return this
        /// page's own name, ValidationPage or null instead.
        /// </summary>
        protected internal override string OnWizardNext()
        {          
            string nextPage = "ConfirmPage";

            if (rBtnBackup.Checked == true)
            {
                // The incremental and transaction-log boxes disable each other, so this chain
                // meets at most one of them checked; the differential case is tested first.
                if (cb_Incremental.Checked == true)
                    Wizard.externalBackupType = ExternalBackupType.Differencial;
                else if (this.cb_TransactionLog.Checked == true)
                {
                    // FullBackupHasBeenTaken shows its own stop message when no full backup
                    // exists, so nothing more is shown here.
                    if (this.FullBackupHasBeenTaken())
                    {
                        Wizard.externalBackupType = ExternalBackupType.TransactionLog;
                    }
                    else
                    {
                        Wizard.SetWizardButtons(BRWizardButton.Back);
                        // Emptying the path raises tbFileNameValue_TextChanged, which leaves only
                        // Back enabled until a new file is chosen.
                        this.tbFileNameValue.Text = string.Empty;
                        //stay on the same page when the necessary full backup not found
                        nextPage = "SecondPage";
                    }
                }
                else
                {
                    Wizard.externalBackupType = ExternalBackupType.Full;
                    this.DisplayWarningIfTransactionLogbackupisDetected();
                }
                Wizard.IsBinderRestore = false;
                Wizard.IsOSRestore = false;

                return nextPage;
            }
            if (rBtnRestoreBin.Checked == true)
            {
                 Wizard.ListBackupFilesOnConfirmPage = false;
                LogBackupChainsBuildStatus status = LogBackupChainsBuildStatus.None;
                // This is the page's own field, set by ReadRestoreHeader when the file was picked,
                // not Wizard.externalBackupType.
                if (externalBackupType == ExternalBackupType.TransactionLog)
                {
                    // The buttons are hidden while the chains are built, and each outcome below
                    // sets them again or moves to another page.
                    Wizard.SetWizardButtons(0); //show no buttons while building LogBackupChains  - will show upon completion
                    Wizard.ListBackupFilesOnConfirmPage = true;
                    status = this.ValidateBackupFileChain();
                    // A failed or cancelled chain build keeps the user here with only Back
                    // available; null is returned instead of a page name.
                    if (status == LogBackupChainsBuildStatus.UnknownErrors ||
                        status == LogBackupChainsBuildStatus.ProcessAbortedByUser)
                    {
                        Wizard.SetWizardButtons(BRWizardButton.Back);
                        return null;
                    }
                    else if (status == LogBackupChainsBuildStatus.ChainsAreIncompleted)
                    {
                        return "ValidationPage";
                    }
                    else if (status == LogBackupChainsBuildStatus.Succeeded)
                    {
                        nextPage = "ConfirmPage";
                    }
                    else return "SecondPage";

                    Wizard.IsBinderRestore = false;
                    Wizard.IsOSRestore = true;
                }

                // Binders-only overrides the target chosen above, so a transaction-log file
                // restored as binders only still goes to SelectIndividualBindersPage.
                if (cb_BindersOnly.Checked)
                {
                    Wizard.IsBinderRestore = true;
                    Wizard.IsOSRestore = false;
                    Wizard.IsMigrationPlanRestore = false;
                    nextPage = "SelectIndividualBindersPage";
                }
                else if (cb_MigrationPlan.Checked)
                {
                    Wizard.IsBinderRestore = false;
                    Wizard.IsOSRestore = true;
                    Wizard.IsMigrationPlanRestore = true;
                }
                else
                {
                    Wizard.IsBinderRestore = false;
                    Wizard.IsOSRestore = true;
                    Wizard.IsMigrationPlanRestore = false;
                }
                // The credentials are stored on the wizard before the connection test that
                // follows.
                Wizard.UseWindowsAuthentication = rbWindowsAuth.Checked;
                Wizard.SqlUserName = txtLoginName.Text;
                Wizard.SqlPassword = txtPassword.Text;
                
                // A failed login turns the note red and keeps the page instead of moving on.
                if(!IsAuthenticated())
                {
                    lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LOGIN_AUTHENTICATION_FAIL_MESSAGE");
                    lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Red;
                    return "SecondPage";
                }
                // The wizard-level backup type is cleared for restores, while the page field keeps
                // the type read from the header.
                Wizard.externalBackupType = ExternalBackupType.None;

                return nextPage;
            }

            // Reached only when neither mode radio is checked; it then returns RestoreOfficeServer
            // with the binder-restore flag set.
            if (rBtnRestoreBin.Checked == true)
            {
                Wizard.IsBinderRestore = false;
                return "RestoreOfficeServer";
            }
            else
            {
                Wizard.IsBinderRestore = true;
                return "RestoreOfficeServer";
            }

        }

        /// <summary>
        /// Sets the binder and OS restore flags from binders-only, then tries a connection. smosvr
        /// is passed by reference, so the connect call can fill it for later header reads. Any
        /// exception is logged and counts as a failed login. The connection is disconnected whether
        /// or not the test succeeds.
        /// </summary>
        private bool IsAuthenticated()
        {
          
            if (cb_BindersOnly.Checked)
            {
                Wizard.IsBinderRestore = true;
                Wizard.IsOSRestore = false;
            }
            else
            {
                Wizard.IsBinderRestore = false;
                Wizard.IsOSRestore = true;
            }

            ServerConnection serverConn = null;
            try
            {
                return Wizard.ConnectToDB(ref smosvr, ref serverConn, false);
            }
            catch (Exception ex)
            {
                Wizard.LogApp.WriteException("IsAuthenticated", ex);
                return false;
            }
            finally
            {
                if (serverConn != null)
                    serverConn.Disconnect();
            }

        }

        /// <summary>
        /// Builds and wires the controls. Positions, sizes and texts come from the resource file
        /// through ApplyResources, so layout changes belong there.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecondPage));
            this.cbBackupAndRestore = new System.Windows.Forms.GroupBox();
            this.cb_TransactionLog = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rbWindowsAuth = new System.Windows.Forms.RadioButton();
            this.rbSqlAuth = new System.Windows.Forms.RadioButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblOptionDescriptionMessage = new System.Windows.Forms.Label();
            this.cb_BindersOnly = new System.Windows.Forms.CheckBox();
            this.cb_Incremental = new System.Windows.Forms.CheckBox();
            this.rBtnRestoreBin = new System.Windows.Forms.RadioButton();
            this.rBtnBackup = new System.Windows.Forms.RadioButton();
            this.cb_RestoreBinders = new System.Windows.Forms.CheckBox();
            this.gb_details = new System.Windows.Forms.GroupBox();
            this.btnSelecFullBackupFile = new System.Windows.Forms.Button();
            this.tbFullFileNameValue = new System.Windows.Forms.TextBox();
            this.lblFullBackupFileName = new System.Windows.Forms.Label();
            this.btnSelecBackupFile = new System.Windows.Forms.Button();
            this.tbFileNameValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pbBackupRestore = new System.Windows.Forms.ProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.cb_MigrationPlan = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).BeginInit();
            this.cbBackupAndRestore.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gb_details.SuspendLayout();
            this.SuspendLayout();
            // 
            // pc_logo
            // 
            resources.ApplyResources(this.pc_logo, "pc_logo");
            // 
            // lbl_Bottom
            // 
            resources.ApplyResources(this.lbl_Bottom, "lbl_Bottom");
            // 
            // lbl_Top
            // 
            resources.ApplyResources(this.lbl_Top, "lbl_Top");
            // 
            // lbl_headingSeperator
            // 
            resources.ApplyResources(this.lbl_headingSeperator, "lbl_headingSeperator");
            // 
            // cbBackupAndRestore
            // 
            this.cbBackupAndRestore.Controls.Add(this.cb_MigrationPlan);
            this.cbBackupAndRestore.Controls.Add(this.cb_TransactionLog);
            this.cbBackupAndRestore.Controls.Add(this.groupBox3);
            this.cbBackupAndRestore.Controls.Add(this.groupBox2);
            this.cbBackupAndRestore.Controls.Add(this.cb_BindersOnly);
            this.cbBackupAndRestore.Controls.Add(this.cb_Incremental);
            this.cbBackupAndRestore.Controls.Add(this.rBtnRestoreBin);
            this.cbBackupAndRestore.Controls.Add(this.rBtnBackup);
            this.cbBackupAndRestore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.cbBackupAndRestore, "cbBackupAndRestore");
            this.cbBackupAndRestore.Name = "cbBackupAndRestore";
            this.cbBackupAndRestore.TabStop = false;
            // 
            // cb_TransactionLog
            // 
            resources.ApplyResources(this.cb_TransactionLog, "cb_TransactionLog");
            this.cb_TransactionLog.Name = "cb_TransactionLog";
            this.cb_TransactionLog.CheckedChanged += new System.EventHandler(this.cb_TransactionLog_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.rbWindowsAuth);
            this.splitContainer1.Panel1.Controls.Add(this.rbSqlAuth);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.lblPassword);
            this.splitContainer1.Panel2.Controls.Add(this.lblLoginName);
            this.splitContainer1.Panel2.Controls.Add(this.txtPassword);
            this.splitContainer1.Panel2.Controls.Add(this.txtLoginName);
            // 
            // rbWindowsAuth
            // 
            resources.ApplyResources(this.rbWindowsAuth, "rbWindowsAuth");
            this.rbWindowsAuth.Checked = true;
            this.rbWindowsAuth.Name = "rbWindowsAuth";
            this.rbWindowsAuth.TabStop = true;
            this.rbWindowsAuth.UseVisualStyleBackColor = true;
            this.rbWindowsAuth.CheckedChanged += new System.EventHandler(this.SelectLoginType);
            // 
            // rbSqlAuth
            // 
            resources.ApplyResources(this.rbSqlAuth, "rbSqlAuth");
            this.rbSqlAuth.Name = "rbSqlAuth";
            this.rbSqlAuth.UseVisualStyleBackColor = true;
            this.rbSqlAuth.CheckedChanged += new System.EventHandler(this.SelectLoginType);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblLoginName
            // 
            resources.ApplyResources(this.lblLoginName, "lblLoginName");
            this.lblLoginName.Name = "lblLoginName";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.TextChanged += new System.EventHandler(this.UpdateState);
            // 
            // txtLoginName
            // 
            resources.ApplyResources(this.txtLoginName, "txtLoginName");
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.TextChanged += new System.EventHandler(this.UpdateState);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblOptionDescriptionMessage);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblOptionDescriptionMessage
            // 
            this.lblOptionDescriptionMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblOptionDescriptionMessage, "lblOptionDescriptionMessage");
            this.lblOptionDescriptionMessage.Name = "lblOptionDescriptionMessage";
            // 
            // cb_BindersOnly
            // 
            resources.ApplyResources(this.cb_BindersOnly, "cb_BindersOnly");
            this.cb_BindersOnly.Name = "cb_BindersOnly";
            this.cb_BindersOnly.CheckedChanged += new System.EventHandler(this.cb_BindersOnly_CheckedChanged);
            // 
            // cb_Incremental
            // 
            resources.ApplyResources(this.cb_Incremental, "cb_Incremental");
            this.cb_Incremental.Name = "cb_Incremental";
            this.cb_Incremental.CheckedChanged += new System.EventHandler(this.cb_Incremental_CheckedChanged);
            // 
            // rBtnRestoreBin
            // 
            resources.ApplyResources(this.rBtnRestoreBin, "rBtnRestoreBin");
            this.rBtnRestoreBin.Name = "rBtnRestoreBin";
            this.rBtnRestoreBin.CheckedChanged += new System.EventHandler(this.rBtnRestoreBin_CheckedChanged);
            // 
            // rBtnBackup
            // 
            resources.ApplyResources(this.rBtnBackup, "rBtnBackup");
            this.rBtnBackup.Name = "rBtnBackup";
            this.rBtnBackup.CheckedChanged += new System.EventHandler(this.rBtnBackup_CheckedChanged);
            // 
            // cb_RestoreBinders
            // 
            resources.ApplyResources(this.cb_RestoreBinders, "cb_RestoreBinders");
            this.cb_RestoreBinders.Name = "cb_RestoreBinders";
            // 
            // gb_details
            // 
            this.gb_details.Controls.Add(this.btnSelecFullBackupFile);
            this.gb_details.Controls.Add(this.tbFullFileNameValue);
            this.gb_details.Controls.Add(this.lblFullBackupFileName);
            this.gb_details.Controls.Add(this.btnSelecBackupFile);
            this.gb_details.Controls.Add(this.tbFileNameValue);
            this.gb_details.Controls.Add(this.label3);
            this.gb_details.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gb_details, "gb_details");
            this.gb_details.Name = "gb_details";
            this.gb_details.TabStop = false;
            this.gb_details.Enter += new System.EventHandler(this.gb_details_Enter);
            // 
            // btnSelecFullBackupFile
            // 
            resources.ApplyResources(this.btnSelecFullBackupFile, "btnSelecFullBackupFile");
            this.btnSelecFullBackupFile.Name = "btnSelecFullBackupFile";
            this.btnSelecFullBackupFile.Click += new System.EventHandler(this.btnSelecFullBackupFile_Click);
            // 
            // tbFullFileNameValue
            // 
            resources.ApplyResources(this.tbFullFileNameValue, "tbFullFileNameValue");
            this.tbFullFileNameValue.Name = "tbFullFileNameValue";
            this.tbFullFileNameValue.ReadOnly = true;
            this.tbFullFileNameValue.TabStop = false;
            this.tbFullFileNameValue.TextChanged += new System.EventHandler(this.tbFullFileNameValue_TextChanged);
            // 
            // lblFullBackupFileName
            // 
            resources.ApplyResources(this.lblFullBackupFileName, "lblFullBackupFileName");
            this.lblFullBackupFileName.Name = "lblFullBackupFileName";
            // 
            // btnSelecBackupFile
            // 
            resources.ApplyResources(this.btnSelecBackupFile, "btnSelecBackupFile");
            this.btnSelecBackupFile.Name = "btnSelecBackupFile";
            this.btnSelecBackupFile.Click += new System.EventHandler(this.btnSelecBackupFile_Click);
            // 
            // tbFileNameValue
            // 
            resources.ApplyResources(this.tbFileNameValue, "tbFileNameValue");
            this.tbFileNameValue.Name = "tbFileNameValue";
            this.tbFileNameValue.ReadOnly = true;
            this.tbFileNameValue.TabStop = false;
            this.tbFileNameValue.TextChanged += new System.EventHandler(this.tbFileNameValue_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "bak";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // pbBackupRestore
            // 
            resources.ApplyResources(this.pbBackupRestore, "pbBackupRestore");
            this.pbBackupRestore.Name = "pbBackupRestore";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // cb_MigrationPlan
            // 
            resources.ApplyResources(this.cb_MigrationPlan, "cb_MigrationPlan");
            this.cb_MigrationPlan.Name = "cb_MigrationPlan";
            // 
            // SecondPage
            // 
            this.Controls.Add(this.cbBackupAndRestore);
            this.Controls.Add(this.pbBackupRestore);
            this.Controls.Add(this.gb_details);
            this.Name = "SecondPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SecondPage_Load);
            this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
            this.Controls.SetChildIndex(this.pc_logo, 0);
            this.Controls.SetChildIndex(this.lbl_Top, 0);
            this.Controls.SetChildIndex(this.lbl_Bottom, 0);
            this.Controls.SetChildIndex(this.gb_details, 0);
            this.Controls.SetChildIndex(this.pbBackupRestore, 0);
            this.Controls.SetChildIndex(this.cbBackupAndRestore, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).EndInit();
            this.cbBackupAndRestore.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gb_details.ResumeLayout(false);
            this.gb_details.PerformLayout();
            this.ResumeLayout(false);

        }


        #region Private

        /// <summary>
        /// A blank name, after trimming, for the last full CentralAdmin backup means none was
        /// taken. The user is told to run a full backup first, and false is returned. Exceptions
        /// reach OnWizardNext unchanged.
        /// </summary>
        private bool FullBackupHasBeenTaken()
        {
            try
            {
                string fileName = Wizard.LastFullBackupFileNameForDatabase("CentralAdmin", true);
                fileName = fileName.Trim();
                if (fileName.Trim().Length <= 0)
                {
                    Wizard.ShowMessageBoxSafely(BackupRestoreWizard.resMgr.GetString("RUN_FULL_BACKUP_PRIORT_TRANSACTION_LOG_BACKUP"),
                    BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Only transaction-log restores need their log chains built; every other type succeeds at
        /// once. A DisplayableException is shown to the user, and any other exception is only
        /// written to the log. Both give UnknownErrors, which OnWizardNext answers by staying here
        /// with Back.
        /// </summary>
        private LogBackupChainsBuildStatus ValidateBackupFileChain()
        {
            // Stays UnknownErrors unless the chain builder returns a status.
            var status = LogBackupChainsBuildStatus.UnknownErrors;
            try
            {
                var page = Wizard.GetSecondPage();
                if (page.externalBackupType != ExternalBackupType.TransactionLog)
                    return LogBackupChainsBuildStatus.Succeeded;

                
                 // The builder gets the server filled during the credential check and the UNC path
                 // in the file box.
                 status = Wizard.BackupChainBuilder.TryToBuildLogBackupChainsForAllDatabases(Wizard.GetSecondPage().smosvr, Wizard.GetSecondPage().tbFileNameValue.Text);

            }
            catch (DisplayableException ex)
            {
                MessageBox.Show(ex.Message,BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return LogBackupChainsBuildStatus.UnknownErrors;
            }
            catch (Exception ex)
            {
                Wizard.LogApp.WriteToLogFile(ex.Message);
                return LogBackupChainsBuildStatus.UnknownErrors;
            }
            return status;
        }
       

        /// <summary>
        /// Keeps differential and transaction-log backups exclusive, and drops the picked file
        /// because the proposed file name depends on the backup type.
        /// </summary>
        private void cb_Incremental_CheckedChanged(object sender, EventArgs e)
        {
            pbBackupRestore.Visible = false;
            if (cb_Incremental.Checked)
            {
                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_INCREMENTAL_BACKUP_NOTE");
                // Unchecking the transaction-log box raises its own CheckedChanged handler, which
                // can rewrite the note and re-enable this box before the next lines run.
                cb_TransactionLog.CheckState = CheckState.Unchecked;
                cb_TransactionLog.Enabled = false;
            }
            else
            {
                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_FULL_BACKUP_NOTE");
                cb_TransactionLog.Enabled = true;
            }
            tbFileNameValue.Text = null;
            tbFullFileNameValue.Text = null;
            pbBackupRestore.Value = 0;
            Diff_fail = false;
            lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Switching between a whole restore and a binders-only restore changes the note and drops
        /// the picked file, any full-backup pairing and its controls.
        /// </summary>
        private void cb_BindersOnly_CheckedChanged(object sender, EventArgs e)
        {
            pbBackupRestore.Visible = false;
            if (cb_BindersOnly.Checked)
            {
                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_BINDER_NOTE");
            }
            else
            {
                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_CENTRAL_ADMIN_NOTE");
            }
            tbFileNameValue.Text = null;
            tbFullFileNameValue.Text = null;
            pbBackupRestore.Value = 0;
            lblFullBackupFileName.Visible = false;
            tbFullFileNameValue.Visible = false;
            btnSelecFullBackupFile.Visible = false;
            Diff_fail = false;
            lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// SMO server filled by the credential check or by DisplayBackupDetails, and reused for
        /// header reads, differential pairing and chain validation.
        /// </summary>
        internal Server smosvr;
        /// <summary>
        /// Backup header rows of the picked restore file, one row per backup set; it is kept so a
        /// differential can later be matched with a full backup.
        /// </summary>
        internal DataTable smoHeader;
        /// <summary>
        /// Type found in the picked restore file; it is None before a file is read, after a version
        /// mismatch and when no CentralAdmin set is found.
        /// </summary>
        internal ExternalBackupType externalBackupType;

        /// <summary>
        /// True while a restore file is being read or while a differential lacks a matching full
        /// backup; OnSetActive keeps Next off while it is set.
        /// </summary>
        internal bool Diff_fail = false;
        private void rBtnBackup_CheckedChanged(object sender, EventArgs e)
        {
            pbBackupRestore.Visible = false;
            if (rBtnBackup.Checked)
            {
                cb_BindersOnly.Enabled = false;
                rBtnRestoreBin.Checked = false;
                cb_BindersOnly.CheckState = CheckState.Unchecked;
                if (cb_Incremental.Checked)
                    lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_INCREMENTAL_BACKUP_NOTE");
                else
                    lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_FULL_BACKUP_NOTE");
                lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                // Binders-only becomes available again only when a server title is configured, the
                // same condition OnSetActive uses.
                if (Wizard.CFRServerTitle != "")
                {
                    cb_BindersOnly.Enabled = true;
                }

            }
            // Emptied with "" rather than null: Mono raises TextChanged for null on an empty box (.NET does not), and the
            // constructor comes here before the page is in the wizard that the handlers call.
            tbFileNameValue.Text = "";
            tbFullFileNameValue.Text = "";
            pbBackupRestore.Value = 0;
            lblFullBackupFileName.Visible = false;
            tbFullFileNameValue.Visible = false;
            btnSelecFullBackupFile.Visible = false;
            Diff_fail = false;
        }

        /// <summary>
        /// Entering restore mode enables the authentication choice and disables the backup-type
        /// boxes. Leaving it does the reverse and disables and clears the credential fields.
        /// </summary>
        private void rBtnRestoreBin_CheckedChanged(object sender, EventArgs e)
        {
            pbBackupRestore.Visible = false;
            if (rBtnRestoreBin.Checked)
            {
                this.rbWindowsAuth.Enabled = true;
                this.rbSqlAuth.Enabled = true;
                cb_Incremental.CheckState = CheckState.Unchecked;
                this.cb_TransactionLog.CheckState = CheckState.Unchecked;
                cb_Incremental.Enabled = false;
                this.cb_TransactionLog.Enabled = false;
                rBtnBackup.Checked = false;
                if (cb_BindersOnly.Checked)
                {
                    lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_BINDER_NOTE");
                }
                else
                {
                    lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_CENTRAL_ADMIN_NOTE");
                }
                tbFileNameValue.Text = string.Empty;
                // Grows the option group one pixel at a time up to a height of 198, keeping the
                // details group 13 pixels below it; from the collapsed height of 108 this takes 90
                // steps.
                for (int i = cbBackupAndRestore.Height; i < 198; i++)
                {
                    cbBackupAndRestore.Height = i;
                    gb_details.Location = new Point(gb_details.Location.X, cbBackupAndRestore.Location.Y + cbBackupAndRestore.Height + 13);
                }
                // If Windows authentication was already checked, no CheckedChanged fires, so the
                // login fields are cleared explicitly on the next lines.
                this.rbWindowsAuth.Checked = true;
                txtLoginName.Text = string.Empty;
                txtPassword.Text = string.Empty;
                lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                cb_Incremental.Enabled = true;
                this.cb_TransactionLog.Enabled = true;
                tbFileNameValue.Clear();
                rbWindowsAuth.Enabled = false;
                rbSqlAuth.Enabled = false;
                txtLoginName.Clear();
                txtLoginName.Enabled = false;
                txtPassword.Clear();
                txtPassword.Enabled = false;
                // Set after the Clear calls above, because clearing the login box runs
                // UpdateState, which disables this button when the login box is empty.
                btnSelecBackupFile.Enabled = true;
                // Shrinks the option group back to 108 pixels, moving the details group up with it
                // step by step.
                for (int i = cbBackupAndRestore.Height; i > 108; i--)
                {
                    cbBackupAndRestore.Height = i;
                    gb_details.Location = new Point(gb_details.Location.X, cbBackupAndRestore.Location.Y + cbBackupAndRestore.Height + 13);
                }
            }
            tbFileNameValue.Text = null;
            tbFullFileNameValue.Text = null;
            pbBackupRestore.Value = 0;
            lblFullBackupFileName.Visible = false;
            tbFullFileNameValue.Visible = false;
            btnSelecFullBackupFile.Visible = false;
            Diff_fail = false;
        }
        /// <summary>
        /// Handles CheckedChanged of both authentication radios, so it runs twice per switch. Both
        /// runs read rbSqlAuth and give the same result. SQL authentication needs a login name
        /// before a file can be picked.
        /// </summary>
        private void SelectLoginType(object sender, EventArgs e)
        {
            lblLoginName.Enabled = rbSqlAuth.Checked;
            txtLoginName.Enabled = rbSqlAuth.Checked;
            txtLoginName.Clear();
            lblPassword.Enabled = rbSqlAuth.Checked;
            txtPassword.Enabled = rbSqlAuth.Checked;
            txtPassword.Clear();
            Wizard.btnNext.Enabled = !rbSqlAuth.Checked;
            // The Clear calls above run UpdateState, which disables the file buttons on an empty
            // login box; these assignments restore them for Windows authentication.
            btnSelecBackupFile.Enabled = !rbSqlAuth.Checked ;
            tbFileNameValue.Clear();
            btnSelecFullBackupFile.Enabled = !rbSqlAuth.Checked;
            btnSelecFullBackupFile.Visible = false;
            tbFullFileNameValue.Visible = false;
            lblFullBackupFileName.Visible = false;
            tbFullFileNameValue.Clear();
            // Next stays off after any change of login type, because the picked file was cleared
            // above.
            Wizard.btnNext.Enabled = false;

        }

        /// <summary>
        /// Runs on every change to the login or password box. The file buttons follow whether a
        /// login name is present; an empty password is accepted. The note is set back to black, and
        /// an emptied login name drops any picked files.
        /// </summary>
        private void UpdateState(object sender, EventArgs e)
        {
            btnSelecBackupFile.Enabled = !string.IsNullOrWhiteSpace(this.txtLoginName.Text);
            btnSelecFullBackupFile.Enabled = !string.IsNullOrWhiteSpace(this.txtLoginName.Text);
            lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Black;
                    if (cb_BindersOnly.Checked)
                    {
                        lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_BINDER_NOTE");
                    }
                    else
                    {
                        lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_CENTRAL_ADMIN_NOTE");
                    }
            if(string.IsNullOrWhiteSpace(this.txtLoginName.Text))
            {
                this.tbFileNameValue.Clear();
                this.tbFullFileNameValue.Clear();
                btnSelecFullBackupFile.Visible = false;
                tbFullFileNameValue.Visible = false;
                lblFullBackupFileName.Visible = false;
            }
        }

        /// <summary>
        /// In backup mode this proposes a target name in a save dialog. In restore mode it opens a
        /// .bak file, checks the credentials, reads the file's header and sets the buttons from the
        /// detected type. The wait cursor covers the whole operation.
        /// </summary>
        private void btnSelecBackupFile_Click(object sender, EventArgs e)
        {
            using (new ScopeWaitCursor(Wizard))
            {
                if (rBtnBackup.Checked == true || (cb_Incremental.Checked == true && rBtnBackup.Checked == true))
                {
                    string strFileName = "";
                    DateTime ssdate = System.DateTime.Now;

                    saveFileDialog1.Title = "Backup File";
                    saveFileDialog1.Filter = "Backup files (*.bak)|*.bak";
                    saveFileDialog1.FilterIndex = 2;
                    saveFileDialog1.AddExtension = true;
                    saveFileDialog1.ValidateNames = true;
                    saveFileDialog1.DefaultExt = ".bak";

                    // The proposed name is the server title plus the backup kind. A transaction
                    // log instead extends the last full backup's file name with a running suffix
                    // number, so its relation to that full backup shows in the name.
                    if (cb_Incremental.Checked == true)
                    {
                        strFileName = Wizard.CFRServerTitle + "_Differential ";
                    }
                    else
                    {
                        if (this.cb_TransactionLog.Checked == true)
                        {
                            using (var wizard = new BackupRestoreWizard())
                            {
                                string latestFullBackupFileName = wizard.LastFullBackupFileNameForDatabase("CentralAdmin", false);
                                int suffixNumber = wizard.NextTransactionLogBackupFileSuffixNumber(true);
                                latestFullBackupFileName = latestFullBackupFileName.Trim();
                                if (latestFullBackupFileName.Length > 0)
                                {
                                    // For example, a last full file named "Base" and suffix 3 give
                                    // "Base.3.Transaction_Log " before the timestamp.
                                    strFileName = latestFullBackupFileName + "." + suffixNumber.ToString() + ".Transaction_Log ";
                                }
                                else
                                {
                                    strFileName = Wizard.CFRServerTitle + "_Transaction_Log ";
                                }
                            }
                        }
                        else
                            strFileName = Wizard.CFRServerTitle + "_Full ";
                    }
                    // The timestamp format gives month, day and four-digit year, then hours
                    // (24-hour clock), minutes and seconds separated by spaces, so each proposal
                    // is distinct down to the second.
                    strFileName += ssdate.ToString("MMddyyyy HH mm ss");

                    saveFileDialog1.FileName = strFileName;
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // The conversion returns null for an unrecognised drive. Assigning null
                        // makes Text read as "", so the check below ends without storing a file
                        // name.
                        tbFileNameValue.Text = ConvertMappedDriveToUNC(saveFileDialog1.FileName);
                        if (tbFileNameValue.Text == "")
                            return;
                        // The wizard keeps the path wrapped in square brackets; ReadRestoreHeader
                        // trims them off again.
                        Wizard.FileName = "[" + tbFileNameValue.Text + "]";
                        Wizard.GetSelectIndividualBindersPage().bChanged = true;

                    }
                    pbBackupRestore.Visible = false;
                    return;
                }

                if (rBtnRestoreBin.Checked == true || (cb_BindersOnly.Checked == true && rBtnRestoreBin.Checked == true))
                {
                    openFileDialog1.Filter = "Backup files (*.bak)|*.bak";
                    openFileDialog1.FilterIndex = 2;
                    openFileDialog1.RestoreDirectory = true;

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // A newly picked file is not a validated log chain yet, so the confirm
                        // page stops listing backup files until chain validation runs again.
                        Wizard.ListBackupFilesOnConfirmPage = false;
                        Stream reader;
                        // Opening the stream confirms the file can be read; the stream is closed
                        // after the header has been read.
                        if ((reader = openFileDialog1.OpenFile()) != null)
                        {
                            Wizard.UseWindowsAuthentication = rbWindowsAuth.Checked;
                            Wizard.SqlUserName = txtLoginName.Text;
                            Wizard.SqlPassword = txtPassword.Text;
                            
                            // The header can only be read through a server connection, so the
                            // credentials are checked before anything else.
                            if (!IsAuthenticated())
                            {
                                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LOGIN_AUTHENTICATION_FAIL_MESSAGE");
                                lblOptionDescriptionMessage.ForeColor = System.Drawing.Color.Red;
                                return;
                            }

                            lblFullBackupFileName.Visible = false;
                            tbFullFileNameValue.Text = "";
                            tbFullFileNameValue.Visible = false;
                            btnSelecFullBackupFile.Visible = false;
                            // Raised before the header is read and lowered after it, so it stays
                            // set if the read does not complete.
                            Diff_fail = true;

                            tbFileNameValue.Text = (ConvertMappedDriveToUNC(openFileDialog1.FileName));
                            if (tbFileNameValue.Text == "")
                                return;
                            Wizard.FileName = "[" + tbFileNameValue.Text + "]";

                            // Reads the header through SMO and sets externalBackupType, or resets
                            // it to None after a version mismatch.
                            DisplayBackupDetails(Wizard.FileName);
                            reader.Close();
                            Diff_fail = false;

                            Wizard.GetSelectIndividualBindersPage().bChanged = true;
                            pbBackupRestore.Value = 0;

                            // A differential cannot be restored alone: the full-backup picker
                            // appears and Next stays off until a matching full file is chosen.
                            if (externalBackupType == ExternalBackupType.Differencial)
                            {
                                lblFullBackupFileName.Visible = true;
                                tbFullFileNameValue.Visible = true;
                                btnSelecFullBackupFile.Visible = true;
                                Wizard.SetWizardButtons(BRWizardButton.Back);
                                Diff_fail = true;
                                return;
                            }
                            else if (externalBackupType == ExternalBackupType.TransactionLog)
                            {
                                Wizard.SetWizardButtons(BRWizardButton.Next);
                            }
                            else if (externalBackupType == ExternalBackupType.Full)
                            {
                                Wizard.SetWizardButtons(BRWizardButton.Next);
                            }
                            else
                                Wizard.SetWizardButtons(BRWizardButton.Back);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Keeps the save dialog open unless the name ends in exactly ".bak". The comparison is
        /// case-sensitive, so "a.BAK" is rejected. Any exception is shown, and the dialog is not
        /// cancelled.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                if (Path.GetExtension(saveFileDialog1.FileName) != ".bak")
                {
                    MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("INVALID_FILE_EXTENSION"),
                        BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    saveFileDialog1.Reset();
                    e.Cancel = true;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message,
                    BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }


        }


        /// <summary>
        /// Rewrites a path on a mapped network drive into UNC form; paths on other drives are
        /// returned unchanged. For example, with Z: mapped to \\host\share, "Z:\bak\a.bak" becomes
        /// "\\host\share\bak\a.bak". An unrecognised failure shows a stop message and returns null.
        /// </summary>
        private string ConvertMappedDriveToUNC(string FileName)
        {
            string uncFileName = "";
            StringBuilder lpUniversalName = new StringBuilder();
            int lpBuffSize = 2500;
            lpUniversalName.Capacity = lpBuffSize;
            bool blnMappedDrive = true;
            // GetDirectoryRoot gives "Z:\" for the example path, and trimming the backslash leaves
            // the device name "Z:" that WNetGetConnection expects.
            string driveLetterPath = System.IO.Directory.GetDirectoryRoot(FileName);
            driveLetterPath = driveLetterPath.TrimEnd(new char[] { '\\' });

            switch (WNetGetConnection(driveLetterPath, lpUniversalName, ref lpBuffSize))
            {
                case NO_ERROR:
                    break;
                // These codes mean the drive is not a network connection, for example a local
                // disk, so the path is kept as it is.
                case ERROR_NOT_CONNECTED:
                case ERROR_BAD_DEVICE:
                    blnMappedDrive = false;
                    break;
                default:
                    MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("UNABLE_RECOGNIZE_MAP_DRIVE"),
                        BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    uncFileName = null;
                    return uncFileName;
            }

            if (blnMappedDrive)
            {
                string fullpath = Path.GetFullPath(FileName);
                // GetFullPath makes the path absolute first, so the drive prefix is present to be
                // replaced by the network name.
                uncFileName = fullpath.Replace(driveLetterPath, lpUniversalName.ToString());
            }
            else
            {
                uncFileName = FileName;
            }

            return uncFileName;
        }


        /// <summary>
        /// Tests the database connection when the page loads and only reports a failure. The Server
        /// object is discarded, and the connection is always disconnected.
        /// </summary>
        private void SecondPage_Load(object sender, EventArgs e)
        {
            ServerConnection conn = null;
            try
            {
                Server svr = null;
                if (!Wizard.ConnectToDB(ref svr, ref conn, false))
                {
                    MessageBox.Show("Failed to connect to database");
                }
            }
            finally
            {
                if (conn != null)
                    conn.Disconnect();
            }
           }



        /// <summary>
        /// Ties Next to a non-empty path. Clearing the box with null or "" leaves only Back
        /// enabled.
        /// </summary>
        private void tbFileNameValue_TextChanged(object sender, EventArgs e)
        {
            if (tbFileNameValue.Text != "")
            {
                Wizard.SetWizardButtons(BRWizardButton.Next | BRWizardButton.Back);
            }
            else
                Wizard.SetWizardButtons(BRWizardButton.Back);
        }

        /// <summary>
        /// Surfaces any exception from parsing the chosen file name; the name itself is not kept,
        /// and the dialog is not cancelled.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                String FileName = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Writes and saves a log entry, connects to fill smosvr, then reads the header. Exceptions
        /// from the read reach the click handler, and the connection is disconnected either way.
        /// </summary>
        private void DisplayBackupDetails(string BackupFileName)
        {
            ServerConnection conn = null;
            try
            {
                Wizard.LogApp.WriteToLogFile("Second page DisplayBackupDetails");
                Wizard.LogApp.SaveLogFile();
                Wizard.ConnectToDB(ref smosvr, ref conn, false);
                ReadRestoreHeader(smosvr, BackupFileName);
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
        /// Reads the backup sets in the file and derives externalBackupType from the CentralAdmin
        /// sets, while checking the CentralAdmin and binder database versions against the wizard's.
        /// Column 9 of each row is compared with database names, column 2 is the backup type code,
        /// and column 1 is where version text is sought.
        /// </summary>
        private void ReadRestoreHeader(Server smosvr, string BackupFileName)
        {
            char[] charsToTrim = { '[', ']' };
            BackupFileName = BackupFileName.Trim(charsToTrim);

            bool DiffFalg = false;
            bool TransactionLog = false;
            bool FullFlag = false;
            // The Database and Action settings do not restore anything here; only ReadBackupHeader
            // is called on this object.
            Restore restoreHeaderOnly = new Restore();
            restoreHeaderOnly.Action = RestoreActionType.Database;
            restoreHeaderOnly.Devices.AddDevice(BackupFileName, DeviceType.File);
            restoreHeaderOnly.Database = "CentralAdmin";
            externalBackupType = ExternalBackupType.None;
            smoHeader = restoreHeaderOnly.ReadBackupHeader(smosvr);

            for (int index = 0; index < smoHeader.Rows.Count; index++)
            {
                // Upper-cased so names compare without regard to case.
                String headerName = smoHeader.Rows[index][9].ToString().ToUpper();
                // Codes 1, 2, 4, 5 and 6 are mapped below to Full, TransactionLog, File,
                // Differencial and DifferentialFile.
                Backup_type = (smoHeader.Rows[index][2].ToString());
                if (headerName.ToUpper() == "CENTRALADMIN")
                {
                    if (Backup_type == "1")
                    {
                        externalBackupType = ExternalBackupType.Full;
                        FullFlag = true;
                    }
                    else if (Backup_type == "2")
                    {
                        TransactionLog = true;
                        externalBackupType = ExternalBackupType.TransactionLog;
                    }
                    else if (Backup_type == "4")
                    {
                        externalBackupType = ExternalBackupType.File;
                    }
                    else if (Backup_type == "5")
                    {
                        DiffFalg = true;
                        Backup_type = "DIFF DB";
                        externalBackupType = ExternalBackupType.Differencial;
                    }
                    else if (Backup_type == "6")
                    {
                        externalBackupType = ExternalBackupType.DifferentialFile;
                    }
                }

                //DBVersion
                if (headerName.ToUpper() == "CENTRALADMIN")
                {
                    // A version mismatch stops the scan. The later step that picks the type is
                    // skipped, and the type is reset to None.
                    if (Wizard.AdminDBVersion != getDBVersionFromBak(smoHeader))
                    {
                        // The version compared here is the first version-shaped description found
                        // in any row of the file, not necessarily this row's own.
                        MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("ADMIN_DB_VERSION_MISMATCH"),
                            BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        externalBackupType = ExternalBackupType.None;
                        return;
                    }
                }
                else if (headerName.StartsWith("CENTRALBIN_"))
                {
                    // A binder set whose description holds no version, such as the full backup
                    // taken in a differential for a binder added after the last full, is not compared.
                    string binRowVersion = smoHeader.Rows[index][1].ToString();
                    // Binder rows are checked against the binder database version, each one using
                    // its own description.
                    if (DbVersionRegex.IsMatch(binRowVersion) && Wizard.BinDBVersion != binRowVersion)
                    {
                        MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("BIN_DB_VERSION_MISMATCH"),
                            BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        externalBackupType = ExternalBackupType.None;
                        return;
                    }
                }
            }



            // Only full, log and differential CentralAdmin sets count as found; a file with only
            // file-level sets keeps its type but still shows the not-found message.
            bool DBFound = false;
            if (DiffFalg == true)
            {
                externalBackupType = ExternalBackupType.Differencial;
                DBFound = true;
            }
            if (TransactionLog == true)
            {
                externalBackupType = ExternalBackupType.TransactionLog;
                DBFound = true;
            }
            // Checked last, so a full set wins over log and differential sets; a file holding a
            // full set and log sets ends as Full.
            if (FullFlag == true)
            {
                externalBackupType = ExternalBackupType.Full;
                DBFound = true;
            }

            if (DBFound == false)
            {
                MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("DATABASE_CENTRALADMIN_IS_NOT_FOUND_IN_THIS_BAKUP_FILE"),
                    BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Its restore branch pairs the full backup file with the differential picked before. Its
        /// backup branch proposes a name as btnSelecBackupFile_Click does, without the
        /// transaction-log variant.
        /// </summary>
        private void btnSelecFullBackupFile_Click(object sender, EventArgs e)
        {
            if (rBtnBackup.Checked == true || (cb_Incremental.Checked == true && rBtnBackup.Checked == true))
            {
                string strFileName = "";
                DateTime ssdate = System.DateTime.Now;

                saveFileDialog1.Title = "Backup File";
                saveFileDialog1.Filter = "Backup files (*.bak)|*.bak";
                saveFileDialog1.FilterIndex = 2;
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.ValidateNames = true;
                saveFileDialog1.DefaultExt = ".bak";

                if (cb_Incremental.Checked == true)
                {
                    strFileName = Wizard.CFRServerTitle + "_Differential ";
                }
                else
                    strFileName = Wizard.CFRServerTitle + "_Full ";

                strFileName += ssdate.ToString("MMddyyyy HH mm ss");

                saveFileDialog1.FileName = strFileName;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    tbFileNameValue.Text = ConvertMappedDriveToUNC(saveFileDialog1.FileName);
                    if (tbFileNameValue.Text == "")
                        return;
                    Wizard.FileName = "[" + tbFileNameValue.Text + "]";
                    Wizard.GetSelectIndividualBindersPage().bChanged = true;

                }
                pbBackupRestore.Visible = false;
                return;
            }

            if (rBtnRestoreBin.Checked == true || (cb_BindersOnly.Checked == true && rBtnRestoreBin.Checked == true))
            {
                openFileDialog1.Filter = "Backup files (*.bak)|*.bak";
                openFileDialog1.FilterIndex = 2;
                openFileDialog1.RestoreDirectory = true;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    Stream reader;
                    if ((reader = openFileDialog1.OpenFile()) != null)
                    {
                        // Setting the path raises tbFullFileNameValue_TextChanged, which enables
                        // Next and Back before the pairing check below.
                        tbFullFileNameValue.Text = (ConvertMappedDriveToUNC(openFileDialog1.FileName));
                        if (tbFullFileNameValue.Text == "")
                            return;
                        // Unlike Wizard.FileName, the full backup path is stored without square
                        // brackets.
                        Wizard.FullFileName = tbFullFileNameValue.Text;
                        Diff_fail = false;
                        reader.Close();

                        if (externalBackupType == ExternalBackupType.Differencial)
                        {
                            // On a mismatch the pairing is marked failed and only Back remains, so
                            // the user must choose another full file.
                            if (!IsValidFullBackupForDifferentialBackup(smosvr, tbFileNameValue.Text, tbFullFileNameValue.Text, smoHeader))
                            {
                                Diff_fail = true;
                                Wizard.SetWizardButtons(BRWizardButton.Back);
                                MessageBox.Show(this, BackupRestoreWizard.resMgr.GetString("DIFF_FULL_MISMATCH"),
                                    BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Next follows a non-empty full backup path.
        /// </summary>
        private void tbFullFileNameValue_TextChanged(object sender, EventArgs e)
        {
            if (tbFullFileNameValue.Text != "")
                Wizard.SetWizardButtons(BRWizardButton.Next | BRWizardButton.Back);
            else
                Wizard.SetWizardButtons(BRWizardButton.Back);
        }

        /// <summary>
        /// Reads the header of the candidate full backup. It is valid when some differential row
        /// and some full row have the same column 9 value, and the differential's column 48 equals
        /// the full file's column 50. One matching pair is enough; break only leaves the inner
        /// loop. Any exception counts as not valid.
        /// </summary>
        private bool IsValidFullBackupForDifferentialBackup(Server smosvr, string strBkUpFileName, string strFullBkUpFileName, DataTable smoHeader)
        {
            bool ValidFlag = false;
            try
            {
                Restore restoreHeaderOnly = new Restore();
                restoreHeaderOnly.Devices.AddDevice(strFullBkUpFileName, DeviceType.File);
                DataTable smoHeader1 = restoreHeaderOnly.ReadBackupHeader(smosvr);

                int count1 = smoHeader1.Rows.Count;
                int count = smoHeader.Rows.Count;

                for (int index1 = 0; index1 < count; index1++)
                {
                    for (int index2 = 0; index2 < count1; index2++)
                    {
                        if ((smoHeader.Rows[index1][9].ToString() == smoHeader1.Rows[index2][9].ToString()) &&
                            (smoHeader.Rows[index1][48].ToString() == smoHeader1.Rows[index2][50].ToString()))
                        {
                            ValidFlag = true;
                            break;
                        }
                    }
                }
            }
            catch { }
            return ValidFlag;
        }

        /// <summary>
        /// Returns the column 1 text of the first row that matches DbVersionRegex as a whole, or ""
        /// when no row does. For example, descriptions "Weekly" and "12.0.4100.1" give
        /// "12.0.4100.1". The row count comes from the smoHeader field, which ReadRestoreHeader
        /// passes in, so both refer to the same table.
        /// </summary>
        private string getDBVersionFromBak(DataTable backupset)
        {
            string sOutputVal = "";
            for (int index = 0; index < smoHeader.Rows.Count; index++)
            {
                string temp = backupset.Rows[index][1].ToString();

                MatchCollection matches = DbVersionRegex.Matches(temp);
                if (matches.Count > 0)
                {
                    sOutputVal = backupset.Rows[index][1].ToString();
                    break;
                }
            }
            return sOutputVal;
        }

        /// <summary>
        /// Mirrors cb_Incremental_CheckedChanged. A transaction-log backup disables the
        /// differential option, and the picked file is dropped because its proposed name depends on
        /// the backup type.
        /// </summary>
        private void cb_TransactionLog_CheckedChanged(object sender, EventArgs e)
        {
            pbBackupRestore.Visible = false;
            if (this.cb_TransactionLog.Checked)
            {
                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_TRANSACTION_LOG_BACKUP_NOTE");
                this.cb_Incremental.CheckState = CheckState.Unchecked;
                this.cb_Incremental.Enabled = false;
            }
            else
            {
                lblOptionDescriptionMessage.Text = BackupRestoreWizard.resMgr.GetString("LBL_FULL_BACKUP_NOTE");
                this.cb_Incremental.Enabled = true;
            }
            tbFileNameValue.Text = null;
            tbFullFileNameValue.Text = null;
            pbBackupRestore.Value = 0;
            Diff_fail = false;
            lblOptionDescriptionMessage.ForeColor = Color.Black;
        }
        


        private void gb_details_Enter(object sender, EventArgs e)
        {

        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELRILIX.BackupRestoreUtil;
using System.Data;
using Microsoft.SqlServer.Management.Smo;



namespace MELRILIX.BackupRestoreUtil
{
    /// <summary>
    /// Represents the Status page of the Wizard 
    /// </summary>
    public class StatusPage : BRWizardPage
    {
        #region UI members

        /// <summary>
        /// User request event will be fires when the backup and retore process has been comepleted
        /// </summary>
        public event UserRequest     OnUserRequest;

        /// <summary>
        /// Refers to the lable which displays the progress message of the restore and backup operation
        /// </summary>
        internal System.Windows.Forms.Label lbl_status;
 
        /// <summary>
        /// Refers to the progress bar that indicates the progress of the operation
        /// </summary>
        internal System.Windows.Forms.ProgressBar pbStatus;

        private System.Windows.Forms.Button button1;

        /// <summary>
        /// Set while the backup or restore started by button1 is in progress
        /// </summary>
        private bool bOperationRunning;
 
        internal System.Windows.Forms.Label lbl_Message;
        
        /// <summary>
        /// Default See <see cref="Designer"/> 
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Signature of the user request event
        /// </summary>
        public delegate void UserRequest(object sender, System.EventArgs e);
       
        #region Construciton and destructor

        /// <summary>
        /// Implements the default constructor to instantiate the user interface
        /// </summary>
        public StatusPage()
        {           
            InitializeComponent();
        }

        /// <summary>
        /// Implements the default destructor to cleanup the resources
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Wizard - Generated Code

        /// <summary>
        /// See <see cref="Designer"/>
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPage));
            this.lbl_status = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.lbl_Message = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).BeginInit();
            this.SuspendLayout();
            // 
            // pc_logo
            // 
            resources.ApplyResources(this.pc_logo, "pc_logo");
            // 
            // lbl_headingSeperator
            // 
            resources.ApplyResources(this.lbl_headingSeperator, "lbl_headingSeperator");
            // 
            // lbl_status
            // 
            this.lbl_status.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lbl_status, "lbl_status");
            this.lbl_status.Name = "lbl_status";
            // 
            // pbStatus
            // 
            resources.ApplyResources(this.pbStatus, "pbStatus");
            this.pbStatus.Name = "pbStatus";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.Enter += new System.EventHandler(this.button1_Click);
            // 
            // lbl_Message
            // 
            this.lbl_Message.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lbl_Message, "lbl_Message");
            this.lbl_Message.Name = "lbl_Message";
            // 
            // StatusPage
            // 
            this.Controls.Add(this.lbl_Message);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pbStatus);
            this.Controls.Add(this.lbl_status);
            this.Name = "StatusPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.StatusPage_Load);
            this.Controls.SetChildIndex(this.lbl_status, 0);
            this.Controls.SetChildIndex(this.pbStatus, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.lbl_Message, 0);
            this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
            this.Controls.SetChildIndex(this.pc_logo, 0);
            this.Controls.SetChildIndex(this.lbl_Top, 0);
            this.Controls.SetChildIndex(this.lbl_Bottom, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Overrided methods

        /// <summary>
        /// Overrides the <see cref="BRWizardPage.OnSetActive"/>.
        /// Performs the Backup and Restore operations
        /// </summary>
        /// <returns></returns>
        protected internal override bool OnSetActive()
        {
            if (!base.OnSetActive())
            {
                return false;
            }
            // Cancel, the wizard buttons and the control box are disabled because the operation
            // cannot be interrupted once started.
            Wizard.DisableCancellButton();
            Wizard.ResetNextButtonText();
            Wizard.SetWizardButtons(BRWizardButton.None);
            Wizard.ControlBox = false;
            

            if (Wizard.IsBinderRestore)
            {
                this.lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_STATUS");
                this.lbl_Bottom.Visible = false;
                this.lbl_status.Text = BackupRestoreWizard.resMgr.GetString("LBL_BR_IS_RESTORING_BINDERS");
            }
            else if (Wizard.IsOSRestore)
            {
                this.lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_STATUS");
                this.lbl_Bottom.Visible = false;
                this.lbl_status.Text = BackupRestoreWizard.resMgr.GetString("LBL_BR_IS_RESTORING_OFFICE_SERVER");
            }
            else if (Wizard.externalBackupType == ExternalBackupType.Full)
            {
                this.lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_STATUS");
                this.lbl_Bottom.Visible = false;
                this.lbl_status.Text = BackupRestoreWizard.resMgr.GetString("LBL_BR_IS_BACKING_UP_OFFICE_SERVER");
            }
            else if (Wizard.externalBackupType == ExternalBackupType.Differencial)
            {
                this.lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_STATUS");
                this.lbl_Bottom.Visible = false;
                this.lbl_status.Text = BackupRestoreWizard.resMgr.GetString("LBL_BR_IS_BACKING_UP_INCREMENTAL_OFFICE_SERVER");
            }
            else if (Wizard.externalBackupType == ExternalBackupType.TransactionLog)
            {
                this.lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_STATUS");
                this.lbl_Bottom.Visible = false;
                this.lbl_status.Text = BackupRestoreWizard.resMgr.GetString("LBL_BR_IS_BACKING_UP_TRANSACTINO_LOG_OFFICE_SERVER");
            }
            
            // Pressing ENTER activates the focused button, and button1 starts the operation on
            // both Click and Enter. As a result the work begins as soon as the page is shown, with
            // no user input.
            SendKeys.Send("{ENTER}");

            return true;
        }

        /// <summary>
        /// Processes the next route
        /// </summary>
        /// <returns></returns>
        protected internal override string OnWizardNext()
        {
            return "SummaryPage";
        }

        #endregion
   
        #region Backup and Restore operation

        /// <summary>
        /// Signatures used with BeginInvoke so that backup and restore work runs on a thread-pool
        /// thread while this page keeps pumping messages.
        /// </summary>
        delegate void StartBackupDelegate(string BackupDBDesc, string BackupFilePath, bool IsAppendToMedia,ExternalBackupType externalBackup, bool bPerformBackup, bool bPerformHealthcheck, bool IsCL);
        delegate void StartFullRestoreDelegate(Server smosvr, string strBkUpFileName, string strFullBkUpFileName, DataTable smoHeader);
        delegate void StartBinderRestoreDelegate(Server smosvr);
  
        /// <summary>
        /// Performs the backup and restore asynchronously
        /// </summary>
        /// <param name="sender">The current obect</param>
        /// <param name="e">The default event args</param>
        private void button1_Click(object sender, System.EventArgs e)
        {
            IAsyncResult ar;

            // The handler is wired to both Click and Enter; only the first call starts the work.
            if (bOperationRunning)
                return;
            bOperationRunning = true;
            
            // Only one of the three branches is expected to run. Each branch raises OnUserRequest
            // to move to the summary page, and that event must have a subscriber or this call
            // throws.
            if(Wizard.externalBackupType != ExternalBackupType.None)
            {
                //Do the BackUp
                StartBackupDelegate del = new StartBackupDelegate(this.stBKUp);
				ar = del.BeginInvoke("TestDesc", Wizard.FileName, false, Wizard.externalBackupType, true, true, false, null, null);

                // DoEvents keeps the UI repainting and processes the Invoke calls that the worker
                // makes to update the progress bar and label. It also lets other input re-enter,
                // which is why the buttons are disabled beforehand.
                while (!ar.IsCompleted)
                    System.Windows.Forms.Application.DoEvents();
                // EndInvoke rethrows any exception raised on the worker thread, so a failed backup
                // stops here before the page advances.
                del.EndInvoke(ar);

                this.OnUserRequest(this,new UserRequestEventArgs(RequestType.NextPage));
            }

            if (Wizard.IsOSRestore)
            {
                //Do the OS Restore
                StartFullRestoreDelegate del = new StartFullRestoreDelegate(this.stOSRestore);
                ar = del.BeginInvoke(Wizard.GetSecondPage().smosvr, Wizard.FileName, Wizard.FullFileName, Wizard.GetSecondPage().smoHeader, null, null);

                while (!ar.IsCompleted)
                    System.Windows.Forms.Application.DoEvents();
                del.EndInvoke(ar);

                this.OnUserRequest(this, new UserRequestEventArgs(RequestType.NextPage));
            }
              
            if (Wizard.IsBinderRestore)
            {
                //Do the BR Restore
                StartBinderRestoreDelegate del = new StartBinderRestoreDelegate(this.stBinderRestore);
                ar = del.BeginInvoke(Wizard.GetSecondPage().smosvr, null, null);

                while (!ar.IsCompleted)
                    System.Windows.Forms.Application.DoEvents();
                del.EndInvoke(ar);

                this.OnUserRequest(this, new UserRequestEventArgs(RequestType.NextPage));
            }

            bOperationRunning = false;
        }

        /// <summary>
        /// Delegate to set the maximum value, minimum value and the step of the progress bar asynchronously
        /// </summary>
        /// <param name="iMax">The maximum value of the progress bar</param>
        /// <param name="iMin">The minimum value of the progress bar</param>
        /// <param name="iStep">The step of the progress bar</param>
        private void InitProgressBar(int iMax, int iMin, int iStep)
        {
            // These helpers can be called from the worker thread; control properties must be set
            // on the UI thread, so the call is marshalled back with Invoke.
            if (pbStatus.InvokeRequired)
            {
                InitProgressBarDelegate del = new InitProgressBarDelegate(this.InitProgressBar);
                pbStatus.Invoke(del, new object[] { iMax, iMin, iStep });
            }
            else
            {
                // Maximum is set before Minimum, so a minimum of 1 with only one selected row
                // still yields a valid range of 1 to 1.
                pbStatus.Maximum = iMax;
                pbStatus.Minimum = iMin;
                pbStatus.Step = iStep;
            }
        }

        /// <summary>
        /// Delegate to set the lable's text asynchronously
        /// </summary>
        /// <param name="strText"></param>
        private void SetLable(string strText)
        {
            if (lbl_Message.InvokeRequired)
            {
                SetLableDelegate del = new SetLableDelegate(this.SetLable);
                lbl_Message.Invoke(del, new object[] { strText });
            }
            else
            {
                lbl_Message.Text = strText;
            }
        }

        /// <summary>
        /// Delegate to perform the process step handler asynchronously.
        /// </summary>
        private void StepProgressBar()
        {
            if (pbStatus.InvokeRequired)
            {
                StepProgressBarDelegate del = new StepProgressBarDelegate(this.StepProgressBar);
                pbStatus.Invoke(del);
            }
            else
            {
                pbStatus.PerformStep();
            }
        }

        /// <summary>
        /// Backs up the office server
        /// </summary>
        /// <param name="BackupDBDesc">The backup description</param>
        /// <param name="BackupFilePath">The backup file path</param>
        /// <param name="IsAppendToMedia">Is append to media?</param>
        internal void stBKUp(string BackupDBDesc, string BackupFilePath, bool IsAppendToMedia, ExternalBackupType externalBackupType, bool bPerformBackup, bool bPerformHealthcheck, bool IsCL)
        {
            // The wizard updates progress through this page's bar while the operation runs on the
            // worker thread.
            Wizard.pbStatus = this.pbStatus; //This code is executed from a different thread so you cannot access DB directly. So wizard page has a handle
            
            Wizard.BackupOfficeServer(string.Empty, BackupDBDesc, BackupFilePath, IsAppendToMedia, externalBackupType, bPerformBackup, bPerformHealthcheck, IsCL, true);
        }

        /// <summary>
        /// Restores OS
        /// </summary>
        /// <param name="smosvr">Server</param>
        /// <param name="strBkUpFileName">The backup file path</param>
        /// <param name="smoHeader">The backup header</param>
        internal void stOSRestore(Server smosvr, string strBkUpFileName, string strFullBkUpFileName, DataTable smoHeader )
        {
            Wizard.pbStatus = this.pbStatus; // This code is executed from a different thread so you cannot access DB directly. So wizard page has a handle
          
            Wizard.RestoreFullAndIncOfficeServer(smosvr, strBkUpFileName,strFullBkUpFileName, smoHeader);
        }

        /// <summary>
        /// Restores individual binders
        /// </summary>
        internal void stBinderRestore(Server smosvr)
        {
            SelectIndividualBindersPage objSelectIndividualBindersPage = Wizard.GetSelectIndividualBindersPage();
            int[] iSelectedRowsArray = objSelectIndividualBindersPage.gridView1.GetSelectedRows();
            int iSelectedRowsCount = iSelectedRowsArray.Length;

            // The bar runs from 1 to the number of selected rows with step 1, so each restored
            // binder advances it by one. For example, with 4 rows it moves 1→2→3→4.
            InitProgressBar(iSelectedRowsCount, 1, 1);

            if (iSelectedRowsArray != null)
            {
                // Rows are restored in grid order, so the "(i of n)" counter follows the list the
                // user saw.
                Array.Sort(iSelectedRowsArray);

                for (int i = 0; i < iSelectedRowsArray.Length; i++)
                {
                    // NoOfDBs counts every binder that is attempted, whether or not it succeeds.
                    Wizard.NoOfDBs = Wizard.NoOfDBs + 1;

                    // Reading the grid of another page from this worker thread depends on that
                    // page keeping its rows unchanged during the restore.
                    DataRowView myDV = (DataRowView)objSelectIndividualBindersPage.gridView1.GetRow(iSelectedRowsArray[i]);
                    string strInfo = "( " + (i + 1).ToString() + " of " + iSelectedRowsArray.Length + " ) " + myDV["BinderID"].ToString() + " , " + myDV["BinderName"].ToString() + " , " + myDV["PeriodEnd"].ToString() + " , " + myDV["ClientName"].ToString() + " , " + myDV["CFR"].ToString();
                    SetLable(strInfo);
                    // The row's BID, cfrid and CFRSharePath identify the binder to restore; the
                    // other columns are only used for the status text.
                    Wizard.RestoreIndividualBinder(myDV["BID"].ToString(), myDV["cfrid"].ToString(), myDV["CFRSharePath"].ToString(), Wizard.GetSecondPage().smosvr);     

                    
                    StepProgressBar();  //Update the progress bar
                }
            }
        
            // The temporary database created by the binder selection page is dropped after the
            // last binder, and is dropped even when no rows are selected.
            Wizard.DropTempDatabase(smosvr);
        }
        #endregion

        private void StatusPage_Load(object sender, System.EventArgs e)
        {
        
        }
    }
}

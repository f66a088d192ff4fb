using System;
using System.Diagnostics;

namespace MELRILIX.BackupRestoreUtil
{
	public class SummaryPage : BRWizardPage
	{
		private System.Windows.Forms.PictureBox pictureBox1;

		private System.Windows.Forms.Label lbl_Heading;
		private System.Windows.Forms.Label lbl_Status;
		private System.Windows.Forms.GroupBox gb_Status;
		private System.Windows.Forms.Button btnViewLog;
		private System.Windows.Forms.Label lbl_TotalDBs;
		private System.Windows.Forms.Label lbl_Failed;
		private System.Windows.Forms.Label lbl_success;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/** @brief
         *
         *   Constructor
         */
		public SummaryPage()
		{
			InitializeComponent();
		}

		/** @brief
         *
         *   set active event
         */
		protected internal override bool OnSetActive()
		{
			if (!base.OnSetActive())
			{
				return false;
			}

			lbl_Top.Visible = false;
			lbl_Bottom.Visible = false;
			pc_logo.Visible = false;
			lbl_headingSeperator.Visible = false;

			int noOfDBs = Wizard.NoOfDBs;
			int noOfFailures = Wizard.NoOfFailures;
			int noOfSuccess = Wizard.NoOfSuccess;

			lbl_Heading.Text = @BackupRestoreWizard.resMgr.GetString("COMPLETING_GALDALIN_BACKUP_RESTORE");

			#region SummaryPageText - Binder Restore
			if (Wizard.IsBinderRestore)
			{
				gb_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_STATUS");
				lbl_Bottom.Visible = false;
				if (Wizard.NoOfFailures == 0)
				{
					lbl_Status.Text =
						BackupRestoreWizard.resMgr.GetString("LBL_SUCCESSFUL_RESTORE") + "\n\n"
						+ BackupRestoreWizard.resMgr.GetString("RESTORE_BINDER_COMPLETED_SUCCESSFULLY") + " \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}
				else
				{
					lbl_Status.Text =
						BackupRestoreWizard.resMgr.GetString("LBL_WARNING") + "\n\n"
						+ BackupRestoreWizard.resMgr.GetString("RESTORE_BINDER_COMPLETED_WITH_ERROR") + " \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}

				lbl_TotalDBs.Text = lbl_TotalDBs.Text + "  " + noOfDBs;
				lbl_Failed.Text = lbl_Failed.Text + "  " + noOfFailures;
				lbl_success.Text = lbl_success.Text + "  " + noOfSuccess;
			}
			#endregion
			#region SummaryPageText - OS Restore
			else if (Wizard.IsOSRestore)
			{
				gb_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_STATUS");
				lbl_Bottom.Visible = false;
				if (Wizard.NoOfFailures == 0)
				{
					lbl_Status.Text = BackupRestoreWizard.resMgr.GetString("LBL_SUCCESSFUL_RESTORE") + "\n\n"
									+ BackupRestoreWizard.resMgr.GetString("RESTORE_OS_COMPLETED_SUCCESSFULLY") + " \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}
				else
				{
					lbl_Status.Text = BackupRestoreWizard.resMgr.GetString("LBL_WARNING") + "\n\n"
									+ BackupRestoreWizard.resMgr.GetString("RESTORE_OS_COMPLETED_WITH_ERROR") + " \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}

				lbl_TotalDBs.Text = lbl_TotalDBs.Text + "  " + noOfDBs;
				lbl_Failed.Text = lbl_Failed.Text + "  " + noOfFailures;
				lbl_success.Text = lbl_success.Text + "  " + noOfSuccess;
			}
			#endregion
			#region SummaryPageText - Internal Backup
			else if (Wizard.externalBackupType != default(ExternalBackupType))
			{
				gb_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_STATUS");
				lbl_Bottom.Visible = false;
				if (Wizard.NoOfFailures == 0 && Wizard.NoOfHealthFailues == 0)
				{
					lbl_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_SUCCESSFUL_BACKUP") + "\n\n" +
					                  @BackupRestoreWizard.resMgr.GetString("BACKUP_FULL_COMPLETED_SUCCESSFULLY") + " \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}
				else if (Wizard.NoOfFailures > 0 && Wizard.NoOfHealthFailues == 0)
				{
					lbl_Status.ForeColor = System.Drawing.Color.Red;
					lbl_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_WARNING") + "\n\n" +
					                  @BackupRestoreWizard.resMgr.GetString("BACKUP_FULL_COMPLETED_WITH_ERROR") + " \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}
				else if (Wizard.NoOfFailures > 0 && Wizard.NoOfHealthFailues > 0)
				{
					lbl_Status.ForeColor = System.Drawing.Color.Red;
					lbl_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_WARNING") + "\n\n" +
					                  "The backup process completed with one or more errors and health check failures. " + 
					                  "Click View Log to review the databases that were unable to be backed up. " +
					                  "The log has been saved in the \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}
				else if (Wizard.NoOfFailures == 0 && Wizard.NoOfHealthFailues > 0)
				{
					lbl_Status.ForeColor = System.Drawing.Color.Red;
					lbl_Status.Text = @BackupRestoreWizard.resMgr.GetString("LBL_WARNING") + "\n\n" +
					                  "The backup process completed with one or more health check failures. " +
					                  "Click View Log to review the databases where the health check failed. " + 
					                  "The log has been saved in the \n  \\Galdalin Engagement\\Admin\\Utilities\\Backup Restore folder.";
				}

				lbl_TotalDBs.Text = lbl_TotalDBs.Text + "  " + noOfDBs;
				lbl_Failed.Text = lbl_Failed.Text + "  " + noOfFailures;
				lbl_success.Text = lbl_success.Text + "  " + noOfSuccess;
			}
			#endregion

			Wizard.SetWizardButtons(BRWizardButton.Finish);
			Wizard.ControlBox = true;//so that they can close using the red X
			return true;
		}
		/** @brief
         *
         *   Clean up any resources being used.
         */
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryPage));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lbl_Heading = new System.Windows.Forms.Label();
			this.lbl_Status = new System.Windows.Forms.Label();
			this.gb_Status = new System.Windows.Forms.GroupBox();
			this.lbl_success = new System.Windows.Forms.Label();
			this.lbl_Failed = new System.Windows.Forms.Label();
			this.lbl_TotalDBs = new System.Windows.Forms.Label();
			this.btnViewLog = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pc_logo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.gb_Status.SuspendLayout();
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
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// lbl_Heading
			// 
			this.lbl_Heading.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.lbl_Heading, "lbl_Heading");
			this.lbl_Heading.Name = "lbl_Heading";
			// 
			// lbl_Status
			// 
			this.lbl_Status.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.lbl_Status, "lbl_Status");
			this.lbl_Status.Name = "lbl_Status";
			// 
			// gb_Status
			// 
			this.gb_Status.Controls.Add(this.lbl_success);
			this.gb_Status.Controls.Add(this.lbl_Failed);
			this.gb_Status.Controls.Add(this.lbl_TotalDBs);
			this.gb_Status.Controls.Add(this.btnViewLog);
			this.gb_Status.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.gb_Status, "gb_Status");
			this.gb_Status.Name = "gb_Status";
			this.gb_Status.TabStop = false;
			// 
			// lbl_success
			// 
			resources.ApplyResources(this.lbl_success, "lbl_success");
			this.lbl_success.Name = "lbl_success";
			// 
			// lbl_Failed
			// 
			resources.ApplyResources(this.lbl_Failed, "lbl_Failed");
			this.lbl_Failed.Name = "lbl_Failed";
			// 
			// lbl_TotalDBs
			// 
			resources.ApplyResources(this.lbl_TotalDBs, "lbl_TotalDBs");
			this.lbl_TotalDBs.Name = "lbl_TotalDBs";
			// 
			// btnViewLog
			// 
			resources.ApplyResources(this.btnViewLog, "btnViewLog");
			this.btnViewLog.Name = "btnViewLog";
			this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);
			// 
			// SummaryPage
			// 
			this.Controls.Add(this.gb_Status);
			this.Controls.Add(this.lbl_Status);
			this.Controls.Add(this.lbl_Heading);
			this.Controls.Add(this.pictureBox1);
			this.Name = "SummaryPage";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.SummaryPage_Load);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.lbl_Heading, 0);
			this.Controls.SetChildIndex(this.lbl_Status, 0);
			this.Controls.SetChildIndex(this.gb_Status, 0);
			this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
			this.Controls.SetChildIndex(this.pc_logo, 0);
			this.Controls.SetChildIndex(this.lbl_Top, 0);
			this.Controls.SetChildIndex(this.lbl_Bottom, 0);
			((System.ComponentModel.ISupportInitialize)(this.pc_logo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.gb_Status.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/** @brief
         *
         *   view log button click event
         */
		private void btnViewLog_Click(object sender, EventArgs e)
		{
			Process notePad = new Process();

			Wizard.LogApp.SaveLogFile();
			notePad.StartInfo.FileName = "notepad.exe";
			notePad.StartInfo.Arguments = Wizard.LogApp.GetLogFileName();  
			notePad.Start();
		}

		private void SummaryPage_Load(object sender, EventArgs e)
		{

		}
	}
}

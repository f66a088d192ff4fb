/*
 * A modal dialog for editing the global bin settings: the default bin folder and the daily start
 * time of the bin maintenance job. On load it reads the bin path for the current bin mode from the
 * registry of the server named in MainWindow, falling back to that mode's database path when none
 * is stored. OK first validates the path, offering to create it if it does not exist, then checks
 * free space and writes the registry value. After that it saves the start time into
 * MainWindow.m_globalBinData and updates both the database settings and the job schedule, logging
 * whether this succeeded. All of this relies on static state in MainWindow: the bin mode, the
 * server name, the CFR flag, the resource manager and the shared global bin data.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Tracing;

namespace BinMgr
{
	/// <summary>
	/// Summary description for GlobalSettingsFrm.
	/// </summary>
	public class GlobalSettingsFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the bin folder path; its text decides whether OK is enabled and is what gets
		/// validated and saved.
		/// </summary>
		public System.Windows.Forms.TextBox edtBinPath;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnBrowseBinPath;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Designer container; it is released in Dispose only when it was created.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.DateTimePicker dateTimePickerSQLJobStartTime;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button btnHelp;

		/// <summary>
		/// Shows the maintenance job start time from the passed global data; the bin path itself is
		/// filled later, in OnLoad.
		/// </summary>
		public GlobalSettingsFrm(DBBinMgr.BinDatabase.DBBinGlobalData globalBinData)
		{
			InitializeComponent();
			SetTitle();

			decimal MBAlertThreshold = Convert.ToDecimal(globalBinData.AlertThreshold) / 1024;
			decimal MBWarnThreshold = Convert.ToDecimal(globalBinData.WarnThreshold) / 1024;

            // The picker is set up with ShowUpDown and a custom format, so the user edits a
            // time-of-day value.
            dateTimePickerSQLJobStartTime.Value = globalBinData.SpaceCalculationStartTime;
		}

		
		/// <summary>
		/// Appends the localized bin-kind label to the caption; a mode other than KC, TB or WM
		/// falls through the switch and leaves the caption unchanged.
		/// </summary>
		private void SetTitle()
		{
			switch (MainWindow.m_binMode)
			{
				case BinMode.KC:
					this.Text += " - " + MainWindow.m_ResourceMgr.GetString("LABEL_KC_BIN");
					break;
				
				case BinMode.TB:
					this.Text += " - " + MainWindow.m_ResourceMgr.GetString("LABEL_TB_BIN");
					break;

				case BinMode.WM:
					this.Text += " - " + MainWindow.m_ResourceMgr.GetString("LABEL_WM_BIN");
					break;
			}

		}
		

		/// <summary>
		/// Disposes the designer components only when called from Dispose(), not from the finalizer
		/// path.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalSettingsFrm));
			this.edtBinPath = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnBrowseBinPath = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.dateTimePickerSQLJobStartTime = new System.Windows.Forms.DateTimePicker();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// edtBinPath
			// 
			resources.ApplyResources(this.edtBinPath, "edtBinPath");
			this.edtBinPath.Name = "edtBinPath";
			this.edtBinPath.TextChanged += new System.EventHandler(this.edtBinPath_TextChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// btnBrowseBinPath
			// 
			resources.ApplyResources(this.btnBrowseBinPath, "btnBrowseBinPath");
			this.btnBrowseBinPath.Name = "btnBrowseBinPath";
			this.btnBrowseBinPath.Click += new System.EventHandler(this.btnBrowseBinPath_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// dateTimePickerSQLJobStartTime
			// 
			resources.ApplyResources(this.dateTimePickerSQLJobStartTime, "dateTimePickerSQLJobStartTime");
			this.dateTimePickerSQLJobStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerSQLJobStartTime.Name = "dateTimePickerSQLJobStartTime";
			this.dateTimePickerSQLJobStartTime.ShowUpDown = true;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// GlobalSettingsFrm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnBrowseBinPath);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.edtBinPath);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.dateTimePickerSQLJobStartTime);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GlobalSettingsFrm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.OnLoad);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Runs on the form's Load event, after the constructor, so the registry read happens once
		/// the window is about to appear.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			string strMsg = "";

			try
			{
                // A fresh registry proxy is created for each read; the registry section argument
                // is "Admin" when m_bCFR is set, otherwise "WM".
                PFXPPROXYLib.IPFXRegistry reg;
                reg = new PFXPPROXYLib.CPFXRegistry();
				// The value name depends on the mode: WM reads DefaultBinPath, KC reads
				// KCDefaultBinPath, and any other mode reads TBDefaultBinPath.
				if (MainWindow.m_binMode == BinMode.WM)
				{
					edtBinPath.Text = Convert.ToString(reg.ReadGaldalinRegValue2(MainWindow.m_strServerName, "DefaultBinPath", MainWindow.m_bCFR ? "Admin" : "WM"));
				}
				else if (MainWindow.m_binMode == BinMode.KC)
				{
					edtBinPath.Text = Convert.ToString(reg.ReadGaldalinRegValue2(MainWindow.m_strServerName, "KCDefaultBinPath", MainWindow.m_bCFR ? "Admin" : "WM"));
				}
				else
				{
					edtBinPath.Text = Convert.ToString(reg.ReadGaldalinRegValue2(MainWindow.m_strServerName, "TBDefaultBinPath", MainWindow.m_bCFR ? "Admin" : "WM"));
				}

				// For backwards compatibility, we don't have a specific location for bin path, or 
				// it has not been set yet, so the global bin database path is used.
				if (edtBinPath.Text.Trim().Length == 0)
				{
					// The fallback follows the same mode mapping with DatabasePath, KCDatabasePath
					// and TBDatabasePath.
					if (MainWindow.m_binMode == BinMode.WM)
					{
						edtBinPath.Text = Convert.ToString(reg.ReadGaldalinRegValue2(MainWindow.m_strServerName, "DatabasePath", MainWindow.m_bCFR ? "Admin" : "WM"));
					}
					else if (MainWindow.m_binMode == BinMode.KC)
					{
						edtBinPath.Text = Convert.ToString(reg.ReadGaldalinRegValue2(MainWindow.m_strServerName, "KCDatabasePath", MainWindow.m_bCFR ? "Admin" : "WM"));
					}
					else
					{
						edtBinPath.Text = Convert.ToString(reg.ReadGaldalinRegValue2(MainWindow.m_strServerName, "TBDatabasePath", MainWindow.m_bCFR ? "Admin" : "WM"));
					}
				}
			}
			catch (System.Runtime.InteropServices.COMException exc)
			{
                GaldalinTrace.WriteException(exc);
				// Only this one error code is mapped to the localized MSG_SYNC_SERVICE_NOT_RUNNING
				// text; any other COM error shows its code, source and message instead.
				if (exc.ErrorCode == -2147220961)
					strMsg = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"), MainWindow.m_strServerName);
				else
					strMsg = string.Format("An unknown error occurred while retrieving the registry settings on the Office Server [{0}].  Please try again.\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}",
						MainWindow.m_strServerName, exc.ErrorCode, exc.Source, exc.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception exc)
			{
                // Non-COM failures are traced and reported too, leaving the text box with whatever
                // was read before the failure.
                GaldalinTrace.WriteException(exc);
				strMsg = string.Format("An unknown error occurred while retrieving the registry settings on the Office Server [{0}].  Please try again.\r\nSource:  {1}\r\nDescription:  {2}",
					MainWindow.m_strServerName, exc.Source, exc.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	
		
		/// <summary>
		/// Work is done in two stages: a failure in the path-and-registry stage returns and keeps
		/// the dialog open, while the later database stage reports its errors and still closes the
		/// dialog.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Console.WriteLine("btnOK_Click Begin");
			#region Check Bin Path and System Registry
            string errmsg = "";

			try
			{
				string binPath = edtBinPath.Text.Trim();

				// ----------------------------------------------------
				// Check Validity of Bin Path
				// ----------------------------------------------------
				int nRetVal = Utils.IsBinPathValid(ref binPath, ref errmsg);
				// IsBinPathValid returns a negative value for an error, 0 when the path does not
				// exist, and any positive value lets processing continue.
				if (nRetVal < 0)
				{
					errmsg = "The bin database path cannot be validated.  \r\nDescription:  " + errmsg;
					MainWindow.m_ResourceMgr.DisplayMessageByString(this, errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else if (nRetVal == 0) // Path does not exists
				{
					// The user can accept creation of the missing folder; answering No, or a
					// failed CreateBinPath, returns without saving.
					DialogResult dlgResult = MainWindow.m_ResourceMgr.DisplayMessageByString(this, errmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (dlgResult == DialogResult.No)
						return;
					else if (!Utils.CreateBinPath(ref binPath, ref errmsg))
						return;
				}
				// binPath is passed by reference to the validation and creation helpers, so it is
				// written back before the disk space check and registry write use the text box.
				edtBinPath.Text = binPath;
				PFXPPROXYLib.IPFXFileSystem of_WindowsFileSysPxy;
				of_WindowsFileSysPxy = new PFXPPROXYLib.GALDALINFileSystem();

				//	Database Space
				string strFreeDiskSpace = of_WindowsFileSysPxy.GetFreeDiskSpace(MainWindow.m_strServerName,
					edtBinPath.Text);
				// A non-numeric free-space string makes Convert.ToInt64 throw, which the general
				// catch below reports as "cannot be updated".
				long lFreeDiskSpace = Convert.ToInt64(strFreeDiskSpace);
				// If free space is below MaxDBSizeInMB, the user is warned and may still continue
				// by answering Yes.
				if (lFreeDiskSpace < MainWindow.m_globalBinData.MaxDBSizeInMB)
				{
					DialogResult nResult = MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_GLOBAL_BIN_NOSPACE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (nResult == DialogResult.No)
					{
						return;
					}
				}
                PFXPPROXYLib.IPFXRegistry reg;
                reg = new PFXPPROXYLib.CPFXRegistry();
				if (MainWindow.m_binMode == BinMode.WM)
				{
					reg.SetGaldalinRegValue(MainWindow.m_strServerName, "DefaultBinPath", 
						MainWindow.m_bCFR ? "Admin" : "WM", edtBinPath.Text, "REG_SZ");
					// The in-memory default path is refreshed only when the target server is this
					// machine, compared case-insensitively.
					if (MainWindow.m_strServerName.ToUpper() == System.Windows.Forms.SystemInformation.ComputerName.ToUpper())
						MainWindow.m_strDefaultBinPath = edtBinPath.Text;
				}
				else if (MainWindow.m_binMode == BinMode.KC)
				{
					reg.SetGaldalinRegValue(MainWindow.m_strServerName, "KCDefaultBinPath", 
						MainWindow.m_bCFR ? "Admin" : "WM", edtBinPath.Text, "REG_SZ");
					if (MainWindow.m_strServerName.ToUpper() == System.Windows.Forms.SystemInformation.ComputerName.ToUpper())
						MainWindow.m_strKCDefaultBinPath = edtBinPath.Text;
				}
				else
				{
					reg.SetGaldalinRegValue(MainWindow.m_strServerName, "TBDefaultBinPath", 
						MainWindow.m_bCFR ? "Admin" : "WM", edtBinPath.Text, "REG_SZ");
					if (MainWindow.m_strServerName.ToUpper() == System.Windows.Forms.SystemInformation.ComputerName.ToUpper())
						MainWindow.m_strTBDefaultBinPath = edtBinPath.Text;
				}
			}
			catch (System.Runtime.InteropServices.COMException exc)
			{
                // Both catch blocks return, so the database stage below is skipped and the dialog
                // stays open.
                GaldalinTrace.WriteException(exc);
				if (exc.ErrorCode == -2147220961)
                    errmsg = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"),
                        MainWindow.m_strServerName);
				else
                    errmsg = string.Format("Global Bin Settings cannot be updated.\r\nCode:  {0}\r\nSource:  {1}\r\nDescription:  {2}",
						exc.ErrorCode, exc.Source, exc.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
				errmsg = string.Format("Global Bin Settings cannot be updated.\r\nSource:  {0}\r\nDescription:  {1}",
					exc.Source, exc.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Console.WriteLine(errmsg);
				return;
			}
            #endregion Bin Path
            #region Bin Maintancence Job Schedule
            // The picker value is copied into the shared global data before UpdateGlobalSettings,
            // which receives that object by reference.
            MainWindow.m_globalBinData.SpaceCalculationStartTime = dateTimePickerSQLJobStartTime.Value;
			DBBinMgr.BinDatabase dbBinMgr = new DBBinMgr.BinDatabase();

			try
			{
				bool bSaveAfter = false;	// this flag here is to skip the save-after because it will be implemented within the following code
				bool bOK = dbBinMgr.UpdateGlobalSettings(ref MainWindow.m_globalBinData, ref errmsg, bSaveAfter);
				// The job time is passed as text in the "h:mm tt" format; for example 2:05 PM
				// becomes "2:05 PM", together with the stored interval.
				bool bJobSchedOK = dbBinMgr.UpdateBinMaintenanceJobSchedule(dateTimePickerSQLJobStartTime.Value.ToString("h:mm tt"),
					MainWindow.m_globalBinData.SpaceCalculationInterval, ref errmsg);
				
				// Both updates always run, even if the first one fails, and the failure is logged
				// once with the combined errmsg.
				if (!bOK || !bJobSchedOK)
				{
					// Line breaks are replaced by two spaces so the activity log entry stays on a
					// single line.
					MainWindow.m_BinActivityLogMgr.LogUpdateGlobalBinSettings(false, errmsg.Replace("\r\n", "  "));

					errmsg = "Global Bin Settings cannot be updated.\r\nDescription:  " + errmsg;
					MainWindow.m_ResourceMgr.DisplayMessageByString(this, errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MainWindow.m_BinActivityLogMgr.LogUpdateGlobalBinSettings(true, "");
				}
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
				errmsg = string.Format("Global Bin Settings cannot be updated.\r\nSource:  {0}\r\nDescription:  {1}", exc.Source, exc.Message);
				MainWindow.m_BinActivityLogMgr.LogUpdateGlobalBinSettings(false, errmsg.Replace("\r\n", "  "));

				MainWindow.m_ResourceMgr.DisplayMessageByString(this, errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Console.WriteLine(errmsg);
			}
            #endregion Bin Maintenance Job Schedule

            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
		}


		/// <summary>
		/// Opens the admin help topic for the all-bins settings; the F1 key leads to the same
		/// topic.
		/// </summary>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath,
				(int)Html5HelpProject.HelpProject.SettingsforAllBins);
		}


		private void btnBrowseBinPath_Click(object sender, System.EventArgs e)
		{
            string strErrorMsg = "";

			try
			{
				EECommonLib.IGaldalinFileSysBrowser fileBrowser;
                fileBrowser = new EECommonLib.GaldalinFileSysBrowser();
				// The browser is rooted at fixed drives and shows only folders.
				int nRootName = System.Convert.ToInt32(EECommonLib.SHELL_FINDER_ELEM_ROOT_TYPES.SHELL_FINDER_ELEM_FIXED);
				fileBrowser.InitialPath = edtBinPath.Text;

				fileBrowser.StaticEditBarText = MainWindow.m_ResourceMgr.GetString("MSG_SELECT_LOCATION_FOR_BIN");
				fileBrowser.MessageBoxCaption = MainWindow.m_ResourceMgr.GetString("APPLICATION_CAPTION");
				string selectedFolder = fileBrowser.ShowBrowseDialog("Select Folder",
					nRootName, Convert.ToInt32(EECommonLib.SHELL_FINDER_ELEM_TERMINAL_TYPES
					.SHELL_FINDER_TERM_ELEM_FOLDERS), true,
					(MainWindow.m_strServerName.ToUpper() == System.Windows.Forms.SystemInformation.ComputerName.ToUpper() ? "" :
					MainWindow.m_strServerName));
				selectedFolder.Trim();
				// A selection longer than the text box allows is rejected with a message rather
				// than being truncated.
				if (selectedFolder.Length > edtBinPath.MaxLength)
				{
					MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_BIN_PATH_TOO_LONG", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else if (selectedFolder.Length > 2)
				{
					edtBinPath.Text = selectedFolder;
				}
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
				strErrorMsg = string.Format("An unknown error occurred while browsing the files on the Office Server [{0}].  Please try again.\r\nSource:  {1}\r\nDescription:  {2}",
					MainWindow.m_strServerName, exc.Source, exc.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}


		/// <summary>
		/// Keeps OK disabled while the path is empty or only whitespace.
		/// </summary>
		private void edtBinPath_TextChanged(object sender, System.EventArgs e)
		{
			if (edtBinPath.Text.Trim().Length > 0)
				btnOK.Enabled = true;
			else
				btnOK.Enabled = false;

			return;
		}


		/// <summary>
		/// KeyPreview is enabled on the form, so F1 reaches this handler even while a child control
		/// has focus.
		/// </summary>
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
				Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath,
					(int)Html5HelpProject.HelpProject.SettingsforAllBins);
		}
	}
}

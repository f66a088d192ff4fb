/*
 * Dialog that either creates a new bin or edits an existing one; which mode it is in depends on
 * the constructor that runs. The parameterless constructor fills in the path from server registry
 * values chosen by MainWindow.m_binMode. The DBBinData constructor locks the path, shows the
 * stored name and path, and reports capacity against the global limits. The OK handler checks the
 * name, and in create mode also the path and free space, then confirms any primary-bin change.
 * DialogResult is set to OK only when every check passes; otherwise the dialog stays open. The
 * help button and F1 both open a help topic chosen from the bin mode and dialog mode.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PFXPPROXYLib;
using EECommonLib;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;
using DBBinMgr;
using static DBBinMgr.BinDatabase;

namespace BinMgr
{
	[Guid("A1F3D0E0-5397-4559-A9CE-DA7E8923E54C")]
	public class BinPropertiesFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.TextBox edtBinName;
		private System.Windows.Forms.Label lblBinName;
		public System.Windows.Forms.TextBox edtBinPath;
		private System.Windows.Forms.Button btnBrowseBinPath;
		/// <summary>
		/// Set only by the constructors: eModeCreate from the parameterless one and eModeEdit from
		/// the DBBinData one. The OK and help handlers branch on it.
		/// </summary>
		private dialogMode m_eMode;  
		/// <summary>
		/// Null in create mode; btnOK_Click relies on that null to force the uniqueness check and
		/// to treat any checked primary box as a change.
		/// </summary>
		private DBBinData m_binData;
		private System.Windows.Forms.GroupBox groupBoxBinLocation;
		private System.Windows.Forms.Label labelBinPath;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.PictureBox pictureBox_Capacity;
        private System.Windows.Forms.Label label_BinCapacity;
        private System.Windows.Forms.Label label_CapacityStatus;
        public System.Windows.Forms.CheckBox checkBoxPrimaryBin;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Create mode: starts with no bin data, the capacity controls hidden and the primary box
		/// unchecked.
		/// </summary>
		public BinPropertiesFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_eMode = dialogMode.eModeCreate;
			this.Text = "Create Bin";
			SetTitle();
			string strErrorMsg = "";
            label_BinCapacity.Enabled = false;
            label_BinCapacity.Visible = false;
            label_CapacityStatus.Enabled = false;
            label_CapacityStatus.Visible = false;
            pictureBox_Capacity.Enabled = false;
            pictureBox_Capacity.Visible = false;
            checkBoxPrimaryBin.Checked = false;
            string strBinPathValue;
            string strDBPathValue;
			// Each bin mode uses its own registry value names and fills the {0} placeholder in the
			// checkbox text; any mode other than TB and KC uses the unprefixed names.
			if(MainWindow.m_binMode == BinMode.TB){
                checkBoxPrimaryBin.Text = string.Format(checkBoxPrimaryBin.Text, "trial balances");
                strBinPathValue = "TBDefaultBinPath";
                strDBPathValue = "TBDatabasePath";
            }
			else if (MainWindow.m_binMode == BinMode.KC)
            {
                checkBoxPrimaryBin.Text = string.Format(checkBoxPrimaryBin.Text, "binders");
                strBinPathValue = "KCDefaultBinPath";
                strDBPathValue = "KCDatabasePath";
            }
			else
            {
                checkBoxPrimaryBin.Text = string.Format(checkBoxPrimaryBin.Text, "binders");
                strBinPathValue = "DefaultBinPath";
                strDBPathValue = "DatabasePath";
            }
            try 
			{ 
				// Reads the registry of MainWindow.m_strServerName, passing "Admin" as the last
				// argument when m_bCFR is set and "WM" otherwise. If the bin path value is blank,
				// the database path value is used instead.
				IPFXRegistry objGALDALINRegistry = (IPFXRegistry)new CPFXRegistry();
				edtBinPath.Text = Convert.ToString(objGALDALINRegistry.ReadGaldalinRegValue2(MainWindow.m_strServerName, strBinPathValue, MainWindow.m_bCFR ? "Admin" : "WM"));
				if(edtBinPath.Text.Trim().Length == 0)
					edtBinPath.Text = Convert.ToString(objGALDALINRegistry.ReadGaldalinRegValue2(MainWindow.m_strServerName, strDBPathValue, MainWindow.m_bCFR ? "Admin" : "WM"));
			}
			catch (COMException comEx)
			{
				GaldalinTrace.WriteException(comEx);
				// This one COM error code gets the resource message MSG_SYNC_SERVICE_NOT_RUNNING;
				// any other COM code gets generic text listing the code, source and description.
				if (comEx.ErrorCode == -2147220961)
					strErrorMsg = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"),MainWindow.m_strServerName);
				else
					strErrorMsg = string.Format("An unknown error occurred while retrieving the registry settings on the Office Server [{0}].  Please try again.  \r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}",
											MainWindow.m_strServerName, comEx.ErrorCode, comEx.Source, comEx.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Returning here skips the tooltip setup below; the form is still constructed and
				// can be shown.
				return;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				strErrorMsg = string.Format("An unknown error occurred while retrieving the registry settings on the Office Server [{0}].  Please try again.\r\nSource:  {1}\r\nDescription:  {2}", 
				MainWindow.m_strServerName, e.Source, e.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Create ToolTip and associate with the main form.
			ToolTip toolTip1      = new ToolTip();
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay  = 500;
			toolTip1.ShowAlways   = true;
			// Set up the ToolTip text for the bin name field and the bin path field.
			toolTip1.SetToolTip(this.edtBinName, "Enter name assiged to this bin.");
			toolTip1.SetToolTip(this.edtBinPath, "Enter the folder where the database files will be stored.");
		}
	    private void SetTitle()
	    {
			// Appends the mode's resource label to whatever Text the constructor has just set, so
			// it must run after that assignment. Modes other than KC, TB and WM leave the title
			// unchanged.
			switch(MainWindow.m_binMode){
				case BinMode.KC:
                    Text = Text + " - " + MainWindow.m_ResourceMgr.GetString("LABEL_KC_BIN");
					break;
				case BinMode.TB:
                    Text = Text + " - " + MainWindow.m_ResourceMgr.GetString("LABEL_TB_BIN");
					break;
				case BinMode.WM:
                    Text = Text + " - " + MainWindow.m_ResourceMgr.GetString("LABEL_WM_BIN");
					break;
			}
	    }

		/// <summary>
		/// Edit mode for the given bin; binData must not be null, since its name, path, GUID and
		/// size are read directly.
		/// </summary>
		public BinPropertiesFrm(DBBinData binData)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_binData = binData;
			m_eMode = dialogMode.eModeEdit;
			this.Text = "Bin Properties";
			SetTitle();
			// In edit mode the path cannot change: the box is read-only, browsing is disabled, and
			// btnOK_Click skips path validation.
			edtBinPath.ReadOnly = true;
			btnBrowseBinPath.Enabled = false;
			edtBinName.Text = binData.BinName;
			edtBinPath.Text = binData.BinPath;
			if (MainWindow.m_binMode == BinMode.TB)
            {
                checkBoxPrimaryBin.Text = string.Format(checkBoxPrimaryBin.Text, "trial balances");
            }
			else
            {
                checkBoxPrimaryBin.Text = string.Format(checkBoxPrimaryBin.Text, "binders");
            }
			// The box starts checked when this bin is the global active bin, and is then disabled,
			// so the primary designation cannot be cleared here.
			checkBoxPrimaryBin.Checked = (MainWindow.m_globalBinData.ActiveBin == binData.BinGUID);
			if (checkBoxPrimaryBin.Checked)
				checkBoxPrimaryBin.Enabled = false;

            string strWindowMode = String.Empty;
            string strBins = String.Empty;
            if (MainWindow.m_binMode == BinMode.TB)
            {
                strWindowMode = "Trial balance"; strBins = "trial balances";
            }
            else
            {
                strWindowMode = "Binder"; strBins = "binders";
            }
            // The capacity controls are hidden when the database size is not limited.
            if (!MainWindow.m_globalBinData.DBSizeIsLimited)
            {
                label_BinCapacity.Enabled = false;
                label_BinCapacity.Visible = false;
                label_CapacityStatus.Enabled = false;
                label_CapacityStatus.Visible = false;
                pictureBox_Capacity.Enabled = false;
                pictureBox_Capacity.Visible = false;
            }
            else
            {
                // Full is tested before warning, so a bin at or over the maximum gets the alert
                // icon. For example, with MaxDBSizeInMB 2000 and AlertThreshold 1800, a size of
                // 2000 shows Full, 1900 shows Warning, and 1500 shows Within limit with no icon.
                if (binData.BinMDBSize >= MainWindow.m_globalBinData.MaxDBSizeInMB)
                {
                    label_CapacityStatus.Text = string.Format("Full ({0} synchronization will fail.  In Bin Manger, move {1} to less full bin.)",
                        strWindowMode, strBins);
                    // The resource object is cast to Icon and converted to a bitmap for the
                    // PictureBox.
                    pictureBox_Capacity.Image = ((System.Drawing.Icon)MainWindow.m_ResourceMgr.GetObject("ICON_ALERT")).ToBitmap();
                }
                else if (binData.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold)
                {
                    label_CapacityStatus.Text = string.Format("Warning (In Bin Manager, move {0} to less full bin.)",
                        strBins);
                    pictureBox_Capacity.Image = ((System.Drawing.Icon)MainWindow.m_ResourceMgr.GetObject("ICON_WARNING")).ToBitmap();
                }
                else
                {
                    label_CapacityStatus.Text = "Within limit";
                }
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer components only on explicit disposal, then lets the base form
			// release its own resources.
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BinPropertiesFrm));
            this.lblBinName = new System.Windows.Forms.Label();
            this.edtBinName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.edtBinPath = new System.Windows.Forms.TextBox();
            this.btnBrowseBinPath = new System.Windows.Forms.Button();
            this.groupBoxBinLocation = new System.Windows.Forms.GroupBox();
            this.labelBinPath = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.label_BinCapacity = new System.Windows.Forms.Label();
            this.label_CapacityStatus = new System.Windows.Forms.Label();
            this.pictureBox_Capacity = new System.Windows.Forms.PictureBox();
            this.checkBoxPrimaryBin = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Capacity)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBinName
            // 
            resources.ApplyResources(this.lblBinName, "lblBinName");
            this.lblBinName.Name = "lblBinName";
            // 
            // edtBinName
            // 
            resources.ApplyResources(this.edtBinName, "edtBinName");
            this.edtBinName.Name = "edtBinName";
            this.edtBinName.TextChanged += new System.EventHandler(this.edtBinName_TextChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // edtBinPath
            // 
            resources.ApplyResources(this.edtBinPath, "edtBinPath");
            this.edtBinPath.Name = "edtBinPath";
            this.edtBinPath.TextChanged += new System.EventHandler(this.edtBinPath_TextChanged);
            // 
            // btnBrowseBinPath
            // 
            resources.ApplyResources(this.btnBrowseBinPath, "btnBrowseBinPath");
            this.btnBrowseBinPath.Name = "btnBrowseBinPath";
            this.btnBrowseBinPath.Click += new System.EventHandler(this.OnBrowseBinPath);
            // 
            // groupBoxBinLocation
            // 
            resources.ApplyResources(this.groupBoxBinLocation, "groupBoxBinLocation");
            this.groupBoxBinLocation.Name = "groupBoxBinLocation";
            this.groupBoxBinLocation.TabStop = false;
            // 
            // labelBinPath
            // 
            resources.ApplyResources(this.labelBinPath, "labelBinPath");
            this.labelBinPath.Name = "labelBinPath";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // label_BinCapacity
            // 
            resources.ApplyResources(this.label_BinCapacity, "label_BinCapacity");
            this.label_BinCapacity.Name = "label_BinCapacity";
            // 
            // label_CapacityStatus
            // 
            resources.ApplyResources(this.label_CapacityStatus, "label_CapacityStatus");
            this.label_CapacityStatus.Name = "label_CapacityStatus";
            // 
            // pictureBox_Capacity
            // 
            resources.ApplyResources(this.pictureBox_Capacity, "pictureBox_Capacity");
            this.pictureBox_Capacity.Name = "pictureBox_Capacity";
            this.pictureBox_Capacity.TabStop = false;
            // 
            // checkBoxPrimaryBin
            // 
            resources.ApplyResources(this.checkBoxPrimaryBin, "checkBoxPrimaryBin");
            this.checkBoxPrimaryBin.Name = "checkBoxPrimaryBin";
            // 
            // BinPropertiesFrm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkBoxPrimaryBin);
            this.Controls.Add(this.pictureBox_Capacity);
            this.Controls.Add(this.label_CapacityStatus);
            this.Controls.Add(this.label_BinCapacity);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labelBinPath);
            this.Controls.Add(this.edtBinPath);
            this.Controls.Add(this.edtBinName);
            this.Controls.Add(this.btnBrowseBinPath);
            this.Controls.Add(this.lblBinName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BinPropertiesFrm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CreateBin_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Capacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string strErrMsg="";

			// The trimmed name is written back into the box, so a blank entry becomes empty and
			// the click does nothing.
			edtBinName.Text = edtBinName.Text.Trim();
			if (edtBinName.Text.Length == 0)
			{
				return;
			}

			try 
			{ 
				// The uniqueness check runs for every new bin, but for an edited bin only when the
				// name changed other than by letter case; for example, renaming "Archive" to
				// "ARCHIVE" skips it.
				if (m_binData == null || m_binData.BinName.ToUpper() != edtBinName.Text.ToUpper())
				{
					// Verify unique bin name
					DBBins theBins = new DBBins();
					bool   bIsUnique = true;
					// A false return means the check itself failed, and strErrMsg holds the
					// reason; bIsUnique matters only after a true return.
					if (!theBins.VerifyUniqueBinName(edtBinName.Text, ref bIsUnique, ref strErrMsg))
					{
						strErrMsg = "Bin name cannot be validated.  Please try again.\r\nDescription:  " + strErrMsg;
						MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					if (!bIsUnique)
					{
						MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_BIN_NAME_NOT_UNIQUE", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

				if (m_eMode == dialogMode.eModeCreate)
				{
					// Verify bin path
					string strTempBinPath = edtBinPath.Text.Trim();

					// A negative result is an error. Zero means strErrMsg carries a message put to
					// the user as a Yes/No question: Yes calls CreateBinPath, and No leaves the
					// dialog open. strTempBinPath is passed by reference, and its final value is
					// written back to the path box.
					int nRet = Utils.IsBinPathValid(ref strTempBinPath, ref strErrMsg);
					if (nRet < 0)
					{
						strErrMsg = "The bin database path cannot be validated.  \r\nDescription:  " + strErrMsg;
						MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					else if (nRet == 0)
					{
						if (MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
						{
							if (!Utils.CreateBinPath(ref strTempBinPath, ref strErrMsg))
							{
								strErrMsg = "The bin database path cannot be created.  \r\nDescription:  " + strErrMsg;
								MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
						else
							return;
					}

					edtBinPath.Text = strTempBinPath;

					IPFXFileSystem pGALDALINFileSystem = (IPFXFileSystem)new GALDALINFileSystem();
					long lFreeDiskSpace = Convert.ToInt64(pGALDALINFileSystem.GetFreeDiskSpace(MainWindow.m_strServerName, edtBinPath.Text));

					// The user is asked only when the reported free space is below MaxDBSizeInMB;
					// answering Yes lets creation continue.
					if (lFreeDiskSpace < MainWindow.m_globalBinData.MaxDBSizeInMB && MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_CREATE_BIN_NOSPACE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						return;
				}
				// Confirmation is asked only when the box is checked and this bin is not already
				// the active bin; answering No unchecks the box and keeps the dialog open.
				if (checkBoxPrimaryBin.Checked && (m_binData == null || m_binData.BinGUID != MainWindow.m_globalBinData.ActiveBin) && MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_ACTIVE_BIN_CHANGED", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					checkBoxPrimaryBin.Checked = false;
					return;
				}
			}
			catch (COMException comEx)
			{
				GaldalinTrace.WriteException(comEx);
				if (comEx.ErrorCode == -2147220961)
					strErrMsg = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"),MainWindow.m_strServerName);
				else
					strErrMsg = string.Format("An unknown error occurred while validating bin information on the Office Server [{0}].\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}",
											MainWindow.m_strServerName, comEx.ErrorCode, comEx.Source, comEx.Message);

				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				strErrMsg = string.Format("An unknown error occurred while validating bin information on the Office Server [{0}].  Please try again.\r\nSource:  {1}\r\nDescription:  {2}", 
									MainWindow.m_strServerName, ex.Source, ex.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Reached only when every check has passed; setting DialogResult closes a form shown
			// with ShowDialog, while each earlier return leaves it open.
			DialogResult = DialogResult.OK;
		}


        void OnBrowseBinPath(object sender, System.EventArgs e)
        {
            string strError = "";

            try
            { 
                IGaldalinFileSysBrowser objFileSystemBrowser = (GaldalinFileSysBrowser)new GaldalinFileSysBrowser();
                SHELL_FINDER_ELEM_ROOT_TYPES root_type = SHELL_FINDER_ELEM_ROOT_TYPES.SHELL_FINDER_ELEM_FIXED;
                objFileSystemBrowser.MessageBoxCaption = MainWindow.m_ResourceMgr.GetString("APPLICATION_CAPTION");
                objFileSystemBrowser.InitialPath = edtBinPath.Text;
                objFileSystemBrowser.StaticEditBarText = "Please select a location for the bin database files";
                // Passes an empty server name when MainWindow.m_strServerName matches this
                // computer's name, ignoring case, and the server name otherwise.
                string strPath = objFileSystemBrowser.ShowBrowseDialog("Select Folder", Convert.ToInt32(root_type),
                    Convert.ToInt32(SHELL_FINDER_ELEM_TERMINAL_TYPES.SHELL_FINDER_TERM_ELEM_FOLDERS), true, 
                    (MainWindow.m_strServerName.ToUpper() == SystemInformation.ComputerName.ToUpper()) ? "" : MainWindow.m_strServerName);

				strPath.Trim();
				// Paths longer than the text box's MaxLength are rejected; a result of two
				// characters or fewer, such as an empty string, leaves the box unchanged.
				if (strPath.Length > edtBinPath.MaxLength)
				{
					MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_BIN_PATH_TOO_LONG", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if (strPath.Length>2)
					edtBinPath.Text = strPath;
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
				strError = string.Format("An unknown error occurred while browsing the files on the Office Server [{0}].  Please try again.\r\nSource:  {1}\r\nDescription:  {2}", 
										MainWindow.m_strServerName, err.Source, err.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void CreateBin_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Both text handlers apply the same rule: OK is enabled only when the name and path are
		/// both non-blank after trimming. Setting either box's Text in code also runs this rule.
		/// </summary>
		private void edtBinName_TextChanged(object sender, System.EventArgs e)
		{
			if (edtBinName.Text.Trim().Length > 0 && edtBinPath.Text.Trim().Length > 0)
				btnOK.Enabled = true;
			else
				btnOK.Enabled = false;			
		}

		private void edtBinPath_TextChanged(object sender, System.EventArgs e)
		{
			if (edtBinName.Text.Trim().Length > 0 && edtBinPath.Text.Trim().Length > 0)
				btnOK.Enabled = true;
			else
				btnOK.Enabled = false;			
		}

		/// <summary>
		/// Picks the create or edit topic for the current bin mode; any mode other than WM and KC
		/// gets the TB topics. OnKeyDown repeats the same choice for F1.
		/// </summary>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			if(MainWindow.m_binMode == BinMode.WM)
			{
				if(m_eMode == dialogMode.eModeEdit)
					Html5Help.GetHelpTopic(
						Html5Help.GetAdminHelpPath,
						(int)Html5Help.FBBINMGR.eedit_wm_bin);
				else
					Html5Help.GetHelpTopic(
						Html5Help.GetAdminHelpPath,
						(int)Html5Help.FBBINMGR.ecreate_wm_bin);
			}
			else if(MainWindow.m_binMode == BinMode.KC)
			{
				if(m_eMode == dialogMode.eModeEdit)
					Html5Help.GetHelpTopic(
						Html5Help.GetAdminHelpPath,
						(int)Html5Help.FBBINMGR.eedit_kc_bin);
				else
					Html5Help.GetHelpTopic(
						Html5Help.GetAdminHelpPath,
						(int)Html5Help.FBBINMGR.ecreate_kc_bin);
			}
				// TB
			else
			{
				if(m_eMode == dialogMode.eModeEdit)
					Html5Help.GetHelpTopic(
						Html5Help.GetAdminHelpPath,
						(int)Html5Help.FBBINMGR.eedit_tb_bin);
				else
					Html5Help.GetHelpTopic(
						Html5Help.GetAdminHelpPath,
						(int)Html5Help.FBBINMGR.ecreate_tb_bin);
			}		
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set on the form, so F1 reaches this handler even when a child control
			// has focus.
			if(e.KeyCode == Keys.F1)
			{
				if(MainWindow.m_binMode == BinMode.WM)
				{
					if(m_eMode == dialogMode.eModeEdit)
						Html5Help.GetHelpTopic(
							Html5Help.GetAdminHelpPath,
							(int)Html5Help.FBBINMGR.eedit_wm_bin);
					else
						Html5Help.GetHelpTopic(
							Html5Help.GetAdminHelpPath,
							(int)Html5Help.FBBINMGR.ecreate_wm_bin);
				}
				else if(MainWindow.m_binMode == BinMode.KC)
				{
					if(m_eMode == dialogMode.eModeEdit)
						Html5Help.GetHelpTopic(
							Html5Help.GetAdminHelpPath,
							(int)Html5Help.FBBINMGR.eedit_kc_bin);
					else
						Html5Help.GetHelpTopic(
							Html5Help.GetAdminHelpPath,
							(int)Html5Help.FBBINMGR.ecreate_kc_bin);
				}
					// TB
				else
				{
					if(m_eMode == dialogMode.eModeEdit)
						Html5Help.GetHelpTopic(
							Html5Help.GetAdminHelpPath,
							(int)Html5Help.FBBINMGR.eedit_tb_bin);
					else
						Html5Help.GetHelpTopic(
							Html5Help.GetAdminHelpPath,
							(int)Html5Help.FBBINMGR.ecreate_tb_bin);
				}
			}
		}

	}
}

/*
 * Wizard page that lets the user pick a SQL Server backup file, reads the file's backup header
 * through SMO, and lists each backup set as a checked row in a details list view. Choosing a file
 * runs DisplayBackupDetails, which rebuilds the list columns, connects through the wizard into
 * smosvr, and then calls ReadRestoreHeader to fill smoHeader and the rows while stepping the
 * progress bar. The wizard buttons depend on IsBinderRestore: binder restores get Back and Next,
 * and other restores get Finish only once a file has been opened.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace MELRILIX.BackupRestoreUtil
{
	public class RestoreOfficeServer : BRWizardPage
	{
		private OpenFileDialog OpenBkUpFile;
		private Label lblBackupFileName;
		internal TextBox tbBackupFileName;
		private Label lblDetails;
		private ListView lvBackupDetails;
		private Button btnSelectBakFile;
		private IContainer components;

		/// <summary>
		/// Filled by the wizard's ConnectToDB through ref each time a file is chosen. The
		/// connection behind it is disconnected when DisplayBackupDetails ends.
		/// </summary>
		internal Microsoft.SqlServer.Management.Smo.Server smosvr; 
		/// <summary>
		/// One row per backup set in the chosen file, as returned by ReadBackupHeader.
		/// ReadRestoreHeader reads its columns by ordinal position, not by name.
		/// </summary>
		internal DataTable smoHeader;
		internal ProgressBar pbRestore;

		public RestoreOfficeServer()
		{
			this.InitializeComponent();
		}

		private void RestoreOfficeServer_Load(object sender, EventArgs e)
		{
			ServerConnection oConn = null;
            try
            {
                Microsoft.SqlServer.Management.Smo.Server oSvr = null;

                if (Wizard.ConnectToDB(ref oSvr, ref oConn, false) == false)
                    MessageBox.Show("Failed to connect to database");
            }
            finally
            {
                if (oConn != null)
                    oConn.Disconnect();
            }            
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Leaves the buttons untouched and returns false when the base page refuses activation.
		/// For a non-binder restore only Back is enabled here, so Finish appears only after
		/// button1_Click has opened a file.
		/// </summary>
		protected internal override bool OnSetActive()
		{
			if (!base.OnSetActive())
				return false;

			if (Wizard.IsBinderRestore)
				this.Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);
			else
				this.Wizard.SetWizardButtons(BRWizardButton.Back);

			return true;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RestoreOfficeServer));
			this.lblBackupFileName = new System.Windows.Forms.Label();
			this.OpenBkUpFile = new System.Windows.Forms.OpenFileDialog();
			this.btnSelectBakFile = new System.Windows.Forms.Button();
			this.lvBackupDetails = new System.Windows.Forms.ListView();
			this.tbBackupFileName = new System.Windows.Forms.TextBox();
			this.lblDetails = new System.Windows.Forms.Label();
			this.pbRestore = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// pc_logo
			// 
			this.pc_logo.Name = "pc_logo";
			// 
			// lbl_Bottom
			// 
			this.lbl_Bottom.Name = "lbl_Bottom";
			// 
			// lbl_Top
			// 
			this.lbl_Top.Name = "lbl_Top";
			// 
			// lbl_headingSeperator
			// 
			this.lbl_headingSeperator.Name = "lbl_headingSeperator";
			// 
			// lblBackupFileName
			// 
			this.lblBackupFileName.AccessibleDescription = resources.GetString("lblBackupFileName.AccessibleDescription");
			this.lblBackupFileName.AccessibleName = resources.GetString("lblBackupFileName.AccessibleName");
			this.lblBackupFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblBackupFileName.Anchor")));
			this.lblBackupFileName.AutoSize = ((bool)(resources.GetObject("lblBackupFileName.AutoSize")));
			this.lblBackupFileName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblBackupFileName.Dock")));
			this.lblBackupFileName.Enabled = ((bool)(resources.GetObject("lblBackupFileName.Enabled")));
			this.lblBackupFileName.Font = ((System.Drawing.Font)(resources.GetObject("lblBackupFileName.Font")));
			this.lblBackupFileName.Image = ((System.Drawing.Image)(resources.GetObject("lblBackupFileName.Image")));
			this.lblBackupFileName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBackupFileName.ImageAlign")));
			this.lblBackupFileName.ImageIndex = ((int)(resources.GetObject("lblBackupFileName.ImageIndex")));
			this.lblBackupFileName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblBackupFileName.ImeMode")));
			this.lblBackupFileName.Location = ((System.Drawing.Point)(resources.GetObject("lblBackupFileName.Location")));
			this.lblBackupFileName.Name = "lblBackupFileName";
			this.lblBackupFileName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblBackupFileName.RightToLeft")));
			this.lblBackupFileName.Size = ((System.Drawing.Size)(resources.GetObject("lblBackupFileName.Size")));
			this.lblBackupFileName.TabIndex = ((int)(resources.GetObject("lblBackupFileName.TabIndex")));
			this.lblBackupFileName.Text = resources.GetString("lblBackupFileName.Text");
			this.lblBackupFileName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBackupFileName.TextAlign")));
			this.lblBackupFileName.Visible = ((bool)(resources.GetObject("lblBackupFileName.Visible")));
			// 
			// OpenBkUpFile
			// 
			this.OpenBkUpFile.Filter = resources.GetString("OpenBkUpFile.Filter");
			this.OpenBkUpFile.Title = resources.GetString("OpenBkUpFile.Title");
			// 
			// btnSelectBakFile
			// 
			this.btnSelectBakFile.AccessibleDescription = resources.GetString("btnSelectBakFile.AccessibleDescription");
			this.btnSelectBakFile.AccessibleName = resources.GetString("btnSelectBakFile.AccessibleName");
			this.btnSelectBakFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelectBakFile.Anchor")));
			this.btnSelectBakFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectBakFile.BackgroundImage")));
			this.btnSelectBakFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelectBakFile.Dock")));
			this.btnSelectBakFile.Enabled = ((bool)(resources.GetObject("btnSelectBakFile.Enabled")));
			this.btnSelectBakFile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelectBakFile.FlatStyle")));
			this.btnSelectBakFile.Font = ((System.Drawing.Font)(resources.GetObject("btnSelectBakFile.Font")));
			this.btnSelectBakFile.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectBakFile.Image")));
			this.btnSelectBakFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectBakFile.ImageAlign")));
			this.btnSelectBakFile.ImageIndex = ((int)(resources.GetObject("btnSelectBakFile.ImageIndex")));
			this.btnSelectBakFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelectBakFile.ImeMode")));
			this.btnSelectBakFile.Location = ((System.Drawing.Point)(resources.GetObject("btnSelectBakFile.Location")));
			this.btnSelectBakFile.Name = "btnSelectBakFile";
			this.btnSelectBakFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelectBakFile.RightToLeft")));
			this.btnSelectBakFile.Size = ((System.Drawing.Size)(resources.GetObject("btnSelectBakFile.Size")));
			this.btnSelectBakFile.TabIndex = ((int)(resources.GetObject("btnSelectBakFile.TabIndex")));
			this.btnSelectBakFile.Text = resources.GetString("btnSelectBakFile.Text");
			this.btnSelectBakFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectBakFile.TextAlign")));
			this.btnSelectBakFile.Visible = ((bool)(resources.GetObject("btnSelectBakFile.Visible")));
			this.btnSelectBakFile.Click += new System.EventHandler(this.button1_Click);
			// 
			// lvBackupDetails
			// 
			this.lvBackupDetails.AccessibleDescription = resources.GetString("lvBackupDetails.AccessibleDescription");
			this.lvBackupDetails.AccessibleName = resources.GetString("lvBackupDetails.AccessibleName");
			this.lvBackupDetails.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lvBackupDetails.Alignment")));
			this.lvBackupDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lvBackupDetails.Anchor")));
			this.lvBackupDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lvBackupDetails.BackgroundImage")));
			this.lvBackupDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lvBackupDetails.Dock")));
			this.lvBackupDetails.Enabled = ((bool)(resources.GetObject("lvBackupDetails.Enabled")));
			this.lvBackupDetails.Font = ((System.Drawing.Font)(resources.GetObject("lvBackupDetails.Font")));
			this.lvBackupDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lvBackupDetails.ImeMode")));
			this.lvBackupDetails.LabelWrap = ((bool)(resources.GetObject("lvBackupDetails.LabelWrap")));
			this.lvBackupDetails.Location = ((System.Drawing.Point)(resources.GetObject("lvBackupDetails.Location")));
			this.lvBackupDetails.Name = "lvBackupDetails";
			this.lvBackupDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lvBackupDetails.RightToLeft")));
			this.lvBackupDetails.Size = ((System.Drawing.Size)(resources.GetObject("lvBackupDetails.Size")));
			this.lvBackupDetails.TabIndex = ((int)(resources.GetObject("lvBackupDetails.TabIndex")));
			this.lvBackupDetails.Text = resources.GetString("lvBackupDetails.Text");
			this.lvBackupDetails.Visible = ((bool)(resources.GetObject("lvBackupDetails.Visible")));
			// 
			// tbBackupFileName
			// 
			this.tbBackupFileName.AccessibleDescription = resources.GetString("tbBackupFileName.AccessibleDescription");
			this.tbBackupFileName.AccessibleName = resources.GetString("tbBackupFileName.AccessibleName");
			this.tbBackupFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbBackupFileName.Anchor")));
			this.tbBackupFileName.AutoSize = ((bool)(resources.GetObject("tbBackupFileName.AutoSize")));
			this.tbBackupFileName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbBackupFileName.BackgroundImage")));
			this.tbBackupFileName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbBackupFileName.Dock")));
			this.tbBackupFileName.Enabled = ((bool)(resources.GetObject("tbBackupFileName.Enabled")));
			this.tbBackupFileName.Font = ((System.Drawing.Font)(resources.GetObject("tbBackupFileName.Font")));
			this.tbBackupFileName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbBackupFileName.ImeMode")));
			this.tbBackupFileName.Location = ((System.Drawing.Point)(resources.GetObject("tbBackupFileName.Location")));
			this.tbBackupFileName.MaxLength = ((int)(resources.GetObject("tbBackupFileName.MaxLength")));
			this.tbBackupFileName.Multiline = ((bool)(resources.GetObject("tbBackupFileName.Multiline")));
			this.tbBackupFileName.Name = "tbBackupFileName";
			this.tbBackupFileName.PasswordChar = ((char)(resources.GetObject("tbBackupFileName.PasswordChar")));
			this.tbBackupFileName.ReadOnly = true;
			this.tbBackupFileName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbBackupFileName.RightToLeft")));
			this.tbBackupFileName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbBackupFileName.ScrollBars")));
			this.tbBackupFileName.Size = ((System.Drawing.Size)(resources.GetObject("tbBackupFileName.Size")));
			this.tbBackupFileName.TabIndex = ((int)(resources.GetObject("tbBackupFileName.TabIndex")));
			this.tbBackupFileName.Text = resources.GetString("tbBackupFileName.Text");
			this.tbBackupFileName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbBackupFileName.TextAlign")));
			this.tbBackupFileName.Visible = ((bool)(resources.GetObject("tbBackupFileName.Visible")));
			this.tbBackupFileName.WordWrap = ((bool)(resources.GetObject("tbBackupFileName.WordWrap")));
			// 
			// lblDetails
			// 
			this.lblDetails.AccessibleDescription = resources.GetString("lblDetails.AccessibleDescription");
			this.lblDetails.AccessibleName = resources.GetString("lblDetails.AccessibleName");
			this.lblDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDetails.Anchor")));
			this.lblDetails.AutoSize = ((bool)(resources.GetObject("lblDetails.AutoSize")));
			this.lblDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDetails.Dock")));
			this.lblDetails.Enabled = ((bool)(resources.GetObject("lblDetails.Enabled")));
			this.lblDetails.Font = ((System.Drawing.Font)(resources.GetObject("lblDetails.Font")));
			this.lblDetails.Image = ((System.Drawing.Image)(resources.GetObject("lblDetails.Image")));
			this.lblDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDetails.ImageAlign")));
			this.lblDetails.ImageIndex = ((int)(resources.GetObject("lblDetails.ImageIndex")));
			this.lblDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDetails.ImeMode")));
			this.lblDetails.Location = ((System.Drawing.Point)(resources.GetObject("lblDetails.Location")));
			this.lblDetails.Name = "lblDetails";
			this.lblDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDetails.RightToLeft")));
			this.lblDetails.Size = ((System.Drawing.Size)(resources.GetObject("lblDetails.Size")));
			this.lblDetails.TabIndex = ((int)(resources.GetObject("lblDetails.TabIndex")));
			this.lblDetails.Text = resources.GetString("lblDetails.Text");
			this.lblDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDetails.TextAlign")));
			this.lblDetails.Visible = ((bool)(resources.GetObject("lblDetails.Visible")));
			// 
			// pbRestore
			// 
			this.pbRestore.AccessibleDescription = resources.GetString("pbRestore.AccessibleDescription");
			this.pbRestore.AccessibleName = resources.GetString("pbRestore.AccessibleName");
			this.pbRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pbRestore.Anchor")));
			this.pbRestore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbRestore.BackgroundImage")));
			this.pbRestore.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pbRestore.Dock")));
			this.pbRestore.Enabled = ((bool)(resources.GetObject("pbRestore.Enabled")));
			this.pbRestore.Font = ((System.Drawing.Font)(resources.GetObject("pbRestore.Font")));
			this.pbRestore.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pbRestore.ImeMode")));
			this.pbRestore.Location = ((System.Drawing.Point)(resources.GetObject("pbRestore.Location")));
			this.pbRestore.Name = "pbRestore";
			this.pbRestore.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pbRestore.RightToLeft")));
			this.pbRestore.Size = ((System.Drawing.Size)(resources.GetObject("pbRestore.Size")));
			this.pbRestore.TabIndex = ((int)(resources.GetObject("pbRestore.TabIndex")));
			this.pbRestore.Text = resources.GetString("pbRestore.Text");
			this.pbRestore.Visible = ((bool)(resources.GetObject("pbRestore.Visible")));
			// 
			// RestoreOfficeServer
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.pbRestore);
			this.Controls.Add(this.lblDetails);
			this.Controls.Add(this.tbBackupFileName);
			this.Controls.Add(this.lvBackupDetails);
			this.Controls.Add(this.btnSelectBakFile);
			this.Controls.Add(this.lblBackupFileName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RestoreOfficeServer";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.lblBackupFileName, 0);
			this.Controls.SetChildIndex(this.btnSelectBakFile, 0);
			this.Controls.SetChildIndex(this.lvBackupDetails, 0);
			this.Controls.SetChildIndex(this.tbBackupFileName, 0);
			this.Controls.SetChildIndex(this.lblDetails, 0);
			this.Controls.SetChildIndex(this.pbRestore, 0);
			this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
			this.Controls.SetChildIndex(this.pc_logo, 0);
			this.Controls.SetChildIndex(this.lbl_Top, 0);
			this.Controls.SetChildIndex(this.lbl_Bottom, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, EventArgs e) 
		{
				System.IO.Stream myStream;
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = "c:\\";

				openFileDialog1.Filter = "Backup files (*.bak)|*.bak";
				openFileDialog1.FilterIndex = 2 ;
				openFileDialog1.RestoreDirectory = true ;

				if ( openFileDialog1.ShowDialog() == DialogResult.OK )
				{
					// Opening the stream checks that the chosen file can be read before its header
					// is loaded. The stream is closed only after the details have been shown.
					if ( (myStream = openFileDialog1.OpenFile()) != null )
					{
                        tbBackupFileName.Text = openFileDialog1.FileName;
                        this.DisplayBackupDetails(openFileDialog1.FileName);
                        myStream.Close();

                        // Outside a binder restore, picking a file sets Finish as the only wizard
                        // button.
                        if (Wizard.IsBinderRestore == false)
                            Wizard.SetWizardButtons(BRWizardButton.Finish);
					}
				}
		}
		
		/// <summary>
		/// The list is reset before the connection is made, so a second file never adds rows under
		/// old columns. The finally block disconnects whenever ConnectToDB handed back a
		/// connection, even if reading the header throws.
		/// </summary>
		private void DisplayBackupDetails(string BackupFileName)
		{
			ServerConnection oConn = null;
			try
			{
				this.initializeList();
				this.Wizard.LogApp.WriteToLogFile("RestoreOffice Server DisplayBackupDetails");
				this.Wizard.LogApp.SaveLogFile();
				this.Wizard.ConnectToDB(ref this.smosvr, ref oConn, false);
				ReadRestoreHeader(this.smosvr, BackupFileName);
			}
			finally
			{
				if (oConn != null)
				    oConn.Disconnect();
			}

		}

		private void ReadRestoreHeader(Microsoft.SqlServer.Management.Smo.Server srv, String BackupFileName)
		{
			String strType;

			// Trim removes every leading and trailing bracket, so "[C:\b.bak]" becomes "C:\b.bak".
			char[] charsToTrim = {'[',']'};
			BackupFileName = BackupFileName.Trim(charsToTrim);
			
			Microsoft.SqlServer.Management.Smo.Restore res = new Microsoft.SqlServer.Management.Smo.Restore();
			res.Action = Microsoft.SqlServer.Management.Smo.RestoreActionType.Database;
			res.Devices.AddDevice(BackupFileName, Microsoft.SqlServer.Management.Smo.DeviceType.File);
			res.Database = "CentralAdmin";

			try
			{			
				this.smoHeader = res.ReadBackupHeader(this.smosvr);

				lvBackupDetails.BeginUpdate();

				int rProgressBarOldValue = pbRestore.Value;
				int rProgressBarOldMin = pbRestore.Minimum;
				int rProgressBarOldMax = pbRestore.Maximum;
				int rProgressBarOldStep = pbRestore.Step;

				pbRestore.Minimum = 0;
				// The bar's range is sized to the row count and advances by one per row. With 3
				// backup sets, for example, the range is 0 to 3 and three PerformStep calls reach
				// the maximum. Value is not reset here, and PerformStep stops at Maximum.
				pbRestore.Maximum = this.smoHeader.Rows.Count;
				pbRestore.Step = 1;

				for (int i = 0; i < this.smoHeader.Rows.Count; i++) // Loop through all Headers
				{		
					// Column 2 holds the numeric backup type. Codes 1, 2, 4, 5 and 6 become
					// readable labels, and any other code is shown as its raw number.
					strType = this.smoHeader.Rows[i][2].ToString();

					if (strType == "1") strType = "FULL";
					else if (strType == "2") strType = "LOG";
					else if (strType == "4") strType = "FILE";
					else if (strType == "5") strType = "DIFF DB";
					else if (strType == "6") strType = "DIFF FILE";


					// The first column has no text and carries only the checkbox, and every set
					// starts checked. The subitems below must be added in the same order as the
					// columns built in initializeList.
					ListViewItem li = new System.Windows.Forms.ListViewItem("");

					li.Checked = true;

					// Even row indexes are painted sky blue and odd ones white, giving alternating
					// stripes.
					int j = i % 2;

					if (j == 0)
						li.BackColor = Color.SkyBlue;
					else 
						li.BackColor = Color.White;

					li.SubItems.Add(strType);
					// These fixed ordinals (0, 1, 5, 8, 9, 12, 18) decide which header values
					// appear, so the shape of the header table determines the contents of each
					// column.
					li.SubItems.Add(this.smoHeader.Rows[i][0].ToString()); //name
					li.SubItems.Add(this.smoHeader.Rows[i][1].ToString()); // Description
					li.SubItems.Add(this.smoHeader.Rows[i][5].ToString()); // Position
					li.SubItems.Add(this.smoHeader.Rows[i][8].ToString()); // Server Name
					li.SubItems.Add(this.smoHeader.Rows[i][9].ToString()); // Database Name
					li.SubItems.Add(this.smoHeader.Rows[i][12].ToString()); // Size
					li.SubItems.Add(this.smoHeader.Rows[i][18].ToString());// Date

					lvBackupDetails.Items.Add(li);

					pbRestore.PerformStep();
				}
				lvBackupDetails.EndUpdate();
				this.Controls.Add(this.lvBackupDetails);
			}
			catch (Exception exp)
			{
				// A failure while reading the header or filling the list is logged and shown in an
				// error box under the application title. Rows added before the failure stay in the
				// list.
				Wizard.LogApp.WriteException("RestoreOfficeServer", exp);
				System.Windows.Forms.MessageBox.Show(this, exp.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// ListView.Clear removes columns as well as items, so all nine columns are rebuilt on
		/// every call, in the order that ReadRestoreHeader adds subitems.
		/// </summary>
		private void initializeList()
		{
			// Clear the listview
			this.lvBackupDetails.Clear();

			// Change Back Color
			this.lvBackupDetails.BackColor = Color.White;

			// Change to details view
			this.lvBackupDetails.View = System.Windows.Forms.View.Details;;

			// Keep the selection visible when the list loses focus
			this.lvBackupDetails.HideSelection = false;

			// Allow only 1 item to be selected
			this.lvBackupDetails.MultiSelect = false;

			// Add Check Box to list view
			this.lvBackupDetails.CheckBoxes = true;
			this.lvBackupDetails.HeaderStyle = ColumnHeaderStyle.Nonclickable;


			ColumnHeader columnheader1 = new ColumnHeader();
			columnheader1.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE");
			columnheader1.TextAlign = HorizontalAlignment.Left;

			ColumnHeader columnheader2 = new ColumnHeader();
			columnheader2.Text = BackupRestoreWizard.resMgr.GetString("LBL_TYPE");
			columnheader2.TextAlign = HorizontalAlignment.Center;

			ColumnHeader columnheader3 = new ColumnHeader();
			columnheader3.Text = BackupRestoreWizard.resMgr.GetString("LBL_NAME");
			columnheader3.TextAlign = HorizontalAlignment.Center;

			ColumnHeader columnheader4 = new ColumnHeader();
			columnheader4.Text = BackupRestoreWizard.resMgr.GetString("LBL_DESCRIPTION");
			columnheader4.TextAlign = HorizontalAlignment.Center;

			ColumnHeader columnheader5 = new ColumnHeader();
			columnheader5.Text = BackupRestoreWizard.resMgr.GetString("LBL_POSITION");
			columnheader5.TextAlign = HorizontalAlignment.Center;

			ColumnHeader columnheader6 = new ColumnHeader();
			columnheader6.Text = BackupRestoreWizard.resMgr.GetString("LBL_SERVER_NAME");
			columnheader6.TextAlign = HorizontalAlignment.Center;
			// Only the server-name column gets a fixed width; the other columns keep the default
			// width.
			columnheader6.Width = 142;

			ColumnHeader columnheader7 = new ColumnHeader();
			columnheader7.Text = BackupRestoreWizard.resMgr.GetString("LBL_DB_NAME");
			columnheader7.TextAlign = HorizontalAlignment.Center;

			ColumnHeader columnheader8 = new ColumnHeader();
			columnheader8.Text = BackupRestoreWizard.resMgr.GetString("LBL_SIZE");
			columnheader8.TextAlign = HorizontalAlignment.Center;

			ColumnHeader columnheader9 = new ColumnHeader();
			columnheader9.Text = BackupRestoreWizard.resMgr.GetString("LBL_DATE");
			columnheader9.TextAlign = HorizontalAlignment.Center;

			this.lvBackupDetails.Columns.Add(columnheader1);
			this.lvBackupDetails.Columns.Add(columnheader2);
			this.lvBackupDetails.Columns.Add(columnheader3);
			this.lvBackupDetails.Columns.Add(columnheader4);
			this.lvBackupDetails.Columns.Add(columnheader5);
			this.lvBackupDetails.Columns.Add(columnheader6);
			this.lvBackupDetails.Columns.Add(columnheader7);
			this.lvBackupDetails.Columns.Add(columnheader8);
			this.lvBackupDetails.Columns.Add(columnheader9);
		}
	}
}

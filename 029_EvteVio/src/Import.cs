/*
 * Runs a one-way import of the members of one Active Directory group into staff records in a
 * database, inside a progress form. Import_Load connects, opens the import log, authenticates
 * (through a login dialog, or as the current Windows user when scheduled), locks the form against
 * closing and starts a worker thread. The worker loads every lookup table through LoadData, then
 * runs an update pass over staff already linked to AD (UpdateAdminStaff), then an add pass over
 * group members with no linked record. All UI changes from the worker go through Control.Invoke on
 * the delegate fields, so the On* handlers run on the UI thread. OnThreadComplete settles the
 * final log status, closes the log and unlocks the form; m_bThreadRunning blocks closing until
 * then.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using CommonLib;
using ActiveDirLib;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;


namespace EvteVio
{
	/// <summary>
	/// Works in two modes chosen by the constructor's bScheduled flag: interactive, with dialogs
	/// and a visible form, or scheduled, where the form stays hidden, shows no message boxes
	/// outside Load's outer catch and closes itself when the work ends.
	/// </summary>
	public class Import : System.Windows.Forms.Form
	{
		// Interface to Windows API functions, interfaces, etc
		[DllImport("user32.dll", EntryPoint = "GetSystemMenu", SetLastError = true)]
		private static extern int GetSystemMenu(IntPtr hWnd, int revert);
		/// <summary>
		/// Win32 EnableMenuItem returns the item's previous state, or -1 when the item does not
		/// exist; EnableMenuButton relies on that -1.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "EnableMenuItem", SetLastError = true)]
		private static extern int EnableMenuItem(int menu, int ideEnableItem, int enable);
		
		/// <summary>
		/// Only SC_CLOSE reaches EnableMenuItem; SC_MINIMIZE just selects the MinimizeBox branch in
		/// EnableMenuButton.
		/// </summary>
		const int SC_CLOSE=0xF060;
		const int SC_MINIMIZE=0xF020;
		/// <summary>
		/// MF_BYCOMMAND is zero, so passing MF_GRAYED or MF_ENABLED alone identifies the menu item
		/// by its command ID.
		/// </summary>
		const int MF_BYCOMMAND=0x00000000;
		const int MF_GRAYED=0x00000001; 
		const int MF_ENABLED=0x00000000; 
		const int MF_DISABLED=0x00000002; 
		private GaldalinConfiguration m_configData;
		/// <summary>
		/// Holds every database staff record as a StaffInfo keyed by staff GUID. The add pass also
		/// puts each newly saved staff here, so later initials and login checks in the same run see
		/// it.
		/// </summary>
		private GaldalinDictionary m_dictStaffKeyByStaffGuid;
		/// <summary>
		/// Holds linked staff keyed by AD GUID; any group member without an entry here is treated
		/// as new in the add pass.
		/// </summary>
		private GaldalinDictionary m_dictLinkedStaffKeyByADGuid;
		/// <summary>
		/// Built in LoadData from upper-cased initials; it is read only by GenerateStaffInitials.
		/// </summary>
		private GaldalinDictionary m_dictStaffKeyByInitials;
		/// <summary>
		/// Filled with the staff groups; LoadData only asks whether the configured import group is
		/// among them.
		/// </summary>
		private GaldalinDictionary m_dictStaffGroups;
		private GaldalinDictionary m_dictADUser;
		/// <summary>
		/// Group members as DirectoryEntry objects keyed by AD GUID string; both passes look
		/// members up here.
		/// </summary>
		private GaldalinDictionary m_dictADUserDE;
		private GaldalinDictionary m_dictLicenseTypes;
		/// <summary>
		/// AD attribute names mapped to the login and staffinitial columns; they are used only to
		/// name the attribute in duplicate-value error messages.
		/// </summary>
		private string m_strADLoginField = "";
		private string m_strADInitialsField = "";
		private AccessMgr m_dbMgr;
		private ActiveDir m_myAD;
		private System.Collections.ArrayList m_arrUsersDE;
 		/// <summary>
 		/// Tables[0] drives the update pass. UpdateAdminStaff writes AD values into these rows in
 		/// place before building the record to save.
 		/// </summary>
 		private DataSet m_dsGaldalinLinkedStaff;
 		/// <summary>
 		/// Tables[0] rows pair an Admin_FieldName column name with an AD_FieldName attribute name.
 		/// </summary>
 		private DataSet m_dsFieldMaps;
 		private DataSet m_dsPhoneTypes;
 		private ADLogMgr m_logMgr;
 		private bool m_bScheduled;
 		private bool m_bFormShrunk;
 		/// <summary>
 		/// Set by the worker when it starts and cleared in OnThreadComplete; while true,
 		/// Import_Closing cancels every close and buttonClose_Click does nothing.
 		/// </summary>
 		private bool m_bThreadRunning;
 		private string m_strServerName;
 		/// <summary>
 		/// The On* handlers compare task and status text against these exact strings, so callers
 		/// must pass these fields and not other strings.
 		/// </summary>
 		private string strADDING = Login.resMgr.GetString("ADDING");
		private string strUPDATING = Login.resMgr.GetString("UPDATING");
		private string strFAILED = Login.resMgr.GetString("FAILED");
		private string strSKIPPED = Login.resMgr.GetString("SKIPPED");
		private System.Windows.Forms.Label labelSummaryTask;
		private System.Windows.Forms.Button buttonDetails;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageTasks;
		private System.Windows.Forms.TabPage tabPageErrors;
		private System.Windows.Forms.ListView listViewTasks;
		private System.Windows.Forms.ProgressBar ProgressBar;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemMinimize;
		private System.Windows.Forms.ListView listViewErrors;

		/// <summary>
		/// Bound in the constructor to the private On* handlers; the worker passes them to Invoke
		/// so the handlers touch controls only on the UI thread.
		/// </summary>
		public DelegateItemStart m_DelegateItemStart;
		public DelegateItemProgress m_DelegateItemProgress;
		public DelegateItemComplete m_DelegateItemComplete;
		public DelegateJobLoading m_DelegateJobLoading;
		public DelegateJobImporting m_DelegateJobImporting;
		public DelegateJobUpdating m_DelegateJobUpdating;
		public DelegateJobProgress m_DelegateJobProgress;
		private Size m_sizeFormOriginal;
		private System.Windows.Forms.ColumnHeader columnHeaderErrorDesc;
		private System.Windows.Forms.ColumnHeader columnHeaderTaskName;
		private System.Windows.Forms.ColumnHeader columnHeaderTaskStatus;
		public DelegateThreadComplete m_DelegateThreadComplete;
		private int m_nOffsetCloseButtonFromDlgBottom;
		private int m_nOffsetCloseButtonFromTabCtrlBottom;
		private System.Windows.Forms.GroupBox groupBoxDivider;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonViewLog;


		/// <summary>
		/// Filled by LoadWMLicenseTypes; when it is zero, no license is ever assigned or removed.
		/// </summary>
		private int m_nWMLicenseCount;
		/// <summary>
		/// Set at the end of LoadData; while false, every new member fails in the add pass with
		/// ENGAGE_GROUP_NOT_FOUND.
		/// </summary>
		private bool m_bGaldalinStaffGroupExists;

		 
		/// <summary>
		/// Update during the first pass and Import during the second; InitialsUnique reads it to
		/// decide whether a record matches itself by AD GUID or by staff GUID.
		/// </summary>
		private AD_IMPORT_PROCESS_TYPE m_eProcessType;

		private Thread m_threadImport;

		public Import(string strServerName, bool bScheduled)
		{
			CommonLib.GaldalinResManager.SetThreadCulture();
			// Sends Trace and Debug output from the worker and the helper methods to the console.
			TextWriterTraceListener myOutListener = new TextWriterTraceListener(System.Console.Out);
			Debug.Listeners.Add( myOutListener );
			Trace.Listeners.Add( myOutListener );

			m_sizeFormOriginal = new Size(488, 269);

			InitializeComponent();

			m_bFormShrunk = false;
			m_bScheduled = bScheduled;
			m_strServerName = strServerName;
			m_dictStaffKeyByStaffGuid = new GaldalinDictionary();
			m_dictLinkedStaffKeyByADGuid = new GaldalinDictionary();
			m_dictStaffKeyByInitials = new GaldalinDictionary();
			m_dictStaffGroups = new GaldalinDictionary();
			m_dictLicenseTypes = new GaldalinDictionary();
			m_dictADUser = new GaldalinDictionary();
			m_dictADUserDE = new GaldalinDictionary();
			m_dsFieldMaps = new DataSet();
			m_dsGaldalinLinkedStaff = new DataSet();
			m_arrUsersDE = new System.Collections.ArrayList();
			m_dsPhoneTypes = new DataSet();
			m_nWMLicenseCount = 0;
			m_bGaldalinStaffGroupExists = false;
			 
			m_configData = new GaldalinConfiguration();
			m_myAD = new ActiveDir();

			// The worker never calls these handlers directly, because it reaches them only through
			// Invoke.
			m_DelegateItemStart = new DelegateItemStart(OnItemStart); 
			m_DelegateItemComplete = new DelegateItemComplete(OnItemComplete); 
			m_DelegateItemProgress = new DelegateItemProgress(OnItemProgress);
			m_DelegateJobLoading = new DelegateJobLoading(OnJobLoading);
			m_DelegateJobImporting = new DelegateJobImporting(OnJobImporting);
			m_DelegateJobUpdating = new DelegateJobUpdating(OnJobUpdating);
			m_DelegateJobProgress = new DelegateJobProgress(OnJobProgress);
			m_DelegateThreadComplete = new DelegateThreadComplete(OnThreadComplete);

			Trace.Listeners.Add( new TextWriterTraceListener(System.Console.Out) );
			// Writes each trace line at once rather than buffering it.
			Trace.AutoFlush = true;
		}

		//----
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Import));
			this.labelSummaryTask = new System.Windows.Forms.Label();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.buttonDetails = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageTasks = new System.Windows.Forms.TabPage();
			this.listViewTasks = new System.Windows.Forms.ListView();
			this.columnHeaderTaskName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTaskStatus = new System.Windows.Forms.ColumnHeader();
			this.tabPageErrors = new System.Windows.Forms.TabPage();
			this.listViewErrors = new System.Windows.Forms.ListView();
			this.columnHeaderErrorDesc = new System.Windows.Forms.ColumnHeader();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemMinimize = new System.Windows.Forms.MenuItem();
			this.groupBoxDivider = new System.Windows.Forms.GroupBox();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonViewLog = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPageTasks.SuspendLayout();
			this.tabPageErrors.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelSummaryTask
			// 
			this.labelSummaryTask.AccessibleDescription = resources.GetString("labelSummaryTask.AccessibleDescription");
			this.labelSummaryTask.AccessibleName = resources.GetString("labelSummaryTask.AccessibleName");
			this.labelSummaryTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSummaryTask.Anchor")));
			this.labelSummaryTask.AutoSize = ((bool)(resources.GetObject("labelSummaryTask.AutoSize")));
			this.labelSummaryTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSummaryTask.Dock")));
			this.labelSummaryTask.Enabled = ((bool)(resources.GetObject("labelSummaryTask.Enabled")));
			this.labelSummaryTask.Font = ((System.Drawing.Font)(resources.GetObject("labelSummaryTask.Font")));
			this.labelSummaryTask.Image = ((System.Drawing.Image)(resources.GetObject("labelSummaryTask.Image")));
			this.labelSummaryTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSummaryTask.ImageAlign")));
			this.labelSummaryTask.ImageIndex = ((int)(resources.GetObject("labelSummaryTask.ImageIndex")));
			this.labelSummaryTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSummaryTask.ImeMode")));
			this.labelSummaryTask.Location = ((System.Drawing.Point)(resources.GetObject("labelSummaryTask.Location")));
			this.labelSummaryTask.Name = "labelSummaryTask";
			this.labelSummaryTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSummaryTask.RightToLeft")));
			this.labelSummaryTask.Size = ((System.Drawing.Size)(resources.GetObject("labelSummaryTask.Size")));
			this.labelSummaryTask.TabIndex = ((int)(resources.GetObject("labelSummaryTask.TabIndex")));
			this.labelSummaryTask.Text = resources.GetString("labelSummaryTask.Text");
			this.labelSummaryTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSummaryTask.TextAlign")));
			this.labelSummaryTask.Visible = ((bool)(resources.GetObject("labelSummaryTask.Visible")));
			// 
			// ProgressBar
			// 
			this.ProgressBar.AccessibleDescription = resources.GetString("ProgressBar.AccessibleDescription");
			this.ProgressBar.AccessibleName = resources.GetString("ProgressBar.AccessibleName");
			this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProgressBar.Anchor")));
			this.ProgressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgressBar.BackgroundImage")));
			this.ProgressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProgressBar.Dock")));
			this.ProgressBar.Enabled = ((bool)(resources.GetObject("ProgressBar.Enabled")));
			this.ProgressBar.Font = ((System.Drawing.Font)(resources.GetObject("ProgressBar.Font")));
			this.ProgressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProgressBar.ImeMode")));
			this.ProgressBar.Location = ((System.Drawing.Point)(resources.GetObject("ProgressBar.Location")));
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProgressBar.RightToLeft")));
			this.ProgressBar.Size = ((System.Drawing.Size)(resources.GetObject("ProgressBar.Size")));
			this.ProgressBar.TabIndex = ((int)(resources.GetObject("ProgressBar.TabIndex")));
			this.ProgressBar.Text = resources.GetString("ProgressBar.Text");
			this.ProgressBar.Visible = ((bool)(resources.GetObject("ProgressBar.Visible")));
			// 
			// buttonDetails
			// 
			this.buttonDetails.AccessibleDescription = resources.GetString("buttonDetails.AccessibleDescription");
			this.buttonDetails.AccessibleName = resources.GetString("buttonDetails.AccessibleName");
			this.buttonDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonDetails.Anchor")));
			this.buttonDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDetails.BackgroundImage")));
			this.buttonDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonDetails.Dock")));
			this.buttonDetails.Enabled = ((bool)(resources.GetObject("buttonDetails.Enabled")));
			this.buttonDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonDetails.FlatStyle")));
			this.buttonDetails.Font = ((System.Drawing.Font)(resources.GetObject("buttonDetails.Font")));
			this.buttonDetails.Image = ((System.Drawing.Image)(resources.GetObject("buttonDetails.Image")));
			this.buttonDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDetails.ImageAlign")));
			this.buttonDetails.ImageIndex = ((int)(resources.GetObject("buttonDetails.ImageIndex")));
			this.buttonDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonDetails.ImeMode")));
			this.buttonDetails.Location = ((System.Drawing.Point)(resources.GetObject("buttonDetails.Location")));
			this.buttonDetails.Name = "buttonDetails";
			this.buttonDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonDetails.RightToLeft")));
			this.buttonDetails.Size = ((System.Drawing.Size)(resources.GetObject("buttonDetails.Size")));
			this.buttonDetails.TabIndex = ((int)(resources.GetObject("buttonDetails.TabIndex")));
			this.buttonDetails.Text = resources.GetString("buttonDetails.Text");
			this.buttonDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDetails.TextAlign")));
			this.buttonDetails.Visible = ((bool)(resources.GetObject("buttonDetails.Visible")));
			this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.AccessibleDescription = resources.GetString("tabControl1.AccessibleDescription");
			this.tabControl1.AccessibleName = resources.GetString("tabControl1.AccessibleName");
			this.tabControl1.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl1.Alignment")));
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl1.Anchor")));
			this.tabControl1.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl1.Appearance")));
			this.tabControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl1.BackgroundImage")));
			this.tabControl1.Controls.Add(this.tabPageTasks);
			this.tabControl1.Controls.Add(this.tabPageErrors);
			this.tabControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl1.Dock")));
			this.tabControl1.Enabled = ((bool)(resources.GetObject("tabControl1.Enabled")));
			this.tabControl1.Font = ((System.Drawing.Font)(resources.GetObject("tabControl1.Font")));
			this.tabControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl1.ImeMode")));
			this.tabControl1.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl1.ItemSize")));
			this.tabControl1.Location = ((System.Drawing.Point)(resources.GetObject("tabControl1.Location")));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl1.Padding")));
			this.tabControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl1.RightToLeft")));
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = ((bool)(resources.GetObject("tabControl1.ShowToolTips")));
			this.tabControl1.Size = ((System.Drawing.Size)(resources.GetObject("tabControl1.Size")));
			this.tabControl1.TabIndex = ((int)(resources.GetObject("tabControl1.TabIndex")));
			this.tabControl1.Text = resources.GetString("tabControl1.Text");
			this.tabControl1.Visible = ((bool)(resources.GetObject("tabControl1.Visible")));
			// 
			// tabPageTasks
			// 
			this.tabPageTasks.AccessibleDescription = resources.GetString("tabPageTasks.AccessibleDescription");
			this.tabPageTasks.AccessibleName = resources.GetString("tabPageTasks.AccessibleName");
			this.tabPageTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageTasks.Anchor")));
			this.tabPageTasks.AutoScroll = ((bool)(resources.GetObject("tabPageTasks.AutoScroll")));
			this.tabPageTasks.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageTasks.AutoScrollMargin")));
			this.tabPageTasks.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageTasks.AutoScrollMinSize")));
			this.tabPageTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageTasks.BackgroundImage")));
			this.tabPageTasks.Controls.Add(this.listViewTasks);
			this.tabPageTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageTasks.Dock")));
			this.tabPageTasks.Enabled = ((bool)(resources.GetObject("tabPageTasks.Enabled")));
			this.tabPageTasks.Font = ((System.Drawing.Font)(resources.GetObject("tabPageTasks.Font")));
			this.tabPageTasks.ImageIndex = ((int)(resources.GetObject("tabPageTasks.ImageIndex")));
			this.tabPageTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageTasks.ImeMode")));
			this.tabPageTasks.Location = ((System.Drawing.Point)(resources.GetObject("tabPageTasks.Location")));
			this.tabPageTasks.Name = "tabPageTasks";
			this.tabPageTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageTasks.RightToLeft")));
			this.tabPageTasks.Size = ((System.Drawing.Size)(resources.GetObject("tabPageTasks.Size")));
			this.tabPageTasks.TabIndex = ((int)(resources.GetObject("tabPageTasks.TabIndex")));
			this.tabPageTasks.Text = resources.GetString("tabPageTasks.Text");
			this.tabPageTasks.ToolTipText = resources.GetString("tabPageTasks.ToolTipText");
			this.tabPageTasks.Visible = ((bool)(resources.GetObject("tabPageTasks.Visible")));
			// 
			// listViewTasks
			// 
			this.listViewTasks.AccessibleDescription = resources.GetString("listViewTasks.AccessibleDescription");
			this.listViewTasks.AccessibleName = resources.GetString("listViewTasks.AccessibleName");
			this.listViewTasks.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewTasks.Alignment")));
			this.listViewTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewTasks.Anchor")));
			this.listViewTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewTasks.BackgroundImage")));
			this.listViewTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeaderTaskName,
																							 this.columnHeaderTaskStatus});
			this.listViewTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewTasks.Dock")));
			this.listViewTasks.Enabled = ((bool)(resources.GetObject("listViewTasks.Enabled")));
			this.listViewTasks.Font = ((System.Drawing.Font)(resources.GetObject("listViewTasks.Font")));
			this.listViewTasks.FullRowSelect = true;
			this.listViewTasks.GridLines = true;
			this.listViewTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewTasks.ImeMode")));
			this.listViewTasks.LabelWrap = ((bool)(resources.GetObject("listViewTasks.LabelWrap")));
			this.listViewTasks.Location = ((System.Drawing.Point)(resources.GetObject("listViewTasks.Location")));
			this.listViewTasks.Name = "listViewTasks";
			this.listViewTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewTasks.RightToLeft")));
			this.listViewTasks.Size = ((System.Drawing.Size)(resources.GetObject("listViewTasks.Size")));
			this.listViewTasks.TabIndex = ((int)(resources.GetObject("listViewTasks.TabIndex")));
			this.listViewTasks.Text = resources.GetString("listViewTasks.Text");
			this.listViewTasks.View = System.Windows.Forms.View.Details;
			this.listViewTasks.Visible = ((bool)(resources.GetObject("listViewTasks.Visible")));
			// 
			// columnHeaderTaskName
			// 
			this.columnHeaderTaskName.Text = resources.GetString("columnHeaderTaskName.Text");
			this.columnHeaderTaskName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderTaskName.TextAlign")));
			this.columnHeaderTaskName.Width = ((int)(resources.GetObject("columnHeaderTaskName.Width")));
			// 
			// columnHeaderTaskStatus
			// 
			this.columnHeaderTaskStatus.Text = resources.GetString("columnHeaderTaskStatus.Text");
			this.columnHeaderTaskStatus.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderTaskStatus.TextAlign")));
			this.columnHeaderTaskStatus.Width = ((int)(resources.GetObject("columnHeaderTaskStatus.Width")));
			// 
			// tabPageErrors
			// 
			this.tabPageErrors.AccessibleDescription = resources.GetString("tabPageErrors.AccessibleDescription");
			this.tabPageErrors.AccessibleName = resources.GetString("tabPageErrors.AccessibleName");
			this.tabPageErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageErrors.Anchor")));
			this.tabPageErrors.AutoScroll = ((bool)(resources.GetObject("tabPageErrors.AutoScroll")));
			this.tabPageErrors.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageErrors.AutoScrollMargin")));
			this.tabPageErrors.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageErrors.AutoScrollMinSize")));
			this.tabPageErrors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageErrors.BackgroundImage")));
			this.tabPageErrors.Controls.Add(this.listViewErrors);
			this.tabPageErrors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageErrors.Dock")));
			this.tabPageErrors.Enabled = ((bool)(resources.GetObject("tabPageErrors.Enabled")));
			this.tabPageErrors.Font = ((System.Drawing.Font)(resources.GetObject("tabPageErrors.Font")));
			this.tabPageErrors.ImageIndex = ((int)(resources.GetObject("tabPageErrors.ImageIndex")));
			this.tabPageErrors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageErrors.ImeMode")));
			this.tabPageErrors.Location = ((System.Drawing.Point)(resources.GetObject("tabPageErrors.Location")));
			this.tabPageErrors.Name = "tabPageErrors";
			this.tabPageErrors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageErrors.RightToLeft")));
			this.tabPageErrors.Size = ((System.Drawing.Size)(resources.GetObject("tabPageErrors.Size")));
			this.tabPageErrors.TabIndex = ((int)(resources.GetObject("tabPageErrors.TabIndex")));
			this.tabPageErrors.Text = resources.GetString("tabPageErrors.Text");
			this.tabPageErrors.ToolTipText = resources.GetString("tabPageErrors.ToolTipText");
			this.tabPageErrors.Visible = ((bool)(resources.GetObject("tabPageErrors.Visible")));
			// 
			// listViewErrors
			// 
			this.listViewErrors.AccessibleDescription = resources.GetString("listViewErrors.AccessibleDescription");
			this.listViewErrors.AccessibleName = resources.GetString("listViewErrors.AccessibleName");
			this.listViewErrors.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewErrors.Alignment")));
			this.listViewErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewErrors.Anchor")));
			this.listViewErrors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewErrors.BackgroundImage")));
			this.listViewErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeaderErrorDesc});
			this.listViewErrors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewErrors.Dock")));
			this.listViewErrors.Enabled = ((bool)(resources.GetObject("listViewErrors.Enabled")));
			this.listViewErrors.Font = ((System.Drawing.Font)(resources.GetObject("listViewErrors.Font")));
			this.listViewErrors.FullRowSelect = true;
			this.listViewErrors.GridLines = true;
			this.listViewErrors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewErrors.ImeMode")));
			this.listViewErrors.LabelWrap = ((bool)(resources.GetObject("listViewErrors.LabelWrap")));
			this.listViewErrors.Location = ((System.Drawing.Point)(resources.GetObject("listViewErrors.Location")));
			this.listViewErrors.Name = "listViewErrors";
			this.listViewErrors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewErrors.RightToLeft")));
			this.listViewErrors.Size = ((System.Drawing.Size)(resources.GetObject("listViewErrors.Size")));
			this.listViewErrors.TabIndex = ((int)(resources.GetObject("listViewErrors.TabIndex")));
			this.listViewErrors.Text = resources.GetString("listViewErrors.Text");
			this.listViewErrors.View = System.Windows.Forms.View.Details;
			this.listViewErrors.Visible = ((bool)(resources.GetObject("listViewErrors.Visible")));
			// 
			// columnHeaderErrorDesc
			// 
			this.columnHeaderErrorDesc.Text = resources.GetString("columnHeaderErrorDesc.Text");
			this.columnHeaderErrorDesc.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderErrorDesc.TextAlign")));
			this.columnHeaderErrorDesc.Width = ((int)(resources.GetObject("columnHeaderErrorDesc.Width")));
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenu = this.contextMenu1;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = resources.GetString("notifyIcon1.Text");
			this.notifyIcon1.Visible = ((bool)(resources.GetObject("notifyIcon1.Visible")));
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemOpen,
																						 this.menuItemMinimize});
			this.contextMenu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu1.RightToLeft")));
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Enabled = ((bool)(resources.GetObject("menuItemOpen.Enabled")));
			this.menuItemOpen.Index = 0;
			this.menuItemOpen.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOpen.Shortcut")));
			this.menuItemOpen.ShowShortcut = ((bool)(resources.GetObject("menuItemOpen.ShowShortcut")));
			this.menuItemOpen.Text = resources.GetString("menuItemOpen.Text");
			this.menuItemOpen.Visible = ((bool)(resources.GetObject("menuItemOpen.Visible")));
			this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// menuItemMinimize
			// 
			this.menuItemMinimize.Enabled = ((bool)(resources.GetObject("menuItemMinimize.Enabled")));
			this.menuItemMinimize.Index = 1;
			this.menuItemMinimize.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMinimize.Shortcut")));
			this.menuItemMinimize.ShowShortcut = ((bool)(resources.GetObject("menuItemMinimize.ShowShortcut")));
			this.menuItemMinimize.Text = resources.GetString("menuItemMinimize.Text");
			this.menuItemMinimize.Visible = ((bool)(resources.GetObject("menuItemMinimize.Visible")));
			this.menuItemMinimize.Click += new System.EventHandler(this.menuItemMinimize_Click);
			// 
			// groupBoxDivider
			// 
			this.groupBoxDivider.AccessibleDescription = resources.GetString("groupBoxDivider.AccessibleDescription");
			this.groupBoxDivider.AccessibleName = resources.GetString("groupBoxDivider.AccessibleName");
			this.groupBoxDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxDivider.Anchor")));
			this.groupBoxDivider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxDivider.BackgroundImage")));
			this.groupBoxDivider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxDivider.Dock")));
			this.groupBoxDivider.Enabled = ((bool)(resources.GetObject("groupBoxDivider.Enabled")));
			this.groupBoxDivider.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxDivider.Font")));
			this.groupBoxDivider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxDivider.ImeMode")));
			this.groupBoxDivider.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxDivider.Location")));
			this.groupBoxDivider.Name = "groupBoxDivider";
			this.groupBoxDivider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxDivider.RightToLeft")));
			this.groupBoxDivider.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxDivider.Size")));
			this.groupBoxDivider.TabIndex = ((int)(resources.GetObject("groupBoxDivider.TabIndex")));
			this.groupBoxDivider.TabStop = false;
			this.groupBoxDivider.Text = resources.GetString("groupBoxDivider.Text");
			this.groupBoxDivider.Visible = ((bool)(resources.GetObject("groupBoxDivider.Visible")));
			// 
			// buttonHelp
			// 
			this.buttonHelp.AccessibleDescription = resources.GetString("buttonHelp.AccessibleDescription");
			this.buttonHelp.AccessibleName = resources.GetString("buttonHelp.AccessibleName");
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonHelp.Anchor")));
			this.buttonHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHelp.BackgroundImage")));
			this.buttonHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonHelp.Dock")));
			this.buttonHelp.Enabled = ((bool)(resources.GetObject("buttonHelp.Enabled")));
			this.buttonHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonHelp.FlatStyle")));
			this.buttonHelp.Font = ((System.Drawing.Font)(resources.GetObject("buttonHelp.Font")));
			this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
			this.buttonHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonHelp.ImageAlign")));
			this.buttonHelp.ImageIndex = ((int)(resources.GetObject("buttonHelp.ImageIndex")));
			this.buttonHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonHelp.ImeMode")));
			this.buttonHelp.Location = ((System.Drawing.Point)(resources.GetObject("buttonHelp.Location")));
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonHelp.RightToLeft")));
			this.buttonHelp.Size = ((System.Drawing.Size)(resources.GetObject("buttonHelp.Size")));
			this.buttonHelp.TabIndex = ((int)(resources.GetObject("buttonHelp.TabIndex")));
			this.buttonHelp.Text = resources.GetString("buttonHelp.Text");
			this.buttonHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonHelp.TextAlign")));
			this.buttonHelp.Visible = ((bool)(resources.GetObject("buttonHelp.Visible")));
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.AccessibleDescription = resources.GetString("buttonClose.AccessibleDescription");
			this.buttonClose.AccessibleName = resources.GetString("buttonClose.AccessibleName");
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonClose.Anchor")));
			this.buttonClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonClose.BackgroundImage")));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonClose.Dock")));
			this.buttonClose.Enabled = ((bool)(resources.GetObject("buttonClose.Enabled")));
			this.buttonClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonClose.FlatStyle")));
			this.buttonClose.Font = ((System.Drawing.Font)(resources.GetObject("buttonClose.Font")));
			this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
			this.buttonClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonClose.ImageAlign")));
			this.buttonClose.ImageIndex = ((int)(resources.GetObject("buttonClose.ImageIndex")));
			this.buttonClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonClose.ImeMode")));
			this.buttonClose.Location = ((System.Drawing.Point)(resources.GetObject("buttonClose.Location")));
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonClose.RightToLeft")));
			this.buttonClose.Size = ((System.Drawing.Size)(resources.GetObject("buttonClose.Size")));
			this.buttonClose.TabIndex = ((int)(resources.GetObject("buttonClose.TabIndex")));
			this.buttonClose.Text = resources.GetString("buttonClose.Text");
			this.buttonClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonClose.TextAlign")));
			this.buttonClose.Visible = ((bool)(resources.GetObject("buttonClose.Visible")));
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonViewLog
			// 
			this.buttonViewLog.AccessibleDescription = resources.GetString("buttonViewLog.AccessibleDescription");
			this.buttonViewLog.AccessibleName = resources.GetString("buttonViewLog.AccessibleName");
			this.buttonViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonViewLog.Anchor")));
			this.buttonViewLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonViewLog.BackgroundImage")));
			this.buttonViewLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonViewLog.Dock")));
			this.buttonViewLog.Enabled = ((bool)(resources.GetObject("buttonViewLog.Enabled")));
			this.buttonViewLog.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonViewLog.FlatStyle")));
			this.buttonViewLog.Font = ((System.Drawing.Font)(resources.GetObject("buttonViewLog.Font")));
			this.buttonViewLog.Image = ((System.Drawing.Image)(resources.GetObject("buttonViewLog.Image")));
			this.buttonViewLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonViewLog.ImageAlign")));
			this.buttonViewLog.ImageIndex = ((int)(resources.GetObject("buttonViewLog.ImageIndex")));
			this.buttonViewLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonViewLog.ImeMode")));
			this.buttonViewLog.Location = ((System.Drawing.Point)(resources.GetObject("buttonViewLog.Location")));
			this.buttonViewLog.Name = "buttonViewLog";
			this.buttonViewLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonViewLog.RightToLeft")));
			this.buttonViewLog.Size = ((System.Drawing.Size)(resources.GetObject("buttonViewLog.Size")));
			this.buttonViewLog.TabIndex = ((int)(resources.GetObject("buttonViewLog.TabIndex")));
			this.buttonViewLog.Text = resources.GetString("buttonViewLog.Text");
			this.buttonViewLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonViewLog.TextAlign")));
			this.buttonViewLog.Visible = ((bool)(resources.GetObject("buttonViewLog.Visible")));
			this.buttonViewLog.Click += new System.EventHandler(this.buttonViewLog_Click);
			// 
			// Import
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonClose;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonViewLog);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.groupBoxDivider);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonDetails);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.labelSummaryTask);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "Import";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Import_KeyDown);
			this.Resize += new System.EventHandler(this.Import_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Import_Closing);
			this.Load += new System.EventHandler(this.Import_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageTasks.ResumeLayout(false);
			this.tabPageErrors.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//----
		private void Import_Load(object sender, System.EventArgs e)
		{
			// The outer catch handles anything the inner blocks do not, and it shows a message box
			// even in scheduled mode.
			try
			{
				m_bThreadRunning = false;

				CenterToScreen();
				m_nOffsetCloseButtonFromDlgBottom = Location.Y - buttonClose.Location.Y;
				m_nOffsetCloseButtonFromTabCtrlBottom = Location.Y - tabControl1.Location.Y + tabControl1.Height;

				// Image indices follow the order of the Add calls: 0 adminstaff, 1 processing, 2
				// complete, 3 failed. OnItemProgress and OnItemComplete set ImageIndex 1, 2 and 3
				// by these positions.
				ImageList listIMage = new ImageList();
				Bitmap bmpImage = new Bitmap(this.GetType(), "adminstaff.bmp");
				listIMage.Images.Add(bmpImage);
				bmpImage = new Bitmap(this.GetType(), "import_processing.bmp");
				listIMage.Images.Add(bmpImage);
				bmpImage = new Bitmap(this.GetType(), "import_complete.bmp");
				listIMage.Images.Add(bmpImage);
				bmpImage = new Bitmap(this.GetType(), "import_failed.bmp");
				listIMage.Images.Add(bmpImage);
				Color bmpColor = bmpImage.GetPixel(1, 1);
				bmpImage.MakeTransparent(bmpColor);

				listViewTasks.SmallImageList = listIMage;
				listViewErrors.SmallImageList = listIMage;


				// The outer size is the client size plus the caption and border height. Pinning
				// both MaximumSize and MinimumSize to it makes the form fixed-size;
				// buttonDetails_Click keeps that rule when it changes the height.
				int nHeightDif = Size.Height - ClientSize.Height;
				Size formSize = ClientSize;
				formSize.Height += nHeightDif;

				this.MaximumSize = formSize;
				this.MinimumSize = formSize;

				CenterToScreen();

				// This connection serves only the checks below; LoadData opens its own on the
				// worker thread.
				m_dbMgr = new AccessMgr(m_strServerName);
				if (m_dbMgr.Connect() == false)
				{
					if (!m_bScheduled)
					{
						MessageBox.Show(
							this,
							String.Format(Login.resMgr.GetString("FAILED_CONNECT_DB"), m_strServerName),
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}

					Close();
					return;
				}

				// If this target check fails, the form ends the same way as a failed connection: a
				// message when interactive, then Close.
				if (!m_dbMgr.IsTargetMOS())
				{
					if (!m_bScheduled)
					{
						MessageBox.Show(
							this,
							Login.resMgr.GetString("AD_ON_MOS_ONLY"),
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}

					Close();
					return;
				}


				// The configuration is read into a local here only to fill the log's domain and
				// group fields; LoadData reads it again into m_configData.
				string strError = "";
				GaldalinConfiguration configData = new GaldalinConfiguration();
				m_dbMgr.LoadConfigurationData(ref configData, ref strError);

				try
				{
					m_logMgr = new ADLogMgr();
					// The log lives under the server's "admin share" UNC path with base name adlog
					// and a weekly frequency. A false Init becomes an exception carrying the log's
					// own message, and the catch below shows it.
					if (m_logMgr.Init(
						String.Format("\\\\{0}\\admin share", m_strServerName), 
						"adlog", 
						ADLogMgr.LogFileFrequency.weekly) == false)
						throw new Exception(m_logMgr.GetErrorMessage());

					else if (m_logMgr.Initialized() == true)
					{
						m_logMgr.NewStaffGroup = configData.m_strImportStaffGroup;
						m_logMgr.ADDomain = configData.m_strDefaultDomain;
						m_logMgr.ADGroup = configData.m_strADGroupName;
					}
				
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					if (!m_bScheduled)
					{
						MessageBox.Show(this, ex.Message, 
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}

					m_logMgr.CloseXmlWriter();
					this.Dispose();
					return;
				}

				
				// In interactive mode the Login dialog receives m_myAD by ref to authenticate it.
				// Cancelling the dialog or answering No to the confirmation closes the log and
				// ends the form before any import starts.
				if (!m_bScheduled)
				{
					Login login = new Login(m_strServerName, ref m_myAD);
					DialogResult answer = login.ShowDialog();
					if (answer != DialogResult.OK)
					{
						m_logMgr.CloseXmlWriter();
						this.Dispose();
						Close();
						return;
					}

					// The log records the domain the user typed, replacing the configured default
					// set above.
					m_logMgr.ADDomain = login.DomainInput.Text;
					m_logMgr.ImportType = Login.resMgr.GetString("MANUAL_IMPORT");

					answer = MessageBox.Show(
						this,
						Login.resMgr.GetString("AD_IMPORT_CONFIRMATION"),
						Login.resMgr.GetString("APPLICATION_TITLE"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning);

					if (answer == DialogResult.No)
					{
						m_logMgr.CloseXmlWriter();
						this.Dispose();
						Close();
						return;
					}
				}
				else
				{
					// In scheduled mode the import authenticates to the configured default domain
					// as the current Windows user with an empty password. On failure the form
					// closes with no message.
					m_logMgr.ImportType = Login.resMgr.GetString("SCHEDULED_IMPORT");
					if (m_myAD.Authenticate(configData.m_strDefaultDomain, SystemInformation.UserName, "", true) == false)
					{
						Close();
						return;
					}

					// Minimizing fires Import_Resize, which shows the tray icon; Hide then keeps
					// the scheduled run off screen.
					WindowState = FormWindowState.Minimized;
					this.Hide();
				}


				try
				{
					// The log header is written before the worker starts, so it comes before any
					// per-staff line.
					m_logMgr.SetHeaderData();
					m_logMgr.WriteHeaderData();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					if (!m_bScheduled)
					{
						MessageBox.Show(this, ex.Message, 
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}

					this.Dispose();
					Close();
					return;
				}

				
				// The Close button, the system Close item and the minimize box stay disabled until
				// OnThreadComplete (or a load failure in OnJobLoading) turns them back on.
				buttonClose.Enabled = false;
				EnableMenuButton(SC_MINIMIZE, false);
				EnableMenuButton(SC_CLOSE, false);

				try
				{
					// The form itself is the thread argument; the worker casts it back to dlg to
					// run MethodInvoker blocks on the UI thread.
					m_threadImport = new Thread(new ParameterizedThreadStart(threadImportADStaff));
					m_threadImport.Name = "Import Active Directory Staff";
					m_threadImport.Start(this);

				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					if (!m_bScheduled)
					{
						MessageBox.Show(ex.Message);
					}
					// If the thread cannot start, the log is flushed and closed here because
					// OnThreadComplete will never run.
					if (m_logMgr.Initialized() == true)
					{
						m_logMgr.Flush();
						m_logMgr.CloseXmlWriter();
					}
					this.Dispose();
					Close();
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(this, ex.Message, Login.resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Dispose();
				Close();
			}
		}

		//---
		public void Import_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so F1 reaches the form whichever control
			// has focus; Handled stops it from going further.
			if( e.KeyCode == Keys.F1)
			{
				Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 246);
				e.Handled = true;
			}
		}

		private void Import_Closing(object sender, CancelEventArgs e)
		{
			// This covers the Close button, Escape (buttonClose is the CancelButton) and the
			// system Close command alike.
			if (m_bThreadRunning)
				e.Cancel = true;
		}

		/// <summary>
		/// Toggles the details area. Hiding subtracts the tab control and divider heights from the
		/// form height, and showing adds them back; for example 300 − 150 − 8 = 142. The new height
		/// is pinned as both minimum and maximum because the form is fixed-size.
		/// </summary>
		private void buttonDetails_Click(object sender, System.EventArgs e)
		{
			Size size = new Size(Size.Width, Size.Height);

			if (m_bFormShrunk)
			{
				tabControl1.Visible = true;
				groupBoxDivider.Visible = true;
				size.Height = Size.Height + tabControl1.Size.Height + groupBoxDivider.Size.Height;
				buttonDetails.Text = Login.resMgr.GetString("DETAILS_HIDE_BUTTON");
			}
			else
			{
				tabControl1.Visible = false;
				groupBoxDivider.Visible = false;
				size.Height = Size.Height - tabControl1.Size.Height - groupBoxDivider.Size.Height;
				buttonDetails.Text = Login.resMgr.GetString("DETAILS_SHOW_BUTTON");
			}

			this.MaximumSize = size;
			this.MinimumSize = size;
			m_bFormShrunk = !m_bFormShrunk;
			this.ResumeLayout(true);
		}

		private void Import_Resize(object sender, System.EventArgs e)
		{
		 
			// Minimizing moves the form to the tray: it is taken out of the taskbar, hidden, and
			// the tray icon is shown. Any other resize hides the icon.
			if (WindowState == FormWindowState.Minimized)
			{
				ShowInTaskbar = false;
				notifyIcon1.Visible = true; 
				this.Hide();
			}
			else
			{
				notifyIcon1.Visible = false; 
			}

		}

		private void notifyIcon1_DoubleClick(object sender, EventArgs e)
		{
			// Restores from the tray only when minimized. ShowInTaskbar is switched on for the
			// restore and switched back off afterwards.
			if (WindowState == FormWindowState.Minimized)
			{
				notifyIcon1.Visible = false;
				ShowInTaskbar = true;
				WindowState = FormWindowState.Normal;
				CenterToScreen();
				ShowInTaskbar = false;
			}
		}

		private void menuItemOpen_Click(object sender, EventArgs e)
		{
			// Same restore path as a double-click on the tray icon.
			if (WindowState == FormWindowState.Minimized)
			{
				notifyIcon1.Visible = false;
				ShowInTaskbar = true;
				WindowState = FormWindowState.Normal;
				CenterToScreen();
				ShowInTaskbar = false;
			}
		}

		private void menuItemMinimize_Click(object sender, EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
				WindowState = FormWindowState.Minimized;
		}


		/// <summary>
		/// Runs on the worker thread. Each failing step disconnects, reports strFAILED through
		/// m_DelegateJobLoading and returns false; OnJobLoading then shows the error, unlocks the
		/// form and fills the progress bar. Each successful step advances the bar once: nine steps
		/// against the Maximum of 11 set by the caller.
		/// </summary>
		private bool LoadData()
		{
			Trace.WriteLine("++++++++++++++ Function: LoadData()");
			string strError = "";

			// Opens this thread's own connection; threadImportADStaff disconnects it when the
			// passes finish.
			m_dbMgr = new AccessMgr(m_strServerName);
			m_dbMgr.Connect();


			if (m_dbMgr.LoadConfigurationData(ref m_configData, ref strError) == false)
			{			
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("FAILED_READ_CONFIG_DATA"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}

			Invoke(m_DelegateJobProgress);

			if (m_dbMgr.LoadPhoneTypeData(ref m_dsPhoneTypes, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("FAILED_READ_CONFIG_DATA"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}

			Invoke(m_DelegateJobProgress);

			m_dictADUser.Clear();
			
			string strGroupPath = "";
			try
			{
				// Any exception while resolving the configured group by its GUID, including a null
				// result, is reported as AD_GROUP_NOT_FOUND with the configured group name.
				DirectoryEntry group = m_myAD.GetGroup(m_configData.m_guidADGroupID);
				strGroupPath = group.Path.ToString();
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				string strMessage = string.Format(Login.resMgr.GetString("AD_GROUP_NOT_FOUND"), 
					m_configData.m_strADGroupName);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return  false; 
			}

			// Fills m_dictADUserDE keyed by AD GUID. An empty group counts as a failure just
			// below.
			m_myAD.GetMembersDE(strGroupPath, ref m_dictADUserDE);
			Invoke(m_DelegateJobProgress);


			if (m_dictADUserDE.Count < 1)
			{
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("AD_GROUP_HAS_NO_MEMBERS"), 
					m_configData.m_strADGroupName);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}


			if (m_dbMgr.LoadAllStaff(ref m_dictStaffKeyByStaffGuid, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("FAILED_READ_ENGAGE_USERS"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}
			Invoke(m_DelegateJobProgress);


			// The dataset form of the linked staff drives the update pass; the dictionary form
			// loaded next serves the add pass lookups.
			if (m_dbMgr.LoadLinkedStaff(ref m_dsGaldalinLinkedStaff, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("FAILED_READ_ENGAGE_USERS"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});
		
				return false;
			}
			Invoke(m_DelegateJobProgress);


			if (m_dbMgr.LoadLinkedStaff(ref m_dictLinkedStaffKeyByADGuid, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("FAILED_READ_ENGAGE_USERS"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}
			Invoke(m_DelegateJobProgress);

			
			// build an initials dictionary 
			System.Collections.IDictionaryEnumerator denum = m_dictStaffKeyByStaffGuid.GetEnumerator();
			while (denum.MoveNext())
			{
				StaffInfo user = (StaffInfo)denum.Value;
				try
				{
					m_dictStaffKeyByInitials.Add(user.m_strInitials.ToUpper(), user);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}

			Invoke(m_DelegateJobProgress);

			if (m_dbMgr.LoadFieldMappingData(ref m_dsFieldMaps, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = String.Format(Login.resMgr.GetString("FAILED_READ_FIELD_MAPPING"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}

			if (m_dbMgr.LoadWMLicenseTypes(ref m_dictLicenseTypes, ref m_nWMLicenseCount, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = string.Format(Login.resMgr.GetString("FAILED_READ_LICENSE_TYPE"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}
			Invoke(m_DelegateJobProgress);


			if (m_dbMgr.LoadGaldalinRightsGroup(ref m_dictStaffGroups, ref strError) == false)
			{
				m_dbMgr.Disconnect();
				string strMessage = String.Format(Login.resMgr.GetString("FAILED_READ_STAFF_GROUPS"), strError);
				Invoke(m_DelegateJobLoading, new object[]{strFAILED, strMessage});

				return false;
			}
			
			// Every add in the add pass is refused when the configured import staff group is not
			// among the loaded groups.
			m_bGaldalinStaffGroupExists = m_dictStaffGroups.Contains(m_configData.m_strImportStaffGroup);

			Invoke(m_DelegateJobProgress);
			return true;
		}


		//---
		private void threadImportADStaff(object data)
		{
			// Runs on m_threadImport. Both exits, a LoadData failure or the end of the two passes,
			// invoke m_DelegateThreadComplete so the form always unlocks.
			Import dlg = (Import)data;

			string strError = "";
			string strAction = "";

			m_bThreadRunning = true;			

			// Every non-failed OnJobLoading call also resets the log status to SUCCESS;
			// OnThreadComplete decides the final status.
			Invoke( m_DelegateJobLoading, new object[]{Login.resMgr.GetString("LOADING_DATA"), ""} );

			// The progress bar belongs to the UI thread, so its range is set inside a
			// MethodInvoker run through dlg.Invoke.
			dlg.Invoke(new MethodInvoker(
				delegate() 
				{ 
					ProgressBar.Step = 1;
					ProgressBar.Value = 0;
					ProgressBar.Maximum = 11; 
				}
				));

			// load configuration, staff grroup and ad field mappping data
			if (LoadData() == false)
			{
				Invoke(m_DelegateThreadComplete);
				return;
			}

			Invoke(m_DelegateJobLoading, new object[]{Login.resMgr.GetString("GATHERING_INFO"), ""});

			// Reads the AD attribute names mapped to the login and staffinitial columns, matching
			// Admin_FieldName case-insensitively. The bar steps once per mapping row.
			DataTable tblFields = m_dsFieldMaps.Tables[0];
			dlg.Invoke(new MethodInvoker(
				delegate() 
				{ 
					ProgressBar.Step = 1;
					ProgressBar.Value = 0; 
					ProgressBar.Maximum = tblFields.Rows.Count; 
				}
				));

			// Makes InitialsUnique exclude a record's own match by AD GUID during the update pass.
			m_eProcessType = AD_IMPORT_PROCESS_TYPE.eProcessUpdate;
			foreach (DataRow row in tblFields.Rows)
			{
				Invoke(m_DelegateJobProgress);
				string strAdField = row["Admin_FieldName"].ToString().ToLower();
				if (strAdField == "login")
				{
					m_strADLoginField = row["AD_FieldName"].ToString();
				}
				else if (strAdField == "staffinitial")
				{
					m_strADInitialsField = row["AD_FieldName"].ToString();
				}
			}

			// The enumerator is created here but used only after the update pass, after the Reset
			// at 1159.
			System.Collections.IDictionaryEnumerator etorDE = m_dictADUserDE.GetEnumerator();
			int nCountImports = 0;

			dlg.Invoke(new MethodInvoker(
				delegate() 
				{ 
					ProgressBar.Step = 1;
					ProgressBar.Value = 0; 
					ProgressBar.Maximum = m_dictADUserDE.Count; 
				}
				));
	
			nCountImports = m_dictLinkedStaffKeyByADGuid.Count;

			// Bug fix: Application progress bar is not initialized for some system
			System.Threading.Thread.Sleep(500);
			dlg.Invoke(new MethodInvoker(
				delegate() 
				{ 
					ProgressBar.Step = 1;
					ProgressBar.Value = 0; 
					// A dataset with no tables gives a range of 0, and the update loop below is
					// skipped.
					ProgressBar.Maximum = (m_dsGaldalinLinkedStaff.Tables.Count == 0) ? 0 : m_dsGaldalinLinkedStaff.Tables[0].Rows.Count; 
				}
				));

			int nUpdateLoop = 0;
			// Update pass over each linked staff row. A row whose AD GUID is not among the group
			// members fails with a fixed English message. A member that is found is marked
			// processing and then handed to UpdateAdminStaff, and only a true result is reported
			// complete. A false result has already been reported by UpdateAdminStaff itself, as
			// skipped or failed.
			if (m_dsGaldalinLinkedStaff.Tables.Count > 0)
			{
				DataTable tblStaff = m_dsGaldalinLinkedStaff.Tables[0];
				foreach (System.Data.DataRow rowStaff in tblStaff.Rows)
				{
					nUpdateLoop++;
					strAction = String.Format(Login.resMgr.GetString("UPDATING_STAFF_X_OF_X"), 
						nUpdateLoop, tblStaff.Rows.Count);
					
					Invoke( m_DelegateJobLoading, new object[] {strAction, ""} );

					// Built from the database row, so this staff's list view entry is tagged with
					// its database staff GUID.
					StaffInfo staffInfo = new StaffInfo(rowStaff);
		
					try
					{
						string strADGuid = rowStaff["AD_StaffGuid"].ToString();
						DirectoryEntry de = (DirectoryEntry)m_dictADUserDE[strADGuid];
						if (de == null)
						{
							string strUserInfo2 = "User is not contained in the Active Directory group [{0}]";
							string strMessage2 = String.Format(strUserInfo2, m_configData.m_strADGroupName);
							Invoke(m_DelegateItemProgress, new object[]{staffInfo, strUPDATING, strFAILED, strMessage2});
						}
						else
						{
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strUPDATING, Login.resMgr.GetString("PROCESSING"), ""});
							if(UpdateAdminStaff(rowStaff, staffInfo) == true)
							{
								Invoke(m_DelegateItemComplete, new object[] {staffInfo, strUPDATING});
							}
						}
					
					}	
					catch (Exception ex)
					{
						// An exception fails only this row; the loop moves on to the next one.
						GaldalinTrace.WriteException(ex);
						Invoke(m_DelegateItemProgress, new object[] {staffInfo, strUPDATING, strFAILED, ex.Message});
					}
				}
			}


			// From here InitialsUnique excludes a record's own match by staff GUID instead.
			m_eProcessType = AD_IMPORT_PROCESS_TYPE.eProcessImport;
			// Bug fix: Application progress bar is not initialized for some system
			System.Threading.Thread.Sleep(500);
			if (nCountImports > 0)
			{
				dlg.Invoke(new MethodInvoker(
					delegate() 
					{ 
						ProgressBar.Maximum = nCountImports;
						ProgressBar.Value = 0; 
					}
					));
			}
			etorDE.Reset();
			
			int nInsertLoop = 0;
			// Add pass over every group member. Members already linked are passed over without
			// progress or messages; only unlinked ones are built and checked.
			while (etorDE.MoveNext())
			{
				string strADGuid = etorDE.Key.ToString();
				DirectoryEntry deADUser = (DirectoryEntry)etorDE.Value;

				StaffInfo staffInfo = (StaffInfo)m_dictLinkedStaffKeyByADGuid[strADGuid];

				try
				{
					if (staffInfo == null)
					{
						nInsertLoop++;
						strAction = String.Format(Login.resMgr.GetString("ADDING_STAFF_X_OF_X"), 
							nInsertLoop, nCountImports);

						Invoke( m_DelegateJobLoading, new object[] {strAction, ""} );

						// The new record is built from the directory entry and given the
						// configured rights group ID.
						staffInfo = new StaffInfo(deADUser, m_configData.m_nGaldalinRightsGroupID);


						Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, Login.resMgr.GetString("PROCESSING"), ""});

						// GALDALIN036, staff initials cannot be in lower case
						if (staffInfo.m_strInitials.Length != 0)
							staffInfo.m_strInitials = staffInfo.m_strInitials.ToUpper();

						// Auto-generate initials if not defined
						if (staffInfo.m_strInitials.Length == 0 &&
							staffInfo.m_strFirstName.Length > 0 &&
							staffInfo.m_strLastName.Length > 0)
						{
							// Initials are generated only when AD gave none and both names are
							// present. Otherwise empty initials fail the required-field check just
							// below.
							GenerateStaffInitials(ref staffInfo);
						}


						bool bResult;
						// The checks run in a fixed order: required fields, unique initials,
						// unique login, import group exists. The first one that fails is reported
						// and the member is skipped with continue, so nothing is saved for it.
						if (HasReqdGaldalinStaffFieldsForImport(staffInfo) == false)
						{
							string strErrorMessage = "";
							strErrorMessage = "Engagement required fields not defined in Active Directory";
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, strFAILED, strErrorMessage});
							continue;
						}
							
						
						
						// The dictionary already holds staff added earlier in this pass, so two
						// new members with the same initials cannot both be added.
						if (InitialsUnique(staffInfo, ref m_dictStaffKeyByStaffGuid) == false)
						{
							string strErrorMessage = "";
							strErrorMessage = string.Format(Login.resMgr.GetString("AD_FILED_INIT_DUPLICATE"), 
								m_strADInitialsField);
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, strFAILED, strErrorMessage});
							continue;
						}

						// GALDALIN029, staff login cannot be in lower case
						if (staffInfo.m_strLogin.Length != 0)
							staffInfo.m_strLogin = staffInfo.m_strLogin.ToUpper();						
						
						// A null first argument means there is no existing record to exclude, so
						// any staff with the same login counts as a duplicate.
						if (LoginUnique(null, staffInfo) == false)
						{
							string strErrorMessage = "";
							strErrorMessage = string.Format(Login.resMgr.GetString("AD_FIELD_LOGIN_DUPLILCATE"), 
								m_strADLoginField);
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, strFAILED, strErrorMessage});
							continue;
						}

						if (m_bGaldalinStaffGroupExists == false)
						{
							string strErrorMessage = String.Format(Login.resMgr.GetString("ENGAGE_GROUP_NOT_FOUND"),
								m_configData.m_strImportStaffGroup);
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, strFAILED, strErrorMessage});
							continue;
						}

						// After a successful save the staff is added to the staff dictionary for
						// later checks. A license is then assigned only when license types exist
						// and the account is not disabled.
						bResult = m_dbMgr.SaveStaffInfo(ref staffInfo, ref strError);
						if (bResult == true)
						{
							m_dictStaffKeyByStaffGuid.Add(staffInfo.m_strStaffGuid, staffInfo);
							if (m_nWMLicenseCount > 0 && staffInfo.m_bDisabled == false)
							{
								string strAssignId = System.Guid.NewGuid().ToString();
								bResult = m_dbMgr.AssignStaffLicense(staffInfo.m_strStaffGuid, strAssignId, "420A9900-7939-11D4-BD34-0050DAB66630", ref strError);
							}
						}
	
						// A failed save and a failed license assignment both end here, reported
						// with the LICENSING text put in front of strError.
						if (bResult == false)
						{
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, strFAILED, Login.resMgr.GetString("LICENSING") + strError});
						}
						else
						{
							Invoke(m_DelegateItemComplete, new object[] {staffInfo, strADDING});
						}
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					Invoke(m_DelegateItemProgress, new object[] {staffInfo, strADDING, strFAILED, ex.Message});
				}

			}
			
			// Closes the connection that LoadData opened, then lets OnThreadComplete settle the
			// status on the UI thread.
			m_dbMgr.Disconnect();
			Invoke(m_DelegateThreadComplete);
		}

		//---
		private bool UpdateAdminStaff(System.Data.DataRow rowLinkedStaff, StaffInfo staffInfo)
		{
			// Returns true when the row was saved or needed no change. It returns false when the
			// row was skipped or failed, and in those cases it has already reported the item, so
			// the caller reports completion only on true.
			bool bResult = true;
			DataTable tblMaps = m_dsFieldMaps.Tables[0];
			string strADGuid = rowLinkedStaff["AD_StaffGuid"].ToString();

			// The caller has already checked that this member exists. deInfo holds the AD-side
			// values, while staffInfo keeps the database-side ones.
			DirectoryEntry deUser = (DirectoryEntry)m_dictADUserDE[strADGuid];
			StaffInfo deInfo = new StaffInfo(deUser, m_configData.m_nGaldalinRightsGroupID);


			// process stuff like removing/adding license in bLicenseInfoChanged
			bool bLicenseInfoChanged = false;
			bool bMarkedForWM = false;
			bool bMarkedNotForWM = false;
			string strError = "";

			string strDisabled2 = rowLinkedStaff["active"].ToString();
			// Equal values mean the database and AD disagree, because active=true pairs with
			// disabled=false. Example: active=false and disabled=false means the account is
			// enabled in AD but inactive in the database, so a license is to be added. The reverse
			// case marks a license for removal, and either case forces a save.
			if (Convert.ToBoolean(rowLinkedStaff["active"]) == deInfo.m_bDisabled)
			{
				if (deInfo.m_bDisabled == true)
					bMarkedNotForWM = true;
				else
					bMarkedForWM = true;

				bLicenseInfoChanged = true;
			}

			// GALDALIN079, compare the timestamp for the record in database with the Active Directory. 
			// Only update those staff information which are newer in Active Directory. 
			if (deUser.Properties["whenCreated"].Count > 0 && deUser.Properties["whenChanged"].Count > 0)
			{
				string strADLastModifiedInDB = "";
				DateTime createdTimeDE = DateTime.Now;
				DateTime changedTimeDE = DateTime.Now;
				DateTime changedTimeDB = DateTime.Now;

				createdTimeDE = DateTime.Parse(deUser.Properties["whenCreated"][0].ToString());
				changedTimeDE = DateTime.Parse(deUser.Properties["whenChanged"][0].ToString());
				strADLastModifiedInDB = rowLinkedStaff["AD_LastModifiedDate"].ToString();
				changedTimeDB = DateTime.Parse(strADLastModifiedInDB);


				TimeSpan difTimeSpan = new TimeSpan(0, 0, changedTimeDE.Second);
				changedTimeDE = changedTimeDE.Subtract(difTimeSpan);

				if (changedTimeDE == changedTimeDB)
				{
					Invoke(m_DelegateItemComplete, new object[] {staffInfo, strSKIPPED});
					return false;
				}
			}


			// Each mapping row ties one AD attribute to one row column. The departmentid and
			// stafftitleid mapping names are redirected to the department and stafftitle columns.
			foreach (DataRow row in tblMaps.Rows)
			{
				string strAdField = row["AD_FieldName"].ToString();
				string strGBField = row["Admin_FieldName"].ToString();
				
				if (strGBField == "departmentid")
					strGBField = "department";
			
				if (strGBField == "stafftitleid")
					strGBField = "stafftitle";
			
				string strGbValue = rowLinkedStaff[strGBField].ToString();
				string strAdValue = "";

				// Only a single-valued attribute is compared here; a missing or multi-valued
				// attribute goes to the else branch.
				if (deUser.Properties[strAdField].Count == 1)
				{
					// objectGuid arrives as a byte array and is turned into the same GUID string
					// form that the dictionaries use as keys.
					if (strAdField == "objectGuid")
					{
						if (deUser.Properties[strAdField].Count == 1)
						{
							object obj = deUser.Properties[strAdField][0];
							Guid ad;
							ad = new Guid((byte[])obj);
							strAdValue = ad.ToString();
						}
					}
					else
						strAdValue = deUser.Properties[strAdField][0].ToString();
			
					// login and initials are considered duplicate regardless case
					if (strGBField.ToLower() == "staffinitial" && strAdValue.Length == 0)
						strAdValue = strGbValue;

					// The check uses deInfo, the AD values. Because the update pass runs in Update
					// mode, a match with the same AD GUID counts as the record itself and is not a
					// duplicate.
					if (strGBField.ToLower() == "staffinitial" && strAdValue.Length != 0)
					{		
						if (InitialsUnique(deInfo, ref m_dictStaffKeyByStaffGuid) == false)
						{
							string strErrorMessage = string.Format(Login.resMgr.GetString("AD_FILED_INIT_DUPLICATE"), 
								m_strADInitialsField);
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strUPDATING, strFAILED, strErrorMessage});
							bLicenseInfoChanged = bResult = false;
							break;
						}
					}

					// The login is upper-cased and checked against every staff except this record,
					// matched by its database staff GUID.
					if (strGBField.ToLower() == "login" && strAdValue.Length != 0)
					{
						strAdValue = strAdValue.ToUpper();

						if (LoginUnique(staffInfo, deInfo) == false)
						{
							string strErrorMessage = String.Format(Login.resMgr.GetString("AD_FIELD_LOGIN_DUPLILCATE"), m_strADLoginField);
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strUPDATING, strFAILED, strErrorMessage});
							bLicenseInfoChanged = bResult = false;
							break;
						}
					}

					// Mos User rights is not synced with AD
					if (staffInfo.m_strStaffGuid.ToUpper() == "420A97F0-7939-11D4-BD34-0050DAB66630" &&
						strGBField.ToString().ToLower() == "login")
					{
						// For this one fixed staff GUID, the database login is kept over the AD
						// value.
						strAdValue = strGbValue;
					}

					// When AD value is not defined, a required Admin field fails the update
					if (strAdValue.Length == 0 && strGbValue.Length != 0 &&
						IsReqdGaldalinStaffFieldForUpdate(strGBField) == true)
					{
						// The format string uses only argument {2}, the column name; the last and
						// first names are passed but do not appear in the message.
						string strUserInfo = "";
						strUserInfo = String.Format("Engagement required field [{2}] not defined in Active Directory", 
							rowLinkedStaff["lastname"], rowLinkedStaff["firstname"],strGBField);
						Invoke(m_DelegateItemProgress, new object[] {staffInfo, strUPDATING, strFAILED, strUserInfo});
						bLicenseInfoChanged = bResult = false;
						break;
					}

					// Values are compared case-insensitively; a real difference overwrites the row
					// column with the AD value and marks the row for saving.
					if (strGbValue.ToLower() != strAdValue.ToLower())
					{
						if (deUser.GetType() == typeof(System.Int32))
							rowLinkedStaff[strGBField] = System.Convert.ToInt32(strAdValue);
						else
							rowLinkedStaff[strGBField] = strAdValue;

						bLicenseInfoChanged = true;
					}
				}
				else
				{					
					// if initials are not defined in DE, use the initials defined in Staff table
					if (strGBField.ToLower() == "staffinitial")
					{
						strAdValue = strGbValue;
					}
					else if (strAdValue.Length == 0)
					{
						if (IsReqdGaldalinStaffFieldForUpdate(strGBField) == true)
						{
							string strUserInfo = "";
							strUserInfo = String.Format("Engagement required field [{2}] not defined in Active Directory", 
								rowLinkedStaff["lastname"], rowLinkedStaff["firstname"],strGBField);
							Invoke(m_DelegateItemProgress, new object[] {staffInfo, strUPDATING, strFAILED, strUserInfo});
							bLicenseInfoChanged = bResult = false;
							break;
						}
						else
						{
							Type type = rowLinkedStaff[strGBField].GetType();
							if (type == typeof(System.Int16) || type == typeof(System.Int32))
								rowLinkedStaff[strGBField] = 0;
							else
								rowLinkedStaff[strGBField] = "";

							bLicenseInfoChanged = true;
						}
					}
				}
			} // for rows in m_dsFieldMaps

			// Note: staffInfo from datarow is originial, staffInfo from AD is updated value. 
			// Update if all steps are successful. 

			
			if (bLicenseInfoChanged)
			{
				// The record is rebuilt from the updated row, with disabled state and AD modified
				// time taken from AD. A failed save stops the method before any license change.
				StaffInfo newInfo = new StaffInfo(rowLinkedStaff);

				// take disabled bit and modification time from Active Directory directory entity
				newInfo.m_bDisabled = deInfo.m_bDisabled;
				newInfo.m_dtADLastModified = deInfo.m_dtADLastModified;
				bResult = m_dbMgr.SaveStaffInfo(ref newInfo, ref strError);
				if (bResult == false)
				{
					Invoke(m_DelegateItemProgress, new object[]{staffInfo, strUPDATING, strFAILED, strError});
					return bResult;
				}


				// Adding a license creates a fresh assignment GUID. Removing one first reads the
				// staff's current license and then removes that license. Both happen only when
				// license types exist.
				if (bMarkedForWM == true && m_nWMLicenseCount > 0)
				{
					// Add license
					string strAssignId = System.Guid.NewGuid().ToString();
					bResult = m_dbMgr.AssignStaffLicense(staffInfo.m_strStaffGuid, strAssignId, "420A9900-7939-11D4-BD34-0050DAB66630", ref strError);
					if (bResult == false)
					{
						Invoke(m_DelegateItemProgress, new object[]{staffInfo, strUPDATING, strFAILED, strError});
						return bResult;
					}
				}

				if (bMarkedNotForWM == true && m_nWMLicenseCount > 0)
				{
					LicenseInfo license = new LicenseInfo();
					bResult = m_dbMgr.GetUserWMLicense(staffInfo.m_strStaffGuid, ref license, ref strError);
					if (bResult == false)
					{		
						Invoke(m_DelegateItemProgress, new object[]{staffInfo, strUPDATING, strFAILED, strError});
						return bResult;
					}

					// Remove license
					bResult = m_dbMgr.RemoveStaffLicense(license, ref strError);
					if (bResult == false)
					{		
						Invoke(m_DelegateItemProgress, new object[]{staffInfo, strUPDATING, strFAILED, strError});
						return bResult;
					}
				}
			}

			return bResult;
		}

		//---
		private static long GetLongFromLargeInteger(ActiveDs.IADsLargeInteger Li)
		{
			// Joins the high and low 32-bit halves. LowPart is cast to uint so a negative low half
			// does not sign-extend over the high bits. Example: HighPart 1 and LowPart −1 give
			// 4294967296 | 0xFFFFFFFF = 8589934591.
			long lgInteger = Li.HighPart;
			lgInteger <<= 32;
			lgInteger |= (uint)Li.LowPart;
			return lgInteger;
		}

		//---
		private bool InsertNewADUsers(AD_UserInfo adUser)
		{
			bool bResult = true;

			return bResult;
		}

		//----
		private bool UpdateADUser(AD_UserInfo adUser, StaffInfo staff)
		{
			bool bResult = true;

			return bResult;
		}

		//----
		private bool IsReqdGaldalinStaffFieldForUpdate(string strField)
		{
			// True only for login, firstname, lastname and staffinitial, matched exactly and
			// case-sensitively against column names after the department and title renaming.
			bool bResult = false;

			if (strField == "login")
			{
				bResult = true;
			}
			else if (strField == "firstname")
			{
				bResult = true;
			}
			else if (strField == "lastname")
			{
				bResult = true;
			}
			else if (strField == "staffinitial")
			{
				bResult = true;
			}

			return bResult;
		}

		//----
		private bool HasReqdGaldalinStaffFieldsForImport(StaffInfo staffInfo)
		{
			bool bRetVal = false;
		
			// All five values must be non-empty for the new staff to be added.
			bRetVal = (staffInfo.m_strStaffGuid.Length > 0 &&
				staffInfo.m_strLastName.Length > 0 &&
				staffInfo.m_strFirstName.Length > 0 &&
				staffInfo.m_strLogin.Length > 0 &&	
				staffInfo.m_strInitials.Length > 0);

			return bRetVal;
		}

		//----
		private bool InitialsUnique(StaffInfo staffInfo, ref GaldalinDictionary dictStaff)
		{
			// Empty initials count as not unique. Comparison is case-insensitive over every staff
			// record. A match is ignored when it is the same record: by staff GUID in Import mode,
			// or by AD GUID in Update mode. Any other match returns false. Example: "jd" against
			// an existing "JD" with a different GUID fails.
			Trace.WriteLine("==> InitialsUnique");
			bool bResult = true;
			System.Collections.IDictionaryEnumerator detor = dictStaff.GetEnumerator();

			if (staffInfo.m_strInitials.Length == 0)
				return false;

			while (detor.MoveNext())
			{
				StaffInfo staffSearch = (StaffInfo)detor.Value;
				if (staffInfo.m_strInitials.ToUpper() == staffSearch.m_strInitials.ToUpper())
				{
	
					if (this.m_eProcessType == AD_IMPORT_PROCESS_TYPE.eProcessImport)
					{
						if (staffInfo.m_strStaffGuid == staffSearch.m_strStaffGuid)	
							continue;

						{
							string strTrace = "";
							Trace.WriteLine("InitialsUnique == false");
							strTrace = String.Format("LastName, FirstName: [{0}, {1}]", 
								staffInfo.m_strLastName, staffInfo.m_strFirstName);

							Trace.WriteLine(strTrace);
							strTrace = String.Format("Login, Initials: [{0}, {1}]", staffInfo.m_strLogin, staffInfo.m_strInitials);
							Trace.WriteLine(strTrace);
							strTrace = String.Format("Existing not found");
							Trace.WriteLine(strTrace);
				
							strTrace = String.Format("search staff guid, matching staff guid: [{0}, {1}]", 
								staffInfo.m_strStaffGuid, staffSearch.m_strStaffGuid);
							Trace.WriteLine(strTrace);

							bResult = false;
							break;
						}
					}
					else if (this.m_eProcessType == AD_IMPORT_PROCESS_TYPE.eProcessUpdate)
					{
						if (staffInfo.m_strADGuid == staffSearch.m_strADGuid)	
							continue;

						{
							string strTrace = "";
							Trace.WriteLine("InitialsUnique == false");
							strTrace = String.Format("LastName, FirstName: [{0}, {1}]", 
								staffInfo.m_strLastName, staffInfo.m_strFirstName);

							Trace.WriteLine(strTrace);
							strTrace = String.Format("Login, Initials: [{0}, {1}]", staffInfo.m_strLogin, staffInfo.m_strInitials);
							Trace.WriteLine(strTrace);
							strTrace = String.Format("Existing not found");
							Trace.WriteLine(strTrace);
				
							strTrace = String.Format("search staff guid, matching staff guid: [{0}, {1}]", 
								staffInfo.m_strStaffGuid, staffSearch.m_strStaffGuid);
							Trace.WriteLine(strTrace);

							bResult = false;
							break;
						}
					}
				}
			}
			Trace.WriteLine("<== InitialsUnique");

			return bResult;
		}

		//----
		private bool LoginUnique(StaffInfo staffInfo, StaffInfo staffInfoDE)
		{
			// Unlike InitialsUnique, an empty login passes. Logins match case-insensitively, and a
			// match with staffInfo's own staff GUID is ignored, unless staffInfo is null.
			bool bResult = true;
			GaldalinDictionary dictLogin = new GaldalinDictionary();
			System.Collections.IDictionaryEnumerator detor = this.m_dictStaffKeyByStaffGuid.GetEnumerator();

			if (staffInfoDE.m_strLogin.Length == 0)
				return bResult;

			while (detor.MoveNext())
			{
				StaffInfo staffSearch = (StaffInfo)detor.Value;
				if (staffInfoDE.m_strLogin.ToUpper() == staffSearch.m_strLogin.ToUpper())
				{
					if (staffInfo != null && staffInfo.m_strStaffGuid == staffSearch.m_strStaffGuid)
						continue;

					bResult = false;
					break;
				}

			}
			return bResult;
		}

		private bool GenerateStaffInitials(ref StaffInfo staffInfo)
		{
			Trace.WriteLine("==> GenerateStaffInitials");
			System.Collections.IDictionaryEnumerator etor = m_dictStaffKeyByStaffGuid.GetEnumerator();
			StaffInfo user = (StaffInfo)m_dictStaffKeyByStaffGuid[staffInfo.m_strStaffGuid];

			bool bLoginDisplayed = false;

			// Don't do anything if initials are not empty
			if (staffInfo.m_strInitials.Length > 0)
				return false;

			// Takes the first letter of the first name, of the middle name if there is one, and of
			// the last name, then upper-cases them. For example, John Quincy Adams gives JQA and
			// John Adams gives JA. The caller guarantees that the first and last names are
			// non-empty, so indexing [0] is in range.
			string strLoginFmt1 = String.Format("{0}", staffInfo.m_strFirstName[0]);
			if (staffInfo.m_strMiddleName.Length > 0)
				strLoginFmt1 += staffInfo.m_strMiddleName[0];
			strLoginFmt1 += staffInfo.m_strLastName[0];

			if (bLoginDisplayed)
			{
				string strLoginTmp = strLoginFmt1;
				int suffix = 0;
				while (m_dictStaffKeyByInitials.Contains(strLoginFmt1.ToUpper()) == true)
				{
					suffix++;
					if (suffix > 999)
						break;

					String str = String.Format("{0}", suffix);
					strLoginFmt1 = strLoginTmp + str.PadLeft(3, '0');
				}
			}

			staffInfo.m_strInitials = strLoginFmt1.ToUpper();

			Trace.WriteLine("Name: " + staffInfo.m_strInitials);
			Trace.WriteLine("Initials: " + staffInfo.m_strLastName + ", " + staffInfo.m_strFirstName);
			Trace.WriteLine("<== GenerateStaffInitials");
			return true;
		}

		/// <summary>
		/// Counts the outcome in the log by task string, then finds the task row by its staff GUID
		/// tag, sets the complete icon (2) and the Complete or Skipped status. Nothing is shown if
		/// no row exists yet; both passes report processing first, which creates the row.
		/// </summary>
		private void OnItemComplete(ref StaffInfo staffInfo, string strTask)
		{		
			string strName = String.Format("{0}, {1}", staffInfo.m_strLastName,staffInfo.m_strFirstName);	
			string strInfo = string.Format("Function [OnItemComplete], staffid [{0}], name [{1}]", 
				staffInfo.m_strStaffGuid, strName);
			Trace.WriteLine(strInfo);

			if (strTask == strUPDATING)
				m_logMgr.UsersUpdateSucceeded += 1;
			else if (strTask == strADDING)
				m_logMgr.UsersAddSucceeded += 1;
			else if (strTask == strSKIPPED)
				m_logMgr.UsersSkipped += 1;

			ListViewItem matchItem = null;

			foreach (ListViewItem item in listViewTasks.Items)
			{
				if (item.Tag.ToString() == staffInfo.m_strStaffGuid)
				{
					matchItem = item;
					item.ImageIndex = 2;
					break;
				}
			}

			if (matchItem != null)
			{
				if (strTask == strSKIPPED)
				{
					matchItem.SubItems[1].Text = Login.resMgr.GetString("SKIPPED");
				}
				else
				{
					matchItem.SubItems[1].Text = Login.resMgr.GetString("COMPLETE");
				}
			}
		}

		private void OnItemStart(ref StaffInfo staffInfo)
		{		
			string strName = String.Format("{0}, {1}", staffInfo.m_strLastName, staffInfo.m_strFirstName);	
			string strInfo = string.Format("Function [OnItemStart], staffid [{0}], name [{1}]", 
				staffInfo.m_strStaffGuid, strName);
			Trace.WriteLine(strInfo);
		}

		//----
		private void OnItemProgress(ref StaffInfo staffInfo, string strTask, string strStatus, string strError)
		{
			// Icon 1 means in progress and icon 3 means failed. A failure counts toward the log's
			// failure totals, writes a log line and adds an entry to the errors list. The task row
			// tagged with this staff GUID is then updated, or created if missing. Every call steps
			// the progress bar once, so a processing call followed by a failure call steps it
			// twice.
			int nImage = 1;

			if (strStatus.ToUpper() == strFAILED.ToUpper())
			{
				string strErrMsg = String.Format(
					"Staff [{0}, {1}] not {2}. {3}", 
					staffInfo.m_strLastName,
					staffInfo.m_strFirstName,
					((strTask == strADDING) ? "added" : "updated"),
					strError);
				nImage = 3;

				if (strTask == strUPDATING)
					m_logMgr.UsersUpdateFailed += 1;
				else if (strTask == strADDING)
					m_logMgr.UsersAddFailed += 1;

				m_logMgr.Log(strErrMsg);

				ListViewItem itemError = new ListViewItem(strErrMsg);
				itemError.ImageIndex = nImage;
				itemError.Tag = staffInfo.m_strStaffGuid;
				listViewErrors.Items.Add(itemError);
				listViewErrors.EnsureVisible(itemError.Index);
			}


			string strNewTask = ""; 

			strNewTask = string.Format("{0} staff {1}, {2}", strTask, staffInfo.m_strLastName, staffInfo.m_strFirstName);

			int nIndex = -1;
			ListViewItem matchItem = null;
			foreach (ListViewItem item in listViewTasks.Items)
			{
				if (item.Tag.ToString() == staffInfo.m_strStaffGuid)
				{
					nIndex = item.Index;
					matchItem = item;
					break;
				}
			}

			if (matchItem != null)
			{
				matchItem.Text = strNewTask;
				matchItem.ImageIndex = nImage;
				matchItem.SubItems[1].Text = strStatus;
				matchItem.EnsureVisible();
			}
			else
			{
				ListViewItem item = new ListViewItem(strNewTask);
				item.SubItems.Add(strStatus);
				item.Tag = staffInfo.m_strStaffGuid;
				item.ImageIndex = nImage;
				listViewTasks.Items.Add(item);
				item.EnsureVisible();
			}
			ProgressBar.PerformStep();
			ProgressBar.Refresh();
		}

		//---
		private void OnJobLoading(string strStatus, ref string strError)
		{
			// A failure status shows the error text instead, stores "status: error" as the import
			// status, unlocks close and minimize, and fills the bar. The Close button itself is
			// enabled only by OnThreadComplete.
			labelSummaryTask.Text = strStatus;
			m_logMgr.ImportStatus = Login.resMgr.GetString("SUCCESS");

			if (strStatus.ToUpper() == strFAILED.ToUpper())
			{
				labelSummaryTask.Text = strError;
				m_logMgr.ImportStatus = strStatus + ": " + strError;
				m_logMgr.Log(strError);

				EnableMenuButton(SC_CLOSE, true);
				EnableMenuButton(SC_MINIMIZE, true);
				ProgressBar.Value = ProgressBar.Maximum;
			}
		}

		//---
		private void OnJobUpdating(string strStatus, ref string strError)
		{
			labelSummaryTask.Text = strStatus;

			if (strStatus.ToUpper() == strFAILED.ToUpper())
			{
				labelSummaryTask.Text = strError;
				m_logMgr.ImportStatus = strStatus;
				m_logMgr.Log(strError);
			}
		}

		private void OnJobProgress()
		{
			try
			{
				// ProgressBar.PerformStep stops at Maximum. Any exception is only traced so that a
				// progress call cannot stop the worker.
				ProgressBar.PerformStep();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		//---
		private void OnJobImporting(string strStatus, ref string strError)
		{
			labelSummaryTask.Text = strStatus;

			if (strStatus.ToUpper() == strFAILED.ToUpper())
			{
				labelSummaryTask.Text = strError;
				m_logMgr.ImportStatus = strStatus;
				m_logMgr.Log(strError);
			}
		}

		//---
		private void OnThreadComplete()
		{
			// Any error entry marks the import failed and switches to the Errors tab. If both
			// successes and failures were counted, PARTIAL_SUCCESS replaces that; for example, 3
			// added and 1 failed gives a partial success. The status must be set before Flush and
			// CloseXmlWriter, after which the log is closed.
			if (listViewErrors.Items.Count > 0)
			{
				labelSummaryTask.Text = Login.resMgr.GetString("ERROR_ENCOUNTERED");
				tabControl1.SelectedIndex = 1;
				m_logMgr.ImportStatus = strFAILED;
			}

			bool bSomeHasError = false;
			bSomeHasError = (m_logMgr.UsersAddSucceeded + m_logMgr.UsersUpdateSucceeded > 0)
				& (m_logMgr.UsersAddFailed + m_logMgr.UsersUpdateFailed > 0);

			if (bSomeHasError)
				m_logMgr.ImportStatus = Login.resMgr.GetString("PARTIAL_SUCCESS");

			m_logMgr.Flush();
			m_logMgr.CloseXmlWriter();
			m_bThreadRunning = false;

			buttonClose.Enabled = true;

			EnableMenuButton(SC_CLOSE, true);
			EnableMenuButton(SC_MINIMIZE, true);

			// A scheduled run that is still minimized ends itself; a form restored by the user
			// stays open.
			if (m_bScheduled && WindowState == FormWindowState.Minimized)
			{
				Close();
			}
		}

		//---
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Ignored while the worker runs, which matches Import_Closing.
			if (m_bThreadRunning)
				return;

			this.Dispose();
			Close();
		}
	
		private void buttonViewLog_Click(object sender, System.EventArgs e)
		{
			// Does nothing when the log never initialized.
			if (m_logMgr.Initialized() == false)
				return;

			m_logMgr.DisplayLogFile();
		}

		//----
		public void EnableMenuButton(int nButton, bool bEnable)
		{
			// Close is grayed or enabled in the window's system menu, while minimize is controlled
			// through the MinimizeBox property. Graying fails with -1 when the menu has no Close
			// item, and that failure becomes an exception carrying a localized message.
			IntPtr hWnd = this.Handle;
			int hMenu = Import.GetSystemMenu(hWnd, 0);
			int nResult = 0;

			if (bEnable == true)
			{
				if (nButton == Import.SC_CLOSE)
				{	
					nResult = Import.EnableMenuItem(hMenu, nButton, Import.MF_ENABLED);
				}
				else if (nButton == Import.SC_MINIMIZE)
				{
					MinimizeBox = true;
				}
			}
			else
			{
				if (nButton == Import.SC_CLOSE)
				{
					nResult = Import.EnableMenuItem(hMenu, nButton, Import.MF_GRAYED);
						
					if (nResult == -1)
						throw(new Exception(Login.resMgr.GetString("CLOSED_MENU_NOT_EXIST")));				
				}
				else if (nButton == Import.SC_MINIMIZE)
				{
					MinimizeBox = false;
				}
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the same help topic as F1 in Import_KeyDown.
			Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 246);						
		}

	} // class Import
}

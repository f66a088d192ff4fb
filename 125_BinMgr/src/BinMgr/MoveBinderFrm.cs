/*
 * Moves a batch of binders or trial balances from one bin to another on a background thread, while
 * a fixed dialog shows one row per item with its status and start and end times. The constructor
 * copies the job list and sets the column indices that depend on the mode. Load creates the
 * callback delegates and starts the worker, which fills the list and then, for each item, locks
 * it, moves it through BinDatabase, unlocks it and logs the result. The worker reports each step
 * by invoking the callbacks on the tree view's thread. Cancel only sets a flag that is checked
 * between items, and closing is refused until the final callback enables Close and runs the bin
 * size and statistics checks.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BinMgr
{
	public class MoveBinderFrm : System.Windows.Forms.Form
	{
		#region Constants

		private const int COL_BINDERNAME = 0;
		private const int COL_CLIENTNAME = 1;

    /// <summary>
    /// Sub-item indices of the status, start-time and end-time columns. They are set once in the
    /// constructor because TB mode puts two extra columns in front: status is 4 normally and 6 in
    /// TB mode, matching the order in which thrdFuncMoveBinders adds sub-items.
    /// </summary>
    private readonly int COL_STATUS;
    private readonly int COL_STARTTIME;
    private readonly int COL_ENDTIME;


		#endregion
		#region Attributes

		/// <summary>
		/// Created in MoveBinderFrm_Load before the worker starts, and passed to m_treeView.Invoke
		/// so that the callbacks run on the tree view's thread rather than on the worker.
		/// </summary>
		public DelegateItemStart m_DelegateItemStart;
		public DelegateItemProgress m_DelegateItemProgress;
		public DelegateItemComplete m_DelegateItemComplete;
		public DelegateThreadComplete m_DelegateThreadComplete;

		private System.Windows.Forms.Button btnViewDetails;

		/// <summary>
		/// The worker thread. btnClose_Click uses its ThreadState to refuse closing until the
		/// thread has stopped.
		/// </summary>
		private System.Threading.Thread m_threadMain;
		/// <summary>
		/// Set by btnCancel_Click and also by the worker itself after a partial move result; it is
		/// read only at the top of each main-loop iteration.
		/// </summary>
		private bool m_bCancelled;

		private BinTreeView m_treeView;
		private DBBinMgr.BinDatabase.DBBinData m_srcBinInfo;
		private DBBinMgr.BinDatabase.DBBinData m_destBinInfo;
    private System.Windows.Forms.ImageList ImageListSmall;
		/// <summary>
		/// The form's own copy of the job list. The elements are the same BinderInfo objects that
		/// become the list rows' Tag values, so errors stored on a row's Tag are visible through
		/// this list too.
		/// </summary>
		private System.Collections.ArrayList m_arrBinders;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader colHdrBinderName;		
		private System.Windows.Forms.ColumnHeader colHdrClientName;
		private System.Windows.Forms.ColumnHeader colHdrStatus;
		private System.Windows.Forms.ColumnHeader colHdrStartTime;
		private System.Windows.Forms.ColumnHeader colHdrEndTime;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox textBoxSourceBin;
		private System.Windows.Forms.TextBox textBoxTargetBin;
		private System.Windows.Forms.GroupBox groupBoxFailedCondition;
		private System.Windows.Forms.TextBox textBoxError;
		private System.Windows.Forms.TextBox textBoxCurrentJobs;
		private System.Windows.Forms.ColumnHeader colHdrBinderID;
		private System.Windows.Forms.ColumnHeader colHdrPeriodEnd;

		#endregion
		#region Variables

		/// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;
  	/// <summary>
  	/// Which tree node to select afterwards: 2 when pasting and 1 otherwise. OnThreadComplete
  	/// overwrites it with 1 or 2 when the source or target bin passes the size alert threshold, and
  	/// the target wins when both do.
  	/// </summary>
  	public int m_nSelectedNode = MainWindow.m_bPasteBinder ? 2 : 1;
		
		#endregion
		#region Methods

		#region Constructors

		public MoveBinderFrm(
			System.Windows.Forms.TreeView treeView,
			System.Collections.ArrayList arrBinders,
			DBBinMgr.BinDatabase.DBBinData srcBinInfo,
			DBBinMgr.BinDatabase.DBBinData destBinInfo)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This static setting turns off the cross-thread check for every control in the
			// process. The worker thread adds list rows, rewrites status text and disables
			// btnCancel directly, without going through Invoke.
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
			SetTitle();

			if (MainWindow.m_binMode == BinMode.TB)
			{
				// Both inserts go at index 0, so TB index is inserted first and is then pushed to
				// column 1 by TB name at column 0. The designer's binder name column moves from 0
				// to 2, and status moves from 4 to 6.
				listView1.Columns.Insert(0, MainWindow.m_ResourceMgr.GetString("LABEL_TB_INDEX"), 60, HorizontalAlignment.Left);
				listView1.Columns.Insert(0, MainWindow.m_ResourceMgr.GetString("LABEL_TB_NAME"), 110, HorizontalAlignment.Left);

			  COL_STATUS = 6;
			  COL_STARTTIME = 7;
			  COL_ENDTIME = 8;
      }
			else
			{
        COL_STATUS = 4;
        COL_STARTTIME = 5;
        COL_ENDTIME = 6;
      }

			// With an empty list this returns after the title and column indices are set but
			// before any bin or list fields are stored.
			if (arrBinders.Count < 1) return;

			//
			// Initial Data
			//
			m_bCancelled = false;

			m_treeView = (BinTreeView) treeView;
			m_srcBinInfo = srcBinInfo;
			m_destBinInfo = destBinInfo;
			
			textBoxSourceBin.Text = srcBinInfo.BinName;
			textBoxTargetBin.Text = destBinInfo.BinName;

			if (m_arrBinders != null) m_arrBinders = null;
			// A new ArrayList copies the element references. Later changes to the caller's list do
			// not change this job list, but the BinderInfo objects are still shared.
			m_arrBinders = new ArrayList(arrBinders);

			textBoxCurrentJobs.Text = m_arrBinders.Count.ToString();
		}

		/// <summary>
		/// Appends the localized bin-type label for the current mode to the designer's title. Any
		/// mode without a case leaves the title unchanged.
		/// </summary>
		private void SetTitle()
		{
			switch (MainWindow.m_binMode)
			{
				default:
					break;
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
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if(disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveBinderFrm));
			this.btnViewDetails = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.colHdrBinderName = new System.Windows.Forms.ColumnHeader();
			this.colHdrBinderID = new System.Windows.Forms.ColumnHeader();
			this.colHdrPeriodEnd = new System.Windows.Forms.ColumnHeader();
			this.colHdrClientName = new System.Windows.Forms.ColumnHeader();
			this.colHdrStatus = new System.Windows.Forms.ColumnHeader();
			this.colHdrStartTime = new System.Windows.Forms.ColumnHeader();
			this.colHdrEndTime = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.textBoxSourceBin = new System.Windows.Forms.TextBox();
			this.textBoxTargetBin = new System.Windows.Forms.TextBox();
			this.groupBoxFailedCondition = new System.Windows.Forms.GroupBox();
			this.textBoxError = new System.Windows.Forms.TextBox();
			this.textBoxCurrentJobs = new System.Windows.Forms.TextBox();
			this.groupBoxFailedCondition.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnViewDetails
			// 
			resources.ApplyResources(this.btnViewDetails, "btnViewDetails");
			this.btnViewDetails.Name = "btnViewDetails";
			this.btnViewDetails.Click += new System.EventHandler(this.btnViewDetails_Click);
			// 
			// listView1
			// 
			this.listView1.CausesValidation = false;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHdrBinderName,
            this.colHdrBinderID,
            this.colHdrPeriodEnd,
            this.colHdrClientName,
            this.colHdrStatus,
            this.colHdrStartTime,
            this.colHdrEndTime});
			this.listView1.FullRowSelect = true;
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.Name = "listView1";
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// colHdrBinderName
			// 
			resources.ApplyResources(this.colHdrBinderName, "colHdrBinderName");
			// 
			// colHdrBinderID
			// 
			resources.ApplyResources(this.colHdrBinderID, "colHdrBinderID");
			// 
			// colHdrPeriodEnd
			// 
			resources.ApplyResources(this.colHdrPeriodEnd, "colHdrPeriodEnd");
			// 
			// colHdrClientName
			// 
			resources.ApplyResources(this.colHdrClientName, "colHdrClientName");
			// 
			// colHdrStatus
			// 
			resources.ApplyResources(this.colHdrStatus, "colHdrStatus");
			// 
			// colHdrStartTime
			// 
			resources.ApplyResources(this.colHdrStartTime, "colHdrStartTime");
			// 
			// colHdrEndTime
			// 
			resources.ApplyResources(this.colHdrEndTime, "colHdrEndTime");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// btnClear
			// 
			resources.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.Name = "btnClear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// textBoxSourceBin
			// 
			resources.ApplyResources(this.textBoxSourceBin, "textBoxSourceBin");
			this.textBoxSourceBin.Name = "textBoxSourceBin";
			this.textBoxSourceBin.ReadOnly = true;
			// 
			// textBoxTargetBin
			// 
			resources.ApplyResources(this.textBoxTargetBin, "textBoxTargetBin");
			this.textBoxTargetBin.Name = "textBoxTargetBin";
			this.textBoxTargetBin.ReadOnly = true;
			// 
			// groupBoxFailedCondition
			// 
			this.groupBoxFailedCondition.Controls.Add(this.textBoxError);
			resources.ApplyResources(this.groupBoxFailedCondition, "groupBoxFailedCondition");
			this.groupBoxFailedCondition.Name = "groupBoxFailedCondition";
			this.groupBoxFailedCondition.TabStop = false;
			// 
			// textBoxError
			// 
			this.textBoxError.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBoxError, "textBoxError");
			this.textBoxError.Name = "textBoxError";
			this.textBoxError.ReadOnly = true;
			// 
			// textBoxCurrentJobs
			// 
			resources.ApplyResources(this.textBoxCurrentJobs, "textBoxCurrentJobs");
			this.textBoxCurrentJobs.Name = "textBoxCurrentJobs";
			this.textBoxCurrentJobs.ReadOnly = true;
			// 
			// MoveBinderFrm
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnClose;
			this.CausesValidation = false;
			this.ControlBox = false;
			this.Controls.Add(this.textBoxCurrentJobs);
			this.Controls.Add(this.textBoxTargetBin);
			this.Controls.Add(this.textBoxSourceBin);
			this.Controls.Add(this.groupBoxFailedCondition);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.btnViewDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoveBinderFrm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.MoveBinderFrm_Load);
			this.Closed += new System.EventHandler(this.OnClosed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.groupBoxFailedCondition.ResumeLayout(false);
			this.groupBoxFailedCondition.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

    }
		#endregion

		#endregion

		#region Event handling

		/// <summary>
		/// Enables View Details only when exactly one row is selected and its status matches the
		/// localized failed text, compared without regard to case. The error shown comes from the
		/// BinderInfo in the row's Tag, where SetBinderInfoError stored it.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count == 1)
			{
				string strStatus = listView1.SelectedItems[0].SubItems[COL_STATUS].Text;
				if (strStatus.ToUpper() == MainWindow.m_ResourceMgr.GetString("STATUS_FAILED").ToUpper())
				{
					DBBinMgr.DBBinders.BinderInfo binderInfo = (DBBinMgr.DBBinders.BinderInfo) listView1.SelectedItems[0].Tag;
					textBoxError.Text = binderInfo.ErrorMoveBinder;
					btnViewDetails.Enabled = true;
				}
				else
				{
					textBoxError.Text = "";
					btnViewDetails.Enabled = false;
				}
			}
			else
			{
				// With zero or several rows selected the button is disabled, but the error box
				// keeps whatever text it last showed.
				btnViewDetails.Enabled = false;
			}
		}

		private void MoveBinderFrm_Load(object sender, System.EventArgs e)
		{
			// Stays disabled until OnThreadComplete runs. OnClosing cancels any close while this
			// button is disabled, so the dialog cannot be dismissed during the move.
			btnClose.Enabled = false;

			//
			// View initialized data
			//
			this.m_DelegateItemStart = new DelegateItemStart(OnItemStart);
			// These must exist before the thread starts, because the worker's first Invoke uses
			// them.
			this.m_DelegateItemComplete = new DelegateItemComplete(OnItemComplete);
			this.m_DelegateItemProgress = new DelegateItemProgress(OnItemProgress);
			this.m_DelegateThreadComplete = new DelegateThreadComplete(OnThreadComplete);

			// Add icons to the image list
			ImageListSmall = new ImageList();
			// The order of these images fixes the indices that GetIcon returns: 0 to 4 in the
			// order they are added here.
			ImageListSmall.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER"));
			ImageListSmall.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_FINALIZED"));
			ImageListSmall.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_TRANS"));
			ImageListSmall.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_TRANSFINALIZED"));
			ImageListSmall.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_ARCHIVED"));
			listView1.SmallImageList = ImageListSmall;

			// start thread
			m_threadMain = new System.Threading.Thread(new System.Threading.ThreadStart(this.thrdFuncMoveBinders));
			m_threadMain.Name = "Move Bin Records";
			m_threadMain.Start();
		}

		/// <summary>
		/// Runs on m_threadMain in three phases. It builds one row per job, then, in WM mode only,
		/// builds a connection string for the central bin database, and then processes the jobs in
		/// order. It reaches the final OnThreadComplete invoke after finishing, after a cancel, or
		/// after per-item failures, which are caught inside the loop.
		/// </summary>
		private void thrdFuncMoveBinders()
		{
			#region Declaration

			// Change to client locale
			CommonLib.GaldalinResManager.SetThreadCulture();
      
			// Shared between the list-building loop and the main loop. status and error are reset
			// for each item, but errorDetails is not.
			int i = 0;
			string status = MainWindow.m_ResourceMgr.GetString("STATUS_PENDING");
			string error = "";
			string errorDetails = "";

			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("thrdFuncMoveBinders");

			#endregion
			#region Create List of Binders

			try
			{
				// Sub-items are added in the same order as the columns. For example, a row outside
				// TB mode has binder name 0, ID 1, period end 2, client 3, status 4, start 5 and
				// end 6. The blank start and end cells let OnItemStart and OnItemComplete index
				// them later.
				for (i = 0; i < m_arrBinders.Count; i++)
				{
					// Gather data
					DBBinMgr.DBBinders.BinderInfo binder = (DBBinMgr.DBBinders.BinderInfo) m_arrBinders[i];

					System.Windows.Forms.ListViewItem item;
					if (MainWindow.m_binMode == BinMode.TB)
					{
						item = new ListViewItem(binder.TBName);
						item.SubItems.Add(binder.TBIndex);
						item.SubItems.Add(binder.BinderName);
					}
					else
					{
						item = new ListViewItem(binder.BinderName);
					}					
					item.Tag = binder;

					// Rows in TB mode get no icon. Other rows take the image index chosen by
					// GetIcon.
					if (MainWindow.m_binMode != BinMode.TB)
					{
						int nIcon = GetIcon(binder);
						item.ImageIndex = nIcon;
					}

					item.SubItems.Add(binder.ID);
					item.SubItems.Add(binder.PeriodEnd.ToString());
					item.SubItems.Add(binder.ClientName);
					item.SubItems.Add(MainWindow.m_ResourceMgr.GetString("STATUS_PENDING"));
					item.SubItems.Add(" ");
					item.SubItems.Add(" ");

					// Add binder info into ListView
					listView1.Items.Add(item);
				}
			}
			catch (System.Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("thrdFuncMoveBinders() - " + ex.Message);
				System.Console.WriteLine(ex.Message);
				// If building the list fails, the thread ends without calling OnThreadComplete; Close
				// is enabled here so the dialog can still be closed.
				this.Invoke(new MethodInvoker(delegate { btnClose.Enabled = true; btnCancel.Enabled = false; }));
				return;
			}

			string strConnection;
			strConnection = "";
			// The central database name is looked up from the first job's BID only, and that one
			// connection string is then used for every item in the run.
			if (MainWindow.m_binMode == BinMode.WM)
			{
				DBBinMgr.BinDatabase dbBinDatabase = new DBBinMgr.BinDatabase();
				dbBinDatabase.Connect();
				DBBinMgr.DBBinders.BinderInfo binder = (DBBinMgr.DBBinders.BinderInfo) m_arrBinders[0];
				string strDBName = dbBinDatabase.GetCentralBinDBName(binder.BID);
				dbBinDatabase.Disconnect();

				string strPassword = Galdalin.CommonLibrary.DBPasswordManager.GetPassword(MainWindow.m_strServerName);
				// Built from the server name, the database name returned above and the password
				// from DBPasswordManager. It is used only by IsUnConvertedTBBinder.
				strConnection = string.Format("server={0}\\profxengagement;database={1};user=se;pwd={2};timeout=5", MainWindow.m_strServerName, strDBName, strPassword);
			}
			#endregion

			#region Main loop
			i = 0;
			for (i = 0; i < m_arrBinders.Count; i++)
			{
				// Parameters
				status = MainWindow.m_ResourceMgr.GetString("STATUS_PENDING");
				error = "";
			
				DBBinMgr.DBBinders.BinderInfo binder = (DBBinMgr.DBBinders.BinderInfo) m_arrBinders[i];

				// Terminate process if user clicks Cancel
				if (this.m_bCancelled)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Move Canceled");
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.SubItems[COL_STATUS].Text.ToUpper()
							== MainWindow.m_ResourceMgr.GetString("STATUS_PENDING").ToUpper())
						{
							item.SubItems[COL_STATUS].Text = MainWindow.m_ResourceMgr.GetString("STATUS_CANCELED");
						}
					}
					break;
				}
				
				// begin to move binders one by one
				DBBinMgr.BinDatabase dbBinDatabase = new DBBinMgr.BinDatabase();
				int nResult = 0;

				try
				{
					// Begin
					m_treeView.Invoke(m_DelegateItemStart, new object[] {binder});

					System.Console.WriteLine("Moving binder {0} from {1} to {2}", binder.BID, m_srcBinInfo.BinGUID, m_destBinInfo.BinGUID);
					// Progress Pending
					m_treeView.Invoke(m_DelegateItemProgress, new object[] {binder, status, error});

					// Connect
					dbBinDatabase.Connect();
					System.Threading.Thread.Sleep(200);

					// Moving
					m_treeView.Invoke(m_DelegateItemProgress, new object[] {binder,
																  MainWindow.m_ResourceMgr.GetString("STATUS_MOVING"), error});

					// The item is locked before the move and unlocked on every path shown after a
					// successful lock. The only exception is an exception thrown after LockBinder
					// but before UnlockBinder is reached.
					PFXPPROXYLib.IPFXLock galdalinLock;
					galdalinLock = new PFXPPROXYLib.CPFXLock();
                        
					string strPath = "";
					// In CFR mode the lock path is the binder's share path. Otherwise it is the
					// registry FilePath joined with the staff GUID in braces, with a backslash
					// added if needed. For example, "D:\Files" and GUID g give "D:\Files\{g}". An
					// empty registry value leaves the path empty.
					if (MainWindow.m_bCFR == true)
					{
						strPath = binder.CFRSharePath;
					}
					else 
					{
						PFXPPROXYLib.IPFXRegistry galdalinRegistry = new PFXPPROXYLib.CPFXRegistry();
						strPath = System.Convert.ToString(galdalinRegistry.ReadGaldalinRegValue2(MainWindow.m_strServerName,"FilePath","WM"));
						if (strPath.Length > 0)
						{
							if (strPath[strPath.Length - 1] != '\\') strPath += @"\";
							strPath += "{";
							strPath += binder.StaffGUID;
							strPath += "}";
						}
					}  

					int nLockerId;
					nLockerId = galdalinLock.LockBinder(binder.BID, binder.CFRGUID, MainWindow.m_strStaffGUID, 
                         MainWindow.m_strStaffName, MainWindow.m_strServerName, strPath, 0, ref error);
                    
					// When this text appears in the lock error, it is replaced with the localized
					// message that names the server.
					if (error.Contains("(PFXSYNPFTService.exe) is not running"))
						error = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"), MainWindow.m_strServerName);

					// LockBinder reports success only with 1. Any other value is recorded as
					// failure code 1, with the returned value kept in errorDetails.
					if (nLockerId != 1)
					{
						errorDetails = "Source:  " + "IPFXLock.LockBinder" + "\r\nError code:  " + nLockerId + "\r\nDescription:  " + error;
						nResult = 1;
					}
					else
					{
						// Move the U/L binder to target directory, and create a new entry in target center bin database 
						bool bFoundUnConverted = false;
						if (MainWindow.m_binMode == BinMode.WM)
						{
							bFoundUnConverted = dbBinDatabase.IsUnConvertedTBBinder(strConnection, binder, binder.BID, binder.LFRGUID,
								m_destBinInfo.BinGUID, ref error, ref errorDetails);
							// An unconverted trial balance is reported in a message box from the
							// worker thread and marked with nResult 10. The lock is released and
							// an exception is thrown, so the general catch logs the failure and,
							// because nResult is 10, keeps this localized error instead of the
							// generic one.
							if (bFoundUnConverted)
							{
								error = MainWindow.m_ResourceMgr.GetString("MSG_TB_NOT_CONVERTED");
								errorDetails = MainWindow.m_ResourceMgr.GetString("MSG_TO_CONVERT_TB");

								// Not in the same thread as the form
								string strMessage = error + "\n" + errorDetails;
								MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
								nResult = 10;
								
								galdalinLock.UnlockBinder();
								
								throw new Exception(error);
							}
						}

						if (bFoundUnConverted == false)
						{
							// The result is 0 on success and greater than 0 on failure. A result
							// of 2 means the move happened but the bin count update failed.
							nResult = dbBinDatabase.MoveBinder(binder,
								binder.BID, binder.LFRGUID, m_destBinInfo.BinGUID, ref error, ref errorDetails);

							// Releaser the U/L lock
							galdalinLock.UnlockBinder();

							// If the binder has been moved, but update of the binder count failed, then update the count here
              if (nResult == 2)
              {
                // Re-saves the target bin record to update its count. The run is then stopped by
                // setting the cancel flag and disabling Cancel, so the remaining items are
                // canceled at the next loop check. The item itself is still reported as failed,
                // because 2 is greater than 0.
                DBBinMgr.DBBins dbBins = new DBBinMgr.DBBins();
                string strTemp = "";
                dbBins.EditBin(m_destBinInfo.BinGUID, m_destBinInfo.BinName, m_destBinInfo.BinMaxBinders, false, true,
                        m_destBinInfo.BinLastChangedDate, ref strTemp);
                m_bCancelled = true;
                btnCancel.Enabled = false;
              }
						}
					}
					// Disconnect happens here only on the normal path. The catch blocks below do
					// not disconnect.
					System.Threading.Thread.Sleep(200);
					dbBinDatabase.Disconnect();

					// Update UI
					if (nResult > 0)
					{
						// Log errors
						SetBinderInfoError(binder, error, errorDetails);
						// Every failure is written to the bin activity log with its line breaks
						// flattened to two spaces, so each entry stays on one log line.
						MainWindow.m_BinActivityLogMgr.LogMoveBinder(binder.BinderName, binder.ID, binder.PeriodEnd.ToShortDateString(), m_srcBinInfo.BinName,
										m_destBinInfo.BinName, false, error.Replace("\r\n", "  "));

						// Processed as failed
						status = MainWindow.m_ResourceMgr.GetString("STATUS_FAILED");
					}
					else
					{
						// Log complete
						MainWindow.m_BinActivityLogMgr.LogMoveBinder(binder.BinderName, binder.ID, binder.PeriodEnd.ToShortDateString(), m_srcBinInfo.BinName,
										m_destBinInfo.BinName, true, "");

						// Processed as complete
						status = MainWindow.m_ResourceMgr.GetString("STATUS_COMPLETED");
					}

					// After Update Progress
					m_treeView.Invoke(m_DelegateItemProgress, new object[] {binder, status, error});

					// End
					if (nResult == 0)
					{
						// Only successful items get an end time, so failed rows keep a blank end
						// column.
						m_treeView.Invoke(m_DelegateItemComplete, new object[] {binder});
					}
				}
				catch (System.Runtime.InteropServices.COMException comException)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(comException);
					status = MainWindow.m_ResourceMgr.GetString("STATUS_FAILED");

					// This COM error code is reported with the same localized sync-service message
					// as the text check after LockBinder. Any other COM error gets a generic
					// message with its code, source and description.
					if (comException.ErrorCode == -2147220961)
					{
						error = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"), MainWindow.m_strServerName);
					}
					else
					{
						error = (string.Format("An unknown error occurred while moveing the the {3}.\r\n"
							+ "Code:  {0}\r\n"
							+ "Source:  {1}\r\n"
							+ "Description:  {2}",
							comException.ErrorCode, comException.Source, comException.Message, MainWindow.m_binMode == BinMode.TB ? "trial balance" : "binder"));
					}
					MainWindow.m_BinActivityLogMgr.LogMoveBinder(binder.BinderName, binder.ID, binder.PeriodEnd.ToShortDateString(), m_srcBinInfo.BinName,
						m_destBinInfo.BinName, false, error.Replace("\r\n", "  "));
					SetBinderInfoError(binder, error, errorDetails);
					m_treeView.Invoke(m_DelegateItemProgress, new object[] {binder, status, error});
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("thrdFuncMoveBinders() -- " + error);
					System.Console.WriteLine(error);
				}
				catch (System.Exception ex)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					status = MainWindow.m_ResourceMgr.GetString("STATUS_FAILED");

					// nResult is 10 only for the unconverted trial balance case, whose localized
					// error is kept. Every other exception replaces error with a generic message.
					if (nResult != 10)
					{
						error = (string.Format("An unknown error occurred while moving the {2}.\r\n" + "Source:  {0}\r\n" + "Description:  {1}",
							ex.Source, ex.Message, MainWindow.m_binMode == BinMode.TB ? "trial balance" : "binder"));
					}

					MainWindow.m_BinActivityLogMgr.LogMoveBinder(binder.BinderName, binder.ID, binder.PeriodEnd.ToShortDateString(), m_srcBinInfo.BinName,
						m_destBinInfo.BinName, false, error.Replace("\r\n", "  "));
					SetBinderInfoError(binder, error, errorDetails);
					m_treeView.Invoke(m_DelegateItemProgress, new object[] {binder, status, error});
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("thrdFuncMoveBinders() --- " + error);
					System.Console.WriteLine(error);
				}
			}
			#endregion

			#region Update UI when done
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("m_treeView.Invoke(m_DelegateThreadComplete,..)");
			// Runs on the tree view's thread. While its message boxes or the statistics dialog are
			// open, this Invoke does not return.
			m_treeView.Invoke(m_DelegateThreadComplete);

			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("End thrdFuncMoveBinders()");
			#endregion
		}

		/// <summary>
		/// Linear search for the row whose Tag matches by BID and LFRGUID. In TB mode it also needs
		/// TB name, index and GUID to match, since several trial balance rows can share one binder.
		/// It returns null when the row is gone, for example after Clear, and every caller then
		/// skips its update.
		/// </summary>
		private System.Windows.Forms.ListViewItem FindItem(DBBinMgr.DBBinders.BinderInfo binder)
		{
			foreach (System.Windows.Forms.ListViewItem item in listView1.Items)
			{
				DBBinMgr.DBBinders.BinderInfo binderFound = (DBBinMgr.DBBinders.BinderInfo) item.Tag;
				if (MainWindow.m_binMode == BinMode.TB)
				{
					if (binderFound.BID == binder.BID && binderFound.LFRGUID == binder.LFRGUID
						&& binderFound.TBName == binder.TBName && binderFound.TBIndex == binder.TBIndex
						&& binderFound.TBGuid == binder.TBGuid)
					{
						return item;
					}
				}
				else if (binderFound.BID == binder.BID && binderFound.LFRGUID == binder.LFRGUID)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// While the worker is in any state other than Stopped, the click does nothing.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// return if thread is active
			if (m_threadMain.ThreadState != System.Threading.ThreadState.Stopped) return;

			m_threadMain = null;
			Close();
		}
		
		/// <summary>
		/// Maps the status text and the DestCFR to an image index. Status "0" or any value above
		/// 100 gives 0, "1" gives 1, "2" gives 4, and anything else gives -1, which means no image.
		/// A DestCFR different from the compared literal turns 0 into 2 and 1 into 3. For example,
		/// status "150" with a different DestCFR gives 2.
		/// </summary>
		private int GetIcon(DBBinMgr.DBBinders.BinderInfo Binder)
		{
			int nIcon = -1;
			// Convert.ToInt32 throws on non-numeric status text. Because GetIcon is called inside
			// the list-building try, that ends the run early through its catch.
			int nStatus = System.Convert.ToInt32(Binder.Status);
			if ((Binder.Status == "0") || (nStatus > 100))
			{
				nIcon = 0;
			}
			else if (Binder.Status == "1")
			{
				nIcon = 1;
			}
			else if (Binder.Status == "2")
			{
				nIcon = 4;
			}
			if (Binder.DestCFR != "00000000-0000-0000-0000-000000000000")
			{
				if ((Binder.Status == "0") || (nStatus > 100))
				{
					nIcon = 2;
				}
				else if (Binder.Status == "1")
				{
					nIcon = 3;
				}
			}
			return nIcon;
		}

		#region Callbacks
		/// <summary>
		/// Invoked once on the UI thread after the main loop. It re-enables closing, then
		/// recalculates the space usage of both bins, which fills BinMDBSize through the ref
		/// parameters, before the size alerts compare against the threshold.
		/// </summary>
		private void OnThreadComplete()
		{
			// Enable close
			btnClose.Enabled = true;

			// Disable cancel
			btnCancel.Enabled = false;

			// Clears the main window's pending move list once the run is over, whatever the
			// results.
			if (MainWindow.m_alMoveBinder != null && MainWindow.m_alMoveBinder.Count > 0)
				MainWindow.m_alMoveBinder.Clear();

      DBBinMgr.BinDatabase dbBinDatabase = new DBBinMgr.BinDatabase();

      dbBinDatabase.SetBinSpaceUsage(ref m_srcBinInfo);
      dbBinDatabase.SetBinSpaceUsage(ref m_destBinInfo);

			string strBinders = string.Empty;
			if (MainWindow.m_binMode == BinMode.TB)
				strBinders = "trial balances";
			else
				strBinders = "binders";

			// Alert that the source bin is close or over size
			if (MainWindow.m_globalBinData.DBSizeIsLimited)
			{
				if (m_srcBinInfo.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold)
				{
					string strMessage = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_SOURCE_BIN_FULL"), strBinders);
					MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Information);
					m_nSelectedNode = 1;
				}

				// Alert that the target bin is close or over size
				if (m_destBinInfo.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold)
				{
					string strMessage = string.Format(MainWindow.m_ResourceMgr.GetString("MSG_TARGET_BIN_FULL"), strBinders);
					MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Information);
					m_nSelectedNode = 2;
				}
			}

			// Find out bin stat status
			string strError = "";
			// If the status check fails, that bin's flag is forced to false and an error is shown.
			// The statistics prompt offers only the bins whose check succeeded and asked for an
			// update.
			try
			{
				DBBinMgr.BinDatabase dbStatDatabase = new DBBinMgr.BinDatabase();
				bool bSrcStatUpdateStatus = false;
				bool bDestStatUpdateStatus = false;
				dbStatDatabase.Connect();
				if (!dbStatDatabase.CheckBinStatisticsStatus(m_srcBinInfo.BinGUID, ref bSrcStatUpdateStatus, ref strError))
				{
					bSrcStatUpdateStatus = false;
					strError = "Bin statistical information for the source bin database cannot be retrieved.\r\nDescription:  " + strError;
					MainWindow.m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				if (!dbStatDatabase.CheckBinStatisticsStatus(m_destBinInfo.BinGUID, ref bDestStatUpdateStatus, ref strError))
				{
					bDestStatUpdateStatus = false;
					strError = "Bin statistical information for the target bin database cannot be retrieved.\r\nDescription:  " + strError;
					MainWindow.m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				if (bSrcStatUpdateStatus || bDestStatUpdateStatus)
				{
					ArrayList arrBinInfo = new ArrayList();
					string strMsg = "It is recommended that the statistical information for the {0} be updated.  The process may take several minutes.  Users may experience degradation in performance accessing the database(s) while the process is running.\r\n\r\nDo you want to update the statistics?";
					// The statistics update form receives the source bin first, then the target
					// bin, and the message names the same bins.
					if (bSrcStatUpdateStatus && bDestStatUpdateStatus)
					{
						arrBinInfo.Add(m_srcBinInfo);
						arrBinInfo.Add(m_destBinInfo);
						strMsg = string.Format(strMsg, "source and target bin databases");
					}
					else if (bSrcStatUpdateStatus)
					{
						arrBinInfo.Add(m_srcBinInfo);
						strMsg = string.Format(strMsg, "source bin database");
					}
					else if (bDestStatUpdateStatus)
					{
						arrBinInfo.Add(m_destBinInfo);
						strMsg = string.Format(strMsg, "target bin database");
					}
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("OnThreadComplete()");
					if (MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						UpdateStatisticsFrm updateForm = new UpdateStatisticsFrm(arrBinInfo, false);

						updateForm.ShowDialog();
					}
				}
				dbStatDatabase.Disconnect();
			}
			catch (System.Exception exception)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exception);
				strError = exception.Message;
				strError = "An unknown error occurred while processing the bin statistical information.\r\nDescription:  " + strError;
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Sets the row back to the pending text and records the local start time. OnItemProgress
		/// then overwrites the status as the item moves on.
		/// </summary>
		private void OnItemStart(DBBinMgr.DBBinders.BinderInfo binderInfo)
		{
			System.Console.WriteLine("Function [OnItemStart], bid [{0}]", binderInfo.BID);
			System.DateTime dtBegin = System.DateTime.Now;
			System.Windows.Forms.ListViewItem item = FindItem(binderInfo);

			if (item != null)
			{
				item.SubItems[COL_STATUS].Text = MainWindow.m_ResourceMgr.GetString("STATUS_PENDING");
				item.SubItems[COL_STARTTIME].Text = dtBegin.ToLongTimeString();
			}
		}

		/// <summary>
		/// Receives the status, and error as a ref parameter, from the worker's Invoke argument
		/// array. A completed status enables Clear, so the button becomes available after the first
		/// success.
		/// </summary>
		private void OnItemProgress(DBBinMgr.DBBinders.BinderInfo binderInfo, string strStatus, ref string strError)
		{
			System.Console.WriteLine("Function [OnItemProgress], bid [{0}], status [{1}]", binderInfo.BID, strStatus);
			System.Windows.Forms.ListViewItem item = FindItem(binderInfo);

			if (item != null)
			{
				item.SubItems[COL_STATUS].Text = strStatus;

				if (strStatus.ToUpper() == MainWindow.m_ResourceMgr.GetString("STATUS_COMPLETED").ToUpper()) btnClear.Enabled = true;
			}
		}

		private void OnItemComplete(DBBinMgr.DBBinders.BinderInfo binderInfo)
		{
			System.Console.WriteLine("Function [OnItemComplete], bid [{0}]", binderInfo.BID);
			System.DateTime dtEnd = System.DateTime.Now;
			System.Windows.Forms.ListViewItem item = FindItem(binderInfo);

			if (item != null)
			{
				item.SubItems[COL_ENDTIME].Text = dtEnd.ToLongTimeString();
			}
		}
		#endregion

		#region ListView manipulations

		/// <summary>
		/// Removes completed rows. i-- makes up for the shift after RemoveAt, so the next row is
		/// not skipped. For example, with rows [done, done, failed], i goes 0, -1, 0 and only the
		/// failed row is kept. Clear is enabled again by the next completed status.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < listView1.Items.Count; i++)
			{
				string status = listView1.Items[i].SubItems[COL_STATUS].Text;
				if (status.ToUpper() == MainWindow.m_ResourceMgr.GetString("STATUS_COMPLETED").ToUpper())
				{
					listView1.Items.RemoveAt(i);
					i--;
				}
				// Pauses 10 ms on the UI thread for every row scanned, whether or not the row is
				// removed.
				System.Threading.Thread.Sleep(10);
			}

			// Disable button clear
			btnClear.Enabled = false;
		}

		#endregion

		#region Buttons

		/// <summary>
		/// Only requests a stop. The item being processed finishes, and the worker marks the
		/// remaining pending rows when it next reaches the top of its loop.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			m_bCancelled = true;

			// Disable cancel
			btnCancel.Enabled = false;
		}

		/// <summary>
		/// Assumes exactly one selected row. The button is enabled only in that case, by
		/// listView1_SelectedIndexChanged.
		/// </summary>
		private void btnViewDetails_Click(object sender, System.EventArgs e)
		{
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("btnViewDetails_Click");

			// Get error details from the BinderInfo
			DBBinMgr.DBBinders.BinderInfo binderInfo =
				(DBBinMgr.DBBinders.BinderInfo) listView1.SelectedItems[0].Tag;
			string strErrorDetails = binderInfo.ErrorDetailsMoveBinder;

			if (strErrorDetails.Length <= 0)
				strErrorDetails = "Unknown error.";

			// Show error details
			System.Windows.Forms.MessageBox.Show(strErrorDetails, MainWindow.m_ResourceMgr.GetString("APPLICATION_CAPTION"));
		}

		/// <summary>
		/// Stores the error on the BinderInfo held in the matching row's Tag, which is what the
		/// selection handler and View Details read. When no details are given, the short error text
		/// is stored as the details too.
		/// </summary>
		private void SetBinderInfoError(DBBinMgr.DBBinders.BinderInfo binderInfoError, string strError, string strErrorDetails)
		{
			if (binderInfoError != null)
			{
				System.Windows.Forms.ListViewItem item = FindItem(binderInfoError);
				if (item != null)
				{
					DBBinMgr.DBBinders.BinderInfo binderInfo = (DBBinMgr.DBBinders.BinderInfo) item.Tag;
					if (binderInfo != null)
					{
						binderInfo.ErrorMoveBinder = strError;
						binderInfo.ErrorDetailsMoveBinder = strErrorDetails.Length > 0 ? strErrorDetails: strError;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Closing through the Escape key, which is tied to btnClose through CancelButton, or
		/// through any other path is cancelled until OnThreadComplete enables Close.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Don't allow the window to close if the close button is disabled
			if (btnClose.Enabled == false)
			{
				e.Cancel = true;
			}
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// refresh tree view
			MainWindow Parent;
			// Requires the tree view's direct parent to be the MainWindow; the cast throws
			// otherwise. Reloading its data shows the moved items in their new bins.
			Parent = (MainWindow) m_treeView.Parent;
			Parent.LoadData();
		}
		#endregion
		#endregion
	}
}

/*
 * Main window of a bin manager that lists bins in a tree and shows them on a right-hand panel as a
 * list, a capacity view or the binders of one bin. Main builds the form and runs it only after
 * Login succeeds, which reads the staff name and takes a server lock through the COM proxy. The
 * Load handler builds the panel, splitter and tree, then LoadData fills the tree from the database
 * and ChangeBinView picks the panel view. Create, edit and delete handlers call DBBins, log the
 * outcome through the activity log and reload everything. Cut and paste of binders share state in
 * m_alMoveBinder and m_BinDataSource, and each menu's Popup handler enables items from which
 * control has focus. OnClosed releases the lock.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;

using System.ComponentModel;
using System.Windows.Forms;
using PFXPPROXYLib;
using System.Runtime.InteropServices;

using DBBinMgr;
using static DBBinMgr.DBBinders;
using static DBBinMgr.BinDatabase;
using CommonLib;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.Engagement.Data.Enums;


namespace BinMgr
{
	/// <summary>
	/// Much of its state is public static, so other forms of the program can read the connection
	/// settings, bin mode and cut-binder list without holding a reference to this window.
	/// </summary>
	public class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// When true, ChangeBinView shows the capacity view. This flag is checked before
		/// m_bShowBinListView.
		/// </summary>
		bool m_bShowBinZoneView = false;
		/// <summary>
		/// Set only while ChangeBinView runs. ChangeBinView selects the root node, which raises
		/// AfterSelect, and OnAfterSelectBin returns early while this flag is set.
		/// </summary>
		bool m_bChangingBinView = false;
		bool  m_bShowBinListView = true;

		System.Windows.Forms.Splitter m_Splitter;
		BinTreeView m_treeView;
		RightPanel m_panelZone;

		/// <summary>
		/// Binders taken by the last Cut. It is null until the first Cut, is cleared after a
		/// confirmed paste, and a count above zero is one of the conditions for enabling Paste.
		/// </summary>
		public static ArrayList m_alMoveBinder = null;
		/// <summary>
		/// True only while the move dialog opened by Paste is showing.
		/// </summary>
		public static bool m_bPasteBinder = false;

		public static BinMgrResMgr m_ResourceMgr = new BinMgrResMgr();
		public static BinActivityLogMgr m_BinActivityLogMgr = new BinActivityLogMgr();

		public static string m_strDBConnectioString = "";
		public static string m_strServerName = "";
		public static string m_strOfficeServerTitle = "";
		/// <summary>
		/// Together with m_bMOS, chooses the root node image. It also chooses the lock type passed
		/// to the server lock and which "in use" message is shown.
		/// </summary>
		public static bool m_bCFR = false;
		public static bool m_bMOS = true;
		public static string m_strStaffGUID = "";
		public static string m_strStaffName = "";
		/// <summary>
		/// Set to true before each full reload from Refresh or from the statistics update.
		/// </summary>
		public static bool m_bUpdateBinSpaceUsage = true;
		public static int m_nSQLServerEdition = 0;
		public static int m_nCommandTimeout = 120;
		public static string m_strDefaultBinPath = "";
		public static string m_strTBDefaultBinPath = "";
		public static string m_strKCDefaultBinPath = "";
		public static string m_strSQLServerVersion = "";
		public static string m_strDBName = "";
		public static bool m_bCitrix = false;

		public static ArrayList m_arrBinderTypeData;
		public static ArrayList m_arrBinderStatusData;
		/// <summary>
		/// Filled in place by GetBins on each LoadData. It is created on first use and handed to
		/// the capacity and list views.
		/// </summary>
		ArrayList m_arrBinData;
		/// <summary>
		/// Created on the first LoadData and then refreshed through ref calls. Paste and the View
		/// menu read DBSizeIsLimited and AlertThreshold from it.
		/// </summary>
		public static DBBinGlobalData m_globalBinData;
		/// <summary>
		/// Bin the cut binders came from. Paste stays disabled while the target bin has the same
		/// GUID as this one.
		/// </summary>
		DBBinData m_BinDataSource;
		System.Diagnostics.BooleanSwitch debugOutput = new System.Diagnostics.BooleanSwitch("BinMgrDebugOutput", "Bin Manager debug output");

		/// <summary>
		/// Chooses the application type passed to create and delete, the title suffix, and whether
		/// counts read "TB(s)" or "Binder(s)".
		/// </summary>
		public static BinMode m_binMode = BinMode.WM;

		/// <summary>
		/// Set by the threshold change handlers and read by OnExit to decide whether to prompt
		/// before closing.
		/// </summary>
		bool m_bModified = false;
		/// <summary>
		/// Set by LockCFRServer before the lock call is made, so it is non-null even when locking
		/// failed. OnClosed unlocks whenever it is non-null.
		/// </summary>
		private PFXPPROXYLib.IPFXLock m_galdalinCFRServerLock = null;

		private System.Windows.Forms.MenuItem menuItem_File;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem FileExit;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuItem menuItem_Bins;
		private System.Windows.Forms.MenuItem menuBins_CreateBin;
		private System.Windows.Forms.MenuItem menuBins_DeleteBin;
		private System.Windows.Forms.MenuItem menuItemSettings;
		private System.Windows.Forms.MenuItem menuSeparator;
		private System.Windows.Forms.ToolTip m_wndTooltip;
		private System.Windows.Forms.MenuItem menuBinCapView;
		private System.Windows.Forms.MenuItem menuBinListView;
		private System.Windows.Forms.MenuItem menuProperties;
		private System.Windows.Forms.MenuItem menuItem_View;
		private System.Windows.Forms.MenuItem menuItem1;
		public System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuView_Refresh;
		private System.Windows.Forms.MenuItem menuView_Separator;
		private System.Windows.Forms.MenuItem menuItem_Edit;
		private System.Windows.Forms.MenuItem menuEdit_Cut;
		private System.Windows.Forms.MenuItem menuEdit_Paste;
		private StatusBar statusBar_MainWindow;
		private MenuItem menuBins_UpdateAllBinStatistics;
		private MenuItem menuBins_Separator;
		private MenuItem menuItem_Help;
		private MenuItem menuHelp_HelpTopics;

		public MainWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			CommonLib.GaldalinResManager.SetThreadCulture();
			// Runs after SetThreadCulture because InitializeComponent reads every menu text, flag
			// and layout value from resources.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
				if(components != null)
				{
					components.Dispose();
				}
            }
			base.Dispose( disposing );
		}

	    private void OnResize(object sender, System.EventArgs e)
	    {
	    }

		/// <summary>
		/// Keeps the right panel in step with the tree. A bin node shows a copy of that bin's
		/// binder list in the binder view. Any other node, which here is the server root, falls
		/// back to the current list or capacity view.
		/// </summary>
		private void OnAfterSelectBin(Object obj, System.Windows.Forms.TreeViewEventArgs tvea)
		{
			// Skips the AfterSelect that ChangeBinView raises itself when it reselects the root.
			if (m_bChangingBinView)
				return;
			try
			{
				if (m_treeView.SelectedNode is BinTreeNode)
				{
					BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
					// A new ArrayList so the panel gets its own list of the bin's binder entries
					// instead of the bin's m_arBinders object.
					ArrayList arBinder = new ArrayList(binNode.m_BinData.m_arBinders);
					m_panelZone.ShowBinders(arBinder, true);
					ShowBinBinderView();
				}
				else
				{
					ChangeBinView();
				}
				UpdateStatusText();
			}
			catch (System.Exception e)
			{
				GaldalinTrace.WriteException(e);
				Trace.WriteLine(e.Message);
			}
		}

		private void MainWindow_Load(object sender, System.EventArgs e)
		{
			// Replaces all debug listeners so Debug output goes only to the console.
			Debug.Listeners.Clear();
			Debug.Listeners.Add(new TextWriterTraceListener(Console.Out));
	
			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			// Appends the mode label to the resource title. This runs once, here.
			SetTitle();

			// create the BinView/zone panel
			m_panelZone = new RightPanel(this);
			m_panelZone.Parent = this;
			m_panelZone.Visible = true;
			m_panelZone.Dock = DockStyle.Fill;
			m_panelZone.ContextMenu = contextMenu;
			// Double-clicking a bin in the list opens the same properties dialog as Properties.
			m_panelZone.m_listViewBins.DoubleClick += new EventHandler(this.OnEditBin);
			m_panelZone.m_listViewBinders.SelectedIndexChanged +=new System.EventHandler(this.BinderListView_SelectedIndexChanged);

			// create the m_Splitter
			m_Splitter = new System.Windows.Forms.Splitter();
			m_Splitter.Parent = this;
			m_Splitter.Visible = true;
			m_Splitter.Dock = System.Windows.Forms.DockStyle.Left;
                
			// create the Bin treeview
			m_treeView = new BinTreeView();
			m_treeView.Parent = this;
			m_treeView.AllowDrop = true;
			m_treeView.Visible = true;
			m_treeView.AfterSelect += new TreeViewEventHandler(this.OnAfterSelectBin);

			// Added after the tree so it is docked ahead of the panel.
			this.Controls.Add(this.statusBar_MainWindow);

			// set the shortcut keys
			menuBins_DeleteBin.Shortcut = System.Windows.Forms.Shortcut.Del;
			menuView_Refresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			menuEdit_Cut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			menuEdit_Paste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;

			// Load the bins
			try
			{
				// Image for the server root. CFR with MOS gives 0, CFR without MOS gives 1, and
				// any non-CFR server gives 2.
				int nImageIndex = -1;
				if (m_bCFR)
				{
					if (m_bMOS)
						nImageIndex = 0;
					else
						nImageIndex = 1;
				}
				else
				{
					nImageIndex = 2;	//LFR server
				}
				// Nodes[0] is the server root. Many handlers compare SelectedNode to it, and
				// LoadData clears and refills only its children.
				TreeNode serverRootNode = m_treeView.Nodes.Add(m_strOfficeServerTitle);
				serverRootNode.ImageIndex = nImageIndex;	//CFR, MOS or LFR server
				serverRootNode.SelectedImageIndex = nImageIndex;
				LoadData();
				this.Refresh();
			}
			catch (System.Exception exp)
			{
				GaldalinTrace.WriteException(exp);
				System.Windows.Forms.MessageBox.Show(exp.Message);
			}

		}

		/// <summary>
		/// Appends " - " and a localized mode label to the existing text. A mode other than these
		/// three leaves the title unchanged.
		/// </summary>
		private void SetTitle()
		{
			switch (m_binMode)
			{
				case BinMode.WM:
					this.Text = this.Text + " - " + m_ResourceMgr.GetString("LABEL_WM_BIN");
					break;
				case BinMode.TB:
					this.Text = this.Text + " - " + m_ResourceMgr.GetString("LABEL_TB_BIN");
					break;
				case BinMode.KC:
					this.Text = this.Text + " - " + m_ResourceMgr.GetString("LABEL_KC_BIN");
					break;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BinMgr.MainWindow));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem_File = new System.Windows.Forms.MenuItem();
            this.menuProperties = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.FileExit = new System.Windows.Forms.MenuItem();
            this.menuItem_Edit = new System.Windows.Forms.MenuItem();
            this.menuEdit_Cut = new System.Windows.Forms.MenuItem();
            this.menuEdit_Paste = new System.Windows.Forms.MenuItem();
            this.menuItem_View = new System.Windows.Forms.MenuItem();
            this.menuBinCapView = new System.Windows.Forms.MenuItem();
            this.menuBinListView = new System.Windows.Forms.MenuItem();
            this.menuView_Separator = new System.Windows.Forms.MenuItem();
            this.menuView_Refresh = new System.Windows.Forms.MenuItem();
            this.menuItem_Bins = new System.Windows.Forms.MenuItem();
            this.menuBins_CreateBin = new System.Windows.Forms.MenuItem();
            this.menuBins_DeleteBin = new System.Windows.Forms.MenuItem();
            this.menuSeparator = new System.Windows.Forms.MenuItem();
            this.menuBins_UpdateAllBinStatistics = new System.Windows.Forms.MenuItem();
            this.menuBins_Separator = new System.Windows.Forms.MenuItem();
            this.menuItemSettings = new System.Windows.Forms.MenuItem();
            this.menuItem_Help = new System.Windows.Forms.MenuItem();
            this.menuHelp_HelpTopics = new System.Windows.Forms.MenuItem();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.m_wndTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.statusBar_MainWindow = new System.Windows.Forms.StatusBar();
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_File,
            this.menuItem_Edit,
            this.menuItem_View,
            this.menuItem_Bins,
            this.menuItem_Help});
            this.mainMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainMenu.RightToLeft")));
            // 
            // menuItem_File
            // 
            this.menuItem_File.Enabled = ((bool)(resources.GetObject("menuItem_File.Enabled")));
            this.menuItem_File.Index = 0;
            this.menuItem_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuProperties,
            this.menuItem1,
            this.FileExit});
            this.menuItem_File.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_File.Shortcut")));
            this.menuItem_File.ShowShortcut = ((bool)(resources.GetObject("menuItem_File.ShowShortcut")));
            this.menuItem_File.Text = resources.GetString("menuItem_File.Text");
            this.menuItem_File.Visible = ((bool)(resources.GetObject("menuItem_File.Visible")));
            this.menuItem_File.Popup += new System.EventHandler(this.OnMenuFilePopUp);
            // 
            // menuProperties
            // 
            this.menuProperties.Enabled = ((bool)(resources.GetObject("menuProperties.Enabled")));
            this.menuProperties.Index = 0;
            this.menuProperties.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuProperties.Shortcut")));
            this.menuProperties.ShowShortcut = ((bool)(resources.GetObject("menuProperties.ShowShortcut")));
            this.menuProperties.Text = resources.GetString("menuProperties.Text");
            this.menuProperties.Visible = ((bool)(resources.GetObject("menuProperties.Visible")));
            this.menuProperties.Click += new System.EventHandler(this.OnPropertiesClick);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Index = 1;
            this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
            this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
            // 
            // FileExit
            // 
            this.FileExit.Enabled = ((bool)(resources.GetObject("FileExit.Enabled")));
            this.FileExit.Index = 2;
            this.FileExit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("FileExit.Shortcut")));
            this.FileExit.ShowShortcut = ((bool)(resources.GetObject("FileExit.ShowShortcut")));
            this.FileExit.Text = resources.GetString("FileExit.Text");
            this.FileExit.Visible = ((bool)(resources.GetObject("FileExit.Visible")));
            this.FileExit.Click += new System.EventHandler(this.OnExit);
            // 
            // menuItem_Edit
            // 
            this.menuItem_Edit.Enabled = ((bool)(resources.GetObject("menuItem_Edit.Enabled")));
            this.menuItem_Edit.Index = 1;
            this.menuItem_Edit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuEdit_Cut,
            this.menuEdit_Paste});
            this.menuItem_Edit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Edit.Shortcut")));
            this.menuItem_Edit.ShowShortcut = ((bool)(resources.GetObject("menuItem_Edit.ShowShortcut")));
            this.menuItem_Edit.Text = resources.GetString("menuItem_Edit.Text");
            this.menuItem_Edit.Visible = ((bool)(resources.GetObject("menuItem_Edit.Visible")));
            this.menuItem_Edit.Popup += new System.EventHandler(this.OnMenuEditPopUp);
            // 
            // menuEdit_Cut
            // 
            this.menuEdit_Cut.Enabled = ((bool)(resources.GetObject("menuEdit_Cut.Enabled")));
            this.menuEdit_Cut.Index = 0;
            this.menuEdit_Cut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuEdit_Cut.Shortcut")));
            this.menuEdit_Cut.ShowShortcut = ((bool)(resources.GetObject("menuEdit_Cut.ShowShortcut")));
            this.menuEdit_Cut.Text = resources.GetString("menuEdit_Cut.Text");
            this.menuEdit_Cut.Visible = ((bool)(resources.GetObject("menuEdit_Cut.Visible")));
            this.menuEdit_Cut.Click += new System.EventHandler(this.menuEdit_Cut_Click);
            // 
            // menuEdit_Paste
            // 
            this.menuEdit_Paste.Enabled = ((bool)(resources.GetObject("menuEdit_Paste.Enabled")));
            this.menuEdit_Paste.Index = 1;
            this.menuEdit_Paste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuEdit_Paste.Shortcut")));
            this.menuEdit_Paste.ShowShortcut = ((bool)(resources.GetObject("menuEdit_Paste.ShowShortcut")));
            this.menuEdit_Paste.Text = resources.GetString("menuEdit_Paste.Text");
            this.menuEdit_Paste.Visible = ((bool)(resources.GetObject("menuEdit_Paste.Visible")));
            this.menuEdit_Paste.Click += new System.EventHandler(this.menuEdit_Paste_Click);
            // 
            // menuItem_View
            // 
            this.menuItem_View.Enabled = ((bool)(resources.GetObject("menuItem_View.Enabled")));
            this.menuItem_View.Index = 2;
            this.menuItem_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuBinCapView,
            this.menuBinListView,
            this.menuView_Separator,
            this.menuView_Refresh});
            this.menuItem_View.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_View.Shortcut")));
            this.menuItem_View.ShowShortcut = ((bool)(resources.GetObject("menuItem_View.ShowShortcut")));
            this.menuItem_View.Text = resources.GetString("menuItem_View.Text");
            this.menuItem_View.Visible = ((bool)(resources.GetObject("menuItem_View.Visible")));
            this.menuItem_View.Popup += new System.EventHandler(this.OnMenuViewPopUp);
            // 
            // menuBinCapView
            // 
            this.menuBinCapView.Enabled = ((bool)(resources.GetObject("menuBinCapView.Enabled")));
            this.menuBinCapView.Index = 0;
            this.menuBinCapView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuBinCapView.Shortcut")));
            this.menuBinCapView.ShowShortcut = ((bool)(resources.GetObject("menuBinCapView.ShowShortcut")));
            this.menuBinCapView.Text = resources.GetString("menuBinCapView.Text");
            this.menuBinCapView.Visible = ((bool)(resources.GetObject("menuBinCapView.Visible")));
            this.menuBinCapView.Click += new System.EventHandler(this.menuBinCapView_Click);
            // 
            // menuBinListView
            // 
            this.menuBinListView.Enabled = ((bool)(resources.GetObject("menuBinListView.Enabled")));
            this.menuBinListView.Index = 1;
            this.menuBinListView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuBinListView.Shortcut")));
            this.menuBinListView.ShowShortcut = ((bool)(resources.GetObject("menuBinListView.ShowShortcut")));
            this.menuBinListView.Text = resources.GetString("menuBinListView.Text");
            this.menuBinListView.Visible = ((bool)(resources.GetObject("menuBinListView.Visible")));
            this.menuBinListView.Click += new System.EventHandler(this.menuBinListView_Click);
            // 
            // menuView_Separator
            // 
            this.menuView_Separator.Enabled = ((bool)(resources.GetObject("menuView_Separator.Enabled")));
            this.menuView_Separator.Index = 2;
            this.menuView_Separator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuView_Separator.Shortcut")));
            this.menuView_Separator.ShowShortcut = ((bool)(resources.GetObject("menuView_Separator.ShowShortcut")));
            this.menuView_Separator.Text = resources.GetString("menuView_Separator.Text");
            this.menuView_Separator.Visible = ((bool)(resources.GetObject("menuView_Separator.Visible")));
            // 
            // menuView_Refresh
            // 
            this.menuView_Refresh.Enabled = ((bool)(resources.GetObject("menuView_Refresh.Enabled")));
            this.menuView_Refresh.Index = 3;
            this.menuView_Refresh.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuView_Refresh.Shortcut")));
            this.menuView_Refresh.ShowShortcut = ((bool)(resources.GetObject("menuView_Refresh.ShowShortcut")));
            this.menuView_Refresh.Text = resources.GetString("menuView_Refresh.Text");
            this.menuView_Refresh.Visible = ((bool)(resources.GetObject("menuView_Refresh.Visible")));
            this.menuView_Refresh.Click += new System.EventHandler(this.OnMenuView_Refresh);
            // 
            // menuItem_Bins
            // 
            this.menuItem_Bins.Enabled = ((bool)(resources.GetObject("menuItem_Bins.Enabled")));
            this.menuItem_Bins.Index = 3;
            this.menuItem_Bins.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuBins_CreateBin,
            this.menuBins_DeleteBin,
            this.menuSeparator,
            this.menuBins_UpdateAllBinStatistics,
            this.menuBins_Separator,
            this.menuItemSettings});
            this.menuItem_Bins.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Bins.Shortcut")));
            this.menuItem_Bins.ShowShortcut = ((bool)(resources.GetObject("menuItem_Bins.ShowShortcut")));
            this.menuItem_Bins.Text = resources.GetString("menuItem_Bins.Text");
            this.menuItem_Bins.Visible = ((bool)(resources.GetObject("menuItem_Bins.Visible")));
            this.menuItem_Bins.Popup += new System.EventHandler(this.OnMenuBinsPopUp);
            // 
            // menuBins_CreateBin
            // 
            this.menuBins_CreateBin.Enabled = ((bool)(resources.GetObject("menuBins_CreateBin.Enabled")));
            this.menuBins_CreateBin.Index = 0;
            this.menuBins_CreateBin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuBins_CreateBin.Shortcut")));
            this.menuBins_CreateBin.ShowShortcut = ((bool)(resources.GetObject("menuBins_CreateBin.ShowShortcut")));
            this.menuBins_CreateBin.Text = resources.GetString("menuBins_CreateBin.Text");
            this.menuBins_CreateBin.Visible = ((bool)(resources.GetObject("menuBins_CreateBin.Visible")));
            this.menuBins_CreateBin.Click += new System.EventHandler(this.OnCreateBin);
            // 
            // menuBins_DeleteBin
            // 
            this.menuBins_DeleteBin.Enabled = ((bool)(resources.GetObject("menuBins_DeleteBin.Enabled")));
            this.menuBins_DeleteBin.Index = 1;
            this.menuBins_DeleteBin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuBins_DeleteBin.Shortcut")));
            this.menuBins_DeleteBin.ShowShortcut = ((bool)(resources.GetObject("menuBins_DeleteBin.ShowShortcut")));
            this.menuBins_DeleteBin.Text = resources.GetString("menuBins_DeleteBin.Text");
            this.menuBins_DeleteBin.Visible = ((bool)(resources.GetObject("menuBins_DeleteBin.Visible")));
            this.menuBins_DeleteBin.Click += new System.EventHandler(this.OnDeleteBin);
            // 
            // menuSeparator
            // 
            this.menuSeparator.Enabled = ((bool)(resources.GetObject("menuSeparator.Enabled")));
            this.menuSeparator.Index = 2;
            this.menuSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuSeparator.Shortcut")));
            this.menuSeparator.ShowShortcut = ((bool)(resources.GetObject("menuSeparator.ShowShortcut")));
            this.menuSeparator.Text = resources.GetString("menuSeparator.Text");
            this.menuSeparator.Visible = ((bool)(resources.GetObject("menuSeparator.Visible")));
            // 
            // menuBins_UpdateAllBinStatistics
            // 
            this.menuBins_UpdateAllBinStatistics.Enabled = ((bool)(resources.GetObject("menuBins_UpdateAllBinStatistics.Enabled")));
            this.menuBins_UpdateAllBinStatistics.Index = 3;
            this.menuBins_UpdateAllBinStatistics.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuBins_UpdateAllBinStatistics.Shortcut")));
            this.menuBins_UpdateAllBinStatistics.ShowShortcut = ((bool)(resources.GetObject("menuBins_UpdateAllBinStatistics.ShowShortcut")));
            this.menuBins_UpdateAllBinStatistics.Text = resources.GetString("menuBins_UpdateAllBinStatistics.Text");
            this.menuBins_UpdateAllBinStatistics.Visible = ((bool)(resources.GetObject("menuBins_UpdateAllBinStatistics.Visible")));
            this.menuBins_UpdateAllBinStatistics.Click += new System.EventHandler(this.menuBins_UpdateAllBinStatistics_Click);
            // 
            // menuBins_Separator
            // 
            this.menuBins_Separator.Enabled = ((bool)(resources.GetObject("menuBins_Separator.Enabled")));
            this.menuBins_Separator.Index = 4;
            this.menuBins_Separator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuBins_Separator.Shortcut")));
            this.menuBins_Separator.ShowShortcut = ((bool)(resources.GetObject("menuBins_Separator.ShowShortcut")));
            this.menuBins_Separator.Text = resources.GetString("menuBins_Separator.Text");
            this.menuBins_Separator.Visible = ((bool)(resources.GetObject("menuBins_Separator.Visible")));
            // 
            // menuItemSettings
            // 
            this.menuItemSettings.Enabled = ((bool)(resources.GetObject("menuItemSettings.Enabled")));
            this.menuItemSettings.Index = 5;
            this.menuItemSettings.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSettings.Shortcut")));
            this.menuItemSettings.ShowShortcut = ((bool)(resources.GetObject("menuItemSettings.ShowShortcut")));
            this.menuItemSettings.Text = resources.GetString("menuItemSettings.Text");
            this.menuItemSettings.Visible = ((bool)(resources.GetObject("menuItemSettings.Visible")));
            this.menuItemSettings.Click += new System.EventHandler(this.menuItemSettings_Click);
            // 
            // menuItem_Help
            // 
            this.menuItem_Help.Enabled = ((bool)(resources.GetObject("menuItem_Help.Enabled")));
            this.menuItem_Help.Index = 4;
            this.menuItem_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelp_HelpTopics});
            this.menuItem_Help.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Help.Shortcut")));
            this.menuItem_Help.ShowShortcut = ((bool)(resources.GetObject("menuItem_Help.ShowShortcut")));
            this.menuItem_Help.Text = resources.GetString("menuItem_Help.Text");
            this.menuItem_Help.Visible = ((bool)(resources.GetObject("menuItem_Help.Visible")));
            // 
            // menuHelp_HelpTopics
            // 
            this.menuHelp_HelpTopics.Enabled = ((bool)(resources.GetObject("menuHelp_HelpTopics.Enabled")));
            this.menuHelp_HelpTopics.Index = 0;
            this.menuHelp_HelpTopics.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuHelp_HelpTopics.Shortcut")));
            this.menuHelp_HelpTopics.ShowShortcut = ((bool)(resources.GetObject("menuHelp_HelpTopics.ShowShortcut")));
            this.menuHelp_HelpTopics.Text = resources.GetString("menuHelp_HelpTopics.Text");
            this.menuHelp_HelpTopics.Visible = ((bool)(resources.GetObject("menuHelp_HelpTopics.Visible")));
            this.menuHelp_HelpTopics.Click += new System.EventHandler(this.menuHelp_HelpTopics_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
            this.contextMenu.Popup += new System.EventHandler(this.OnPopUp_ContextMenu);
            // 
            // statusBar_MainWindow
            // 
            this.statusBar_MainWindow.AccessibleDescription = resources.GetString("statusBar_MainWindow.AccessibleDescription");
            this.statusBar_MainWindow.AccessibleName = resources.GetString("statusBar_MainWindow.AccessibleName");
            this.statusBar_MainWindow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("statusBar_MainWindow.Anchor")));
            this.statusBar_MainWindow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusBar_MainWindow.BackgroundImage")));
            this.statusBar_MainWindow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("statusBar_MainWindow.Dock")));
            this.statusBar_MainWindow.Enabled = ((bool)(resources.GetObject("statusBar_MainWindow.Enabled")));
            this.statusBar_MainWindow.Font = ((System.Drawing.Font)(resources.GetObject("statusBar_MainWindow.Font")));
            this.statusBar_MainWindow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("statusBar_MainWindow.ImeMode")));
            this.statusBar_MainWindow.Location = ((System.Drawing.Point)(resources.GetObject("statusBar_MainWindow.Location")));
            this.statusBar_MainWindow.Name = "statusBar_MainWindow";
            this.statusBar_MainWindow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("statusBar_MainWindow.RightToLeft")));
            this.statusBar_MainWindow.Size = ((System.Drawing.Size)(resources.GetObject("statusBar_MainWindow.Size")));
            this.statusBar_MainWindow.TabIndex = ((int)(resources.GetObject("statusBar_MainWindow.TabIndex")));
            this.statusBar_MainWindow.Text = resources.GetString("statusBar_MainWindow.Text");
            this.m_wndTooltip.SetToolTip(this.statusBar_MainWindow, resources.GetString("statusBar_MainWindow.ToolTip"));
            this.statusBar_MainWindow.Visible = ((bool)(resources.GetObject("statusBar_MainWindow.Visible")));
            // 
            // MainWindow
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "MainWindow";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.m_wndTooltip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Resize += new System.EventHandler(this.OnResize);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Closed += new System.EventHandler(this.OnClosed);

		}
		#endregion

		/// <summary>
		/// With unsaved threshold changes the user is asked first. Cancel, or closing the box,
		/// keeps the window open.
		/// </summary>
		private void OnExit(object sender, System.EventArgs e)
		{
			if (m_bModified)
			{
				DialogResult result = MessageBox.Show("Do you want to save threshold changes?", "Save Changes", MessageBoxButtons.YesNoCancel);
				if (result == DialogResult.Yes)
				{
					Close();
				}
				else if (result == DialogResult.No)
				{
					Close();
				}
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Finds the bin to delete from whichever view has focus. In the list view only a single
		/// selected item counts. The capacity view supplies its selected bin, and a focused tree
		/// supplies a bin node but never the server root. With no bin found, nothing happens.
		/// </summary>
		private void OnDeleteBin(object sender, System.EventArgs e)
		{
			string strError = "";

			try
			{
				DBBinData	binData = null;
				ERightPanelFocus nFocus = m_panelZone.IsFocus();

				if (nFocus == ERightPanelFocus.eListView)	//List view
				{
					if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
					{
						binData =  (DBBinData)m_panelZone.m_listViewBins.SelectedItems[0].Tag;
					}
				}
				else if (nFocus == ERightPanelFocus.eCapacityView)
				{
					binData = m_panelZone.GetSelectedBinData();

				}
				else
				{
					if (m_treeView.Focused)
					{
						if (m_treeView.SelectedNode == m_treeView.Nodes[0])	//Server root
						{
							return;
						}
						if (m_treeView.SelectedNode is BinTreeNode)
						{
							BinTreeNode binNode = (BinTreeNode) m_treeView.SelectedNode;
							if (binNode != null)
								binData = binNode.m_BinData;
						}
					}
				}
				if (binData == null)
					return;

				// The resource text is a format string, and the bin name fills its placeholder.
				string      msg = String.Format(m_ResourceMgr.GetString("MSG_DELETE_BIN"), binData.BinName);
				DialogResult result = m_ResourceMgr.DisplayMessageByString(this, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if (result == DialogResult.Yes)
				{
					string      strBinName = binData.BinName;
					DBBins      dbBins = new DBBins();

					// Maps the mode to an application type: WM gives WorkpaperManagement, KC gives
					// KnowledgeCoach, and every other mode gives TrialBalance.
					if (dbBins.DeleteBin((m_binMode == BinMode.WM)? ApplicationType.WorkpaperManagement: (m_binMode == BinMode.KC)? ApplicationType.KnowledgeCoach: ApplicationType.TrialBalance, binData.BinGUID, ref strError))
					{
						// The name is saved before the call because LoadData rebuilds every bin
						// object.
						m_BinActivityLogMgr.LogDeleteBin(strBinName, true, "");
						LoadData();
					}
					else
					{
						// Line breaks become two spaces so the log entry stays on one line. The
						// dialog text keeps the breaks.
						m_BinActivityLogMgr.LogDeleteBin(strBinName, false, strError.Replace("\r\n", "  "));
						strError = "Bin cannot be deleted.\r\nDescription:  " + strError;
						m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			catch (System.Exception exp)
			{
				GaldalinTrace.WriteException(exp);
				Trace.WriteLine(exp.Message);
			}
			// Skipped by the early returns above, because they leave from inside the try block.
			UpdateStatusText();
		}

		/// <summary>
		/// Resolves the target bin the same way OnDeleteBin does, then opens the properties dialog
		/// on it. On OK it saves the name and, if asked, makes it the primary bin.
		/// </summary>
		private void OnEditBin(Object sender, System.EventArgs e)
		{
			String      strError = "";

			try
			{
				DBBinData	binData = null;
				ERightPanelFocus nFocus = m_panelZone.IsFocus();

				if (nFocus == ERightPanelFocus.eListView)	//List view
				{
					if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
					{
						binData =  (DBBinData)m_panelZone.m_listViewBins.SelectedItems[0].Tag;
					}
				}
				else if (nFocus == ERightPanelFocus.eCapacityView)
				{
					binData = m_panelZone.GetSelectedBinData();

				}
				else
				{
					if (m_treeView.Focused)
					{
						if (m_treeView.SelectedNode == m_treeView.Nodes[0])	//Server root
						{
							return;
						}
						BinTreeNode binNode = (BinTreeNode) m_treeView.SelectedNode;
						if (binNode != null)
							binData = binNode.m_BinData;
					}
				}
				if (binData == null)
					return;

				BinPropertiesFrm dlg = new BinPropertiesFrm(binData);
				
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					DBBins      dbBins = new DBBins();
					// Only the name comes from the dialog. The maximum binders comes from the
					// global settings, and the full flag and last-changed date are passed back
					// unchanged from the loaded bin.
					bool        bRet = dbBins.EditBin(binData.BinGUID, dlg.edtBinName.Text, m_globalBinData.MaxBinders, false, binData.BinFull, binData.BinLastChangedDate, ref strError);
				
					// SetActiveBin is tried only after the edit succeeded. If it fails, an error
					// is shown, but bRet stays true, so the edit is still logged as a success and
					// the data is reloaded below.
					if ((bRet) && (dlg.checkBoxPrimaryBin.Checked))
					{
						if (!(dbBins.SetActiveBin(binData.BinGUID, ref strError)))
						{
							m_BinActivityLogMgr.LogModifyBin(dlg.edtBinName.Text, false, strError.Replace("\r\n", "  "));
							strError = "Bin cannot be made the primary bin.  Please try again.\r\nDescription:  " + strError;
							m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}

					if (bRet)
					{
						m_BinActivityLogMgr.LogModifyBin(dlg.edtBinName.Text, true, "");
						LoadData();
					}
					else
					{
						m_BinActivityLogMgr.LogModifyBin(dlg.edtBinName.Text, false, strError.Replace("\r\n", "  "));
						strError = "Bin cannot be updated.  Please try again.\r\nDescription:  " + strError;
						m_ResourceMgr.DisplayMessageByString(this, strError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			catch (System.Exception exp)
			{
				GaldalinTrace.WriteException(exp);
				Trace.WriteLine(exp.Message);
			}
		}

		/// <summary>
		/// Creates the bin under a fresh GUID only after the dialog returns OK. Cancel returns
		/// without touching the status bar.
		/// </summary>
		private void OnCreateBin(object sender, System.EventArgs e)
		{
			BinPropertiesFrm dlg = new BinPropertiesFrm();

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				try
				{					
					GuidConverter   guidConverter = new GuidConverter();
					// GuidConverter gives the standard hyphenated form, and it is upper-cased
					// before being sent to CreateBin.
					string          newGUID = guidConverter.ConvertToString(Guid.NewGuid()).ToUpper();
					string          error = "";
					DBBins          dbBins = new DBBins();
					bool            bRet = false;

					bRet = dbBins.CreateBin((m_binMode == BinMode.WM)? ApplicationType.WorkpaperManagement: (m_binMode == BinMode.KC)? ApplicationType.KnowledgeCoach: ApplicationType.TrialBalance, newGUID, dlg.edtBinName.Text, dlg.edtBinPath.Text, dlg.checkBoxPrimaryBin.Checked, ref error);
					if (bRet)
					{
						m_BinActivityLogMgr.LogCreateBin(dlg.edtBinName.Text, true, "");
						LoadData();
						this.Refresh();
					}
					else
					{
						m_BinActivityLogMgr.LogCreateBin(dlg.edtBinName.Text, false, error.Replace("\r\n", "  "));
						error = "Bin cannot be created.  Please try again.\r\nDescription:  " + error;
						m_ResourceMgr.DisplayMessageByString(this, error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				catch (System.Exception exp)
				{
					GaldalinTrace.WriteException(exp);
					Trace.WriteLine(exp.Message);

					// An exception is logged as a failed create as well, but no message box is
					// shown.
					m_BinActivityLogMgr.LogCreateBin(dlg.edtBinName.Text, false, exp.Message.Replace("\r\n", "  "));
				}
				UpdateStatusText();
			}
		}

		/// <summary>
		/// Runs for any selected node that has a parent, which excludes the server root, and passes
		/// that bin's data to the panel.
		/// </summary>
		private void OnBinderProperties(Object sender, System.EventArgs e)
		{
			TreeNode tn = m_treeView.SelectedNode;

			if ((tn != null) && (tn.Parent != null))
			{
				BinTreeNode btn = (BinTreeNode)tn; 
				m_panelZone.DisplayBinderProperties(btn.m_BinData);
			}
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			try
			{
				// Application.Run starts only when Login returns true. Otherwise the process ends
				// without showing the window.
				MainWindow frmMain = new MainWindow() ;
				if (frmMain.Login())
					Application.Run(frmMain);
			}
			catch (System.Exception exp)
			{
				GaldalinTrace.WriteException(exp);
				System.Windows.Forms.MessageBox.Show(exp.Message);
			}
		}

		/// <summary>
		/// Shows the capacity view for all bins. Its shared context menu is emptied, so
		/// right-clicking here offers nothing.
		/// </summary>
		private void ShowBinZoneView()
		{
			m_panelZone.HideAllViews();
			m_panelZone.ShowBinUsageView(m_arrBinData);

			if (contextMenu != null)
			{
				contextMenu.MenuItems.Clear();
			}
		}
		
		/// <summary>
		/// Shows the bin list and rebuilds the shared context menu with Delete, Paste, a separator
		/// and Properties.
		/// </summary>
		private void ShowBinListView()
		{
			m_panelZone.HideAllViews();
			m_panelZone.ShowBinListView(m_arrBinData, true);

			if (contextMenu.MenuItems != null)
			{
				contextMenu.MenuItems.Clear();
			}
			// The clones are separate MenuItem objects, so OnPopUp_ContextMenu matches them to the
			// main-menu items by Text.
			contextMenu.MenuItems.Add(menuBins_DeleteBin.CloneMenu());
			contextMenu.MenuItems.Add(menuEdit_Paste.CloneMenu());
			contextMenu.MenuItems.Add(menuSeparator.CloneMenu());
			contextMenu.MenuItems.Add(menuProperties.CloneMenu());
		}

		/// <summary>
		/// Shows the binders of the selected bin and offers Cut and Properties in the context menu.
		/// With no bin selected, the view is left as it is, but the menu is still rebuilt.
		/// </summary>
		private void ShowBinBinderView()
		{
			TreeNode tn = m_treeView.SelectedNode;

			if ((tn != null) && (tn.Parent != null))
			{
				BinTreeNode btn = (BinTreeNode)tn; 
				m_panelZone.HideAllViews();
				m_panelZone.ShowBinderView(true, btn.m_BinData);
			}

            if (contextMenu.MenuItems != null)
			{
				contextMenu.MenuItems.Clear();
			}
			contextMenu.MenuItems.Add(menuEdit_Cut.CloneMenu());
			contextMenu.MenuItems.Add(menuSeparator.CloneMenu());
			contextMenu.MenuItems.Add(menuProperties.CloneMenu());
		}

		private void AddThresholdChanged(object sender, System.EventArgs e)
		{
			m_bModified = true;
		}

		private void UpdateThresholdChanged(object sender, System.EventArgs e)
		{
			m_bModified = true;
		}

		private void SpillThresholdChanged(object sender, System.EventArgs e)
		{
			m_bModified = true;
		}

		/// <summary>
		/// Rebuilds everything from the database. It clears the root's children, reloads the global
		/// settings, SQL Server edition and maintenance schedule, and refills m_arrBinData. It adds
		/// one tree node per bin GUID not already present, loads binder types and statuses, and
		/// resets the view.
		/// </summary>
		public void LoadData()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Because the root's children are cleared first, ItemInTree below only filters
				// GUIDs that repeat within this load.
				m_treeView.Nodes[0].Nodes.Clear();

				DBBins      dbBins = new DBBins();

				if (m_globalBinData == null)
					m_globalBinData = new DBBinGlobalData();
				dbBins.GetGlobalSettings(ref m_globalBinData);

				BinDatabase db = new BinDatabase();
				db.GetSQLServerEdition(ref m_nSQLServerEdition);

				dbBins.GetBinMaintenanceJobSchedule(ref m_globalBinData);

				if (m_arrBinData == null)
					m_arrBinData = new ArrayList();

				// When no bins come back, the tree stays empty and the type lists, status lists
				// and panel view are not refreshed.
				if (dbBins.GetBins(ref m_arrBinData) > 0)
				{
					foreach(DBBinData bin in m_arrBinData)
					{
						if (!m_treeView.ItemInTree(bin.BinGUID))
						{
							DBBinData     newBin = GetBinEntry(bin);
							m_treeView.AddBin(newBin);
						}
					}

					DBBinderType dbType = new DBBinderType();
					if (m_arrBinderTypeData == null)
						m_arrBinderTypeData = new ArrayList();
					dbType.GetBinderType(ref m_arrBinderTypeData);

					DBBinderStatus dbStatus = new DBBinderStatus();
					if (m_arrBinderStatusData == null)
						m_arrBinderStatusData = new ArrayList();
					dbStatus.GetBinderStatus(ref m_arrBinderStatusData);

					ChangeBinView();
				}
			}
			catch (System.Exception exp)
			{
				GaldalinTrace.WriteException(exp);
				Trace.WriteLine(exp.Message);
			}
			finally
			{
				// Runs even after an exception, which is only traced, so the wait cursor never
				// sticks.
				this.Cursor = Cursors.Arrow;
			}
		}

		/// <summary>
		/// Copies each field of the loaded bin into a new object for the tree.
		/// </summary>
		private DBBinData GetBinEntry(DBBinData bin)
		{
			DBBinData		newBin = new DBBinData();

			newBin.BinGUID = bin.BinGUID;
			newBin.BinName = bin.BinName;
			newBin.BinDBName = bin.BinDBName;
			newBin.BinServerGUID = bin.BinServerGUID;
			newBin.BinPath = bin.BinPath;
			newBin.BinCreateDateTime = bin.BinCreateDateTime;
			newBin.BinLastChangedDate = bin.BinLastChangedDate;
			newBin.BinDBFlag = bin.BinDBFlag;
			newBin.BinMDBSize = bin.BinMDBSize;
			newBin.BinMaxBinders = bin.BinMaxBinders;
			newBin.BinOffline = bin.BinOffline;
			newBin.BinFull = bin.BinFull;
			newBin.AddThresholdPercent = bin.AddThresholdPercent;
			newBin.UpdateThresholdPercent = bin.UpdateThresholdPercent;
			newBin.SpillThresholdPercent = bin.SpillThresholdPercent;
			newBin.AddUsedSpace = bin.AddUsedSpace;
			newBin.UpdateUsedSpace = bin.UpdateUsedSpace;
			newBin.SpillUsedSpace = bin.SpillUsedSpace;
			newBin.BinBinderCount = bin.BinBinderCount;
			// Takes the tree's top-level node count at the time of the call, not the bin's
			// position in m_arrBinData.
			newBin.Index = m_treeView.Nodes.Count;
			// The binder list reference is shared with the loaded bin, not copied.
			newBin.m_arBinders = bin.m_arBinders;

			return newBin; 
		}

		/// <summary>
		/// Switches to the list view and greys out its own menu item. OnMenuViewPopUp recomputes
		/// both items the next time the View menu opens.
		/// </summary>
		private void menuBinListView_Click(object sender, System.EventArgs e)
		{
			m_bShowBinZoneView = false;
			m_bShowBinListView = true;

			menuBinListView.Enabled = false;
			menuBinCapView.Enabled = true;

			ChangeBinView();
		}

		private void menuBinCapView_Click(object sender, System.EventArgs e)
		{
			m_bShowBinZoneView = true;
			m_bShowBinListView = false;

			menuBinListView.Enabled = true;
			menuBinCapView.Enabled = false;

			ChangeBinView();
		}

		/// <summary>
		/// Shows whichever view the flags select, then selects the server root. The flag set around
		/// it stops OnAfterSelectBin from acting on that selection. With both flags false, no view
		/// is shown but the root is still selected.
		/// </summary>
		private void ChangeBinView()
		{
			m_bChangingBinView = true;
			if (m_bShowBinZoneView)
			{
				ShowBinZoneView();
			}
			else if (m_bShowBinListView)
			{
				ShowBinListView();
			}
			m_treeView.SelectedNode = m_treeView.Nodes[0];
			m_bChangingBinView = false;
		}

		/// <summary>
		/// The dialog result is ignored. The focused view is redrawn from m_globalBinData and
		/// m_arrBinData without reloading from the database.
		/// </summary>
		private void menuItemSettings_Click(object sender, System.EventArgs e)
		{
			GlobalSettingsFrm dlg = new GlobalSettingsFrm(m_globalBinData);
			dlg.ShowDialog();

			if (m_panelZone.IsFocus() == ERightPanelFocus.eCapacityView)	//Capacity view
			{
				ShowBinZoneView();
			}
			else if (m_panelZone.IsFocus() == ERightPanelFocus.eListView)	//List view
			{
				ShowBinListView();
			}
		}

		/// <summary>
		/// Shows the login dialog, then looks up the display name for m_strStaffGUID. Success also
		/// requires taking the server lock, so a lock failure after a valid login still returns
		/// false.
		/// </summary>
		public bool	Login()
		{
			Login	dlg=new Login();
			dlg.ShowInTaskbar = true;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				DBStaff	dbStaff=new DBStaff();
				string	strErrorMsg = "";
				// A lookup error is written to strErrorMsg and not checked, so login continues
				// without the name.
				dbStaff.GetStaffName(m_strStaffGUID, ref m_strStaffName, ref strErrorMsg);

				return LockCFRServer();
			}
			return false;
		}

		/// <summary>
		/// This overload also starts the activity log with the server name and login. When the
		/// login machine is the server itself (the names are compared without case), it returns
		/// true without taking the server lock. In that case m_galdalinCFRServerLock stays null.
		/// </summary>
		public bool	Login(string strFirmGUID, string strLoginMachineName, string	strTargetServer, string strLogin, bool bMOS)
		{
			Login	dlg=new Login(strFirmGUID, strLoginMachineName, strTargetServer, strLogin, bMOS);
			dlg.ShowInTaskbar = true;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// Only this overload starts the activity log. Main uses the parameterless
				// overload.
				m_BinActivityLogMgr.Initialize(m_strServerName, strLogin);

				DBStaff	dbStaff=new DBStaff();
				string	strErrorMsg = "";
				dbStaff.GetStaffName(m_strStaffGUID, ref m_strStaffName, ref strErrorMsg);
				// Compares the two names after upper-casing both. For example "srv01" and "SRV01"
				// are equal, so the lock is skipped.
				if (strLoginMachineName.ToUpper().CompareTo(m_strServerName.ToUpper()) == 0)
				{
					return true;
				}
				return LockCFRServer();
			}
			return false;
		}


		/// <summary>
		/// Sends Properties to the bin dialog when the list, the capacity view or the tree has
		/// focus. It shows binder properties when the binder view has focus.
		/// </summary>
		private void OnPropertiesClick(object sender, System.EventArgs e)
		{
			ERightPanelFocus nFocus = m_panelZone.IsFocus();

			if ((nFocus == ERightPanelFocus.eListView) || (nFocus == ERightPanelFocus.eCapacityView))
			{
				OnEditBin(sender, e);
			}
			else if (nFocus == ERightPanelFocus.eBinderView)	//Binder view has focus.
			{
				OnBinderProperties(sender, e);
			}
			else
			{
				if (m_treeView.Focused)
				{
					OnEditBin(sender, e);
				}
			}

		}
		
		/// <summary>
		/// Releases the server lock when the window closes. Failures are only traced, not shown.
		/// </summary>
		private void OnClosed(object sender, System.EventArgs e)
		{
			string	strErrorMsg = "";

			try
			{
				if (m_galdalinCFRServerLock != null)
				{
					m_galdalinCFRServerLock.UnlockCFRServer();
				}
			}
			catch (System.Runtime.InteropServices.COMException	comexp)
			{
				GaldalinTrace.WriteException(comexp);
				// A COM error with this code gets the localized message naming the server. Any
				// other code is reported with its code, source and text.
				if (comexp.ErrorCode == -2147220961)
					strErrorMsg = string.Format(m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"), m_strServerName);
				else
					strErrorMsg = string.Format("An unknown error occurred while unlocking the Office Server [{0}].\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}", m_strServerName, comexp.ErrorCode, comexp.Source, comexp.Message);
				Trace.WriteLine(strErrorMsg);
			}
			catch	(System.Exception	exp)
			{
				GaldalinTrace.WriteException(exp);
				strErrorMsg = string.Format("An unknown error occurred while unlocking the Office Server.\r\nSource:  {0}\r\nDescription:  {1}", exp.Source, exp.Message);
				Trace.WriteLine(strErrorMsg);
			}
		}

		/// <summary>
		/// Creates the COM lock object and asks it to lock the server for this staff member and
		/// machine. The last argument is 1 for CFR and 2 otherwise. A result of 1 means success and
		/// 0 means someone else holds the lock; any other value is an unknown error.
		/// </summary>
		private bool LockCFRServer()
		{
			long	lRetVal = 1;
			string	strErrorMsg = "";

			try
			{
				m_galdalinCFRServerLock	= (PFXPPROXYLib.IPFXLock)new	PFXPPROXYLib.CPFXLock();
				lRetVal = m_galdalinCFRServerLock.LockCFRServer(m_strStaffGUID, m_strServerName, "", SystemInformation.ComputerName, Convert.ToInt16((m_bCFR == true)?1:2)	);
				if (lRetVal == 0)	//Check already locked and show LockInfo
				{
					string	szStaffID = "";
					string	szMachine = "";
					string	szStaffName = "";
					// When lock info is returned (result 1), the holder is shown as "name,
					// machine". The name starts as the staff ID, so the ID remains if the name
					// lookup does not replace it. Otherwise the holder text stays empty.
					if (m_galdalinCFRServerLock.GetCFRServerLockInfo(out szStaffID, out szMachine) == 1)
					{
						DBStaff		dbStaff = new DBStaff();
						szStaffName = szStaffID;
						dbStaff.GetStaffName(szStaffID, ref szStaffName, ref strErrorMsg);
						szStaffName = string.Format("{0}, {1}", szStaffName, szMachine);
					}
					// The resource key depends on CFR mode. The server title and holder text fill
					// its placeholders.
					strErrorMsg = string.Format(m_ResourceMgr.GetString((m_bCFR == true)?"MSG_ADMIN_IN_USE":"MSG_LFR_IN_USE"), m_strOfficeServerTitle, szStaffName);
					m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				else if (lRetVal != 1)
				{
					strErrorMsg = string.Format("An unknown error occurred while locking the Office Server [{0}].\r\nCode:  {1}", m_strServerName, lRetVal);
					m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			catch (System.Runtime.InteropServices.COMException	comexp)
			{
				GaldalinTrace.WriteException(comexp);
				if (comexp.ErrorCode == -2147220961)
					strErrorMsg = string.Format(m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"), m_strServerName);
				else
					strErrorMsg = string.Format("An unknown error occurred while locking the Office Server [{0}].\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}", m_strServerName, comexp.ErrorCode, comexp.Source, comexp.Message);
				m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			catch	(System.Exception	exp)
			{
				GaldalinTrace.WriteException(exp);
				strErrorMsg = string.Format("An unknown error occurred while locking the Office Server [{0}].\r\nSource:  {1}\r\nDescription:  {2}", m_strServerName, exp.Source, exp.Message);
				m_ResourceMgr.DisplayMessageByString(this, strErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fills a context menu that a caller supplies. For a bin item it sets Delete, Paste and
		/// Properties on the main-menu items, then appends clones that carry those Enabled states.
		/// Otherwise it appends only Create Bin. Items are appended without clearing the menu
		/// first.
		/// </summary>
		public void	ConstructContextMenu(ref System.Windows.Forms.ContextMenu contextMenu_Local, bool bBinItem)
		{
			if(bBinItem) 
			{
				bool	bDeleteEnable = false;
				bool	nPropertiesEnable = false;
				bool	nEditPasteEnable = false;

				ERightPanelFocus	nFocus = m_panelZone.IsFocus();
				if (nFocus == ERightPanelFocus.eCapacityView)	//Capacity view
				{
					DBBinData	binData = m_panelZone.GetSelectedBinData();
					if (binData != null)
					{
						bDeleteEnable = true;
						nPropertiesEnable = true;
						// Paste needs a non-empty cut list, a known source bin, and a target bin
						// with a different GUID from the source.
						if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
						{
							if (binData.BinGUID != m_BinDataSource.BinGUID)
								nEditPasteEnable = true;
						}
					}
				}
				else
				{
					if (m_treeView.Focused)
					{
						if (m_treeView.SelectedNode != m_treeView.Nodes[0])	//Server root
						{
							bDeleteEnable = true;
							nPropertiesEnable = true;
							BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
							if (binNode != null)
							{
								if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
								{
									if (binNode.m_BinData.BinGUID != m_BinDataSource.BinGUID)
										nEditPasteEnable = true;
								}
							}
						}
					}
				}
				menuBins_DeleteBin.Enabled = bDeleteEnable;
				menuProperties.Enabled = nPropertiesEnable;
				menuEdit_Paste.Enabled = nEditPasteEnable;

				contextMenu_Local.MenuItems.Add(menuBins_DeleteBin.CloneMenu());
				contextMenu_Local.MenuItems.Add(menuEdit_Paste.CloneMenu());
				contextMenu_Local.MenuItems.Add(menuSeparator.CloneMenu());
				contextMenu_Local.MenuItems.Add(menuProperties.CloneMenu());
			}
			else
			{
				menuBins_CreateBin.Enabled = true;
				contextMenu_Local.MenuItems.Add(menuBins_CreateBin.CloneMenu());
			}
		}

		/// <summary>
		/// Forces a full reload, the same action the F5 shortcut set in the Load handler triggers.
		/// </summary>
		private void OnMenuView_Refresh(object sender, System.EventArgs e)
		{
			m_bUpdateBinSpaceUsage = true;
			LoadData();
		}

		/// <summary>
		/// Enables Properties only when something it can act on is selected. That means a bin node
		/// in the tree, exactly one bin in the list, a selected capacity bin, or exactly one
		/// binder.
		/// </summary>
		private void OnMenuFilePopUp(object sender, System.EventArgs e)
		{
		    bool nPropertiesEnable = false;

			if (m_treeView.Focused)
			{
				if (m_treeView.SelectedNode != m_treeView.Nodes[0])	//Server root
				{
					BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
					if (binNode != null)
					{
						nPropertiesEnable = true;
					}
				}
			}
			else
			{
				ERightPanelFocus	nFocus = m_panelZone.IsFocus();
				if (nFocus == ERightPanelFocus.eListView)	//List view
				{
					if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
					{
						nPropertiesEnable = true;
					}
				}
				else if (nFocus == ERightPanelFocus.eCapacityView)
				{
					DBBinData	binData = m_panelZone.GetSelectedBinData();
					if (binData != null)
						nPropertiesEnable = true;
				}
				else if (nFocus == ERightPanelFocus.eBinderView)
				{
					if (m_panelZone.m_listViewBinders.SelectedItems.Count == 1)
					{
						nPropertiesEnable = true;
					}
				}
			}
			menuProperties.Enabled = nPropertiesEnable;
		}

		/// <summary>
		/// Create Bin is enabled only when the tree has focus with the server root selected. Delete
		/// is enabled for a selected bin node, one selected list item or a selected capacity bin.
		/// </summary>
		private void OnMenuBinsPopUp(object sender, System.EventArgs e)
		{
			BinTreeNode binNode;

			if (m_treeView.Focused)
			{
				if (m_treeView.SelectedNode != m_treeView.Nodes[0])	//Server root
				{
					menuBins_CreateBin.Enabled = false;
					binNode = (BinTreeNode)m_treeView.SelectedNode;
					if (binNode != null)
						menuBins_DeleteBin.Enabled = true;
					else
						menuBins_DeleteBin.Enabled = false;
				}
				else
				{
					menuBins_CreateBin.Enabled = true;
					menuBins_DeleteBin.Enabled = false;
				}
			}
			else
			{
				menuBins_CreateBin.Enabled = false;

				ERightPanelFocus	nFocus = m_panelZone.IsFocus();
				if (nFocus == ERightPanelFocus.eListView)	//List view
				{
					if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
					{
						menuBins_DeleteBin.Enabled = true;
					}
					else
					{
						menuBins_DeleteBin.Enabled = false;
					}
				}
				else if (nFocus == ERightPanelFocus.eCapacityView)
				{
					DBBinData	binData = m_panelZone.GetSelectedBinData();
					if (binData != null)
					{
						menuBins_DeleteBin.Enabled = true;
					}
					else
					{
						menuBins_DeleteBin.Enabled = false;
					}
				}
				else
				{
					menuBins_DeleteBin.Enabled = false;
				}
			}
		}

		/// <summary>
		/// When database size is not limited, the capacity view item is always disabled. Otherwise
		/// the item for the view that already has focus is disabled.
		/// </summary>
		private void OnMenuViewPopUp(object sender, System.EventArgs e)
		{
			if (!m_globalBinData.DBSizeIsLimited)
			{
				menuBinCapView.Enabled = false;
				menuBinListView.Enabled = true;
				return;
			}
			if (m_panelZone.IsFocus() == ERightPanelFocus.eCapacityView)
			{
				menuBinCapView.Enabled = false;
				menuBinListView.Enabled = true;
			}	//Capacity view
			else
			{
				menuBinCapView.Enabled = true;
				menuBinListView.Enabled = false;
			}
		}

		/// <summary>
		/// Sets the Enabled state of the shared context menu's cloned items by matching their Text
		/// to the main-menu items. Items not present in the current menu are ignored. In the binder
		/// view, Cut needs at least one selected binder, while Delete and Properties need exactly
		/// one.
		/// </summary>
		private void OnPopUp_ContextMenu(object sender, System.EventArgs e)
		{
			bool	bDeleteEnable = false;
			bool	bEditCutEnable = false;
			bool	bEditPasteEnable = false;
			bool	bPropertiesEnable = false;

			if (m_treeView.Focused)
			{
				if (m_treeView.SelectedNode != m_treeView.Nodes[0])	//Server root
				{
					BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
					if (binNode != null)
					{
						bDeleteEnable = true;
						bPropertiesEnable = true;
						if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
						{
							if (binNode.m_BinData.BinGUID != m_BinDataSource.BinGUID)
								bEditPasteEnable = true;
						}
					}
				}
			}
			else
			{
				ERightPanelFocus	nFocus = m_panelZone.IsFocus();
				if (nFocus == ERightPanelFocus.eListView)	//List view
				{
					if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
					{
						bDeleteEnable = true;
						bPropertiesEnable = true;
						DBBinData	dbBin = (DBBinData)m_panelZone.m_listViewBins.SelectedItems[0].Tag;
						if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
						{
							if (dbBin.BinGUID != m_BinDataSource.BinGUID)
								bEditPasteEnable = true;
						}
					}
				}
				else if (nFocus == ERightPanelFocus.eCapacityView)
				{
					DBBinData	binData = m_panelZone.GetSelectedBinData();
					if (binData != null)
					{
						bDeleteEnable = true;
						bPropertiesEnable = true;
						if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
						{
							if (binData.BinGUID != m_BinDataSource.BinGUID)
								bEditPasteEnable = true;
						}
					}
				}
				else if (nFocus == ERightPanelFocus.eBinderView)
				{
					if (m_panelZone.m_listViewBinders.SelectedItems.Count > 0)
					{
						bEditCutEnable = true;
						if (m_panelZone.m_listViewBinders.SelectedItems.Count == 1)
						{
							bDeleteEnable = true;
							bPropertiesEnable = true;
						}
					}
				}
			}

			foreach (MenuItem mi in contextMenu.MenuItems)
			{
				if (mi.Text == menuBins_DeleteBin.Text)				//Delete 
				{
					mi.Enabled = bDeleteEnable;
				}
				else if (mi.Text == menuEdit_Cut.Text)				//Cut
				{
					mi.Enabled = bEditCutEnable;
				}
				else if (mi.Text == menuEdit_Paste.Text)			//Paste
				{
					mi.Enabled = bEditPasteEnable;
				}
				else if (mi.Text == menuProperties.Text)			//Properties
				{
					mi.Enabled = bPropertiesEnable;
				}
			}
		}

		/// <summary>
		/// Works only when the binder view has focus. It replaces any earlier cut with the selected
		/// binders and records the selected tree node's bin as the source.
		/// </summary>
		private void menuEdit_Cut_Click(object sender, System.EventArgs e)
		{
			ERightPanelFocus	nFocus = m_panelZone.IsFocus();
			if (nFocus == ERightPanelFocus.eBinderView)	//Binder view has focus.
			{
				if (m_alMoveBinder == null)
					m_alMoveBinder = new ArrayList();
				m_alMoveBinder.Clear();

				foreach (ListViewItem lvItem in m_panelZone.m_listViewBinders.SelectedItems)
				{
					BinderInfo	binder = (BinderInfo)lvItem.Tag;
					m_alMoveBinder.Add(binder);
				}
				// The binder view shows the binders of the selected tree node, so that node's bin
				// is the source.
				BinTreeNode tSrcNode	= (BinTreeNode) m_treeView.SelectedNode;
				m_BinDataSource = tSrcNode.m_BinData;

				//Brush the cut icon.
				RefreshBinderIcons();
			}
		}
		
		/// <summary>
		/// Moves the cut binders into the target bin. It finds the target like Delete does, then
		/// checks that the target differs from the source and that the cut list is not empty,
		/// confirms, and opens the move dialog.
		/// </summary>
		private void menuEdit_Paste_Click(object sender, System.EventArgs e)
		{
			DBBinData	dbBin = null;
			ERightPanelFocus	nFocus = m_panelZone.IsFocus();
			if (nFocus == ERightPanelFocus.eListView)	//List view
			{
				if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
				{
					dbBin = (DBBinData)m_panelZone.m_listViewBins.SelectedItems[0].Tag;
				}
			}
			else if (nFocus == ERightPanelFocus.eCapacityView)
			{
				dbBin = m_panelZone.GetSelectedBinData();
			}
			else
			{
				if (m_treeView.Focused)
				{
					if (m_treeView.SelectedNode != m_treeView.Nodes[0])	//Server root
					{
						BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
						if (binNode != null)
							dbBin = binNode.m_BinData;
					}
				}
			}
			if (dbBin == null)
				return;

			if ((m_BinDataSource == null) || (dbBin.BinGUID == m_BinDataSource.BinGUID))
				return;

			if ((m_alMoveBinder == null) || (m_alMoveBinder.Count < 1))
				return;

			string	strContent = string.Empty;
			if (m_binMode == BinMode.TB)
				strContent = "trial balances";
			else
				strContent = "binders";

			string	strMsg = String.Format(m_ResourceMgr.GetString("MSG_MOVE_BINDERS"), strContent);
			
			if (m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				if (m_globalBinData.DBSizeIsLimited)
				{
					// With limited size, a full target or one whose BinMDBSize has reached
					// AlertThreshold is refused. For example a size equal to the threshold is
					// already refused, because the test is >=.
					if ((dbBin.BinFull) || (dbBin.BinMDBSize >= m_globalBinData.AlertThreshold))
					{
						string	strMessage = string.Empty;
						if (m_binMode == BinMode.TB)
							strMessage = "trial balances";
						else
							strMessage = "binders";

						strMsg = String.Format(m_ResourceMgr.GetString("MSG_REDUCE_BINDERS_MOVED"), strMessage);
						m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				m_bPasteBinder = true;
				MoveBinderFrm	dlg = new	MoveBinderFrm(m_treeView, m_alMoveBinder, m_BinDataSource, dbBin);
				dlg.ShowDialog();
				
				//Reset the focus to the Source.
				BinTreeNode bn = null;
				// The dialog reports which bin to reselect: 1 for the source, 2 for the target.
				// Any other value leaves the selection alone.
				if (dlg.m_nSelectedNode == 1)
				{
					bn = m_treeView.FindBinNode(m_BinDataSource);
				}
				else if (dlg.m_nSelectedNode == 2)
				{
					bn = m_treeView.FindBinNode(dbBin);
				}
				if (bn != null)	//Could be deleted
				{
					m_treeView.SelectedNode = (TreeNode)bn;
				}
				m_treeView.Focus();

				// The cut state is cleared after the dialog closes, whatever its result, so a
				// second Paste needs a new Cut.
				m_bPasteBinder = false;
				m_alMoveBinder.Clear();
				m_BinDataSource = null;
			}
		}

		/// <summary>
		/// Enables Paste only from the tree or from one selected bin in the list, under the same
		/// cut-list and source rules as elsewhere. The capacity view never enables it here.
		/// </summary>
		private void OnMenuEditPopUp(object sender, System.EventArgs e)
		{
			bool nEditCutEnable = false;
			bool nEditPasteEnable = false;

			if (m_treeView.Focused)
			{
				if (m_treeView.SelectedNode != m_treeView.Nodes[0])	//Server root
				{
					BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
					if (binNode != null)
					{
						if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
						{
							if (binNode.m_BinData.BinGUID != m_BinDataSource.BinGUID)
								nEditPasteEnable = true;
						}
					}
				}
			}
			else
			{
				ERightPanelFocus	nFocus = m_panelZone.IsFocus();
				if (nFocus == ERightPanelFocus.eListView)	//List view
				{
					if (m_panelZone.m_listViewBins.SelectedItems.Count == 1)
					{
						DBBinData	dbBin = (DBBinData)m_panelZone.m_listViewBins.SelectedItems[0].Tag;
						if ((m_alMoveBinder != null) && (m_alMoveBinder.Count > 0) && (m_BinDataSource != null))
						{
							if (dbBin.BinGUID != m_BinDataSource.BinGUID)
								nEditPasteEnable = true;
						}
					}
				}
				else if (nFocus == ERightPanelFocus.eBinderView)	//Binder view has focus.
				{
					if (m_panelZone.m_listViewBinders.SelectedItems.Count > 0)
						nEditCutEnable = true;
				}
			}
			menuEdit_Cut.Enabled = nEditCutEnable;
			menuEdit_Paste.Enabled = nEditPasteEnable;
		}

		/// <summary>
		/// Recomputes every binder icon through GetIcon so the display follows changes to the cut
		/// list.
		/// </summary>
		public void RefreshBinderIcons()
		{
			foreach (ListViewItem lvItem in m_panelZone.m_listViewBinders.Items)
			{
				BinderInfo	binder = (BinderInfo)lvItem.Tag;
				lvItem.ImageIndex = m_panelZone.m_listViewBinders.GetIcon(binder);
			}
		}

		private void BinderListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateStatusText();
		}

		/// <summary>
		/// Builds the status text from focus. A bin node gives its binder count, the root or the
		/// capacity view gives the bin count, and the binder view gives the selected or total
		/// binders. For example, 3 selected binders give "3 Binder(s) selected".
		/// </summary>
		public void UpdateStatusText()
		{
			string	strStatusText = "";
			try
			{
				if (m_treeView.Focused)					//Treeview has focused.
				{
					if (m_treeView.SelectedNode is BinTreeNode)
					{
						BinTreeNode binNode = (BinTreeNode)m_treeView.SelectedNode;
						if (m_binMode == BinMode.TB)
						{
							strStatusText = string.Format("{0} TB(s)", binNode.m_BinData.m_arBinders.Count);
						}
						else
						{
							strStatusText = string.Format("{0} Binder(s)", binNode.m_BinData.m_arBinders.Count);
						}
					}
					else
					{
						strStatusText = string.Format("{0} Bin(s)", m_arrBinData.Count);
					}
				}
				else
				{
					ERightPanelFocus	nFocus = m_panelZone.IsFocus();
					if (nFocus == ERightPanelFocus.eBinderView)		//Listview has focused.
					{
						int	nSelectedCount = m_panelZone.m_listViewBinders.SelectedItems.Count;
						if (nSelectedCount > 0)
						{
							if (m_binMode == BinMode.TB)
							{
								strStatusText = string.Format("{0} TB(s) selected", nSelectedCount);
							}
							else
							{
								strStatusText = string.Format("{0} Binder(s) selected", nSelectedCount);
							}
						}
						else
						{
							if (m_binMode == BinMode.TB)
							{
								strStatusText = string.Format("{0} TB(s)", m_panelZone.m_listViewBinders.Items.Count);
							}
							else
							{
								strStatusText = string.Format("{0} Binder(s)", m_panelZone.m_listViewBinders.Items.Count);
							}
						}
					}
					else if (nFocus == ERightPanelFocus.eCapacityView)
					{
						strStatusText = string.Format("{0} Bin(s)", m_arrBinData.Count);
					}
				}
			}
			catch (System.Exception exp)
			{
				GaldalinTrace.WriteException(exp);
			}
			// Runs even after an exception. The text is then whatever was built before the
			// failure, and other focus states leave it empty.
			statusBar_MainWindow.Text = strStatusText;
		}

		/// <summary>
		/// After a warning and confirmation, runs the statistics dialog over all loaded bins and
		/// then reloads.
		/// </summary>
		private void menuBins_UpdateAllBinStatistics_Click(object sender, EventArgs e)
		{
			if (m_ResourceMgr.DisplayMessageByString(this, "Updating statistical information for all bin databases may take several minutes.\r\nUsers may experience degradation in performance accessing the databases while the process is running.\r\n\r\nAre you sure you want to continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				UpdateStatisticsFrm	dlg = new UpdateStatisticsFrm(m_arrBinData, true);
				dlg.ShowDialog();
				m_bUpdateBinSpaceUsage = true;
				LoadData();
			}
		}

		private void menuHelp_HelpTopics_Click(object sender, EventArgs e)
		{
			Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 0);
		}
	}
}

/*
 * Shows the binder-type master list in a DevExpress grid and lets the user add, edit, delete,
 * undelete and reorder types. Clicking OK writes all of those changes to the CentralAdmin database
 * in one transaction. InitializeData must run first: it loads the main table, the deleted-record
 * table and two period lookup tables, and fills a separate display table that holds preformatted
 * period text. Each edit changes the main table and the display table together. IDs of changed
 * saved types collect in m_arrModifiedRecords, and unsaved new types carry temporary IDs from
 * 30001 upward. When IsServerMOS returns false, the editing buttons and OK are disabled.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;

using DBAccessLib;
using CommonLib;
using Galdalin.CommonLibrary;

namespace MasterListsLib
{
	/// <summary>
	/// Implements IMessageFilter so that OnLoad can register the form with
	/// Application.AddMessageFilter. Most handlers use the tables filled by InitializeData, so that
	/// call has to come before the form is shown.
	/// </summary>
	internal class CMasterListsForm : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Called for each message on the UI thread once OnLoad has registered the filter. It
		/// returns false in every case, so no message is consumed and key handling stays with the
		/// controls.
		/// </summary>
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			Keys keyData = (Keys)((int)m.WParam & (int)Keys.KeyCode);
			const int WM_KEYDOWN = 0x0100;

			if (m.Msg == WM_KEYDOWN)
			{
			}

			return false;
		}

        /// <summary>
        /// Builds and wires the controls. The grid turns off sorting, grouping, filtering and
        /// column moving, so rows appear in table order. The move handlers depend on this when they
        /// use a grid row handle as a row index into the main table. Click, DoubleClick, KeyUp and
        /// FocusedRowChanged all refresh the button states. OK and Cancel carry DialogResult
        /// values, so the form closes after their Click handlers run. They are also the
        /// AcceptButton and CancelButton, so Enter and Esc trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager 
                resources 
                = 
                new System.ComponentModel.ComponentResourceManager(typeof(CMasterListsForm));

            this.BinderTypeGridCtrl = new DevExpress.XtraGrid.GridControl();
            this.BinderTypeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DCDCalcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RetentionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NewButton = new DevExpress.XtraEditors.SimpleButton();
            this.EditButton = new DevExpress.XtraEditors.SimpleButton();
            this.DeleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.UpButton = new DevExpress.XtraEditors.SimpleButton();
            this.DownButton = new DevExpress.XtraEditors.SimpleButton();
            this.OKButton = new DevExpress.XtraEditors.SimpleButton();
            this.CancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.HelpBtn = new DevExpress.XtraEditors.SimpleButton();
            this.ShowDeletedChkBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // BinderTypeGridCtrl
            // 
            resources.ApplyResources(this.BinderTypeGridCtrl, "BinderTypeGridCtrl");
            this.BinderTypeGridCtrl.EmbeddedNavigator.Name = "";
            this.BinderTypeGridCtrl.MainView = this.BinderTypeGridView;
            this.BinderTypeGridCtrl.Name = "BinderTypeGridCtrl";
            this.BinderTypeGridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.BinderTypeGridView});
            this.BinderTypeGridCtrl.DoubleClick += new System.EventHandler(this.OnSelectGrid);
            this.BinderTypeGridCtrl.Click += new System.EventHandler(this.OnSelectGrid);
            this.BinderTypeGridCtrl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // BinderTypeGridView
            // 
            this.BinderTypeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NameColumn,
            this.DCDCalcColumn,
            this.RetentionColumn});
            this.BinderTypeGridView.GridControl = this.BinderTypeGridCtrl;
            resources.ApplyResources(this.BinderTypeGridView, "BinderTypeGridView");
            this.BinderTypeGridView.Name = "BinderTypeGridView";
            this.BinderTypeGridView.OptionsCustomization.AllowFilter = false;
            this.BinderTypeGridView.OptionsCustomization.AllowGroup = false;
            this.BinderTypeGridView.OptionsCustomization.AllowSort = false;
            this.BinderTypeGridView.OptionsMenu.EnableColumnMenu = false;
            this.BinderTypeGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.BinderTypeGridView.OptionsView.ColumnAutoWidth = false;
            this.BinderTypeGridView.OptionsView.ShowGroupPanel = false;
            this.BinderTypeGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);
            this.BinderTypeGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.BindertypeGridView_RowCellStyle);
            // 
            // NameColumn
            // 
            resources.ApplyResources(this.NameColumn, "NameColumn");
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.OptionsColumn.AllowEdit = false;
            this.NameColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.NameColumn.OptionsColumn.AllowMove = false;
            this.NameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.NameColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.NameColumn.OptionsFilter.AllowFilter = false;
            // 
            // DCDCalcColumn
            // 
            resources.ApplyResources(this.DCDCalcColumn, "DCDCalcColumn");
            this.DCDCalcColumn.Name = "DCDCalcColumn";
            this.DCDCalcColumn.OptionsColumn.AllowEdit = false;
            this.DCDCalcColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.DCDCalcColumn.OptionsColumn.AllowMove = false;
            this.DCDCalcColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.DCDCalcColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.DCDCalcColumn.OptionsFilter.AllowFilter = false;
            // 
            // RetentionColumn
            // 
            resources.ApplyResources(this.RetentionColumn, "RetentionColumn");
            this.RetentionColumn.Name = "RetentionColumn";
            this.RetentionColumn.OptionsColumn.AllowEdit = false;
            this.RetentionColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.RetentionColumn.OptionsColumn.AllowMove = false;
            this.RetentionColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.RetentionColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.RetentionColumn.OptionsFilter.AllowFilter = false;
            // 
            // NewButton
            // 
            resources.ApplyResources(this.NewButton, "NewButton");
            this.NewButton.Name = "NewButton";
            this.NewButton.ShowToolTips = false;
            this.NewButton.Click += new System.EventHandler(this.OnNewBtn);
            // 
            // EditButton
            // 
            resources.ApplyResources(this.EditButton, "EditButton");
            this.EditButton.Name = "EditButton";
            this.EditButton.ShowToolTips = false;
            this.EditButton.Click += new System.EventHandler(this.OnEditBtn);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.DeleteButton.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DeleteButton.Appearance.Options.UseBackColor = true;
            this.DeleteButton.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.ShowToolTips = false;
            this.DeleteButton.Click += new System.EventHandler(this.OnDeleteBtn);
            // 
            // UpButton
            // 
            resources.ApplyResources(this.UpButton, "UpButton");
            this.UpButton.Image = ((System.Drawing.Image)(resources.GetObject("UpButton.Image")));
            this.UpButton.Name = "UpButton";
            this.UpButton.ShowToolTips = false;
            this.UpButton.Click += new System.EventHandler(this.OnMoveUp);
            // 
            // DownButton
            // 
            resources.ApplyResources(this.DownButton, "DownButton");
            this.DownButton.Image = ((System.Drawing.Image)(resources.GetObject("DownButton.Image")));
            this.DownButton.Name = "DownButton";
            this.DownButton.ShowToolTips = false;
            this.DownButton.Click += new System.EventHandler(this.OnMoveDown);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.ShowToolTips = false;
            this.OKButton.Click += new System.EventHandler(this.OnOK);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.ShowToolTips = false;
            this.CancelBtn.Click += new System.EventHandler(this.OnCancel);
            // 
            // HelpBtn
            // 
            resources.ApplyResources(this.HelpBtn, "HelpBtn");
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.ShowToolTips = false;
            this.HelpBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelp);
            this.HelpBtn.Click += new System.EventHandler(this.OnHelpBtn);
            // 
            // ShowDeletedChkBox
            // 
            resources.ApplyResources(this.ShowDeletedChkBox, "ShowDeletedChkBox");
            this.ShowDeletedChkBox.Name = "ShowDeletedChkBox";
            this.ShowDeletedChkBox.CheckedChanged += new System.EventHandler(this.OnShowDeletedCheckedChanged);
            // 
            // CMasterListsForm
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.CancelBtn;
            this.Controls.Add(this.ShowDeletedChkBox);
            this.Controls.Add(this.HelpBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.DownButton);
            this.Controls.Add(this.UpButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.NewButton);
            this.Controls.Add(this.BinderTypeGridCtrl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMasterListsForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridView)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion		
		#region Private Member Variables
		private DevExpress.XtraGrid.GridControl BinderTypeGridCtrl;
		private DevExpress.XtraGrid.Views.Grid.GridView BinderTypeGridView;
		private DevExpress.XtraEditors.SimpleButton NewButton;
		private DevExpress.XtraEditors.SimpleButton EditButton;
		private DevExpress.XtraEditors.SimpleButton DeleteButton;
		private DevExpress.XtraEditors.SimpleButton UpButton;
		private DevExpress.XtraEditors.SimpleButton DownButton;
		private DevExpress.XtraEditors.SimpleButton OKButton;
		private DevExpress.XtraEditors.SimpleButton CancelBtn;
		private DevExpress.XtraGrid.Columns.GridColumn NameColumn;
		private DevExpress.XtraGrid.Columns.GridColumn DCDCalcColumn;
		private DevExpress.XtraGrid.Columns.GridColumn RetentionColumn;
		private DevExpress.XtraEditors.SimpleButton HelpBtn;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox ShowDeletedChkBox;

		/// <summary>
		/// Data-access wrapper used for every database call; the constructor sets DisplayErrorMsg
		/// to true.
		/// </summary>
		private DBAccessMgr m_dbAccessMgr;
		/// <summary>
		/// Main table (Tables[0]) of binder types, loaded from the list procedure, plus rows added
		/// in this session. Its PrimaryKey is switched between BinderTypeid and description by
		/// different methods, so each method sets the key it needs before calling Rows.Find.
		/// </summary>
		private System.Data.DataSet m_dBdataSet;
		private System.Data.DataSet m_dBDeletedRecDataSet;	
		/// <summary>
		/// Display table bound to the grid. Each row holds the ID, the name, the DCDcalc and
		/// RetentionCalc text, the sequence and the short Deleted and Synced flags. It is kept in
		/// the same row order as the main table.
		/// </summary>
		private CGridDataSet m_gridDataSetTbl;
		/// <summary>
		/// Lookup table of DCD start-date types. It is keyed by PeriodStartDateTypeID when a type
		/// is added or edited, so the chosen entry's Description can be copied into the row.
		/// </summary>
		private System.Data.DataSet m_assemblyDataSet;
		/// <summary>
		/// Lookup table of retention start-date types, searched the same way as the DCD lookup.
		/// </summary>
		private System.Data.DataSet m_retentionDataSet;
		private string	m_strServerName;
		private string	m_dBName;
		/// <summary>
		/// Next temporary ID for an unsaved new type. The first new type gets 30001 and the second
		/// gets 30002; the counter is never reset while the form is open.
		/// </summary>
		private short m_nNewTmpTypeID;
		/// <summary>
		/// IDs of saved types (below 30001) whose data or sequence changed. Every add is guarded by
		/// Contains, so an ID appears once. SaveRecords sends an update for each listed ID.
		/// </summary>
		private ArrayList m_arrModifiedRecords;
		/// <summary>
		/// Result of IsServerMOS. When false, DisableCtrls4SOS leaves only Cancel and Help usable.
		/// </summary>
		private bool m_bMainOfficeServer;
		/// <summary>
		/// Sequence number given to the next new type: the database maximum plus one, raised by one
		/// after each new type.
		/// </summary>
		private short m_nMaxSequenceNum;
			
		/// <summary>
		/// IDs form three bands: below 10001 are basic types that cannot be deleted, 10001 up to
		/// 30000 are saved user types, and 30001 and above are new rows that SaveRecords inserts.
		/// </summary>
		private const short m_nNewTypeIDstart = 30001;			/* Starting ID for new user defined Binder types waiting for commit */
		private const short m_nUserDefinedIdStart = 10001;		/* Starting ID for user defined Binder types, IDs below this are basic types */
		protected const int m_gDescriptionFieldSize		= 64;
		#endregion

		#region Public Member Variables
		/// <summary>
		/// Created in InitializeData. OnLoad and every method that formats period text read strings
		/// through it, so InitializeData must run before the form loads.
		/// </summary>
		public GaldalinResManager m_stringResMgr = null;
		/// <summary>
		/// True only while the edit or new dialog is open modally from this form.
		/// </summary>
		public bool	m_bEditNewOpen;
		#endregion

		#region Public Methods
		/*********************************************************************
		 * PUBLIC: CMasterListsForm()
		 */
		public CMasterListsForm() 
		{
			// The thread culture is set before InitializeComponent so that ApplyResources picks up
			// the matching localized layout and text.
			GaldalinResManager.SetThreadCulture();
			using (FunctionTimer timer = new FunctionTimer())
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				m_dbAccessMgr = new DBAccessMgr();
				m_dBdataSet = new System.Data.DataSet();
				m_dBDeletedRecDataSet = new System.Data.DataSet();
				m_assemblyDataSet = new System.Data.DataSet();
				m_retentionDataSet = new System.Data.DataSet();
				m_gridDataSetTbl = new CGridDataSet();			/* For Grid use only, hold same data as BinderTypes */
				m_arrModifiedRecords = new ArrayList();
				// Every stored procedure in this form runs against this database name on
				// m_strServerName.
				m_dBName = "CentralAdmin";
				// Temporary IDs restart at 30001 for each new form instance.
				m_nNewTmpTypeID = m_nNewTypeIDstart;
				// Assumed true until InitializeData asks the server.
				m_bMainOfficeServer = true;
				m_nMaxSequenceNum = 0;

				m_dbAccessMgr.DisplayErrorMsg = true;
			}
		}


        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

		/*********************************************************************
		 * ENUM: MasterListsLib.CMasterListsForm.InitializeData()
		 */
		public bool InitializeData(string strServerName)
		{
			// Fills every table the form uses and returns false only when an exception escapes.
			// Failures reported by the database wrapper leave the affected table empty but still
			// return true.
			using (FunctionTimer timer = new FunctionTimer())
			{
				bool bRetVal = true;
				string strErrMsg = "";
				string	cmdText;
				System.Data.DataSet	dSetTmp;
				System.Data.SqlClient.SqlCommand sqlCmd = null;

				// String resource manager used by the formatting code below and by all handlers
				// that show messages.
				m_stringResMgr = new GaldalinResManager("MasterListsLib.StringTable", Assembly.GetExecutingAssembly());

				try
				{
					strServerName.Trim();

					// An empty server name falls back to the local machine name.
					if (strServerName.Length == 0)
					{
						m_strServerName = System.Environment.MachineName;
					}
					else
					{
						m_strServerName = strServerName;
					}

					dSetTmp = new System.Data.DataSet();
					// The main-office flag is fixed here once; the button-state logic reads it on
					// every refresh.
					m_bMainOfficeServer = m_dbAccessMgr.IsServerMOS(m_strServerName, m_dBName, m_strServerName, out strErrMsg);

					// SetMaxSequence connects with m_strServerName, so it has to run after the
					// name has been settled above.
					SetMaxSequence();
										
					// Call the stored procedure to fetch all the info from the database and
					// populate CDataSet dataset.
					//
					cmdText = "EXEC USP_LU_BinderType_MasterList_Sel";

					// Loads the main table. The grid is bound and filled only when the first
					// result table has at least one row.
					if(m_dbAccessMgr.ExecuteGenericSQL(m_strServerName, m_dBName, cmdText, ref m_dBdataSet, out strErrMsg))
					{
						if (m_dBdataSet.Tables.Count > 0 && m_dBdataSet.Tables[0].Rows.Count > 0)
						{
							BinderTypeGridCtrl.DataSource = m_gridDataSetTbl;

							object[] ItemsArray;
							ArrayList itemArray = new ArrayList();
							int idx;
							int numRows = m_dBdataSet.Tables[0].Rows.Count;
							
							string strRetVal = "";

							// The table of unreferenced types is passed to the display table
							// before any rows are added to it.
							cmdText = "USP_LU_BinderType_SelNotReferred";

							if (m_dbAccessMgr.ExecuteGenericSQL(m_strServerName, m_dBName, cmdText, ref dSetTmp, out strErrMsg) && dSetTmp.Tables.Count > 0)
							{
								m_gridDataSetTbl.SetUnReferenceditems(dSetTmp.Tables[0]);
							}

							// Turns each main-table row into a display row of seven values: ID,
							// name, DCD text, retention text, sequence, Deleted and Synced. The
							// list is cleared at the top of each pass.
							for (idx = 0; idx < numRows; idx++)
							{
								itemArray.Clear();
								ItemsArray = m_dBdataSet.Tables[0].Rows[idx].ItemArray;
								itemArray.Add(ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("BinderTypeid")]);
								itemArray.Add(ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("description")]);

								string fUnit;  // for abbreviation table description
								object dummy;
								// With a start-date type ID above zero, the text is the start
								// description plus the day count. For example, description X and 5
								// days gives "X + 5" followed by the STR_DAYS text, and 1 day uses
								// STR_DAY. With an ID of zero or less, only the description is
								// shown.
								if ((short)ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("DCDPeriodStartDateTypeID")] > 0)
								{
									dummy = ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("DCDPeriodDays")];
									fUnit = (short)dummy > 1 ? m_stringResMgr.GetString("STR_DAYS") : m_stringResMgr.GetString("STR_DAY");
									strRetVal = String.Format("{0} + {1} {2}", 
										ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("DCDPeriodStartDateTypeDescription")],
										ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("DCDPeriodDays")], fUnit);
								}
								else
								{
									strRetVal = String.Format("{0}", ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("DCDPeriodStartDateTypeDescription")]);
								}

								itemArray.Add(strRetVal);

							// Same rule for retention, in years: 3 years gives "description + 3"
							// and the STR_YEARS text, 1 year uses STR_YEAR, and a start type ID of
							// zero shows the description alone.
							if ((short)ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("RetentionPeriodStartDateTypeID")] > 0)
							{
								dummy = ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("RetentionPeriodYears")];
								fUnit = (short)dummy>1 ? m_stringResMgr.GetString("STR_YEARS") : m_stringResMgr.GetString("STR_YEAR");
								strRetVal = String.Format("{0} + {1} {2}", 
									ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("RetentionPeriodStartDateTypeDescription")],
									ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("RetentionPeriodYears")], fUnit);
							}
							else
							{
								strRetVal = String.Format("{0}", ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("RetentionPeriodStartDateTypeDescription")]);
							}

							itemArray.Add(strRetVal);
				
							// Sequence, Deleted and Synced are copied unchanged; the grid reads
							// Deleted and Synced as short values equal to 1 when set.
							itemArray.Add(ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("Sequence")]);
							itemArray.Add(ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("Deleted")]);
                            itemArray.Add(ItemsArray[m_dBdataSet.Tables[0].Columns.IndexOf("Synced")]);

							int numItems = itemArray.Count;
							int numCols = m_gridDataSetTbl.Columns.Count;
							// AddRow receives the values in the order they were added above.
							m_gridDataSetTbl.AddRow(itemArray);
						}

						// Must call ForceInitialize to update the view.
						BinderTypeGridCtrl.ForceInitialize();
					}

						if (m_dBdataSet.Tables.Count > 1)
						{
							int numRows1 = m_dBdataSet.Tables[1].Rows.Count;
						}

						if (m_dBdataSet.Tables.Count > 2)
						{
							int numRows2 = m_dBdataSet.Tables[2].Rows.Count;
						}

					}
					//
					// Populate deleted records dataset
					//
					sqlCmd = new SqlCommand();
					// Runs the same list procedure again with the filter option set to 1 to fill
					// the deleted-record table.
					sqlCmd.CommandType = CommandType.StoredProcedure;
					sqlCmd.CommandText = "USP_LU_BinderType_MasterList_Sel";
					sqlCmd.Parameters.Add("@i_FiltorOption", SqlDbType.Bit);
					sqlCmd.Parameters["@i_FiltorOption"].Direction = ParameterDirection.Input;
					sqlCmd.Parameters["@i_FiltorOption"].Value = 1;

					// On failure the message is shown and the deleted-record table gets no primary
					// key.
					if (!m_dbAccessMgr.ExecuteCommandSQL(m_strServerName, m_dBName, ref sqlCmd, ref m_dBDeletedRecDataSet, out strErrMsg))
					{
						ReportError(strErrMsg);
					}
					else
					{
						//
						// Set primary key 
						//
						System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[1];
						// Keying by BinderTypeid lets the delete, undelete and show-deleted paths
						// use Rows.Contains and Rows.Find with a type ID.
						PrimaryKeyColumns[0] = m_dBDeletedRecDataSet.Tables[0].Columns["BinderTypeid"];
						m_dBDeletedRecDataSet.Tables[0].PrimaryKey = PrimaryKeyColumns;
					}

					//get Combobox-item-source for AssemblyAssemblyStartPeriod
					cmdText = "USP_Admin_GetDCDPeriodStartDateTypes";
					// The two lookup fills come after the main load. Their tables are also exposed
					// through AssmeblyDataSet and RetentionDataSet.
					m_dbAccessMgr.ExecuteGenericSQL(m_strServerName, m_dBName, cmdText, ref m_assemblyDataSet, out strErrMsg);

					//get Combobox-item-source for start retention period
					cmdText = "USP_Admin_GetRetentionPeriodStartDateTypes";
					m_dbAccessMgr.ExecuteGenericSQL(m_strServerName, m_dBName, cmdText, ref m_retentionDataSet, out strErrMsg);
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err);
					bRetVal = false;
				}

				return (bRetVal);
			}
		}

		/*********************************************************************
		 * ENUM: MasterListsLib.CMasterListsForm.OnLoad()
		 */
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Registers PreFilterMessage for this form's lifetime on the UI thread.
			System.Windows.Forms.Application.AddMessageFilter(this);

			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Sets the Edit and Delete state for the row selected at load time. That
					// method ends with DisableCtrls4SOS, which turns everything off on a server
					// that is not the main office.
					this.EditDeleteButtonsStatus();

					// Adapt the controls enability to Satellite Office use
					this.DisableCtrls4SOS();

					// Need to extract all texts to the Resource File so the modal/modeless dlg boxes
					// could be translated to anoter language (Foreign version)
					this.Text					= m_stringResMgr.GetString("STR_BINDER_TYPES_CAPTION");
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err);
				}
			}
		}

		/*********************************************************************
		 * ENUM: MasterListsLib.CMasterListsForm.OnOK()
		 */
		private void OnOK(object sender, System.EventArgs e)
		{
			// Runs before the dialog closes with OK. It opens a connection, lets SaveRecords
			// commit or roll back its transaction, and closes the connection on both the normal
			// path and the exception path.
			using (FunctionTimer timer = new FunctionTimer())
			{
				string strErrMsg = "";
				System.Data.SqlClient.SqlConnection sqlCon = null;

				// Save changes to DB and close form.
				//
				try
				{
					sqlCon = new System.Data.SqlClient.SqlConnection();
					m_dbAccessMgr.ConnectToDB(m_strServerName, m_dBName, ref sqlCon, out strErrMsg);

					SaveRecords(ref sqlCon, out strErrMsg);

					sqlCon.Close();
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					sqlCon.Close();
				}
			}

		}

		/*********************************************************************
		 * ENUM: MasterListsLib.CMasterListsForm.OnCancel()
		 */
		private void OnCancel(object sender, System.EventArgs e)
		{
			
		}

		/*********************************************************************
		 * ENUM: MasterListsLib.CMasterListsForm.OnHelpBtn()
		 */
		private void OnHelpBtn(object sender, System.EventArgs e)
		{
			// Clicking the button gives it focus, so the sent F1 raises HelpRequested on the
			// button, which is handled by OnHelp.
			SendKeys.Send("{F1}");
		}

		/*********************************************************************
		 * ENUM: MasterListsLib.CMasterListsForm.OnHelp()
		 */
		private void OnHelp(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Help requests whose sender is a CBinderStatusForm are ignored here.
			if (sender is CBinderStatusForm)
			{
				return;
			}
			// Opens topic 265 from the admin help path.
			Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 265);
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnEditBtn()
		 */
		private void OnEditBtn(object sender, System.EventArgs e)
		{
			System.Data.DataRow oGridRow = null;
			System.Data.DataRow oRow = null;
			short	nTypeid = 0;
			ModifyState dialogState = ModifyState.eEdit;
			//
			// Try, to:
			//
			try
			{
				// The grid allows one selected row, so only selRows[0] is read.
				int[] selRows = BinderTypeGridView.GetSelectedRows();
				//
				// If a row is selected, open the Edit dialog
				//
				if (selRows != null)
				{
					oGridRow = BinderTypeGridView.GetDataRow(selRows[0]);

					Object oDeleted = oGridRow["Deleted"];
					// The display table stores Deleted as a short, where 1 marks a deleted type.
					if ((short)oDeleted == 1)
					{
						dialogState = ModifyState.eDeleted;
					}

					// Find matching Binder Type in the main dataset.
					System.Data.DataColumn[] binderTypePK = new System.Data.DataColumn[1];
					binderTypePK[0] = m_dBdataSet.Tables[0].Columns["BinderTypeid"];
					// The key is set back to BinderTypeid because IsNameUnique may have left the
					// main table keyed by description.
					m_dBdataSet.Tables[0].PrimaryKey = binderTypePK;

					Object oBtypeID = oGridRow["BinderTypeid"];
					// The basic-type check below overrides eDeleted. For example, a deleted type
					// with ID 5 opens as eBasicTypeEdit.
					nTypeid = (short)oBtypeID;
					
					// Do not enable editing of default Binder types!!
					if (nTypeid < m_nUserDefinedIdStart) 
						dialogState = ModifyState.eBasicTypeEdit;

					// Finds the main-table row the dialog will show. The grid row is kept
					// separately so UpdateType can rewrite its display text.
					oRow = m_dBdataSet.Tables[0].Rows.Find(oBtypeID);

					// Create and initialize a new dialog with this Binder Type
					EditNewBinderTypesForm editDlg = 
						new EditNewBinderTypesForm(dialogState, oRow, m_stringResMgr);
					
					//
					// Open editing dialog
					//
					m_bEditNewOpen = true;

					// On OK, UpdateType rewrites the main row first and the display row second,
					// and records the ID for a database update.
					if (editDlg.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK) 
					{
						// Update the dataset with the user defined changers
						// and update the dataGrid
						UpdateType(editDlg, oGridRow);

						// If this type was marked as deleted (in edit mode), the fact that user approved
						// it now, means that we need to add/update it in the grid and dataset, but should
						// also put it in the forward list.
						if (dialogState == ModifyState.eDeleted && editDlg.DialogState != ModifyState.eDeleted)
						{
							// A type that was deleted and is now kept is moved back into sequence
							// order among the live rows, and the whole grid is rebuilt. Its ID is
							// already in m_arrModifiedRecords, so saving undeletes and updates it.
							ReInsertBySequence(oBtypeID);
						}
					}
					m_bEditNewOpen = false;
				} 
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
				ReportError(err.Message);
			}
		}
		
		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnNewBtn()
		 */
		private void OnNewBtn(object sender, System.EventArgs e)
		{
			//
			// Create an empty new binder type dialog
			//
			EditNewBinderTypesForm editDlg = new EditNewBinderTypesForm(ModifyState.eNew, null,m_stringResMgr);
			//
			// Open for user input dialog
			//
			m_bEditNewOpen = true;
			// The form is passed as owner. Rows are added only through AddNewType, not in this
			// handler.
			editDlg.ShowDialog( this );
			m_bEditNewOpen = false;
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnDeleteBtn()
		 */
		private void OnDeleteBtn(object sender, System.EventArgs e)
		{
			// Removes the selected type from the grid and the main table after the user confirms.
			// A saved type is copied into the deleted-record table with its deleted flag set, so
			// SaveRecords sends a delete for it. An unsaved new type simply disappears.
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					int[] selRows = BinderTypeGridView.GetSelectedRows();

					if (selRows != null) 
					{
						String strMsg;

						// Get Binder type name and ask the user to confirm his/her decision.
						// In case the selected record has not been committed to DB - the user
						// can delete it without verification
						//
						System.Data.DataRow theRow = BinderTypeGridView.GetDataRow(selRows[0]);

						// Synced is a short flag where 1 means the type is synced. The two
						// confirmation messages differ by this flag, and both default to No.
						Object oSynced = theRow["Synced"];
						short  nSynced = (short)oSynced;
						bool bWasSynced = (nSynced == 1);

						if (bWasSynced)
						{
							strMsg = m_stringResMgr.GetString("STR_INF_DEL_SYNCED_TYPES");
							DialogResult dlgResult = MessageBox.Show(strMsg, this.Text, 
								MessageBoxButtons.YesNo, MessageBoxIcon.Information, 
								MessageBoxDefaultButton.Button2);
							if (dlgResult == DialogResult.No) 
							{
								return;		// I was mistaken!
							}
						}
						else
						{
							String strSrc = m_stringResMgr.GetString("STR_WRN_SURE_WANT_DEL");
							// The warning message is formatted with the type's description as its
							// first argument.
							strMsg = String.Format(strSrc,theRow["description"]);
							DialogResult dlgResult = MessageBox.Show(strMsg, this.Text,
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning, 
								MessageBoxDefaultButton.Button2);
							if (dlgResult == DialogResult.No) 
							{
								return;
							}
						}

						Object oTypeID = theRow["BinderTypeid"];
						short nTypeID = (short)oTypeID;


						// delete it from grid
						m_gridDataSetTbl.Rows.Remove(theRow);

						System.Data.DataColumn[] PrimaryKeyFrgtypesDataset = new System.Data.DataColumn[1];
						PrimaryKeyFrgtypesDataset[0] = m_dBdataSet.Tables[0].Columns["BinderTypeid"];
						// Key by ID so that Find can locate the main row regardless of the key set
						// by earlier calls.
						m_dBdataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;

						System.Data.DataRow oDataRow = m_dBdataSet.Tables[0].Rows.Find(oTypeID);
						if (oDataRow != null)
						{
							System.Data.DataRow theDelRow = null;
							// A type already in the deleted-record table reuses that row. This
							// happens when the type came from the database as deleted and was
							// undeleted in this session.
							if (m_dBDeletedRecDataSet.Tables[0].Rows.Contains(oTypeID))
							{
								theDelRow = m_dBDeletedRecDataSet.Tables[0].Rows.Find(oTypeID);
							}
							else
							{
								// Deleted items are being transferred to the deled items dataset EXCEPT the new ones
								// they can not be undeleted.
								if (nTypeID < m_nNewTypeIDstart)
								{
									// Only IDs below 30001 are copied. A new type with ID 30002,
									// for example, has never been saved, so it needs no delete
									// command and is not kept here.
									theDelRow = m_dBDeletedRecDataSet.Tables[0].NewRow();
									theDelRow.ItemArray = oDataRow.ItemArray;
									m_dBDeletedRecDataSet.Tables[0].Rows.Add(theDelRow);
								}
							}

							// delete the record from the main dataset
							m_dBdataSet.Tables[0].Rows.Remove(oDataRow);

							// If we had a copy in the deleted items dataset, mark it as deleted
							if (theDelRow != null)
							{
								// Setting the flag on the copy is what makes SaveRecords issue
								// USP_LU_BinderTypeDel for this ID.
								theDelRow["deleted"] = true;
							}
						}

						// Toggling the box off and on fires OnShowDeletedCheckedChanged twice. The
						// first pass removes all deleted rows from both tables, and the second
						// re-adds them from the deleted-record table, now including the type just
						// deleted.
						if (ShowDeletedChkBox.Checked)
						{
							ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
							ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
						}
						
						// The selection moved when the row was removed, so the button states are
						// recomputed.
						this.EditDeleteButtonsStatus();
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnMoveUp()
		 */
		private void OnMoveUp(object sender, System.EventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Nothing happens when the grid is empty or the first row is selected, so the
					// row above always exists below.
					if (BinderTypeGridView.IsEmpty || BinderTypeGridView.IsFirstRow)
					{
						return;
					}
					//
					// Excange the two rows (change rows order number).
					// 
					int[] selRows = BinderTypeGridView.GetSelectedRows();

					// Selected row index 0 is also rejected, matching the first-row guard.
					if (selRows != null && selRows[0] > 0) 
					{
						// Get the row above
						System.Data.DataRow theRow,theRowAbove;

						// Moves are refused when either row is marked deleted, so deleted rows
						// never change position.
						theRow = BinderTypeGridView.GetDataRow(selRows[0]);
						theRowAbove = BinderTypeGridView.GetDataRow(selRows[0] - 1);
						// Shouldn't move from and to deleted rows.
						if ((short)theRow["Deleted"] != 1 && (short)theRowAbove["Deleted"] != 1)
						{
							Object temp;

							// Set primary key to null - It's not good if more than one row will
							// have the same ID at any time.
							if (m_dBdataSet.Tables[0].PrimaryKey.Length != 0)
							{
								// The key is dropped before the swaps. Copying ItemArray from one
								// row into another briefly gives two rows the same BinderTypeid,
								// which a unique key would reject.
								System.Data.DataColumn[] NullKey = new System.Data.DataColumn[1];
								m_dBdataSet.Tables[0].PrimaryKey = NullKey;
							}
							//
							// Exchange in the grid
							//
							temp=theRow["sequence"];
							// The sequence values are swapped first and the whole ItemArrays
							// second, so sequence numbers stay with positions while the content
							// moves.
							theRow["sequence"] =theRowAbove["sequence"];
							theRowAbove["sequence"] =temp;
							
							// For example, with B (sequence 2) at index 1 and A (sequence 3) at
							// index 2, the sequence swap gives A 2 and B 3. The ItemArray swap
							// then puts A with sequence 2 at index 1 and B with sequence 3 at
							// index 2.
							System.Data.DataRow tempItem = m_gridDataSetTbl.NewRow();

							tempItem.ItemArray = theRowAbove.ItemArray;
							theRowAbove.ItemArray =theRow.ItemArray;
							theRow.ItemArray = tempItem.ItemArray;
							// Selection and focus follow the moved content to the row above.
							BinderTypeGridView.SelectRow(selRows[0] - 1);
							BinderTypeGridView.FocusedRowHandle = selRows[0] - 1;

							//
							// Exchange in the dataset 
							//
							System.Data.DataRow tempDeleted = m_dBdataSet.Tables[0].NewRow();
							// The main-table rows are addressed with the grid row index, which
							// relies on both tables holding the same rows in the same order.
							theRow = m_dBdataSet.Tables[0].Rows[selRows[0]];
							theRowAbove = m_dBdataSet.Tables[0].Rows[selRows[0] - 1];
							temp=theRow["sequence"];
							theRow["sequence"] =theRowAbove["sequence"];
							theRowAbove["sequence"] =temp;
							
							tempDeleted.ItemArray = theRowAbove.ItemArray;
							theRowAbove.ItemArray =theRow.ItemArray;
							theRow.ItemArray = tempDeleted.ItemArray;
					
							// Redraws the grid from the changed display table.
							BinderTypeGridCtrl.RefreshDataSource();
							
							// Both swapped types got new sequence numbers, so each saved ID is
							// listed for an update. New IDs of 30001 and above are skipped because
							// they are inserted with their current sequence anyway.
							if ((short)theRow["BinderTypeId"] < m_nNewTypeIDstart && !m_arrModifiedRecords.Contains(theRow["BinderTypeId"]))
							{
								m_arrModifiedRecords.Add(theRow["BinderTypeid"]);
							}
							
							if ((short)theRowAbove["BinderTypeId"] < m_nNewTypeIDstart && !m_arrModifiedRecords.Contains(theRowAbove["BinderTypeId"]))
							{
								m_arrModifiedRecords.Add(theRowAbove["BinderTypeid"]);
							}
						} // Shouldn't move from and to deleted rows.
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnMoveDown()
		 */
		private void OnMoveDown(object sender, System.EventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// The last-row guard ensures a row below exists for the swap.
					if (BinderTypeGridView.IsEmpty || BinderTypeGridView.IsLastRow)
					{
						return;
					}
					//
					// Excange the two rows (change rows order number).
					// 
					int[] selRows = BinderTypeGridView.GetSelectedRows();

					// Same swap as in OnMoveUp but with the row below. Selection and focus move
					// down by one, and both saved IDs are recorded for an update.
					if (selRows != null && selRows[0] >= 0) 
					{
						// Get the row below
						System.Data.DataRow theRow,theRowBelow;

						theRow = BinderTypeGridView.GetDataRow(selRows[0]);
						theRowBelow = BinderTypeGridView.GetDataRow(selRows[0] + 1);
						// Shouldn't move from and to deleted rows.
						if ((short)theRow["Deleted"] != 1 && (short)theRowBelow["Deleted"] != 1)
						{
							Object temp;

							// Set primary key to null - It's not good if more than one row will
							// have the same ID at any time.
							if (m_dBdataSet.Tables[0].PrimaryKey.Length != 0)
							{
								System.Data.DataColumn[] NullKey = new System.Data.DataColumn[1];
								// The key is dropped for the same reason as in OnMoveUp: the
								// ItemArray copies briefly duplicate an ID.
								m_dBdataSet.Tables[0].PrimaryKey = NullKey;
							}
							//
							// Exchange in the grid
							//
							temp=theRow["sequence"];
							theRow["sequence"] =theRowBelow["sequence"];
							theRowBelow["sequence"] =temp;
						
							System.Data.DataRow tempItem = m_gridDataSetTbl.NewRow();

							tempItem.ItemArray = theRowBelow.ItemArray;
							theRowBelow.ItemArray =theRow.ItemArray;
							theRow.ItemArray = tempItem.ItemArray;
							BinderTypeGridView.SelectRow(selRows[0] + 1);
							BinderTypeGridView.FocusedRowHandle = selRows[0] + 1;

							//
							// Exchange in the dataset 
							//
							System.Data.DataRow tempDeleted = m_dBdataSet.Tables[0].NewRow();
							// The same index alignment between the grid and the main table is
							// assumed as in OnMoveUp.
							theRow = m_dBdataSet.Tables[0].Rows[selRows[0]];
							theRowBelow = m_dBdataSet.Tables[0].Rows[selRows[0] + 1];
							temp=theRow["sequence"];
							theRow["sequence"] =theRowBelow["sequence"];
							theRowBelow["sequence"] =temp;
							
							tempDeleted.ItemArray = theRowBelow.ItemArray;
							theRowBelow.ItemArray =theRow.ItemArray;
							theRow.ItemArray = tempDeleted.ItemArray;
					
							BinderTypeGridCtrl.RefreshDataSource();

							if ((short)theRow["BinderTypeId"] < m_nNewTypeIDstart && !m_arrModifiedRecords.Contains(theRow["BinderTypeId"]))
							{
								m_arrModifiedRecords.Add(theRow["BinderTypeid"]);
							}
							
							if ((short)theRowBelow["BinderTypeId"] < m_nNewTypeIDstart && !m_arrModifiedRecords.Contains(theRowBelow["BinderTypeId"]))
							{
								m_arrModifiedRecords.Add(theRowBelow["BinderTypeid"]);
							}
						} // Shouldn't move from and to deleted rows.
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnShowDeletedCheckedChanged()
		 */
		private void OnShowDeletedCheckedChanged(object sender, System.EventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					object oIsDeleted = null;
					object oIsSynced = null;
					object oTypeID = null;

					// Checked adds the deleted types to both tables. Unchecked removes every row
					// marked deleted from both tables.
					if (((CheckBox)sender).Checked)
					{
						// Need to check that each of the deleted items don't already appear in
						// the displayed window. This can happen if a type was un-deleted
						if (m_dBDeletedRecDataSet.Tables.Count > 0)
						{
							System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[1];
							PrimaryKeyColumns[0] = m_dBDeletedRecDataSet.Tables[0].Columns["BinderTypeid"];
							// The key makes Rows.Contains and Rows.Find by ID work on the
							// deleted-record table.
							m_dBDeletedRecDataSet.Tables[0].PrimaryKey = PrimaryKeyColumns;
						}

						foreach (DataRow oRow in m_dBDeletedRecDataSet.Tables[0].Rows)
						{
							oIsDeleted = oRow["deleted"];
							oIsSynced  = oRow["Synced"];
							oTypeID = oRow["BinderTypeid"];
							bool bSynced = ((int)oIsSynced == 1);

							// A row is shown only when its deleted flag is true and
							// CanShowInHideList accepts its ID. A type undeleted in this session
							// has its flag cleared, so it is not added twice.
							if ((bool)oIsDeleted && m_gridDataSetTbl.CanShowInHideList((short)oTypeID))
							{
								// add the deleted record to the view
								AddRecToGrid(oRow);
								// and also to the dataset
								System.Data.DataRow dRow = m_dBdataSet.Tables[0].NewRow();
								dRow.ItemArray = oRow.ItemArray;
								m_dBdataSet.Tables[0].Rows.Add(dRow);
							}
						}
					}
					else
					{

						if (m_dBDeletedRecDataSet.Tables[0].Rows.Count > 0)
						{
							// Rows are removed from the end backward so that removing a row does
							// not shift the indexes still to be visited.
							for (int i = m_gridDataSetTbl.Rows.Count - 1; i >=0; i--)
							{
								if ((short)m_gridDataSetTbl.Rows[i]["Deleted"] == 1)
								{
									m_gridDataSetTbl.Rows.Remove(m_gridDataSetTbl.Rows[i]);
								}
							}

							// The main table stores Deleted as a bool, unlike the short flag in
							// the display table.
							for (int j = m_dBdataSet.Tables[0].Rows.Count - 1; j >= 0; j--)
							{
								if ((bool)m_dBdataSet.Tables[0].Rows[j]["Deleted"])
								{
									m_dBdataSet.Tables[0].Rows.Remove(m_dBdataSet.Tables[0].Rows[j]);
								}
							}
						}
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnFocusedRowChanged()
		 */
		private void OnFocusedRowChanged(object sender, System.EventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				// Each focus change recomputes which buttons are usable for the new row.
				this.EditDeleteButtonsStatus();
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnSelectGrid()
		 */
		private void OnSelectGrid(object sender, System.EventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				// Clicks and double-clicks on the grid refresh the button states the same way.
				this.EditDeleteButtonsStatus();
			}
		}
		
		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.BindertypeGridView_RowCellStyle()
		 */
		private void BindertypeGridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Draws every cell of a deleted row with a red background; the flag is the
					// display table's short Deleted value of 1.
					System.Data.DataRow temRow = BinderTypeGridView.GetDataRow(e.RowHandle);

					Object oDeleted = temRow["Deleted"];
					bool bDeleted = ((short)oDeleted == 1);
					if (bDeleted)
					{
						e.Appearance.BackColor = System.Drawing.Color.Red;
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}
		
		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnKeyUp()
		 */
		private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				// Key releases in the grid refresh the button states, covering arrow-key
				// navigation.
				this.EditDeleteButtonsStatus();
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.OnKeyDown()
		 */
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Alt+F7 binds the grid to the display table again, and Alt+F8 binds it to a new,
			// empty CGridDataSet.
			if ( e.Modifiers == Keys.Alt && e.KeyCode == Keys.F7 ) 
			{
				BinderTypeGridCtrl.DataSource = m_gridDataSetTbl;
				BinderTypeGridCtrl.RefreshDataSource();
			}
			if ( e.Modifiers == Keys.Alt && e.KeyCode == Keys.F8 ) 
			{
				CGridDataSet	gridDataSet = new CGridDataSet();
				BinderTypeGridCtrl.DataSource = gridDataSet;
				BinderTypeGridCtrl.RefreshDataSource();
			}
		}
		#endregion

		#region Public Properties
		/*********************************************************************
		 * PUBLIC: ServerName accessor member
		 */
		public string ServerName
		{
			get
			{
				return m_strServerName;
			}
			set
			{
				m_strServerName = value;
			}
		}

		/*********************************************************************
		 * PUBLIC: Assmebly Period DataSet accessor member
		 */
		public System.Data.DataSet AssmeblyDataSet
		{
			get
			{
				// Lookup of DCD start-date types filled in InitializeData; it is empty before that
				// call.
				return m_assemblyDataSet;
			}
		}

		/*********************************************************************
		 * PUBLIC: Retention Period DataSet accessor member
		 */
		public System.Data.DataSet RetentionDataSet
		{
			get
			{
				// Lookup of retention start-date types filled in InitializeData.
				return m_retentionDataSet;
			}
		}

		/*********************************************************************
		 * PUBLIC: Is Main Office Server accessor member
		 */
		public bool IsMainOfficeServer
		{
			get
			{
				// Value obtained from IsServerMOS in InitializeData; it reads true before that
				// call.
				return (m_bMainOfficeServer);
			}
		}
		#endregion

		#region Static Public Methods
		/*********************************************************************
		 * STATIC PUBLIC: MasterListsLib.CMasterListsForm.ReportError()
		 */
		public static void ReportError(string strMsg)
		{
			// This method is static and builds its own resource manager, so static code such as
			// CommitToDB can use it. The caption comes from the form's caption string.
			GaldalinResManager stringResMgr = new GaldalinResManager("MasterListsLib.StringTable", Assembly.GetExecutingAssembly());
			string sMsgBoxCaption   = stringResMgr.GetString("STR_BINDER_TYPES_CAPTION");

			MessageBox.Show(strMsg, sMsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/*********************************************************************
		 * STATIC PUBLIC: MasterListsLib.CMasterListsForm.ReportError()
		 */
		public static void ReportError(Exception err)
		{
			GaldalinResManager stringResMgr = new GaldalinResManager("MasterListsLib.StringTable", Assembly.GetExecutingAssembly());
			string sMsgBoxCaption   = stringResMgr.GetString("STR_BINDER_TYPES_CAPTION");
			// The message shows the exception's message, its source and the method that threw it,
			// on three lines.
			string sMsg = String.Format("Error: {0}\nSource: {1}\nMethod: {2}", err.Message, err.Source, err.TargetSite);
			MessageBox.Show(sMsg, sMsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		#region Protected/Private Methods
		/*********************************************************************
		 * PRIVATE: MasterListsLib.CMasterListsForm.SetMaxSequence()
		 */
		private void SetMaxSequence()
		{
			// Calls USP_Admin_BinderTypeMaxSequence on its own connection and stores the returned
			// maximum plus one.
			using (FunctionTimer timer = new FunctionTimer())
		{
				string strErrMsg = "";
			System.Data.SqlClient.SqlConnection sqlCon = null;
		   	System.Data.SqlClient.SqlCommand sqlCmd = null;

			try
			{
				sqlCon = new System.Data.SqlClient.SqlConnection();
				m_dbAccessMgr.ConnectToDB(m_strServerName, m_dBName, ref sqlCon, out strErrMsg);

				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection  = sqlCon;
				sqlCmd.CommandType = CommandType.StoredProcedure;
				sqlCmd.CommandText = "USP_Admin_BinderTypeMaxSequence";
				// The procedure returns the maximum through this SmallInt output parameter.
				SqlParameter param = sqlCmd.Parameters.Add("@o_MaxSequenceNo", SqlDbType.SmallInt);
				param.Direction = ParameterDirection.Output;

				int recAffected = sqlCmd.ExecuteNonQuery();

				// For example, a returned maximum of 12 stores 13. The first new type then gets
				// sequence 13 and the next gets 14.
				m_nMaxSequenceNum = (short)sqlCmd.Parameters["@o_MaxSequenceNo"].Value;
				m_nMaxSequenceNum++;
				sqlCon.Close();
			}

			catch (Exception err)
			{
					GaldalinTrace.WriteException(err);
				ReportError(err.Message);
				sqlCon.Close();
			}
		}
		}

		/*********************************************************************
		 * PRIVATE: MasterListsLib.CMasterListsForm.CheckAndHandleUndeleted()
		 */
		private void CheckAndHandleUndeleted(System.Data.SqlClient.SqlConnection sqlCon, System.Data.SqlClient.SqlTransaction sqlTran, System.Data.DataRow oRow, out string strErrMsg)
		{
			// Runs USP_Admin_BinderTypeUndelete inside the save transaction when the row's ID
			// exists in the deleted-record table, whatever that row's deleted flag is. The lookup
			// needs the table to be keyed by BinderTypeid.
			using (FunctionTimer timer = new FunctionTimer())
			{
				strErrMsg = "";

				try
				{
					// Find the row in the deleted records data set
					if (m_dBDeletedRecDataSet.Tables.Count > 0 && m_dBDeletedRecDataSet.Tables[0].Rows.Contains(oRow["BinderTypeid"]))
					{
						System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand();

						sqlCmd.Connection = sqlCon;
						sqlCmd.Transaction = sqlTran;
						sqlCmd.CommandType = CommandType.StoredProcedure;
						sqlCmd.CommandText = "USP_Admin_BinderTypeUndelete";

						sqlCmd.Parameters.Add("@i_BinderTypeID", SqlDbType.SmallInt);
						sqlCmd.Parameters["@i_BinderTypeID"].Direction = ParameterDirection.Input;
						sqlCmd.Parameters["@i_BinderTypeID"].Value = oRow["BinderTypeid"];

						int recAffected = sqlCmd.ExecuteNonQuery();
					}
				}

				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					// A non-empty message tells SaveRecords that the undelete failed, so the whole
					// save is rolled back.
					strErrMsg = err.Message;
				}
			}
		}

		/*********************************************************************
		 * PUBLIC: MasterListsLib.CMasterListsForm.AddNewType()
		 */
		public void AddNewType(EditNewBinderTypesForm addForm)
		{
			// Adds a type from the new-type dialog: first to the main table, then to the grid. If
			// deleted types are on show, it toggles the box to rebuild them.
			using (FunctionTimer timer = new FunctionTimer())
			{
				System.Data.DataRow row = m_dBdataSet.Tables[0].NewRow();

				// The main row is filled first because AddRecToGrid reads every value from it,
				// including the temporary ID and sequence.
				AddRecToDataset(ref addForm, ref row);
				AddRecToGrid(row);
				if(ShowDeletedChkBox.Checked)
				{
					ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
					ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
				}
			}
		}
	
		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.AddRecToDataset()
		 */
		protected void AddRecToDataset(ref EditNewBinderTypesForm addForm, ref System.Data.DataRow oRow)
		{
			// Fills a detached main-table row from the dialog and appends it. If any step throws,
			// the error is shown and the row is not added.
			using (FunctionTimer timer = new FunctionTimer())
			{
				object oRefering;
				object nColVal = 0;

				try
				{
					// Keying both lookups by PeriodStartDateTypeID lets the chosen IDs be turned
					// into their Description text below.
					System.Data.DataColumn[] PrimaryKeyFrgtypesDataset = new System.Data.DataColumn[1];
					PrimaryKeyFrgtypesDataset[0] = m_assemblyDataSet.Tables[0].Columns["PeriodStartDateTypeID"];
					m_assemblyDataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;
					PrimaryKeyFrgtypesDataset[0] = m_retentionDataSet.Tables[0].Columns["PeriodStartDateTypeID"];
					m_retentionDataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;

					// Post-increment: the first new type takes 30001 and the counter moves on to
					// 30002.
					oRow["BinderTypeid"] = m_nNewTmpTypeID++;
					oRow["description"] = addForm.TypeName;

					//do this first to we'll find out the seletedValue key for the abbreviation description in case it's NULL
					oRefering = addForm.AssemblyPeriodID;
					short nTemp = (short)addForm.AssemblyPeriodID;
					oRow["DCDPeriodStartDateTypeID"] = addForm.AssemblyPeriodID;

					// The day count is stored only when a start type above zero was chosen;
					// otherwise the count is 0. The description is then copied from the lookup row
					// with the chosen ID.
					if (nTemp > 0)
					{
						oRow["DCDPeriodDays"] = addForm.LengthOfAssemblyPeriod;
					}
					else
					{
						oRow["DCDPeriodDays"] = nColVal;
					}
					//sets  description field accoring to the combobox ...
					oRow["DCDPeriodStartDateTypeDescription"] = m_assemblyDataSet.Tables[0].Rows.Find(oRefering)["Description"];

					nTemp = (short)addForm.StartRetentionPeriodID;
					oRefering = addForm.StartRetentionPeriodID;
					oRow["RetentionPeriodStartDateTypeID"] = addForm.StartRetentionPeriodID;
					// Same rule for retention years: zero when no start type above zero was
					// chosen.
					if (nTemp > 0)
					{
						oRow["RetentionPeriodYears"] = addForm.DurationOfRetentionPeriod;
					}
					else
					{
						oRow["RetentionPeriodYears"] = nColVal;
					}
					//sets  description field accoring to the combobox ...
					oRow["RetentionPeriodStartDateTypeDescription"] = m_retentionDataSet.Tables[0].Rows.Find(oRefering)["Description"];

					// A new type goes to the end of the order with the next free sequence number,
					// which then moves up by one.
					oRow["sequence"] = m_nMaxSequenceNum++;
					oRow["deleted"] = false;
					// New rows start not deleted and not synced, so deleting one later asks with
					// the unsynced warning.
					oRow["Synced"] = false;

					m_dBdataSet.Tables[0].Rows.Add(oRow);
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.AddRecToGrid()
		 */
		protected void AddRecToGrid(System.Data.DataRow refRow)
		{
			// Builds a display row from a main-table row and appends it to the grid's table.
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					//
					// Create a grid-type record and add its values according to
					// the EditNewBinderTypesForm values.
					//
					string calcString = "";
					string strUnit;
					System.Data.DataRow gridRow = m_gridDataSetTbl.NewRow();

					gridRow["BinderTypeid"] = refRow["BinderTypeid"];
					gridRow["description"] = refRow["description"];

					// The suffix is added whenever the count is above zero. For example, 5 days
					// gives "description + 5" with the STR_DAYS text, 1 day uses STR_DAY, and 0
					// gives the description alone.
					object dummy = refRow["DCDPeriodDays"];
					strUnit = (short)dummy>1 ? m_stringResMgr.GetString("STR_DAYS") : m_stringResMgr.GetString("STR_DAY");
					calcString = (short)dummy > 0 ? String.Format(" + {0} {1}", (short)dummy, strUnit) : "";
					gridRow["DCDcalc"] = String.Format("{0}{1}", refRow["DCDPeriodStartDateTypeDescription"], calcString);

					dummy = refRow["RetentionPeriodYears"];
					strUnit = (short)dummy>1 ? m_stringResMgr.GetString("STR_YEARS") : m_stringResMgr.GetString("STR_YEAR");
					calcString = (short)dummy > 0 ? String.Format(" + {0} {1}", (short)dummy, strUnit) : "";
					gridRow["RetentionCalc"] = String.Format("{0}{1}", refRow["RetentionPeriodStartDateTypeDescription"], calcString);

					gridRow["Sequence"] = refRow["sequence"];
					// The display table reads this flag later as a short, where 1 means deleted.
					gridRow["deleted"] = refRow["Deleted"];
					gridRow["Synced"] = refRow["Synced"];

					m_gridDataSetTbl.AddRow(gridRow);
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}
		
		/*********************************************************************
		 * PUBLIC: MasterListsLib.CMasterListsForm.UpdateType()
		 */
		public void UpdateType(EditNewBinderTypesForm editForm, System.Data.DataRow gridRow)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				// The main row is updated first because UpdateRecInGrid rebuilds the display text
				// from it, relying on the BinderTypeid key that UpdateRecInDataset sets.
				UpdateRecInDataset(editForm, gridRow);
				UpdateRecInGrid(ref gridRow);
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.UpdateRecInDataset()
		 */
		protected void UpdateRecInDataset(EditNewBinderTypesForm editForm, System.Data.DataRow gridRow)
		{
			// Copies the dialog's values into the main-table row with the same ID. It clears a
			// deleted flag in both tables and lists a saved ID for a database update.
			using (FunctionTimer timer = new FunctionTimer())
			{
				object oRefering;
				object nColVal = 0;
				try
				{
					// Check to see if a deleted item needs to be updated. If so,
					// be sure it was un-deleted and update the deleted dataset too
					System.Data.DataColumn[] PrimaryKeyFrgtypesDataset = new System.Data.DataColumn[1];
					PrimaryKeyFrgtypesDataset[0] = m_assemblyDataSet.Tables[0].Columns["PeriodStartDateTypeID"];
					m_assemblyDataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;
					PrimaryKeyFrgtypesDataset[0] = m_retentionDataSet.Tables[0].Columns["PeriodStartDateTypeID"];
					m_retentionDataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;

					// Main and deleted-record tables are keyed by ID here, and later Find calls in
					// UpdateRecInGrid and ReInsertBySequence depend on it.
					PrimaryKeyFrgtypesDataset[0] = m_dBdataSet.Tables[0].Columns["BinderTypeid"];
					m_dBdataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;

					PrimaryKeyFrgtypesDataset[0] = m_dBDeletedRecDataSet.Tables[0].Columns["BinderTypeid"];
					m_dBDeletedRecDataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;

					System.Data.DataRow theRow = m_dBdataSet.Tables[0].Rows.Find(gridRow["BinderTypeid"]);
					theRow["description"] = editForm.TypeName;

					//do this first to we'll find out the seletedValue key for the abbreviation description in case it's NULL
					short nTemp = (short)editForm.AssemblyPeriodID;
					oRefering = editForm.AssemblyPeriodID;
					theRow["DCDPeriodStartDateTypeID"] = editForm.AssemblyPeriodID;
					//sets  description field accoring to the combobox ...
					theRow["DCDPeriodStartDateTypeDescription"] = m_assemblyDataSet.Tables[0].Rows.Find(oRefering)["Description"];
					if (nTemp > 0)
					{
						theRow["DCDPeriodDays"] = editForm.LengthOfAssemblyPeriod;
					}
					else
					{
						theRow["DCDPeriodDays"] = nColVal;
					}

					theRow["RetentionPeriodStartDateTypeID"] = editForm.StartRetentionPeriodID;
					nTemp = (short)editForm.StartRetentionPeriodID;
					//do this first to we'll find out the seletedValue key for the abbreviation description in case it's NULL
					oRefering = editForm.StartRetentionPeriodID;
					//sets  description field accoring to the combobox ...
					theRow["RetentionPeriodStartDateTypeDescription"] = m_retentionDataSet.Tables[0].Rows.Find(oRefering)["Description"];
					if (nTemp > 0)
					{
						theRow["RetentionPeriodYears"] = editForm.DurationOfRetentionPeriod;
					}
					else
					{
						theRow["RetentionPeriodYears"] = nColVal;
					}

					// Editing a deleted type and accepting the dialog undeletes it in the main
					// table and in the deleted-record table, so SaveRecords no longer sends a
					// delete for it.
					bool bIsDeleted = (bool)theRow["Deleted"];
					// Un-delete it if needed.
					if (bIsDeleted)
					{
						theRow["Deleted"] = false;

						oRefering = theRow["BinderTypeid"];
						System.Data.DataRow delRow = m_dBDeletedRecDataSet.Tables[0].Rows.Find(oRefering);
						if (delRow != null)
						{
							delRow["Deleted"] = false;
						}
					}

					// Only saved IDs below 30001 are listed. New types keep their temporary IDs
					// and are inserted instead.
					oRefering = theRow["BinderTypeid"];
					if (!m_arrModifiedRecords.Contains(oRefering) && ((short)oRefering < m_nNewTypeIDstart))
					{
						m_arrModifiedRecords.Add(theRow["BinderTypeid"]);
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.UpdateRecInGrid()
		 */
		protected void UpdateRecInGrid(ref System.Data.DataRow gridRow)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					string calcString = "";
					string strUnit;

					// The main row is found by the grid row's ID, which requires the main table to
					// be keyed by BinderTypeid.
					System.Data.DataRow theRow = m_dBdataSet.Tables[0].Rows.Find(gridRow["BinderTypeid"]);

					gridRow["BinderTypeid"] = theRow["BinderTypeid"];
					gridRow["description"] = theRow["description"];

					object dummy = theRow["DCDPeriodDays"];
					// Same formatting as AddRecToGrid: a count above zero appends " + count" and
					// the singular or plural unit text.
					strUnit = (short)dummy>1 ? m_stringResMgr.GetString("STR_DAYS") : m_stringResMgr.GetString("STR_DAY");
					calcString = (short)dummy > 0 ? String.Format(" + {0} {1}", (short)dummy, strUnit) : "";
					gridRow["DCDcalc"] = String.Format("{0}{1}", theRow["DCDPeriodStartDateTypeDescription"], calcString);

					dummy = theRow["RetentionPeriodYears"];
					strUnit = (short)dummy>1 ? m_stringResMgr.GetString("STR_YEARS") : m_stringResMgr.GetString("STR_YEAR");
					calcString = (short)dummy > 0 ? String.Format(" + {0} {1}", (short)dummy, strUnit) : "";
					gridRow["RetentionCalc"] = String.Format("{0}{1}", theRow["RetentionPeriodStartDateTypeDescription"], calcString);

					// We may have un-deleted this row - need to update this initiatlization.
					gridRow["Deleted"] = theRow["Deleted"];
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.CommitToDB()
		 */
		protected static bool CommitToDB(System.Data.SqlClient.SqlConnection sqlCon, System.Data.SqlClient.SqlTransaction sqlTran, ref System.Data.DataRow oRow, ModifyState action, out string strErrMsg)
		{
			// Runs one insert, update or delete procedure inside the caller's transaction. It
			// returns true only when exactly one row is affected. Any other ModifyState value runs
			// nothing and returns false.
			using (FunctionTimer timer = new FunctionTimer())
			{
				strErrMsg = "";
				int recAffected = 0;

				try
				{
					System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand();

					sqlCmd.Connection = sqlCon;
					sqlCmd.Transaction = sqlTran;
					sqlCmd.CommandType = CommandType.StoredProcedure;

					switch (action)
					{
						case ModifyState.eNew:
						{
							sqlCmd.CommandText = "USP_LU_BinderTypeIns";
							// The insert returns the new database ID through this output
							// parameter. On success it replaces the temporary 30001-range ID in
							// the row.
							System.Data.SqlClient.SqlParameter param = sqlCmd.Parameters.Add("@o_BinderTypeID", SqlDbType.SmallInt);
							param.Direction = ParameterDirection.Output;
							SetCommandParameters(ref sqlCmd, oRow);
							recAffected = sqlCmd.ExecuteNonQuery();
							if (recAffected == 1)
							{
								oRow["BinderTypeid"] = sqlCmd.Parameters["@o_BinderTypeID"].Value;
							}

							break;
						}
						case ModifyState.eEdit:
						{
							sqlCmd.CommandText = "USP_LU_BinderTypeUpd";
							sqlCmd.Parameters.Add("@i_BinderTypeid", System.Data.SqlDbType.SmallInt);
							// The update and delete procedures identify the type by the row's
							// current BinderTypeid.
							sqlCmd.Parameters["@i_BinderTypeid"].Value = oRow["BinderTypeid"];
							SetCommandParameters(ref sqlCmd, oRow);
							recAffected = sqlCmd.ExecuteNonQuery();

							break;
						}
						case ModifyState.eDeleted:
						{
							// The delete command sends only the ID, so the caller's row needs
							// nothing else set.
							sqlCmd.CommandText = "USP_LU_BinderTypeDel";
							sqlCmd.Parameters.Add("@i_BinderTypeid", System.Data.SqlDbType.SmallInt);
							sqlCmd.Parameters["@i_BinderTypeid"].Value = oRow["BinderTypeid"];
							recAffected = sqlCmd.ExecuteNonQuery();

							break;
						}
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					recAffected = 0;
				}

				// An exception sets the count to 0, so the method returns false and the caller
				// rolls back.
				return (recAffected == 1);
			}
		}

		/*********************************************************************
		 * PUBLIC: MasterListsLib.CMasterListsForm.SaveRecords()
		 */
		public void SaveRecords(ref System.Data.SqlClient.SqlConnection sqlCon, out string strErrMsg)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				int i = 0;
				int numOfRecs = 0;
				short nTypeid = 0;
				object oTypeid = null;
				string strLocalErrMsg = "";
				strErrMsg = "";

				// Every insert, update, undelete and delete below runs on this one transaction, so
				// the whole save either commits together or rolls back together. Each CommitToDB
				// and CheckAndHandleUndeleted call catches its own exceptions and reports them, and
				// a failed command makes the whole save roll back instead of commit.
				System.Data.SqlClient.SqlTransaction oTransaction = sqlCon.BeginTransaction("SaveBinderTypes");
				bool bSaveOk = true;

				//
				// Try, to:
				//
				try
				{
					// m_arrModifiedRecords and m_dBDeletedRecDataSet are not intented for Insert, 
					// They alter during runtime, hence can not be used for this sequential loop.
					// For insert the new id's should have been assigned and placed in the dataset.

					// Add new and update modified records
					numOfRecs = m_dBdataSet.Tables[0].Rows.Count;
					// First pass over the main table. Listed IDs are updated, after any needed
					// undelete, and IDs of 30001 and above are inserted. The two cases never
					// overlap, because only IDs below 30001 are ever listed.
					for (i = 0; i < numOfRecs; i++)
					{
						//
						// Get BinderTypeID and check if this is a new type that has not been saved
						// (value must be over 30000)
						//
						DataRow theRow = m_dBdataSet.Tables[0].Rows[i];
						oTypeid = theRow["BinderTypeid"];
						nTypeid = (short)oTypeid;

						// For example, moved type 10005 is listed and gets an update, and new type
						// 30002 is unlisted and gets an insert. An unlisted saved type such as
						// 10007 is skipped.
						if (m_arrModifiedRecords.Count > 0 && m_arrModifiedRecords.Contains(oTypeid))
						{
							// First check if this is a record with Deleted status that needs to be undeleted.
							// Need to check if it is not a new record that was not saved before. If so,
							// record is not in the deleted dataset.
							CheckAndHandleUndeleted(sqlCon, oTransaction, theRow, out strLocalErrMsg);
							if (strLocalErrMsg.Length > 0)
							{
								bSaveOk = false;
							}

							//
							// Modify
							//
							if (!CommitToDB(sqlCon, oTransaction, ref theRow, ModifyState.eEdit, out strLocalErrMsg))
							{
								bSaveOk = false;
							}
						}
						else if (nTypeid >= m_nNewTypeIDstart)
						{
							//
							// Insert
							//
							if (!CommitToDB(sqlCon, oTransaction, ref theRow, ModifyState.eNew, out strLocalErrMsg))
							{
								bSaveOk = false;
							}
						}
					} // for all records 

					// Add the records marked for deletion to the DB and remove from "undeleted records" dataset.
					System.Data.DataRow tempRow = m_dBdataSet.Tables[0].NewRow();

					// Second pass: every deleted-record row whose deleted flag is still true gets
					// a delete command through one detached scratch row holding just the ID.
					foreach (DataRow theRow in m_dBDeletedRecDataSet.Tables[0].Rows)
					{
						if ((bool)theRow["deleted"])
						{
							tempRow["BinderTypeid"] = theRow["BinderTypeid"];
							if (!CommitToDB(sqlCon, oTransaction, ref tempRow, ModifyState.eDeleted, out strLocalErrMsg))
							{
								bSaveOk = false;
							}
						}
					} // for all records 

					// One failed command anywhere rolls back every insert, update, undelete and
					// delete made in this save.
					if (bSaveOk)
					{
						oTransaction.Commit();
					}
					else
					{
						oTransaction.Rollback("SaveBinderTypes");
					}
					// sqlCon will be Closed in OnOk() method.
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);

					oTransaction.Rollback("SaveBinderTypes");
					// sqlCon will be Closed in OnOk() method.
				}
			} // using
		}

		/*********************************************************************
		 * PRIVATE: MasterListsLib.CMasterListsForm.SetCommandParameters()
		 */
		private static void SetCommandParameters(ref System.Data.SqlClient.SqlCommand cmd, DataRow oRow)
		{
			// Adds the six value inputs that insert and update share, plus the @o_datemodified
			// output, after any ID parameter the caller added.
			using (FunctionTimer timer = new FunctionTimer())
			{
				cmd.Parameters.AddWithValue("@i_description", oRow["description"]);
				cmd.Parameters.AddWithValue("@i_DCDPeriodStartDateTypeID", oRow["DCDPeriodStartDateTypeID"]);
				cmd.Parameters.AddWithValue("@i_DCDPeriodDays", oRow["DCDPeriodDays"]);
				cmd.Parameters.AddWithValue("@i_RetentionPeriodStartDateTypeID", oRow["RetentionPeriodStartDateTypeID"]);
				cmd.Parameters.AddWithValue("@i_RetentionPeriodYears", oRow["RetentionPeriodYears"]);
				//
				// Set Sequence value
				//
				cmd.Parameters.AddWithValue("@i_Sequence", oRow["Sequence"]);

				System.Data.SqlClient.SqlParameter param = cmd.Parameters.Add("@o_datemodified", System.Data.SqlDbType.DateTime);
				param.Direction = ParameterDirection.Output;
			}
		}

		/*********************************************************************
		 * PUBLIC: MasterListsLib.CMasterListsForm.IsNameUnique()
		 */
		public bool IsNameUnique(string typeName)
		{
			// Returns true when the trimmed name matches no description in the main table or in
			// the deleted-record table. An exception returns false, so it reads as not unique.
			using (FunctionTimer timer = new FunctionTimer())
			{
				bool bRetVal = false;
				bool bFoundDup = false;
				try
				{
					Object oBinderTypeDescription = typeName.Trim();

					// Set primary key
					System.Data.DataColumn[] nonFrgTypeDataPK = new System.Data.DataColumn[1];
					System.Data.DataColumn[] PrimaryKeyFrgtypesDataset = new System.Data.DataColumn[1];

					nonFrgTypeDataPK[0] = m_dBdataSet.Tables[0].Columns["description"];
					// The main table is left keyed by description. Later methods set it back to
					// BinderTypeid before they search by ID.
					m_dBdataSet.Tables[0].PrimaryKey = nonFrgTypeDataPK;
					System.Data.DataRow oDataRow = m_dBdataSet.Tables[0].Rows.Find(oBinderTypeDescription);
					// row found, name already exists in master dataset - not unique
					if (oDataRow != null)
					{
						bFoundDup = true;
					}

					// If not found, check the deleted recoreds dataset too.
					if (!bFoundDup && m_dBDeletedRecDataSet.Tables[0].Rows.Count > 0)
					{
						// Hold the current primary key of the deleted records dataset while searching by description
						System.Data.DataColumn[] temp = m_dBDeletedRecDataSet.Tables[0].PrimaryKey;

						PrimaryKeyFrgtypesDataset[0] = m_dBDeletedRecDataSet.Tables[0].Columns["description"];
						m_dBDeletedRecDataSet.Tables[0].PrimaryKey = PrimaryKeyFrgtypesDataset;
						oDataRow = m_dBDeletedRecDataSet.Tables[0].Rows.Find(oBinderTypeDescription);
						if (oDataRow != null)
						{
							bFoundDup = true;
						}

						// Restore the original key
						m_dBDeletedRecDataSet.Tables[0].PrimaryKey = temp;
					}
					bRetVal = !bFoundDup;

				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					Trace.WriteLine("Error!! IsNameUnique()");
					Trace.WriteLine(err.Message);
				}

				return bRetVal;
			}
		}

		/*********************************************************************
		 * PRIVATE: MasterListsLib.CMasterListsForm.EditDeleteButtonsStatus()
		 */
		private void EditDeleteButtonsStatus()
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					int[] selRows;
					selRows = BinderTypeGridView.GetSelectedRows();
					System.Data.DataRow gridRow=null;
					object oDeleted=null;
					object	oTypeID =null;

					// Only a main-office server with a selected row changes the states; otherwise
					// the buttons keep their previous values.
					if (selRows != null && m_bMainOfficeServer)
					{
						gridRow = BinderTypeGridView.GetDataRow(selRows[0]);
						oTypeID = gridRow["BinderTypeid"];
						oDeleted = gridRow["Deleted"];

						this.EditButton.Enabled = true;
						// For example, ID 42 (below 10001) or a row with Deleted 1 leaves Delete
						// disabled. A live row with ID 10005 enables it. Edit stays enabled in all
						// three cases.
						if ((short)oTypeID < m_nUserDefinedIdStart)		// Don't allow deleting just the defaults.
						{
							this.DeleteButton.Enabled = false;
						}
						else if ((short)oDeleted == 1)		// Don't allow deleting deleted records
						{
							this.DeleteButton.Enabled = false;
							this.EditButton.Enabled = true;
						}
						else
						{
							this.DeleteButton.Enabled = true;
							this.EditButton.Enabled = true;
						}
					}
					// Runs last so that the satellite-office rule overrides whatever was enabled
					// above.
					this.DisableCtrls4SOS();
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}
		
		/*********************************************************************
		 * PRIVATE: MasterListsLib.CMasterListsForm.DisableCtrls4SOS()
		 */
		private void DisableCtrls4SOS()
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// On a server that is not the main office, every button that changes data is
					// disabled, including OK, so nothing can be saved. Focus moves to Cancel.
					if (!m_bMainOfficeServer)
					{
						this.NewButton.Enabled		= false;
						this.EditButton.Enabled		= false;
						this.DeleteButton.Enabled	= false;
						this.UpButton.Enabled		= false;
						this.DownButton.Enabled		= false;			
						this.OKButton.Enabled		= false;
						this.CancelBtn.Select();
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/*********************************************************************
		 * PROTECTED: MasterListsLib.CMasterListsForm.ReInsertBySequence()
		 */
		/*
		 * This method was very desiged to handle only new binder types or types
		 * that were marked as deleted while the dialog was still open
		 */
		protected void ReInsertBySequence(object oTypeId)
		{
			// Moves a type back into sequence order among the non-deleted rows of the main table,
			// then rebuilds the grid and selects that type. Both the type lookup and the ordering
			// read the main table, which must be keyed by BinderTypeid.
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Find the type indicated in the main dataset
					System.Data.DataRow oRow = m_dBdataSet.Tables[0].Rows.Find(oTypeId);

					if (oRow != null)
					{
						// Save a copy of it
						System.Data.DataRow tempRow = m_dBdataSet.Tables[0].NewRow();
						// The values are copied before Remove, because the removed row is not
						// inserted again; a new row carries them.
						tempRow.ItemArray = oRow.ItemArray;

						// Delete it from dataset

						m_dBdataSet.Tables[0].Rows.Remove(oRow);

						// Find the right location in the dataset
						int idx1=0;
						int idx2=0;
						int numRows = m_dBdataSet.Tables[0].Rows.Count;
						object oTypeID, oRowDeleted, oSeq1;
						short nSeq1 = 0;
						short nSeq2 = 0;
						short nInsertSequence = 0;
						bool bDeleted = false;
						bool bNextDeleted = false;

						// get sequence number of row to insert
						oRowDeleted = tempRow["Sequence"];
						nInsertSequence = (short)oRowDeleted;

						// For example, with live sequences 1, 2 and 4 and a row of sequence 3: at
						// index 0, 3 is not at most 1 or 2. At index 1, 3 is not at most 2 but is
						// at most 4, so the row is inserted at index 2.
						for (idx1 = 0; idx1 < numRows; idx1++)
						{
							oTypeID = m_dBdataSet.Tables[0].Rows[idx1]["BinderTypeid"];
							oRowDeleted = m_dBdataSet.Tables[0].Rows[idx1]["Deleted"];
							oSeq1		= m_dBdataSet.Tables[0].Rows[idx1]["Sequence"];
							
							bDeleted = (bool)oRowDeleted;
							nSeq1 = (short)oSeq1;

							if (bDeleted)
							{
								// Deleted rows are skipped, so the order is decided only among
								// live rows.
								continue;
							}

							// If this is the last real record, inserting after it should
							// be either 1) in place right after it or 2) at the end 
							if ((idx1+1) == numRows)	// Last Record
							{
								// At the last live row, the type goes before it when its sequence
								// is not greater, and at the end otherwise.
								if (nInsertSequence <= nSeq1)
								{
									m_dBdataSet.Tables[0].Rows.InsertAt(tempRow, idx1);
									idx2 = idx1;

									break;
								}
								else
								{
									m_dBdataSet.Tables[0].Rows.Add(tempRow);
									idx2 = idx1+1;
									break;
								}
							}
							else	// Not last row
							{
								oRowDeleted = m_dBdataSet.Tables[0].Rows[idx1+1]["Deleted"];
								oSeq1 = m_dBdataSet.Tables[0].Rows[idx1+1]["Sequence"];

								bNextDeleted = (bool)oRowDeleted;
								nSeq2 = (short)oSeq1;

								if (nInsertSequence <= nSeq1)
								{
									m_dBdataSet.Tables[0].Rows.InsertAt(tempRow, idx1);
									break;
								}

								// A deleted next row marks the end of the live rows, so the type
								// is placed directly after the current one.
								if (bNextDeleted || nInsertSequence <= nSeq2)
								{
									m_dBdataSet.Tables[0].Rows.InsertAt(tempRow, idx1+1);
									idx2 = idx1+1;
									break;
								}
							}
						}
						bool bDone = false;

						// Empties the display table from the end, then rebuilds it from the
						// reordered main table so that both tables have the same order again.
						while(!bDone)
						{
							if (m_gridDataSetTbl.Rows.Count == 0)
							{
								bDone = true;
							}
							else
							{
								m_gridDataSetTbl.Rows.RemoveAt(m_gridDataSetTbl.Rows.Count - 1);
							}
						}

						// Copy from dataset to grid.
						for (idx1 = 0; idx1 < m_dBdataSet.Tables[0].Rows.Count; idx1++)
						{
							AddRecToGrid(m_dBdataSet.Tables[0].Rows[idx1]);
						}

						// Move the selection to the re-inserted type
						while (!this.BinderTypeGridView.IsLastRow)
						{
							int[] selRows;
							// Focus advances row by row until the selected row holds the
							// re-inserted ID, or the last row is reached.
							selRows = BinderTypeGridView.GetSelectedRows();
							if (selRows != null)
							{
								System.Data.DataRow gridRow = BinderTypeGridView.GetDataRow(selRows[0]);
								oTypeID = gridRow["BinderTypeid"];
								if ((short)oTypeID == (short)oTypeId)
								{
									break;
								}
							}
							this.BinderTypeGridView.MoveNext();
						}
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					Trace.WriteLine("Error!! ReInsertBySequence()");
					Trace.WriteLine(err.Message);
				}
			}
		}

  		#endregion

	}
}

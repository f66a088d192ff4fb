/*
 * Wizard page that restores a temporary database from the chosen backup and lists its binders in a
 * multi-select grid, so the user can pick which binders to restore. On first activation, or when
 * bChanged is true, initData clears the grid and runs the restore that matches the second page's
 * backup type. It then executes a stored procedure on TEMP_CENTRALADMIN and appends the rows to a
 * cached DataTable bound to the grid. Selection changes switch the Next button on or off, and
 * StatusPage later reads the selected rows from gridView1 to restore each binder.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MELRILIX.BackupRestoreUtil;
using Microsoft.SqlServer.Management.Smo;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// Summary description for frmSelectIndividualBinders.
	/// </summary>
	public class SelectIndividualBindersPage : BRWizardPage
	{
		#region Fields

		/// <summary>
		/// Holds the single "BackUpInfoTable", created on the first population and reused
		/// afterwards, so later loads append rows to the same table.
		/// </summary>
		private DataSet dataSet = new DataSet();

		private DevExpress.XtraGrid.GridControl gridControl1;
		/// <summary>
		/// Internal because StatusPage reads GetSelectedRows and GetRow from this view while
		/// restoring.
		/// </summary>
		internal DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSelAll;		
		private System.Windows.Forms.Button btnUnSelAll;

        private DevExpress.XtraGrid.Columns.GridColumn BinderID;
        private DevExpress.XtraGrid.Columns.GridColumn BinderName;
        private DevExpress.XtraGrid.Columns.GridColumn PeriodEnd;
        private DevExpress.XtraGrid.Columns.GridColumn ClientID;
        private DevExpress.XtraGrid.Columns.GridColumn ClientName;
        private DevExpress.XtraGrid.Columns.GridColumn CFR;
        private DevExpress.XtraGrid.Columns.GridColumn CFRSharePath;

		/// <summary>
		/// When true, the next activation reloads the grid and deletes the old rows first; going
		/// Back resets it.
		/// </summary>
		internal bool bChanged;

		private DataTable tbl;
		/// <summary>
		/// Reused for each row built in PopulateList.
		/// </summary>
		private DataRow newRow;

		private System.ComponentModel.IContainer components;
		#endregion

		public SelectIndividualBindersPage()
		{
			InitializeComponent();
            lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("LBL_SELECT_BINDER_TO_RESTORE");
            lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("LBL_SELECT_BINDERS_FROM_BACKUPFILE_TO_RESTORE");
		}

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

        #region Overrided Methods

        /// <summary>
        /// Overrides BRWizardPage.OnWizardNext
        /// </summary>
        /// <returns></returns>
        protected internal override string OnWizardNext()
        {
            return BackupRestoreWizard.resMgr.GetString("LBL_CONFIRM_PAGE");
        }

        /// <summary>
        /// Overrides BRWizardPage.OnWizardBack
        /// </summary>
        /// <returns></returns>
        protected internal override string OnWizardBack()
        {
            bChanged = false;
            // A transaction-log backup whose chains are incomplete goes back to "ValidationPage"
            // instead of the second page.
            if(Wizard.GetSecondPage().externalBackupType == ExternalBackupType.TransactionLog && this.Wizard.BackupChainBuilder.ChainBuildStatus == LogBackupChainsBuildStatus.ChainsAreIncompleted)
                return "ValidationPage";
            else
                return BackupRestoreWizard.resMgr.GetString("LBL_SECOND_PAGE");
        }


        /// <summary>
        /// Overrides BRWizardPage.OnSetActive
        /// </summary>        
        /// <returns></returns>
        protected internal override bool OnSetActive()
        {
            if (!base.OnSetActive())
            {
                return false;
            }
            Wizard.ResetNextButtonText();

            // Reloading means restoring the temp database again, so it happens only when the grid
            // is empty or bChanged asks for it; otherwise the earlier rows and selection are kept.
            if (this.gridView1.IsEmpty || bChanged)
            {
                this.initData();
            }
                        
            this.gridView1.SelectRow(0);
            // Back and Next are enabled here whatever the selection handler decided for row 0.
            this.Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);
            return true;
        }

        #endregion

		#region Helper methods

		/// <summary>
		/// Initiates the listview with the backup set information.
		/// </summary>
		protected void initData()
		{           
			if(bChanged)
			{
                int nRowCount = this.gridView1.RowCount;

                // Deletes from the last index down, so removing a row never shifts the indices
                // still to be deleted.
                for (int i = nRowCount - 1; i >= 0; i--)  //delete all the rows
                {
                    this.gridView1.DeleteRow(i);
                }
			}

            // Picks which page's progress bar is assigned to Wizard.pbStatus before the restore
            // runs: the validation page's bar when log chains are incomplete, otherwise the second
            // page's bar.
            if (Wizard.BackupChainBuilder.ChainBuildStatus == LogBackupChainsBuildStatus.ChainsAreIncompleted)
                Wizard.pbStatus = Wizard.GetValidationPage().PbRestoreTempDatabase;
            else
                Wizard.pbStatus = Wizard.GetSecondPage().pbBackupRestore;

            // Differential backups, transaction-log backups and all other types each take their
            // own temp-database restore path.
            if (Wizard.GetSecondPage().externalBackupType == ExternalBackupType.Differencial)
            {
                Wizard.RestoreTempDatabaseInc(Wizard.GetSecondPage());
            }
            else if (Wizard.GetSecondPage().externalBackupType == ExternalBackupType.TransactionLog)
            {
                Server SelSrv = Wizard.GetSecondPage().smosvr;
                Wizard.RestoreTempDatabaseFromTransactionLog(SelSrv );
            }
            else
            {
                Wizard.RestoreTempDatabase(Wizard.GetSecondPage());
            }

			InitializeBinderListView();

		}

		protected void InitializeBinderListView()
		{
			// The column schema is built only once, and tbl keeps pointing at that table across
			// reloads.
			if(!dataSet.Tables.Contains("BackUpInfoTable"))
			{
				dataSet.Tables.Add("BackUpInfoTable");
				tbl = dataSet.Tables["BackUpInfoTable"];

				tbl.Columns.Add("BID");
				tbl.Columns.Add("BinderID");
				tbl.Columns.Add("BinderName");
				tbl.Columns.Add("PeriodEnd");
				tbl.Columns.Add("CID");
				tbl.Columns.Add("ClientID");
				tbl.Columns.Add("ClientName");
				tbl.Columns.Add("cfrid");
                tbl.Columns.Add("CFR");
                tbl.Columns.Add("CFRSharePath");
            }
			
			PopulateListWithBinderInfo();
		}

		private void PopulateListWithBinderInfo()
		{
			DataSet result = null;

			result = ExecuteQueryToGetBinderInfo();

			// A null result means TEMP_CENTRALADMIN was not found or the query failed, so the grid
			// keeps whatever rows it already had.
			if(result == null)
			{
				MessageBox.Show(this,BackupRestoreWizard.resMgr.GetString("NO_BINDER_TO_RESTORE"), BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			else
			{	
				PopulateList(result);
			}
		}

		private void PopulateList(DataSet objResultSets)
		{
            // Columns are read by position, 0 through 9 of the first result table. For example,
            // position 4 goes to CID and position 7 to cfrid, so the procedure's column order must
            // match.
            for (int i = 0; i < objResultSets.Tables[0].Rows.Count; i++)
            {
                newRow = tbl.NewRow();
                newRow["BID"] = objResultSets.Tables[0].Rows[i][0];

                // An empty BinderID leaves the cell as DBNull instead of an empty string; ClientID
                // is handled the same way.
                if (objResultSets.Tables[0].Rows[i][1].ToString() != "")
                {
                    newRow["BinderID"] = objResultSets.Tables[0].Rows[i][1];
                }

                newRow["BinderName"] = objResultSets.Tables[0].Rows[i][2];
                string strPeriodEnd = objResultSets.Tables[0].Rows[i][3].ToString();
                // The value is parsed and reformatted as a short date in the current culture.
                DateTime dPeriodEnd = Convert.ToDateTime(strPeriodEnd);
                newRow["PeriodEnd"] = dPeriodEnd.ToShortDateString();
                newRow["CID"] = objResultSets.Tables[0].Rows[i][4];

                if (objResultSets.Tables[0].Rows[i][5].ToString() != "")
                {
                    newRow["ClientID"] = objResultSets.Tables[0].Rows[i][5];
                }

                newRow["ClientName"] = objResultSets.Tables[0].Rows[i][6];
                newRow["cfrid"] = objResultSets.Tables[0].Rows[i][7];
                newRow["CFR"] = objResultSets.Tables[0].Rows[i][8];
                newRow["CFRSharePath"] = objResultSets.Tables[0].Rows[i][9];                
                tbl.Rows.Add(newRow);
            }

            this.gridControl1.DataSource = dataSet.Tables["BackUpInfoTable"];
            // PopulateColumns creates a grid column for all ten table fields, including BID, CID
            // and cfrid.
            gridControl1.MainView.PopulateColumns();
            DevExpress.XtraGrid.Columns.GridColumn flterColumnCFRSharePath = this.gridView1.Columns.ColumnByFieldName("CFRSharePath");
            // CFRSharePath is hidden from view but stays in each row, because StatusPage passes it
            // to RestoreIndividualBinder.
            flterColumnCFRSharePath.VisibleIndex = -1;
            this.gridView1.BestFitColumns();
		}

		
        private DataSet ExecuteQueryToGetBinderInfo()
		{
			DataSet result = null;
			 Database SmoDB  = null;
			try
			{
				#region sql batch
				string strSQL;

                // Takes the first database whose upper-cased name equals TEMP_CENTRALADMIN, so the
                // match ignores case.
                foreach (Database db in Wizard.GetSecondPage().smosvr.Databases)
                {
                    if (db.Name.ToUpper() == "TEMP_CENTRALADMIN")
                    {
                        SmoDB = db;
                        break;
                    }
                }
                                				
                if (SmoDB == null)
                {
                    Wizard.LogApp.WriteErrorMsg("RestoreTempDatabase", "Faile to retrieve temp DB");
                    return null;
                }

                strSQL = "EXECUTE USPU_BR_GetAllBindersForOfficeServer";

				// Failures here are logged and shown in a message box, and null is returned to
				// PopulateListWithBinderInfo.
				result  = SmoDB.ExecuteWithResults(strSQL);
				#endregion
			}

			catch(Exception ex)
			{
				Wizard.LogApp.WriteException("RestoreTempDatabase",ex);
				MessageBox.Show(this,ex.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return null;
			}		
			return result;
		}

		#endregion

		#region Wizard - Generated Code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectIndividualBindersPage));
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.BinderID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PeriodEnd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.BinderName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ClientID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CFR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CFRSharePath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.btnUnSelAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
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
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.BinderID,
            this.PeriodEnd,
            this.BinderName,
            this.ClientID,
            this.ClientName,
            this.CFR,
            this.CFRSharePath});
            this.gridView1.GridControl = this.gridControl1;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            // 
            // BinderID
            // 
            resources.ApplyResources(this.BinderID, "BinderID");
            this.BinderID.Name = "BinderID";
            this.BinderID.OptionsColumn.AllowEdit = false;
            this.BinderID.OptionsColumn.ReadOnly = true;
            // 
            // PeriodEnd
            // 
            resources.ApplyResources(this.PeriodEnd, "PeriodEnd");
            this.PeriodEnd.Name = "PeriodEnd";
            this.PeriodEnd.OptionsColumn.AllowEdit = false;
            this.PeriodEnd.OptionsColumn.ReadOnly = true;
            // 
            // BinderName
            // 
            resources.ApplyResources(this.BinderName, "BinderName");
            this.BinderName.Name = "BinderName";
            this.BinderName.OptionsColumn.AllowEdit = false;
            this.BinderName.OptionsColumn.ReadOnly = true;
            // 
            // ClientID
            // 
            resources.ApplyResources(this.ClientID, "ClientID");
            this.ClientID.Name = "ClientID";
            this.ClientID.OptionsColumn.AllowEdit = false;
            this.ClientID.OptionsColumn.ReadOnly = true;
            // 
            // ClientName
            // 
            resources.ApplyResources(this.ClientName, "ClientName");
            this.ClientName.Name = "ClientName";
            this.ClientName.OptionsColumn.AllowEdit = false;
            this.ClientName.OptionsColumn.ReadOnly = true;
            // 
            // CFR
            // 
            resources.ApplyResources(this.CFR, "CFR");
            this.CFR.Name = "CFR";
            this.CFR.OptionsColumn.AllowEdit = false;
            this.CFR.OptionsColumn.ReadOnly = true;
            // 
            // CFRSharePath
            // 
            resources.ApplyResources(this.CFRSharePath, "CFRSharePath");
            this.CFRSharePath.Name = "CFRSharePath";
            this.CFRSharePath.OptionsColumn.AllowEdit = false;
            this.CFRSharePath.OptionsColumn.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSelAll
            // 
            resources.ApplyResources(this.btnSelAll, "btnSelAll");
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // btnUnSelAll
            // 
            resources.ApplyResources(this.btnUnSelAll, "btnUnSelAll");
            this.btnUnSelAll.Name = "btnUnSelAll";
            this.btnUnSelAll.Click += new System.EventHandler(this.btnUnSelAll_Click);
            // 
            // SelectIndividualBindersPage
            // 
            this.Controls.Add(this.btnUnSelAll);
            this.Controls.Add(this.btnSelAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gridControl1);
            this.Name = "SelectIndividualBindersPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.gridControl1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btnSelAll, 0);
            this.Controls.SetChildIndex(this.btnUnSelAll, 0);
            this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
            this.Controls.SetChildIndex(this.pc_logo, 0);
            this.Controls.SetChildIndex(this.lbl_Top, 0);
            this.Controls.SetChildIndex(this.lbl_Bottom, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		private void btnSelAll_Click(object sender, System.EventArgs e)
		{
			// Also raises SelectionChanged, which updates the wizard buttons.
			this.gridView1.SelectAll();
		}

		private void btnUnSelAll_Click(object sender, System.EventArgs e)
		{
			this.gridView1.ClearSelection();
		}

		private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			bool bFlag = true;
			// The selection is read through the page instance the wizard holds, which is also the
			// one StatusPage uses.
			SelectIndividualBindersPage objSelectIndividualBindersPage = Wizard.GetSelectIndividualBindersPage();
			int[] iSelectedRowsArray = objSelectIndividualBindersPage.gridView1.GetSelectedRows();

            if (iSelectedRowsArray == null || iSelectedRowsArray.Length == 0)
            {
                // With nothing selected, only Back stays available.
                this.Wizard.SetWizardButtons(BRWizardButton.Back);
                return;
            }

			int iSelectedRowCount = iSelectedRowsArray.Length;
            // A lone -1 index is not a real row, so the buttons are left as they were.
            if (iSelectedRowsArray.Length == 1 && iSelectedRowsArray[0] == -1)    //crash protection
            {
                    bFlag = false;
            }

			if(bFlag)
				this.Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);
		}
		
	}
}

/*
 * Hosts a DevExpress grid that lists industry types by name, with a check-box column named
 * HideColumn. Callers place and size the grid through pass-through properties and get SQL text
 * from GetQuery, which only builds the text and does not run it. They then hand the filled DataSet
 * to SetDataSource, which binds the table at the industry-type position and makes the grid
 * initialize at once. The view turns off filtering, the group panel and column moves, and sorts
 * rows by name in ascending order.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using CommonLib;

namespace MasterListsLib
{
	/// <summary>
	/// Grid control listing the industry types.
	/// </summary>
	internal class IndustryTypesCtrl : System.Windows.Forms.UserControl
	{
		private DevExpress.XtraGrid.GridControl IndustryTypesGridCtrl;
		private DevExpress.XtraGrid.Views.Grid.GridView IndustryTypesGridView;
		private DevExpress.XtraGrid.Columns.GridColumn NameColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn HideColumn;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The designer setup runs inside a FunctionTimer scope that ends when InitializeComponent
		/// returns.
		/// </summary>
		public IndustryTypesCtrl()
		{
			using (new FunctionTimer())
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndustryTypesCtrl));
            this.IndustryTypesGridCtrl = new DevExpress.XtraGrid.GridControl();
            this.IndustryTypesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.HideColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.IndustryTypesGridCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndustryTypesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // IndustryTypesGridCtrl.EmbeddedNavigator
            // 
            this.IndustryTypesGridCtrl.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.IndustryTypesGridCtrl, "IndustryTypesGridCtrl");
            this.IndustryTypesGridCtrl.MainView = this.IndustryTypesGridView;
            this.IndustryTypesGridCtrl.Name = "IndustryTypesGridCtrl";
            this.IndustryTypesGridCtrl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.IndustryTypesGridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.IndustryTypesGridView});
            // 
            // IndustryTypesGridView
            // 
            this.IndustryTypesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NameColumn,
            this.HideColumn});
            this.IndustryTypesGridView.GridControl = this.IndustryTypesGridCtrl;
            resources.ApplyResources(this.IndustryTypesGridView, "IndustryTypesGridView");
            this.IndustryTypesGridView.Name = "IndustryTypesGridView";
            this.IndustryTypesGridView.OptionsCustomization.AllowFilter = false;
            this.IndustryTypesGridView.OptionsCustomization.AllowGroup = false;
            this.IndustryTypesGridView.OptionsMenu.EnableFooterMenu = false;
            this.IndustryTypesGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.IndustryTypesGridView.OptionsView.ColumnAutoWidth = false;
            this.IndustryTypesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.IndustryTypesGridView.OptionsView.ShowGroupPanel = false;
            this.IndustryTypesGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.NameColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // NameColumn
            // 
            resources.ApplyResources(this.NameColumn, "NameColumn");
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.NameColumn.OptionsColumn.AllowMove = false;
            // 
            // HideColumn
            // 
            resources.ApplyResources(this.HideColumn, "HideColumn");
            this.HideColumn.ColumnEdit = this.repositoryItemCheckEdit1;
            this.HideColumn.Name = "HideColumn";
            this.HideColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.HideColumn.OptionsColumn.AllowMove = false;
            this.HideColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.HideColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.HideColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // IndustryTypesCtrl
            // 
            this.Controls.Add(this.IndustryTypesGridCtrl);
            this.Name = "IndustryTypesCtrl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.IndustryTypesGridCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IndustryTypesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Passing parameters to the grid using the exposed properties.
		/// </summary>
		public Point GridLocation
		{
			// These properties act on the inner grid, not on the user control, so the control's
			// own bounds stay unchanged.
			set{IndustryTypesGridCtrl.Location= value;}
			get{return IndustryTypesGridCtrl.Location;}
		}

		/// <summary>
		/// Passing parameters to the grid using the exposed properties.
		/// </summary>
		public Size GridSize
		{
			set{IndustryTypesGridCtrl.Size= value;}
			get{return IndustryTypesGridCtrl.Size;}
		}

		/// <summary>
		/// Passing parameters to the grid using the exposed properties.
		/// </summary>
		public int GridTabIndex
		{
			set{IndustryTypesGridCtrl.TabIndex= value;}
			get{return IndustryTypesGridCtrl.TabIndex;}
		}

		//---------------------------------------------------------------------
		/// <summary>
		///	Query the database for Industry Types information.
		/// </summary>
		/// <remarks>
		///	Added to support the new MasterLists display features.
		/// </remarks>
		public string GetQuery()
		{
			using (new FunctionTimer())
			{
			    // The filter drops rows whose industryid is zero or negative. ORDER BY title sets
			    // the returned order, while the grid sorts again by NameColumn when it displays
			    // the rows.
			    string strSearchFor =
					  "SELECT * FROM IndustryType " +
					  "WHERE industryid > 0 " +
					  "ORDER BY title";

				return strSearchFor;
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		///	Set the data source for the grid.
		/// </summary>
		/// <remarks>
		///	Added to support the new MasterLists display features.
		/// </remarks>
		public void SetDataSource(ref System.Data.DataSet DataSource)
		{
			// The caller's data set must hold at least two tables; with fewer, the table indexer
			// throws and nothing is bound.
			using (new FunctionTimer())
			{
			    // The table is picked by the enum's position, so eIndustryTypes (1) must match the
			    // index this table holds in the data set; reordering GaldalinTypes moves it.
			    System.Data.DataTable dataTable = DataSource.Tables[(int)GaldalinTypes.eIndustryTypes];

                // ForceInitialize makes the grid build its view against the new table now instead
                // of on first display.
                IndustryTypesGridCtrl.DataSource = dataTable;
                IndustryTypesGridCtrl.ForceInitialize();
            }
		}

	}
}

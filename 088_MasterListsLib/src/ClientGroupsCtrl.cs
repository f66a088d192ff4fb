/*
 * A user control wraps a read-only DevExpress grid that lists client groups, sorted by name and
 * then by description. It exposes the grid's location, size and tab index. It supplies the SQL for
 * its rows, and binds to the third table of a data set the caller fills.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.Data;
using System.Data;

namespace MasterListsLib
{
    internal class ClientGroupsCtrl : System.Windows.Forms.UserControl
    {
        #region Member Variables
        private DevExpress.XtraGrid.Views.Grid.GridView ClientGroupsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn NameCol;
        private DevExpress.XtraGrid.Columns.GridColumn DescriptionCol;
        private DevExpress.XtraGrid.GridControl ClientGroupGridCtrl;
        #endregion Member Variables

        #region Component Designer generated code
        /// <summary>
        /// Initializes the Windows Form ClientGroupsCtrl
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientGroupsCtrl));
			this.ClientGroupGridCtrl = new DevExpress.XtraGrid.GridControl();
			this.ClientGroupsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.NameCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.DescriptionCol = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.ClientGroupGridCtrl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ClientGroupsGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// ClientGroupGridCtrl
			// 
			this.ClientGroupGridCtrl.EmbeddedNavigator.Name = "";
			resources.ApplyResources(this.ClientGroupGridCtrl, "ClientGroupGridCtrl");
			this.ClientGroupGridCtrl.MainView = this.ClientGroupsGridView;
			this.ClientGroupGridCtrl.Name = "ClientGroupGridCtrl";
			this.ClientGroupGridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ClientGroupsGridView});
			// 
			// ClientGroupsGridView
			// 
			this.ClientGroupsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NameCol,
            this.DescriptionCol});
			this.ClientGroupsGridView.GridControl = this.ClientGroupGridCtrl;
			resources.ApplyResources(this.ClientGroupsGridView, "ClientGroupsGridView");
			this.ClientGroupsGridView.Name = "ClientGroupsGridView";
			this.ClientGroupsGridView.OptionsBehavior.Editable = false;
			this.ClientGroupsGridView.OptionsCustomization.AllowFilter = false;
			this.ClientGroupsGridView.OptionsCustomization.AllowGroup = false;
			this.ClientGroupsGridView.OptionsMenu.EnableFooterMenu = false;
			this.ClientGroupsGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.ClientGroupsGridView.OptionsView.ColumnAutoWidth = false;
			this.ClientGroupsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.ClientGroupsGridView.OptionsView.ShowGroupPanel = false;
			this.ClientGroupsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.NameCol, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.DescriptionCol, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// NameCol
			// 
			resources.ApplyResources(this.NameCol, "NameCol");
			this.NameCol.Name = "NameCol";
			this.NameCol.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.NameCol.OptionsColumn.AllowMove = false;
			// 
			// DescriptionCol
			// 
			resources.ApplyResources(this.DescriptionCol, "DescriptionCol");
			this.DescriptionCol.Name = "DescriptionCol";
			this.DescriptionCol.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.DescriptionCol.OptionsColumn.AllowMove = false;
			// 
			// ClientGroupsCtrl
			// 
			this.Controls.Add(this.ClientGroupGridCtrl);
			this.Name = "ClientGroupsCtrl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.ClientGroupGridCtrl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ClientGroupsGridView)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        #region constructor & properties
        public ClientGroupsCtrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Passes through to the inner grid, so a host can position it without reaching the private
        /// control.
        /// </summary>
        public Point GridLocation
        {
            get
            {
                return ClientGroupGridCtrl.Location;
            }

            set
            {
                ClientGroupGridCtrl.Location = value;
            }
        }

        public Size GridSize
        {
            get
            {
                return ClientGroupGridCtrl.Size;
            }

            set
            {
                ClientGroupGridCtrl.Size = value;
            }
        }

        public int GridTabIndex
        {
            get
            {
                return ClientGroupGridCtrl.TabIndex;
            }

            set
            {
                ClientGroupGridCtrl.TabIndex = value;
            }
        }
        #endregion constructor & properties

        /// <summary>
        /// Row order here is also enforced by the grid's own sort on NameCol.
        /// </summary>
        public string GetQuery()
        {
            return "SELECT * FROM ClientGroup ORDER BY [Name]";
        }

        /// <summary>
        /// Expects DataSource to already hold at least three tables, the one at index 2 holding the
        /// client groups; ForceInitialize makes the grid build its view from that table right away.
        /// </summary>
        public void SetDataSource(ref DataSet DataSource)
        {
			ClientGroupGridCtrl.DataSource = DataSource.Tables[2];
            
            ClientGroupGridCtrl.ForceInitialize();
        }
    }
}

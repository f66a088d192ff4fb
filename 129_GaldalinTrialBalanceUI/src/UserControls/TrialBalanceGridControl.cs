/*
 * Reusable user control that wraps a DevExpress GridControl and GridView and exposes the bound
 * table, the focused row and the selected rows. InitializeComponent wires the shared events. On
 * each new data source, ID and timestamp columns are hidden. Row visibility is decided by the
 * RegExFilter extension and is recomputed whenever a column filter changes. Derived grids
 * subscribe their own DataSourceChanged handlers after this one, so their column settings are
 * applied last.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.UI.ExtensionMethods;
using Galdalin.TrialBalance.UI.Helpers;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public class TrialBalanceGridControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        public GridControl GridControl;
        public GridView GridView;

        public TrialBalanceGridControl()
        {
            // This call is required by the Windows.Forms Designer.
            components = null;

            InitializeComponent();
        }

        /// <summary>
        /// The getter casts the bound object to DataTable, so it throws InvalidCastException when
        /// another source type, such as a DataView, is bound.
        /// </summary>
        public DataTable DataSource
        {
            get
            {
                return (DataTable)GridControl.DataSource;
            }
            set
            {
                GridControl.DataSource = value;
            }
        }

        public DataRow FocusedRow
        {
            get
            {
                // Returns null instead of calling GetDataRow when no row is focused.
                return GridView.FocusedRowHandle != GridControl.InvalidRowHandle
                    ? GridView.GetDataRow(GridView.FocusedRowHandle)
                    : null;
            }
        }

        public DataRow[] SelectedRows
        {
            get
            {
                // Maps each selected row handle to its DataRow, in the order GetSelectedRows
                // returns them. With no selection, the result is an empty array.
                return GridView.GetSelectedRows().Select(row => GridView.GetDataRow(row)).ToArray();
            }
        }

        private void GridControl_DataSourceChanged(object sender, EventArgs e)
        {
            if (GridControl.DataSource != null)
            {
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.TrialBalanceIntID.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.TrialBalanceIntID.ToString()].Visible = false;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.CreatedDtTm.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.CreatedDtTm.ToString()].Visible = false;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.LastUpdatedDtTm.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.LastUpdatedDtTm.ToString()].Visible = false;
                }

            }
        }
        private void GridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            var gridView = sender as GridView;
            if (gridView != null)
            {
                // Forces the rows to be filtered again, so CustomRowFilter runs with the new
                // filter values.
                gridView.RefreshData();
            }
        }


        private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var gridView = sender as GridView;
            if (gridView != null)
            {
                // Setting Handled makes the grid use this visibility result in place of its own
                // filter evaluation.
                e.Visible = gridView.RegExFilter(gridView.GetRowHandle(e.ListSourceRow));
                e.Handled = true;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code 
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        private void InitializeComponent()
        {
            this.GridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.GridControl = new DevExpress.XtraGrid.GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridControl)).BeginInit();
            this.SuspendLayout();

            // 
            // GridView
            // 
            this.GridView.GridControl = this.GridControl;
            this.GridView.Name = "GridView";
            this.GridView.OptionsCustomization.AllowColumnMoving = false;
            this.GridView.OptionsCustomization.AllowGroup = false;
            this.GridView.OptionsMenu.EnableColumnMenu = false;
            this.GridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.GridView.OptionsSelection.MultiSelect = true;
            this.GridView.OptionsView.AllowHtmlDrawHeaders = true;
            this.GridView.OptionsView.ShowAutoFilterRow = true;
            this.GridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.GridView.OptionsView.ShowGroupPanel = false;
            this.GridView.ColumnFilterChanged += new System.EventHandler(this.GridView_ColumnFilterChanged);
            this.GridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GridView_CustomRowFilter);
            // 
            // GridControl
            // 
            this.GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridControl.Location = new System.Drawing.Point(0, 0);
            this.GridControl.MainView = this.GridView;
            this.GridControl.Name = "GridControl";
            this.GridControl.Size = new System.Drawing.Size(740, 362);
            this.GridControl.TabIndex = 0;
            this.GridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridView});
            this.GridControl.DataSourceChanged += new System.EventHandler(this.GridControl_DataSourceChanged);
            // 
            // TrialBalanceGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GridControl);
            this.Name = "TrialBalanceGridControl";
            this.Size = new System.Drawing.Size(740, 362);
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

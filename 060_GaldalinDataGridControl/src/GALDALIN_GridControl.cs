/*
 * Builds a DevExpress grid whose columns come from a list of column descriptions, binds it to the
 * first table of a DataSet, and forwards button clicks in editor cells to a caller-supplied
 * callback. Callers fill GridControlColumnList, AllowColumnFilter, GridDataSet and
 * OnGridButtonClicked, then call PopulateGrid, which rebuilds every column through
 * SetGridProperties before rebinding the data. TextButton columns share one button editor whose
 * click handler passes the first selected DataRow to the callback. DeleteSelectedRow and AddRows
 * act on the single view, gridView1.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using Galdalin.CommonLibrary;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace Galdalin.DataGridControl
{
    public class GridColumnList : List<GridColumnParameters>
    {
        public GridColumnList()
        {
        }
     }

    public class GridColumnParameters
    {
        public GridColumnParameters(string gridColumnName, GridColumnType gridColumnType, bool columnVisible,
                                    int columnIndex, string columnCaption)
        {
            GridColumnName = gridColumnName;
            TypeOfColumn = gridColumnType;
            ColumnVisible = columnVisible;
            ColumnIndex = columnIndex;
            ColumnCaption = columnCaption;
        }
        /// <summary>
        /// Same as the first constructor but also sets a width; the first constructor leaves
        /// ColumnWidth at -1.
        /// </summary>
        public GridColumnParameters(string gridColumnName, GridColumnType gridColumnType, bool columnVisible,
                                    int columnIndex, string columnCaption,int columnWidth)
        {
            GridColumnName = gridColumnName;
            TypeOfColumn = gridColumnType;
            ColumnVisible = columnVisible;
            ColumnIndex = columnIndex;
            ColumnCaption = columnCaption;
            ColumnWidth = columnWidth;
        }
        
        public string GridColumnName;
        public GridColumnType TypeOfColumn;
        /// <summary>
        /// ColumnIndex and ColumnWidth use -1 to mean "not set"; SetGridProperties then skips
        /// VisibleIndex or Width for that column.
        /// </summary>
        public bool ColumnVisible = true;
        public int ColumnIndex = -1;
        public string ColumnCaption = string.Empty;
        public int ColumnWidth = -1;
        
    }

    /// <summary>
    /// Only Image and TextButton get an editor in SetGridProperties; Text and Button columns fall
    /// through the switch and keep the grid's default editor.
    /// </summary>
    public enum GridColumnType { Button, Image, Text ,TextButton}
   
    /// <summary>
    /// Receives the DataRow of the first selected row when a TextButton cell's button is pressed.
    /// </summary>
    public delegate void GridButtonClicked(System.Data.DataRow GridSelectedRow);

    public class GridUserControl : DevExpress.XtraGrid.GridControl
    {
        #region Local Variables

        private System.ComponentModel.IContainer components;
        
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTab = new DevExpress.XtraGrid.Columns.GridColumn();
        /// <summary>
        /// This picture editor and the button editor are single shared instances, attached to every
        /// Image or TextButton column respectively.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit itemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
        private RepositoryItemButtonEdit itemButtonEdit = new RepositoryItemButtonEdit();
        public DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        
        /// <summary>
        /// Only Tables[0] of this DataSet is bound; a DataSet with no tables throws inside
        /// PopulateGrid.
        /// </summary>
        public System.Data.DataSet GridDataSet;
        #endregion

        #region Public Attributes
        public GridColumnList GridControlColumnList;
        public GridButtonClicked OnGridButtonClicked;
        public bool GridAllowRowHeader = false;
        public bool AllowColumnFilter = false;
        #endregion
        
        #region Constructors and Windows Form Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridUserControl));
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // 
            // this::gridView1
            //
            this.gridView1.GridControl = this;
            this.gridView1.Name = "gridView1";
    
            // 
            // EmbeddedNavigator
            // 
            this.EmbeddedNavigator.Name = "";

            this.MainView = this.gridView1;
            //
            //this::$this
            //
            resources.ApplyResources(this, "$this");
            this.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {this.gridView1});

            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        public GridUserControl()
        {
            InitializeComponent();
            GaldalinResManager.SetThreadCulture();
        }
        #endregion

        #region Public Methods

        public void AddRows()
        {
            gridView1.AddNewRow();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Columns are rebuilt on every call; when GridDataSet is null the columns are still reset
        /// but the data source is left as it was.
        /// </summary>
        public virtual void PopulateGrid()
        {
            try
            {
                SetGridProperties();
                if (GridDataSet  != null)
                {
                    // Clearing DataSource first makes the grid rebind even when the same
                    // DefaultView is assigned again.
                    DataSource = null;
                    DataSource = GridDataSet.Tables[0].DefaultView;
                }
            }
            catch (Exception ex)
            {
                // DisplayError throws the exception again, so callers of PopulateGrid still
                // receive it.
                DisplayError(ex);
            }
        }

        private void SetGridProperties()
        {
            try
            {
                // Clearing before adding keeps the shared editor at exactly one glyph button
                // across repeated PopulateGrid calls.
                itemButtonEdit.Buttons.Clear();
                itemButtonEdit.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
                // Clearing the columns stops repeated calls from stacking duplicate columns.
                this.gridView1.Columns.Clear();

                // A null GridControlColumnList throws here and the exception reaches the caller
                // through DisplayError.
                foreach (GridColumnParameters column in GridControlColumnList)
                {
                    gridColumnTab = new GridColumn();
                    gridColumnTab.Caption = column.ColumnCaption;
                    gridColumnTab.FieldName = column.GridColumnName;
                    gridColumnTab.Name = column.GridColumnName;
                    gridColumnTab.Visible = column.ColumnVisible;
                    // set column width if one was specified
                    if (column.ColumnWidth != -1)
                    {
                        gridColumnTab.Width = column.ColumnWidth;
                    }
                    gridColumnTab.OptionsFilter.AllowAutoFilter = AllowColumnFilter;   
                    gridColumnTab.OptionsFilter.AllowFilter = AllowColumnFilter;
                    gridColumnTab.OptionsColumn.ShowInCustomizationForm = false;
                    // Hidden columns, and columns whose ColumnIndex is not set (-1, which would hide
                    // them), get no visible index.
                    if (column.ColumnVisible && column.ColumnIndex != -1)
                    {
                        // For example, a visible column with ColumnIndex 2 gets VisibleIndex 2,
                        // while the same column with ColumnVisible false stays hidden whatever its
                        // index.
                        gridColumnTab.VisibleIndex = column.ColumnIndex;
                    }
                    switch (column.TypeOfColumn)
                    {
                        case GridColumnType.Image:
                            gridColumnTab.ColumnEdit = this.itemPictureEdit;
                            break;
                        case GridColumnType.TextButton:
                            gridColumnTab.ColumnEdit = this.itemButtonEdit;
                            // Removing before adding keeps exactly one handler attached, even with
                            // several TextButton columns or repeated PopulateGrid calls, so one
                            // click raises the callback once.
                            itemButtonEdit.ButtonClick -= new ButtonPressedEventHandler(this.itemButtonEdit_ButtonClick);
                            itemButtonEdit.ButtonClick += new ButtonPressedEventHandler(this.itemButtonEdit_ButtonClick);
                            break;
                    }
                    this.gridView1.Columns.Add(gridColumnTab);
                }

                gridView1.OptionsView.ColumnAutoWidth = true;
                gridView1.OptionsView.ShowGroupPanel = false;
                gridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
                gridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
                gridView1.OptionsView.ShowIndicator = false;

                gridView1.OptionsNavigation.EnterMoveNextColumn = false;
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }
        private void itemButtonEdit_ButtonClick(Object sender, ButtonPressedEventArgs e)
        {
            // Only the first selected handle is used, so with several rows selected the callback
            // still gets a single row.
            int[] iRows = gridView1.GetSelectedRows();
            if (iRows != null && iRows.Length > 0)
            {
                DataRow Row = gridView1.GetDataRow(iRows[0]);
                if (this.OnGridButtonClicked != null)
                {
                    this.OnGridButtonClicked(Row);
                    // UpdateCurrentRow is called only when a callback is attached, right after it
                    // runs on the row.
                    gridView1.UpdateCurrentRow();
                }
            }
        }

       private void DisplayError(Exception ex)
        {
            throw ex;
        }

        #endregion

        #region Public Methods

        public bool DeleteSelectedRow()
        {
            // For example, selected handles {5, 2, 7} are sorted to {2, 5, 7} and deleted as 7,
            // then 5, then 2.
            if (gridView1.SelectedRowsCount > 0)
            {
                int[] lRows = gridView1.GetSelectedRows();
                // Deletion goes from the highest handle down, since deleting a row shifts the
                // handles after it; returns false when nothing is selected.
                Array.Sort(lRows);
                for (int i = lRows.Length - 1; i >= 0; --i)
                {
                    gridView1.DeleteRow(lRows[i]);
                }
                return true;
            }

            return false;
        }
        #endregion
    }

}

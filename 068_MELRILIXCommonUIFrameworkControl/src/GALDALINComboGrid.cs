/*
 * A ComboBox whose drop-down holds a data grid instead of ordinary items, and whose closed box
 * shows one value taken from the grid's active row. Each time the drop-down opens,
 * ComboGrid_DropDownOpened clears the items, builds a new grid through GridStylesFill, binds it to
 * BindGridData and adds it as the only item. When a grid cell becomes active,
 * ComboBoxGrid_CellActivated reads the cell at ColumnIndex from the active row. It then swaps the
 * grid out for that text and selects it. The ComboBoxGrid field links these three methods:
 * GridStylesFill sets it, and the activation handler reads it.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// GALDALINComboGrid Control - This control is basically a ComboBox and XAMDataGrid put inside it as one of items.
    /// </summary>
    public class GALDALINComboGrid : ComboBox
    {
        #region Attributes

        /// <summary>
        /// Keeps the last shown text between activations, so it is added again as it stands if
        /// ComboBoxGrid is null.
        /// </summary>
        private string SelectedItemtoDisplay;
        private XamDataGrid ComboBoxGrid;

        #endregion

        #region Properties

        /// <summary>
        /// Indexes the cells of the active row; registered without metadata, so it defaults to 0,
        /// the first cell.
        /// </summary>
        public int ColumnIndex
        {
            get { return (int)GetValue(ColumnIndexProperty); }
            set { SetValue(ColumnIndexProperty, value); }
        }
        public IEnumerable BindGridData
        {
            get { return (IEnumerable)GetValue(BindGirdDataProperty); }
            set { SetValue(BindGirdDataProperty, value); }
        }
        /// <summary>
        /// Defaults to false, so the grid's column labels stay hidden unless this is set to true.
        /// </summary>
        public bool DisplayHeader
        {
            get { return (bool)GetValue(DisplayHeaderProperty); }
            set { SetValue(DisplayHeaderProperty, value); }
        }
        
        #endregion

        #region Dependency Properties

        private static readonly DependencyProperty ColumnIndexProperty =
            DependencyProperty.Register("ColumnIndex", typeof(int), typeof(GALDALINComboGrid));
        private static readonly DependencyProperty BindGirdDataProperty =
            DependencyProperty.Register("BindGridData", typeof(IEnumerable), typeof(GALDALINComboGrid));
        private static readonly DependencyProperty DisplayHeaderProperty =
            DependencyProperty.Register("DisplayHeader", typeof(bool), typeof(GALDALINComboGrid));
        #endregion 

        #region Constructors
        public GALDALINComboGrid()
        {
            DropDownOpened += new EventHandler(ComboGrid_DropDownOpened);
        }

        #endregion 

        #region Events

        public void ComboGrid_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                // Removes the previously shown text, or an earlier grid, so the new grid is the
                // drop-down's only item.
                Items.Clear();
                ComboBoxGrid = GridStylesFill();

                ComboBoxGrid.DataSource = BindGridData;
                this.Items.Add(ComboBoxGrid);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion 

        #region Methods

        public XamDataGrid GridStylesFill()
        {
            // Each call builds a fresh grid and stores it in the field as well as returning it, so
            // the activation handler reads the newest grid.
            ComboBoxGrid = new XamDataGrid();
            ComboBoxGrid.GroupByAreaLocation = GroupByAreaLocation.None;
            ComboBoxGrid.FieldSettings.AllowEdit = false;
            ComboBoxGrid.FieldLayoutSettings.HighlightAlternateRecords = true;
            ComboBoxGrid.FieldLayoutSettings.RecordSelectorLocation = RecordSelectorLocation.None;
            if (!DisplayHeader)
                ComboBoxGrid.FieldLayoutSettings.LabelLocation = LabelLocation.Hidden;

            //Bind event so that we can our selected item can be displayed on the comboboc rather then taking up entire area
            ComboBoxGrid.CellActivated += new EventHandler<Infragistics.Windows.DataPresenter.Events.CellActivatedEventArgs>(ComboBoxGrid_CellActivated);

            return ComboBoxGrid;
        }


        public void ComboBoxGrid_CellActivated(object sender, Infragistics.Windows.DataPresenter.Events.CellActivatedEventArgs e)
        {
            if (ComboBoxGrid != null)
            {
                // The cast expects the active record to be a data record.
                DataRecord activeRecord = (DataRecord)ComboBoxGrid.ActiveRecord;
                // With ColumnIndex 2, the third cell's value is shown; a null value becomes an
                // empty string through Convert.ToString.
                SelectedItemtoDisplay = Convert.ToString(activeRecord.Cells[ColumnIndex].Value);
            }
            // Replaces the grid with the chosen text, so the box holds one plain item that
            // SelectedItem can point at.
            Items.Clear();
            this.Items.Add(SelectedItemtoDisplay);
            //to make our user see the selected value declare the following code below.
            this.SelectedItem = SelectedItemtoDisplay;
        }
        #endregion
    }
}

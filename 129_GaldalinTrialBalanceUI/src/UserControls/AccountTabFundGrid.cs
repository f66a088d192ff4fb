/*
 * Read-only, single-selection list of funds, showing each fund with its total, type and subtype.
 * RefreshControl takes the DataHelper from the hosting FundsSetupView and binds a fresh DataView
 * over its FundTable. The resulting DataSourceChanged event first runs the base class's column
 * hiding, then this class's handler. That handler attaches lookup editors built from the helper's
 * fund, fund type and subtype tables and sets captions, widths and column order.
 */
using System;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public class AccountTabFundGrid : TrialBalanceGridControl
    {
        /// <summary>
        /// Set only by RefreshControl. The column handler dereferences it, so the grid must be
        /// bound through RefreshControl and not by assigning a data source directly.
        /// </summary>
        private DataHelper _dataHelper;

        public AccountTabFundGrid()
        {
            GridControl.DataSourceChanged += GridControl_DataSourceChanged;

            // These settings run after the base InitializeComponent and so override it; for
            // example, they turn off the base's multi-select. The whole grid is view-only.
            GridView.OptionsBehavior.Editable = false;
            GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            GridView.OptionsSelection.MultiSelect = false;
            GridView.FocusRectStyle = DrawFocusRectStyle.None;
            GridView.OptionsMenu.EnableColumnMenu = false;
            // With auto width off, the fixed column widths set below are kept instead of being
            // stretched to fill the control.
            GridView.OptionsView.ColumnAutoWidth = false;
        }

        private void GridControl_DataSourceChanged(object sender, EventArgs e)
        {
            if (GridControl.DataSource != null)
            {
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Sequence.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.Sequence.ToString()].Visible = false;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundIntID.ToString()) != null)
                {
                    // The fund editor renders the ID as code plus description, which is why the
                    // separate FundCharID and Description columns are hidden below.
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].ColumnEdit = new AccountTabFundEditor(_dataHelper.FundTable.DefaultView);
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].Caption = "Fund";
                    // DisplayText filtering makes the auto-filter row match the text shown in the
                    // cell instead of the integer ID.
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].Visible = true;
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].Width = 100;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIntID.ToString()) != null)
                {
                    var repositoryItem = new FundTypeGridEditControl(_dataHelper.FundTypeTable.DefaultView)
                                             {NullText = string.Empty}; // Remove null text on grid view
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].ColumnEdit = repositoryItem;
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Caption = "Fund Type";
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Name = "FundType";
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
                    // Together with the indexes 4 and 2 set for the other columns, this orders
                    // Fund Total, Fund Type and Fund Subtype left to right.
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].VisibleIndex = 3;
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Width = 75;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundSubTypeIntID.ToString()) != null)
                {
                    var repositoryItem = new FundSubTypeGridEditControl(_dataHelper.FundSubTypeTable.DefaultView)
                                             {NullText = string.Empty}; // Remove null text on grid view
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].ColumnEdit = repositoryItem;
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Caption = "Fund Subtype";
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Name = "FundSubtype";
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].VisibleIndex = 4;
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Width = 75;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundCharID.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.FundCharID.ToString()].Visible = false;
                }

                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Description.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.Description.ToString()].Visible = false;
                }

                if (GridView.Columns.ColumnByFieldName("FundBalance") != null)
                {
                    GridView.Columns["FundBalance"].FieldName = "FundBalance";
                    GridView.Columns["FundBalance"].Caption = "Fund Total";
                    GridView.Columns["FundBalance"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    // The n2 format shows two decimals with group separators; for example, 1234.5
                    // appears as 1,234.50 under an English culture.
                    GridView.Columns["FundBalance"].DisplayFormat.FormatString = "n2";
                    GridView.Columns["FundBalance"].Visible = true;
                    GridView.Columns["FundBalance"].VisibleIndex = 2;
                    GridView.Columns["FundBalance"].Width = 75;
                }
            }
        }

        public void RefreshControl()
        {
            _dataHelper = (ParentForm as FundsSetupView).DataHelper;
            // A new DataView keeps its own sort and filter state, separate from
            // FundTable.DefaultView, which the lookup editors are built from.
            GridControl.DataSource = new DataView(_dataHelper.FundTable);
        }

    }
}

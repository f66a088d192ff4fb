/*
 * Shows the account table in an editable grid, hiding internal columns, locking the account number
 * and description, and swapping the fund ID column for a fund lookup editor. RefreshControl takes
 * the shared DataHelper from the hosting FundsSetupView and binds its AccountTable, and that
 * binding triggers the column setup. Each later cell edit is written back through the helper, and
 * then AccountControl is asked to refresh its fund balance.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.UserControls
{
	public class AccountGrid : TrialBalanceGridControl
	{
        /// <summary>
        /// Must be assigned by the owner before any cell is edited, because the edit handler calls
        /// it without a null check.
        /// </summary>
        public AccountControl AccountControl; 
        private DataHelper _dataHelper;

		public AccountGrid()
		{
            GridControl.DataSourceChanged += GridControl_DataSourceChanged;
            GridView.CellValueChanged += GridView_CellValueChanged;
        }

        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Runs once for each changed cell, so every edit is written through immediately rather
            // than batched.
            _dataHelper.Update(GridView.GetDataRow(e.RowHandle), "Accounts");
            AccountControl.RefreshFundBalance();
        }

        private void GridControl_DataSourceChanged(object sender, EventArgs e)
        {
            // Runs after the base class's handler, which was subscribed first in the base
            // constructor. Each column is looked up by field name first, because the bound table
            // decides which columns exist.
            if (GridControl.DataSource != null)
            {
                if (GridView.Columns.ColumnByFieldName("UID") != null)
                {
                    GridView.Columns["UID"].Visible = false;
                }
                if (GridView.Columns.ColumnByFieldName("Account") != null)
                {
                    GridView.Columns["Account"].Caption = "Account #";
                    GridView.Columns["Account"].OptionsColumn.AllowEdit = false;
                }
                if (GridView.Columns.ColumnByFieldName("Description") != null)
                {
                    GridView.Columns["Description"].OptionsColumn.AllowEdit = false;
                }
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundIntID.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].Caption = "Fund";
                    // Needs _dataHelper to be set already, which RefreshControl guarantees by
                    // assigning it before it binds the data.
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].ColumnEdit = new AccountTabFundEditor(_dataHelper.FundTable.DefaultView);
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
                }
                if (GridView.Columns.ColumnByFieldName("Balance") != null)
                {
                    GridView.Columns["Balance"].Visible = false;
                }
            }
        }

        public void RefreshControl()
        {
            // If the control is not hosted on a FundsSetupView, the cast yields null and this line
            // throws NullReferenceException.
            _dataHelper = (ParentForm as FundsSetupView).DataHelper;
            GridControl.DataSource = _dataHelper.AccountTable;
        }
    }
}

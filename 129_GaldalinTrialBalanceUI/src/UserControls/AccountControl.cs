// The Accounts tab of the funds setup dialog: its source is not in the tree. The funds with their totals (FundGrid) sit
// beside the trial balance's accounts (AccountGrid), whose fund is picked in a lookup; each change of an account's fund
// is saved by the account grid, which then has the fund totals worked out again here.
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public class AccountControl : UserControl
    {
        public readonly AccountTabFundGrid FundGrid = new AccountTabFundGrid { Name = "FundGrid", Dock = DockStyle.Left, Width = 360 };
        public readonly AccountGrid AccountGrid = new AccountGrid { Name = "AccountGrid", Dock = DockStyle.Fill };

        public AccountControl()
        {
            AccountGrid.AccountControl = this;
            Controls.Add(AccountGrid);
            Controls.Add(FundGrid);
        }

        /// <summary>Binds both grids to the dialog's data and works out the fund totals.</summary>
        public void RefreshControl()
        {
            FundGrid.RefreshControl();
            AccountGrid.RefreshControl();
            RefreshFundBalance();
        }

        public void EnableDisable(bool enabled)
        {
            AccountGrid.GridView.OptionsBehavior.Editable = enabled;
        }

        /// <summary>Shows the accounts of the balance type now chosen, with the fund totals they give.</summary>
        public void RefreshBalances()
        {
            AccountGrid.RefreshControl();
            RefreshFundBalance();
        }

        /// <summary>Rebinds the accounts, so their fund lookup lists the funds as they are now.</summary>
        public void RefreshDropDowns()
        {
            AccountGrid.RefreshControl();
        }

        /// <summary>Each fund's total is the sum of the balances of the accounts assigned to it.</summary>
        public void RefreshFundBalance()
        {
            var dataHelper = (ParentForm as FundsSetupView)?.DataHelper;
            if (dataHelper?.FundTable == null || dataHelper.AccountTable == null) return;
            var fundId = GridHelper.ColumnName.FundIntID.ToString();
            var balance = GridHelper.ColumnName.Balance.ToString();
            foreach (DataRow fund in dataHelper.FundTable.Rows)
            {
                fund["FundBalance"] = dataHelper.AccountTable.Rows.Cast<DataRow>()
                    .Where(account => account[fundId] != System.DBNull.Value && Equals(account[fundId].ToString(), fund[fundId].ToString()))
                    .Sum(account => account[balance] == System.DBNull.Value ? 0m : System.Convert.ToDecimal(account[balance]));
            }
        }
    }
}

/*
 * Declares a quick-view window. It shows totals as text for assets, liabilities and equity,
 * revenue, expense and net income, with selectors for trial balance, grouping and balance
 * abbreviation.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using Presenters;

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface IQuickViewView : IGenericBaseView<QuickViewPresenter>
    {
        /// <summary>
        /// The totals are strings, so any number formatting is done before they are set.
        /// </summary>
        string ExpenseText { get; set;}
        string NetincomeText { get; set;}
        string RevenueText { get; set;}
        string LiabilityAndEquityText { get; set; }
        string AssetsText { get; set;}

        string TrialBalanceGuid { get; set; }
        string GroupingName { get; set; }
        string BalanceAbbreviationName { get; set; }

        DataTable TrialBalanceDataSource { set; }
        DataTable GroupingDataSource { set; }
        DataTable BalanceAbbreviationDataSource { set; }

        /// <summary>
        /// Read-only display name of the chosen trial balance, next to the settable
        /// TrialBalanceGuid.
        /// </summary>
        string TrialBalanceName { get; }
    }
}

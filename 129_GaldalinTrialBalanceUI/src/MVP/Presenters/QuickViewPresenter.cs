/*
 * Fills a quick-view screen for a trial balance: the view's selections drive model queries, and
 * the results flow back into view data sources and summary label texts. Changing the trial balance
 * refreshes the grouping and then the balance abbreviation. Either of those, or a balance
 * abbreviation with no rows, recomputes the revenue, expense, asset, liability-and-equity and net
 * income texts. Two helpers turn a raw string into label text, alignment and colour.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class QuickViewPresenter : GenericBasePresenter<QuickViewModel, IQuickViewView>
    {
        private readonly string _currencyFormat;

        public QuickViewPresenter(ICommandContext commandContext, QuickViewModel model, IQuickViewView view)
            : base(commandContext, model, view)
        {
            // The currency symbol is put into a custom two-section format, where the second
            // section is for negatives. For example, with "$" outside French Canada, -1234.5
            // becomes "($1,234.50)".
            _currencyFormat = string.Format(Localizer.IsFrenchCanada
                                                ? "#,##0.00 {0};(#,##0.00 {0})"
                                                : "{0}#,##0.00;({0}#,##0.00)", Localizer.CurrencySymbol);
        }

        /// <summary>
        /// An empty or null value yields an empty string, and other unparseable text yields
        /// "#Value". In both cases isOk is false and numericTemp is zero, so the results can be
        /// passed straight to SetLabelFormat.
        /// </summary>
        public string GetLabelText(string value, out double numericTemp, out bool isOk)
        {
            String returnVal = String.Empty;
            if (Double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out numericTemp))
            {
                returnVal = numericTemp.ToString(_currencyFormat, CultureInfo.CurrentCulture);
                isOk = true;
            }
            else
            {
                if (!String.IsNullOrEmpty(value))
                {
                    returnVal = "#Value";
                }
                isOk = false;
            }

            return returnVal;
        }

        /// <summary>
        /// Parsed numbers are right-aligned, red when negative and black otherwise. Failures are
        /// left-aligned and red.
        /// </summary>
        public void SetLabelFormat(out ContentAlignment alignment, out Color color, double numericTemp, bool isOk)
        {
            if (isOk)
            {
                alignment = ContentAlignment.TopRight;
                color = numericTemp < 0 ? Color.Red : Color.Black;
            }
            else
            {
                alignment = ContentAlignment.TopLeft;
                color = Color.Red;
            }
        }

        /// <summary>
        /// When no table comes back, the view keeps its previous data source and guid.
        /// </summary>
        public void RefreshView_TrialBalance()
        {
            DataSet filteredData = _model.GetTrialBalance();
            if (filteredData != null && filteredData.Tables.Count > 0)
            {
                View.TrialBalanceDataSource = filteredData.Tables[0];
                View.TrialBalanceGuid = _model.WorkpaperGuid;
            }
        }

        public void RefreshView_Grouping()
        {
            DataSet grouping = _model.GetGrouping();
            if (grouping == null) return;
            if (grouping.Tables.Count > 0)
            {
                View.GroupingDataSource = grouping.Tables[0];
                if (grouping.Tables[0].Rows.Count > 0)
                {
                    // The first cell of the first row becomes the selected grouping. With no rows,
                    // the previous name is kept.
                    View.GroupingName = grouping.Tables[0].Rows[0][0].ToString();
                }
            }
        }

        public void RefreshView_BalanceAbbreviation()
        {
            // Cleared first, so a null result leaves the view with no balance abbreviations.
            View.BalanceAbbreviationDataSource = null;
            DataSet balance = _model.GetBalanceAbbreviation();
            if (balance != null && balance.Tables.Count > 0)
            {
                View.BalanceAbbreviationDataSource = balance.Tables[0];
                if(balance.Tables[0].Rows.Count > 0)
                {
                    
                    View.BalanceAbbreviationName = balance.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    // With no row to select, the labels are recomputed from the names the view
                    // already holds.
                    RefreshView_Labels();
                }
            }
        }

        public void RefreshView_Labels()
        {
            String balAbbrev = View.BalanceAbbreviationName;
            String grouping = View.GroupingName;

            // Both names must be set. They are parsed as integers below, and int.Parse throws if
            // either is not numeric.
            if (!String.IsNullOrEmpty(balAbbrev) && !String.IsNullOrEmpty(grouping))
            {
                // The context is disposed when this block ends, so every link value must be read
                // inside it.
                using (IContext context = Context.Instance)
                {
                    ITBLink tbLink = TBLinkFactory.CreateTBLink((TBLinkType)(-2), context.GetBinder((BinderGuid)_model.BinderGuid));
                    tbLink.TrialBalanceName = View.TrialBalanceName;
                    tbLink.GroupingListIntID = int.Parse(grouping);
                    tbLink.BalanceTypePeriodMappingIntID = int.Parse(balAbbrev);

                    // Each Target assignment must come before its Value read, because the one link
                    // object is reused for every category.
                    tbLink.Target = "R";
                    View.RevenueText = tbLink.Value.ToString();
                    decimal result;
                    if (!decimal.TryParse(View.RevenueText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out result))
                        View.RevenueText = result.ToString(CultureInfo.CurrentCulture.NumberFormat);

                    tbLink.Target = "X";
                    View.ExpenseText = tbLink.Value.ToString();
                    if (!decimal.TryParse(View.ExpenseText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out result))
                        View.ExpenseText = result.ToString(CultureInfo.CurrentCulture.NumberFormat);

                    tbLink.Target = "A";
                    View.AssetsText = tbLink.Value.ToString();

                    tbLink.Target = "L";
                    decimal liability;
                    // A liability or equity value that fails to parse counts as zero in the sum.
                    decimal.TryParse(tbLink.Value.ToString(), out liability);

                    tbLink.Target = "E";
                    decimal equity;
                    decimal.TryParse(tbLink.Value.ToString(), out equity);

                    View.LiabilityAndEquityText = Convert.ToString(liability + equity);
                    // Net income is revenue plus expense, read back from the label texts that were
                    // set above.
                    View.NetincomeText = Convert.ToString(GaldalinConvert.ToDouble(View.RevenueText, CultureInfo.CurrentCulture.NumberFormat) + GaldalinConvert.ToDouble(View.ExpenseText, CultureInfo.CurrentCulture.NumberFormat));
                }
            }
            else
            {
                View.ExpenseText = string.Empty;
                View.NetincomeText = string.Empty;
                View.RevenueText = string.Empty;
                View.LiabilityAndEquityText = string.Empty;
                View.AssetsText = string.Empty;
            }
        }

        public void HandleTrialBalanceChange()
        {
            if (!String.IsNullOrEmpty(View.TrialBalanceGuid))
            {
                Model.WorkpaperGuid = View.TrialBalanceGuid;
                // Grouping goes first because RefreshView_BalanceAbbreviation may call
                // RefreshView_Labels, which reads GroupingName.
                RefreshView_Grouping();
                RefreshView_BalanceAbbreviation();
            }
        }

        public void HandleGroupingChange()
        {
            RefreshView_Labels();
        }

        public void HandleBalanceAbbreviationChange()
        {
            RefreshView_Labels();
        }
    }
}

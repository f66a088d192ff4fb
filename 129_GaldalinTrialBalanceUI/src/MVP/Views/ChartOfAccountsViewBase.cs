/*
 * Base class for the chart-of-accounts form, binding GenericBaseFormView to
 * ChartOfAccountsPresenter as its presenter type and adding nothing beyond an empty constructor.
 */
using AttributesAspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Repositories;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class ChartOfAccountsViewBase : GenericBaseFormView<Galdalin.TrialBalance.UI.MVP.Presenters.ChartOfAccountsPresenter>
    {
        public ChartOfAccountsViewBase()
        {
        }
    }
}

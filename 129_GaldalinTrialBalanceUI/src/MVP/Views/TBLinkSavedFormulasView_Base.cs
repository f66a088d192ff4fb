/*
 * Gives the saved-formulas form a concrete, non-generic base class bound to
 * TBLinkSavedFormulasPresenter.
 */
using PostSharp.Aspects.Advices;
using PostSharp.Aspects;

using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBLinkSavedFormulasView_Base : GenericBaseFormView<TBLinkSavedFormulasPresenter>
    {
        [OnExceptionAdvice()]
        public TBLinkSavedFormulasView_Base()
        {
        }
    }
}

/*
 * Shows the saved TB link formulas dialog modally for a save request. It builds the model from the
 * request and hands the presenter the static SaveFormulaAction on TBLinkSaveRequest as its action.
 * The presenter fills the view before it is shown. The view is owned by the given parent form and
 * is disposed once the dialog closes.
 */
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class TBLinkSavedFormulasOrchestrator :
    Orchestrator<TBLinkSavedFormulasModel, ITBLinkSavedFormulasView, TBLinkSavedFormulasPresenter>
{
    #region Constructors

    [Trace]
    public TBLinkSavedFormulasOrchestrator(ICommandContext commandContext) : base(commandContext)
    {
    }
    #endregion
        
    #region Public Methods

    //This method takes the saverequest as a parameter.
    [Trace]
    public void Run(Form parent, TBLinkSaveRequest saveRequest)
    {
        using var view = new TBLinkSavedFormulasView();
        var model = new TBLinkSavedFormulasModel(_commandContext, saveRequest);
        var presenter = new TBLinkSavedFormulasPresenter(_commandContext, model, view,
            TBLinkSaveRequest.SaveFormulaAction);
        view.AttachToPresenter(presenter);
        presenter.RefreshView();
        // Passing parent makes that form the owner of the modal dialog.
        view.ShowDialog(parent);
    }
    #endregion
}

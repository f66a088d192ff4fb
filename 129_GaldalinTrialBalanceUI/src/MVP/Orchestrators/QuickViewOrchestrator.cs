/*
 * Opens the quick view dialog under the trial balance state manager. RunWithStateMgr passes the
 * private Run to TBStateMgr.Run as the tbQuickView process. Run builds the model from the command
 * context's binder GUID and its default trial balance workpaper GUID, attaches a presenter and
 * shows the view modally.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class QuickViewOrchestrator :
    Orchestrator<QuickViewModel, IQuickViewView, QuickViewPresenter>
{
    #region Constructors

    [Trace]
    public QuickViewOrchestrator(ICommandContext commandContext) : base(commandContext)
    {
    }
    #endregion
        
    #region Public Methods

    [Trace]
    public void RunWithStateMgr()
    {
        TBStateMgr.Run(_commandContext, TBProcess.tbQuickView, () => Run());
    }

    [Trace]
    private void Run()
    {
        using var view = new QuickViewView();
        // The binder GUID goes through EntityGuid's string conversion. The workpaper GUID is
        // formatted with "B", which gives 32 hex digits with hyphens inside braces, such as
        // {00000000-0000-0000-0000-000000000000}.
        var model = new QuickViewModel((string)(EntityGuid)_commandContext.BinderGuid, ((EntityGuid)_commandContext.DefaultTrialBalanceWorkpaperGuid).Guid.ToString("B"));
        var presenter = new QuickViewPresenter(_commandContext, model, view);
        view.AttachToPresenter(presenter);
        view.ShowDialog();
    }
    #endregion
}

/*
 * Validates a cell formula and opens a drill-down dialog for it. Run stops with a message when the
 * context has no workpaper, when no formula is given, or when the text contains no TBLink after
 * normalising. Formulas with DISCLink( are unfrozen first. Display builds the model and presenter,
 * refreshes the view and shows it modally.
 */
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class TBLinkDrillDownOrchestrator :
    Orchestrator<TBLinkDrillDownModel, ITBLinkDrillDownView, TBLinkDrillDownPresenter>
{
    #region Constructors

    [Trace]
    public TBLinkDrillDownOrchestrator(ICommandContext commandContext) : base(commandContext)
    {
    }
    #endregion
        
    #region Internal Methods

    [Trace]
    internal void Display(string tbLink)
    {
        using var view = new TBLinkDrillDownView();
        var model = new TBLinkDrillDownModel(_commandContext, tbLink);
        var presenter = new TBLinkDrillDownPresenter(_commandContext, model, view);
        view.AttachToPresenter(presenter);
        // The view is filled before ShowDialog, so it opens already populated.
        presenter.RefreshView();
        view.ShowDialog();
    }
    #endregion
        
    #region Public Methods

    [Trace]
    public void Run(string tbLink)
    {
        // Guid.Empty in the context means there is no workpaper, so nothing is drilled into.
        if (_commandContext.WorkpaperGuid == Guid.Empty)
        {
            ErrorHandler.DisplayMessageBox(MessageId.MID_WORKPAPER_DOES_NOT_EXIST, MsgBoxStyle.OkOnly);
            return;
        }

        if (tbLink == null)
        {
            ErrorHandler.DisplayMessageBox(MessageId.MID_NO_CELL_WITH_FORMULA_SELECTED, MsgBoxStyle.OkOnly);
            return;
        }

        // Any occurrence of DISCLink( causes the formula text to be unfrozen before the TBLink
        // checks.
        if (tbLink.IndexOf("DISCLink(") >= 0)
        {
            tbLink = FormulaHelper.UnfreezeFormulas(tbLink);
        }

        // Start 1 and count -1 replace every occurrence. The binary compare changes only exact
        // upper case, so "=TBLINK(" becomes "=TBLink(" while "tblink" is left unchanged and later
        // fails the check.
        tbLink = Strings.Replace(tbLink, "TBLINK", "TBLink", 1, -1, CompareMethod.Binary);
        // The case-sensitive search then accepts only the normalised spelling TBLink.
        if (tbLink != null && tbLink.IndexOf("TBLink") >= 0)
        {
            Display(tbLink);
        }
        else
        {
            ErrorHandler.DisplayMessageBox(MessageId.MID_CANNOT_DRILL_CELL_IS_NOT_TBLINK);
        }
    }
    #endregion
}

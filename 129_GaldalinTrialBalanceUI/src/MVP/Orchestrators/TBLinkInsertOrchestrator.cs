/*
 * Opens the non-modal dialog that inserts a TB link formula. It first reserves the tbNewTBLink
 * process in the global trial balance state manager for the current location and binder. The
 * formula and font given at construction pass straight into the model. The view is shown with
 * Show, not ShowDialog, and its window handle goes back to the caller. IntPtr.Zero means the
 * dialog was refused because another process held the state, or it failed before its handle was
 * read. If opening throws, the state for the location is cleared again.
 */
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class TBLinkInsertOrchestrator :
    Orchestrator<TBLinkInsertModel, ITBLinkInsertView, TBLinkInsertPresenter>
{
    /// <summary>
    /// The formula and the font are kept only to build the TBLinkInsertModel in Run.
    /// </summary>
    private readonly string _tbLinkFormula;
    private readonly FontInformation _fontInfo;

    #region Constructors

    [Trace]
    /// <param name="tbLinkFormula">This is the tblink value for whichever 
    /// of this orchestrator's host methods is calling the orchestrator</param>
    /// <param name="fontInfo">This is the font for whichever of this 
    /// orchestrator's host methods is calling the orchestrator</param>
    public TBLinkInsertOrchestrator(ICommandContext commandContext, string tbLinkFormula, FontInformation fontInfo) :
        base(commandContext)
    {
        _tbLinkFormula = tbLinkFormula;
        _fontInfo = fontInfo;
    }
    #endregion
        
    #region Public Methods

    /// <summary>
    /// This method is used to establish the state manager used to control
    /// opening and closing dialogs and grid entries.
    /// </summary>
    [Trace]
    public IntPtr RunWithStateMgr(TBLinkInsertPresenter.DelegateTbLinkInsertAction delegateTbLinkInsertAction)
    {
        var hwnd = IntPtr.Zero;
        var tbStateInfo = TBStateMgr.GlobalInstance.FindTBStateWhichPreventsRequest(_commandContext.TBLocation, TBProcess.tbNewTBLink, (string)(EntityGuid)_commandContext.BinderGuid);
        // tbNone means no process blocks the request. The same returned state object is then
        // filled in and stored to claim the location.
        if (tbStateInfo.eTBProcess == TBProcess.tbNone)
        {
            tbStateInfo.binderGuid = (string)(EntityGuid)_commandContext.BinderGuid; 
            tbStateInfo.eTBProcess = TBProcess.tbNewTBLink; 
            tbStateInfo.eTBLocation = _commandContext.TBLocation; 
            TBStateMgr.GlobalInstance.SetTBState(tbStateInfo);
            hwnd = Run(delegateTbLinkInsertAction);
        }
        else
        {
            // Message id 0 is passed with the text from GetErrorMessage for the process that
            // blocks the request.
            ErrorHandler.DisplayMessageBox(0, MsgBoxStyle.OkOnly,
                TBStateMgr.GetErrorMessage(tbStateInfo.eTBProcess));
        }

        return hwnd;
    }

    [Trace]
    private IntPtr Run(TBLinkInsertPresenter.DelegateTbLinkInsertAction delegateTbLinkInsertAction)
    {
        var hwnd = IntPtr.Zero;
        try
        {
            // The view is not in a using block because it must outlive this method while it stays
            // open.
            var view = new TBLinkInsertView();
            // Reading Handle makes WinForms create the window, so the handle exists before the
            // model and presenter are built.
            hwnd = view.Handle;
            var model = new TBLinkInsertModel(_commandContext, _tbLinkFormula, _fontInfo);
            var presenter = new TBLinkInsertPresenter(_commandContext, model, view, delegateTbLinkInsertAction);
            view.AttachToPresenter(presenter);
            presenter.RefreshView();
            // Show returns at once, so the reserved state stays set after this method ends on
            // success.
            view.Show();
        }
        catch (Exception exc)
        {
            GaldalinTrace.WriteException(exc);
            // After a failure, clearing the state lets later requests at this location go ahead.
            // hwnd may still be nonzero if the handle was read before the exception.
            TBStateMgr.GlobalInstance.ClearTBState(_commandContext.TBLocation);
        }

        return hwnd;
    }
    #endregion
}

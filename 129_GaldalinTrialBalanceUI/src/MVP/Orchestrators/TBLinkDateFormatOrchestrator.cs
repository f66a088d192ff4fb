/*
 * Shows the date format dialog for TB links and returns the format the user chose. RunWithStateMgr
 * runs the private Run through TBStateMgr as the tbNewDateFormat process, and a closure writes the
 * result into a local variable. Any exception is traced and shown as an error. The value is traced
 * either way and then returned.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class TBLinkDateFormatOrchestrator :
    Orchestrator<TBLinkDateFormatModel, ITBLinkDateFormatView, TBLinkDateFormatPresenter>
{
    #region Constructors

    [Trace]
    public TBLinkDateFormatOrchestrator(ICommandContext commandContext) : base(commandContext)
    {
    }
    #endregion
        
    #region Public Methods

    /// <summary>
    /// Runs the dialog form.
    /// </summary>
    /// <returns>The selected date format.</returns>
    [Trace]
    public string RunWithStateMgr()
    {
        // The result stays empty if the state manager never invokes the lambda or if Run throws.
        var dateFormat = string.Empty;
        try
        {
            TBStateMgr.Run(_commandContext, TBProcess.tbNewDateFormat, () => { dateFormat = Run(); });
        }
        catch (Exception exc)
        {
            GaldalinTrace.WriteException(exc);
            AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
        }
        finally
        {
            // This trace runs on both the success path and the failure path, so it records an
            // empty string when nothing was chosen.
            GaldalinTrace.WriteFunctionCall(dateFormat, 0);
        }

        return dateFormat;
    }

    /// <summary>
    /// Runs the dialog form.
    /// </summary>
    /// <returns>The selected date format.</returns>
    [Trace]
    private string Run()
    {
        using var view = new TBLinkDateFormatView();
        view.Form_Load();
        // The dialog is kept out of the taskbar before it is shown.
        view.ShowInTaskbar = false;
        view.ShowDialog();

        // GetDateType is read after the modal dialog closes but before the using declaration
        // disposes the view.
        return view.GetDateType();
    }
    #endregion
}

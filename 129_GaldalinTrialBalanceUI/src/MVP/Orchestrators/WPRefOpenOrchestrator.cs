/*
 * Lets the user pick a workpaper from the binder in a modal dialog and hands the choice back
 * through ref and out parameters. The model starts from the incoming index and name, and the
 * presenter refreshes the view from it before the dialog opens.
 */
using System;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    [Log]
    public class WPRefOpenOrchestrator : Orchestrator<WPRefOpenModel, IWPRefOpenView, WPRefOpenPresenter>
    {
        public WPRefOpenOrchestrator(ICommandContext commandContext) : base(commandContext)
        {
        }

        public void Run(ref string wpIndex, ref string wpName, out bool shouldOpenWp)
        {
            using (new FunctionTimer())
            {
                // Set before the try so the caller sees false on cancel or after any caught
                // exception.
                shouldOpenWp = false;

                try
                {
                    using (WPRefOpenView view = new WPRefOpenView())
                    {
                        WPRefOpenModel wpRefOpenModel = new WPRefOpenModel(_commandContext.BinderGuid, wpIndex, wpName);
                        WPRefOpenPresenter wpRefOpenPresenter = new WPRefOpenPresenter(_commandContext, wpRefOpenModel, view);

                        view.AttachToPresenter(wpRefOpenPresenter);

                        wpRefOpenPresenter.RefreshView();

                        // Only an OK result copies the model's index and name back; any other
                        // result leaves the caller's values unchanged.
                        if (view.ShowDialog() == DialogResult.OK)
                        {
                            wpIndex = wpRefOpenModel.WorkpaperIndex;
                            wpName = wpRefOpenModel.WorkpaperName;
                            shouldOpenWp = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the dialog work are traced and shown here rather than
                    // rethrown, so they do not reach the caller.
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
        }

    }
}

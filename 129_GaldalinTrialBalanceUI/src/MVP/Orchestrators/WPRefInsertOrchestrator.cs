/*
 * Shows the dialog for inserting a workpaper reference, either modally or as a nonmodal window.
 * Both paths build a model from the binder guid and stop with an error when it has no workpaper
 * index and name pairs. Otherwise they attach a presenter, which receives the supplied delegate,
 * and refresh the view before showing it. The nonmodal path records the window handle so that a
 * later launch brings that window forward instead of creating another.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LanteLio.RefactoringTask;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    [Log]
    public class WPRefInsertOrchestrator : Orchestrator<WPRefInsertModel, IWPRefInsertView, WPRefInsertPresenter>
    {
        public WPRefInsertOrchestrator(ICommandContext commandContext) : base(commandContext)
        {

        }

        [Log]
        public void LaunchModal(ICommandContext commandContext, string wpGuidToExclude, WPRefInsertPresenter.DelegateInsertWPRefAction delegateInsertWpRefAction)
        {
            WPRefInsertView wpRefInsertView = new WPRefInsertView();
            try
            {
                WPRefInsertModel wpRefInsertModel = new WPRefInsertModel(commandContext.BinderGuid);

                // An empty pair list raises ErrorMessageException, which the catch below traces
                // and shows to the user instead of opening the dialog.
                if (!wpRefInsertModel.WorkpaperIndexNamePairs.Any())
                    throw new ErrorMessageException(MessageId.OneOrMoreTBOrBinderNotLoadedOrOpened);

                WPRefInsertPresenter wpRefInsertPresenter = new WPRefInsertPresenter(_commandContext, wpRefInsertModel, wpRefInsertView, commandContext.HostedByExcel, delegateInsertWpRefAction);
                wpRefInsertView.AttachToPresenter(wpRefInsertPresenter);
                wpRefInsertPresenter.RefreshView();
                wpRefInsertView.ShowDialog();
            
            }
            catch (ErrorMessageException ex)
            {
                GaldalinTrace.WriteException(ex);
                ex.DisplayErrorMessage();
            }
            finally
            {
                // Runs on success and on failure, including exceptions other than
                // ErrorMessageException, which still propagate after the view is disposed.
                wpRefInsertView?.Dispose();
                wpRefInsertView = null;

            }
        }

        public void LaunchNonmodal(ICommandContext commandContext, int columnId, string accountNumber, WPRefInsertPresenter.DelegateInsertWPRefAction delegateInsertWpRefAction)
        {
            // Returns before any model is built when a nonmodal form was found and focused.
            if (ValidateFormExists()) return;

            try
            {
                WPRefInsertModel wpRefInsertModel = new WPRefInsertModel(commandContext.BinderGuid);
                if (!wpRefInsertModel.WorkpaperIndexNamePairs.Any())
                    throw new ErrorMessageException(MessageId.OneOrMoreTBOrBinderNotLoadedOrOpened);
                // Column and account are preset only when the current workpaper is a trial
                // balance; otherwise they stay as the model constructor left them.
                if (commandContext.Workpaper.IsTrialBalance)
                {
                    wpRefInsertModel.ColumnUid = columnId;
                    wpRefInsertModel.AccountNumber = accountNumber;
                }

                WPRefInsertView wpRefInsertView = new WPRefInsertView();
                WPRefInsertPresenter wpRefInsertPresenter = new WPRefInsertPresenter(_commandContext, wpRefInsertModel, wpRefInsertView, commandContext.HostedByExcel, delegateInsertWpRefAction);
                wpRefInsertView.AttachToPresenter(wpRefInsertPresenter);
                wpRefInsertPresenter.RefreshView();
                wpRefInsertView.Show();
                // Stored after Show so that the handle refers to the displayed window, which stays
                // open after this method returns.
                ActiveNonmodalForms.HwndInsertWPRef = wpRefInsertView.Handle;
            }
            catch (ErrorMessageException ex)
            {
                GaldalinTrace.WriteException(ex);
                ex.DisplayErrorMessage();
            }
        }

        private bool ValidateFormExists()
        {
            // Replaces the stored handle with whatever ValidateHwnd returns; a nonzero result is
            // brought to the foreground and reported as an existing form.
            ActiveNonmodalForms.HwndInsertWPRef = GlobalFunctions.ValidateHwnd(ActiveNonmodalForms.HwndInsertWPRef);
            if (ActiveNonmodalForms.HwndInsertWPRef != IntPtr.Zero)
                user32.SetForegroundWindow(ActiveNonmodalForms.HwndInsertWPRef.ToInt32());
            return ActiveNonmodalForms.HwndInsertWPRef != IntPtr.Zero;

        }
    }
}

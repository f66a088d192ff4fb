/*
 * Holds the binder and workpaper GUIDs for a quick link and resolves the binder, its trial balance
 * and its grouping list from them on each access. Configure must run first to set the GUIDs. The
 * two Break methods loop while the linked tax return is not found in the running tax application.
 * Each pass prompts the user through ErrorHandler, until the return opens or the user's answer
 * ends the loop.
 */
using Microsoft.VisualBasic;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
    public class TBQuickLinkInfo
    {
        public BinderGuid BinderGuid { get; private set; }
        public WorkpaperGuid WorkpaperGuid { get; private set; }

        /// <summary>
        /// Each read opens Context.Instance in a using block and looks the binder up again, so
        /// TrialBalance and GroupingList repeat that lookup.
        /// </summary>
        public IBinderEntity Binder
        {
            get
            {
                using (var context = Context.Instance)
                {
                    return context.GetBinder(BinderGuid);
                }
            }
        }

        /// <summary>
        /// Yields null when the binder is not found, and GroupingList does the same when the trial
        /// balance is missing.
        /// </summary>
        public ITrialBalanceEntity TrialBalance => Binder?.GetTrialBalance(WorkpaperGuid);

        public IGroupingListEntity GroupingList => TrialBalance?.TaxSoftwareInterface.GroupingList;

        public void Configure(string binderGuid, string workpaperGuid)
        {
            BinderGuid = (BinderGuid)binderGuid;
            WorkpaperGuid = (WorkpaperGuid)workpaperGuid;
        }

        private bool IsTaxReturnOpen()
        {
            var taxApplicationWrapper = TaxApplicationWrapperFactory.CreateTaxApplication(TrialBalance);
            // Returns false when the tax application is not running, without asking for the
            // return.
            if (!taxApplicationWrapper.IsTaxApplicationRunning())
                return false;

            var taxApp = taxApplicationWrapper.GetTaxApplication();
            // The return is found by the trial balance's tax return id and vendor year; a null
            // result counts as not open.
            var taxReturn = taxApplicationWrapper.GetTaxReturn(taxApp, TrialBalance.TaxSoftwareInterface.TaxReturnId,
                TrialBalance.TaxSoftwareInterface.TaxVendorYear.Year);

            return taxReturn != null;
        }

        /// <summary>
        /// Must not be taking place in a try so that if the tax return closed 
        /// while we are waiting the global error handler won't pop up.
        /// </summary>
        /// <param name="isUpdate"></param>
        /// <returns>true unless the user decided to cancel the update.</returns>
        public bool BreakOrRetryIfTaxReturnNotOpen(bool isUpdate)
        {
            // Interfaces flagged IsGlobalfx skip the check and count as open.
            if (TrialBalance.TaxSoftwareInterface.IsGlobalfx)
            {
                return true;
            }

            // Each pass re-checks IsTaxReturnOpen before prompting.
            for (;;)
            {
                if (IsTaxReturnOpen())
                {
                    return true;
                }

                if (isUpdate)
                {
                    // For updates, a prompt result of 3 breaks out and returns false; any other
                    // result loops to check again.
                    if ((int)ErrorHandler.HandleError(MessageId.TaxReturnNotOpenForUpdate,
                        MsgBoxStyle.OkCancel | MsgBoxStyle.YesNo | MsgBoxStyle.Critical |
                        MsgBoxStyle.Question, string.Empty, string.Empty, true, 2) == 3)
                    {
                        break;
                    }
                }
                else if ((int)ErrorHandler.HandleError(
                    MessageId.TaxReturnNotOpenForAdd,
                    MsgBoxStyle.OkCancel | MsgBoxStyle.YesNo | MsgBoxStyle.Critical |
                    MsgBoxStyle.Question, "", "", false, 3) != 2)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }

            // Reached only by the break in the update branch.
            return false;
        }

        /// <summary>
        /// Must not be taking place in a try so that if the tax return closed 
        /// while we are waiting the global error handler won't pop up.
        /// </summary>
        /// <param name="isUpdate"></param>
        /// <returns>Possible results are OK, Cancel, and Retry</returns>
        public EnumMessageResult BreakOrRetryOrCancelIfTaxReturnNotOpen(bool isUpdate)
        {
            EnumMessageResult result;

            for (;;)
            {
                if (IsTaxReturnOpen())
                {
                    return EnumMessageResult.OK;
                }

                if (isUpdate)
                {
                    // The prompt result is cast straight to EnumMessageResult. Retry or Cancel
                    // leave the loop and are returned as is, so Retry does not loop here; any
                    // other result checks again.
                    result = (EnumMessageResult)ErrorHandler.HandleError(MessageId.TaxReturnNotOpenRetryOrCancel,
                        MsgBoxStyle.OkCancel | MsgBoxStyle.YesNo | MsgBoxStyle.Critical |
                        MsgBoxStyle.Question, string.Empty, string.Empty, true, 3);
                    if (result == EnumMessageResult.Retry || result == EnumMessageResult.Cancel)
                    {
                        break;
                    }
                }
                else if ((int)ErrorHandler.HandleError(
                    MessageId.TaxReturnNotOpenForAdd,
                    MsgBoxStyle.OkCancel | MsgBoxStyle.YesNo | MsgBoxStyle.Critical |
                    MsgBoxStyle.Question, "", "", false, 3) != 2)
                {
                    continue;
                }
                else
                {
                    return EnumMessageResult.Cancel;
                }
            }

            // Reached only from the update branch, so result holds Retry or Cancel.
            return result;
        }
    }
}

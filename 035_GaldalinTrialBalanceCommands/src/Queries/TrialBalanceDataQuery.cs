/*
 * Answers trial balance questions for commands. The tax line check builds a new TBQuickLinkJump
 * per call and delegates to it. Binder flags go through GetBinderState, which keeps them as
 * strings in StateCacheMgr per binder and key, computing and storing a value on a miss.
 * IsConsolidateTbInBinder passes a precondition and a value function into it.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Commands.Queries
{
    public static class TrialBalanceDataQuery
    {
        [FunctionTrace]
        [ExceptionTrace]
        public static Boolean HasTaxLine(String binderGuid, String workpaperGuid, String sTaxLine)
        {
            TBQuickLinkJump tbQuickLinkJump = new TBQuickLinkJump();

            return tbQuickLinkJump.HasTaxLine(binderGuid, workpaperGuid, sTaxLine);
        }

        [FunctionTrace]
        [ExceptionTrace]
        private static Boolean GetBinderState(
            String                   	binderGuid,
            String                      key,
            Func<Boolean>               checkPreconditionFunc,
            Func<Boolean>               getValueFunc)
        {
            Boolean result = false;

            // A null precondition counts as met; a failed one returns false without reading or
            // writing the cache.
            if (checkPreconditionFunc == null || checkPreconditionFunc())
            {
                String value = StateCacheMgr.Instance.GetBinderState(binderGuid, key);

                // An empty string means nothing is cached yet; the computed result, or false with
                // no getValueFunc, is stored as "True" or "False".
                if (value == String.Empty)
                {
                    if (getValueFunc != null)
                    {
                        result = getValueFunc();
                    }

                    StateCacheMgr.Instance.SetBinderState(binderGuid, key, result.ToString());
                }
                else
                {
                    // Text that is not a bool is turned into a number, and any nonzero value gives
                    // true, so "1" gives true and "0" gives false.
                    result = Boolean.TryParse(value, out result) ? result : Convert.ToBoolean(value.ToDouble());
                }
            }

            return result;
        }

        [FunctionTrace]
        [ExceptionTrace]
        public static Boolean IsConsolidateTbInBinder(ICommandContext commandContext)
        {
            // The method name is the cache key; outside a workpaper the result is false.
            return GetBinderState
            (
                commandContext.BinderGuid,
                "IsConsolidateTbInBinder",
                () => commandContext.IsWorkpaper,
                () => commandContext.Binder.HasConsolidatedTrialBalanceNotInTrashOrConflict()
            );
        }
    }
}

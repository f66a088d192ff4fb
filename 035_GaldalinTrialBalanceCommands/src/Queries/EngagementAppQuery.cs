/*
 * Static query entry points that read engagement state for callers: process and read-only checks,
 * current-user paths, workpaper conflict state, trial balance ids and guid validity. Each method
 * carries FunctionTrace and ExceptionDiscard attributes and delegates to GlobalFunctions,
 * CurrentUserEntity, the command context or a short-lived Context.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Commands.Queries
{
    public static class EngagementAppQuery
    {
        [FunctionTrace]
        [ExceptionDiscard]
        public static Boolean InvokeIsFensatiaRunning()
        {
            return GlobalFunctions.IsFensatiaRunning();
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static Boolean InvokeIsCarbon(ICommandContext commandContext)
        {
            // Returns the workpaper's read-only flag; commandContext and its Workpaper are
            // dereferenced directly.
            return commandContext.Workpaper.IsReadOnly;
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static String InvokeGetCurrentUserDocPath()
        {
            return CurrentUserEntity.DocPath;
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static String InvokeGetLogonSqlComputerName()
        {
            return CurrentUserEntity.LogonSqlComputerName;
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static Boolean InvokeIsWorkpaperInConflict(String binderGuid, String workpaperGuid)
        {
            // The context is disposed when the using block ends, so entity values are read inside
            // it.
            using (IContext context = Context.Instance)
            {
                IBinderEntity binderEntity = context.GetBinder(binderGuid);
                // If no binder matches binderGuid, the null-conditional leaves workpaperEntity
                // null instead of throwing.
                IWorkpaperEntity workpaperEntity = binderEntity?.GetWorkpaper(workpaperGuid);

                // False when the binder or the workpaper is missing; true only for a found
                // workpaper whose IsConflict is set.
                return workpaperEntity != null && workpaperEntity.IsConflict;
            }
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static String InvokeGetTrialBalanceGuid(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using (IContext context = Context.Instance)
            {
                ITrialBalanceEntity trialBalanceEntity = context.GetTrialBalance(binderGuid, workpaperGuid);

                // An empty string stands for "no trial balance found" rather than null.
                return trialBalanceEntity != null ? trialBalanceEntity.TrialBalanceGuid : String.Empty;
            }
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static String InvokeGetTrialBalanceGuidFromLists(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using (IContext context = Context.Instance)
            {
                // Same lookup as InvokeGetTrialBalanceGuid, so both return the same value for the
                // same guids.
                ITrialBalanceEntity trialBalanceEntity = context.GetTrialBalance(binderGuid, workpaperGuid);

                return trialBalanceEntity != null ? trialBalanceEntity.TrialBalanceGuid : String.Empty;
            }
        }

        [FunctionTrace]
        [ExceptionDiscard]
        public static Boolean InvokeIsValidGuid(String guid)
        {
            return GlobalFunctions.IsValidGuid(guid);
        }
    }
}

/*
 * Runs the import conversion wizard for a given import source and returns the workpaper id
 * produced by ImportConversionWizardOrchestrator.Run. Invoke places the work inside TBStateMgr.Run
 * under the TBProcess chosen by the caller. InvokeInternal validates the command context and then
 * runs the orchestrator directly.
 */
using System;

using PostSharp.Aspects;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.UI.MVP.Import;
using Galdalin.TrialBalance.Infrastructure.Services;

namespace Galdalin.TrialBalance.Commands.TB
{
    
    public static class ImportConversionWizardCommand
    {
        
        public static WorkpaperGuid Invoke(ICommandContext commandContext, ImportSourceType importSource, TBProcess tbProcess)
        {
            // Guid.Empty is converted to a WorkpaperGuid and stays the result unless the lambda
            // sets it.
            WorkpaperGuid result = Guid.Empty;
            TBStateMgr.Run(commandContext, tbProcess,
            () =>
            {
                result = InvokeInternal(commandContext, importSource);
            });
            return result;
        }

        /// <summary>
        /// Public, so it can be called without the TBStateMgr wrapper; validation still runs first
        /// either way.
        /// </summary>
        public static WorkpaperGuid InvokeInternal(ICommandContext commandContext, ImportSourceType importSource)
        {
            Validate(commandContext);
            
            return new ImportConversionWizardOrchestrator(commandContext, importSource).Run();
        }

        private static void Validate(ICommandContext commandContext)
        {
            if(commandContext.AvailableOnlyInEngagement)
            {
                throw new ErrorMessageException(MessageId.ImportReTBNotAvailableForRapidTBPRopOrWhenLockLevelOfEngagementDiffers);
            }
            if (commandContext.Workpaper.IsInTrashOrConflict)
            {
                throw new ErrorMessageException(MessageId.AddWorkpaperTBActionCanNotBePerformedOnDeletedWorkpaper, MsgBoxStyle.Critical);
            }
            if(!commandContext.Binder.HasNonConsolidatedTrialBalanceNotInTrashOrConflict())
            {
                throw new ErrorMessageException(MessageId.ClassificationsAndTrialBalancesNeeded, MsgBoxStyle.Critical);
            }
            if (!LicenseEntityQueries.HasTBLicense())
            {
                throw new ErrorMessageException(MessageId.LicenseNeeded);
            }
        }
    }
}

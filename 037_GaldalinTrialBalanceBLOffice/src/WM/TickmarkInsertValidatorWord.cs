/*
 * Decides whether a tickmark may be inserted at the current Word selection. Conditions that must
 * be reported to the user (the engagement flag, comments-only protection, tracked-changes
 * protection on non-engagement workpapers, and the protection check delegated to
 * WordDocumentValidator) throw ErrorMessageException. An unsuitable selection for the workpaper's
 * type makes the method return false instead. The checks run in a fixed order, so the first
 * failing condition decides which message the user sees.
 */
using Microsoft.Office.Interop.Word;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    public class TickmarkInsertValidatorWord
    {
        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        public static bool ValidateBeforeInserting(ICommandContextWord commandContext)
        {
            if (commandContext.AvailableOnlyInEngagement)
            {
                throw new ErrorMessageException(MessageId.TickmarkInsert_NotAvailableOutsideOpenEngagement);
            }
            if (commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments)
            {
                throw new ErrorMessageException(MessageId.Tickmark_FileMustBeUnprotectedToInsert, MsgBoxStyle.Critical);
            }
            // Tracked-changes protection is tolerated only for engagement-level workpapers; every other
            // type is rejected here.
            if (commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyRevisions && commandContext.Workpaper.WorkpaperType != WorkpaperType.EngagementLevel)
            {
                throw new ErrorMessageException(MessageId.Tickmark_FileTrackedChanges, MsgBoxStyle.Critical);
            }

            // This runs after the two protection-type checks, so comments-only and tracked-changes
            // documents get their own messages first; it reuses the comments-only message id.
            WordDocumentValidator.ValidateFileIsOrCanBeUnprotected(commandContext.Document, MessageId.Tickmark_FileMustBeUnprotectedToInsert);

            bool isValid;
            // Engagement-level workpapers are checked with IsSelectionValidTargetKT and
            // group-level ones with IsSelectionValidTargetKC. Any other workpaper type skips both
            // checks and counts as valid. For example, a group-level workpaper whose KC check
            // returns true reaches the final branch and yields true.
            if (commandContext.Workpaper.WorkpaperType == WorkpaperType.EngagementLevel && !WordExternalMacroRunner.IsSelectionValidTargetKT(commandContext.WordApp, 16))
            {
                isValid = false;
            }
            else if (commandContext.Workpaper.WorkpaperType == WorkpaperType.GroupLevel && !WordExternalMacroRunner.IsSelectionValidTargetKC(commandContext.WordApp, 2))
            {
                isValid = false;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }
    }
}

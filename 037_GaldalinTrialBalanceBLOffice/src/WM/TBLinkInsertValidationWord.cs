/*
 * Checks in a fixed order whether a trial balance link may be inserted into a Word document. The
 * first check that fails throws an ErrorMessageException with its own message, and returning
 * normally means insertion may proceed.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    public static class TBLinkInsertValidationWord
    {
        public static void ValidateBefore(ICommandContextWord commandContext)
        {
            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.PublishAvailableOnlyInEngagement);

            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.OperationUnavailableOnBinderOnTrash, MsgBoxStyle.Critical);

            if (commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments)
                throw new ErrorMessageException(MessageId.ReleaseTextProtection, MsgBoxStyle.Critical);

	        ProtectionStatus protectionStatus;
	        // The protection scope is opened only to learn whether the document can be
	        // unprotected, and it is disposed right after that check.
	        using (new ScopeWordProtection(commandContext.Document, out protectionStatus, false))
	        {
				if (protectionStatus == ProtectionStatus.ProtectedCannotUnprotect)
					throw new ErrorMessageException(MessageId.CantUnprotectWorkBook, MsgBoxStyle.Critical);
			}
        }
    }
}

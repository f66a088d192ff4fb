using System;

using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;

using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    /// <summary>
    /// Class provides common validation for WPRef ribbon button.
    /// </summary>
    public static class WPRefInsertValidationWord
    {
        /// <summary>
        /// Validates the document before some action execution and throws ErrorMessageException
        /// if the execution must be broken.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public static void ValidateBefore(ICommandContextWord commandContext)
        {
            // The first failing check throws an ErrorMessageException; when none fails, the method
            // returns normally.
            try
            {
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ErrMsgSectionNotAvailableOutOfEngagement);

                if (commandContext.Workpaper.IsInTrashOrConflict)
                {
                    throw new ErrorMessageException(MessageId.ErrMsgInConflictTrashWorkpaperUnavailable, MsgBoxStyle.Critical);
                }

                // Comment-only protection is rejected outright, before the general unprotect check
                // runs.
                if (commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments)
                {
                    throw new ErrorMessageException(MessageId.ErrMsgFileProtectedPasswordRequired, MsgBoxStyle.Critical);
                }

                // Throws if the document is protected and cannot be unprotected.
                WordDocumentValidator.ValidateFileIsOrCanBeUnprotected(commandContext.Document);
            }
            catch (Exception ex)
            {
                throw;//No need to wrap - allow to throw inner ErrorMessageException and log others if not handled "forever"
            }
        }

    }
}

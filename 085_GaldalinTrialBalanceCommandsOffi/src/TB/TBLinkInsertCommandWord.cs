/*
 * Starts insertion of a TB link into a Word document and completes the insert when the link dialog
 * calls back. InvokeNonmodal checks, in this order, engagement scope, trash or conflict state, the
 * TB license, frozen or comment-only protection, and whether the binder has a trial balance
 * outside trash or conflict. Any failure becomes an ErrorMessageException that is traced and
 * shown. It then opens a Word protection scope, captures the first selected field's code and the
 * selection font, and hands them to TBLinkInsertCommand with InvokeInsert as the callback.
 * InvokeInsert builds a new Word command context, applies the request's font to the selection and
 * runs the insert action.
 */
using System;

using Microsoft.Office.Interop.Word;

using Application = Microsoft.Office.Interop.Word.Application;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Commands.Office;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.TrialBalance.UI.MVP.Presenters;

using TBLink = Galdalin.TrialBalance.BL.TBLink;

using VbMsgBoxResult = Microsoft.VisualBasic.MsgBoxResult;
using VbMsgBoxStyle = Microsoft.VisualBasic.MsgBoxStyle;

namespace Galdalin.TrialBalance.Commands.Office.TB;

public static class TBLinkInsertCommandWord
{
    /// <summary>
    /// Invoke insert TB link from toolbar button.
    /// </summary>
    /// <param name="commandContext">The context.</param>
    public static void InvokeNonmodal(ICommandContextWord commandContext)
    {
        try
        {
            if (commandContext.AvailableOnlyInEngagement)
            {
                throw new ErrorMessageException(MessageId.TbLink_TbLinkForWorkpapersOnly);
            }

            if (commandContext.Workpaper.IsInTrashOrConflict)
            {
                throw new ErrorMessageException(MessageId.NoTbLinkInRecoveryBinOrRestoreConflict,
                   VbMsgBoxStyle.Critical);
            }

            if (!LicenseEntityQueries.HasTBLicense())
            {
                throw new ErrorMessageException(MessageId.NoLicenseForThisTemplate);
            }

            // Comment-only protection is rejected before the protection scope opens. Read-only
            // protection is checked inside the scope.
            if (commandContext.Workpaper.IsFrozen ||
               commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments)
            {
                throw new ErrorMessageException(MessageId.NoTbLinkInProtectedOrFrozenDocument,
                   VbMsgBoxStyle.Critical);
            }

            // 18570 - A TB LINK CANNOT BE INSERTED BECAUSE THERE ARE NO TRIAL BALANCE FILES
            if (!BinderEntityExtensions.HasTrialBalanceNotInTrashOrConflict(commandContext.Binder))
            {
                throw new ErrorMessageException(MessageId.AddTbLinkNoTrialBalancesInBinder,
                   VbMsgBoxStyle.Critical);
            }

            ProtectionStatus protectionstatus;
            // The out value reports how the document was protected. The third argument is true
            // only when the command id is TBLinkChangeFontCommand.
            using (ScopeWordProtection ScopedProtectionRemoved = new ScopeWordProtection(commandContext.Document,
               out protectionstatus,
               commandContext.CommandId == Enums.CommandId.TBLinkChangeFontCommand))
            {
                // Protection applied by the user, or read-only protection, still blocks insertion
                // inside the scope.
                if (protectionstatus == ProtectionStatus.ProtectedByUser ||
                   commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyReading)
                {
                    throw new ErrorMessageException(MessageId.NoTbLinkInProtectedOrFrozenDocument,
                       VbMsgBoxStyle.Critical);
                }

                string Field = string.Empty;
                Application app = commandContext.WordApp as Application;

                // With a column selection no field code is read, so Field stays empty. Otherwise
                // only the first field of the selection is used (Word collections start at 1), and
                // Field also stays empty when the selection has no fields.
                if (app.Selection.Type != WdSelectionType.wdSelectionColumn)
                {
                    if (app.Selection.Fields.Count > 0)
                    {
                        Field = app.Selection.Fields[1].Code.Text;
                    }
                }

                var wfi = new WordFontInformation();
                // The font of the current selection is passed to the dialog command together with
                // the field code.
                FontInformation fontinfo = wfi.Capture(app.Selection.Font);

                TBLinkInsertCommand.InvokeNonmodal(commandContext,
                   Field,
                   fontinfo,
                   InvokeInsert);
            }
        }
        catch (ErrorMessageException ex)
        {
            // Only ErrorMessageException is caught here. Any other exception propagates to the
            // caller.
            GaldalinTrace.WriteException(ex);
            ex.DisplayErrorMessage();
            return;
        }
    }

    /// <summary>
    /// Insert TB link from TB Link dialog.
    /// </summary>
    /// <param name="request">The request.</param>
    public static void InvokeInsert(TBLinkInsertRequest request)
    {
        // The callback receives only the request, so the context is rebuilt from the global Word
        // application, with the insert dialog as its origin.
        ICommandContextWord commandContext = CommandContextWord.CreateInstance(
           WordInProcGlobals.WordApp,
           Enums.CommandOrigin.TBLinkInsertDialog,
           Enums.CommandId.TBLinkInsertCommand
        );
        // Apply font settings
        WordFontInformation wfi = new WordFontInformation();
        // The font is applied to the current selection before the insert, so the inserted link
        // takes that formatting.
        wfi.Apply(request.FontInfo, commandContext.WordApp.Selection.Font);

        TBLinkInsertActionWord action = new TBLinkInsertActionWord(commandContext, request);
        action.Insert();
    }
}

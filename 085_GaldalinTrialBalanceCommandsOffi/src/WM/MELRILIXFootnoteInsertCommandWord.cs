/*
 * Inserts a footnote file chosen by the user into the active Word document at the selection, then
 * refreshes the workpaper. Invoke first stops with an ErrorMessageException for engagement-only
 * contexts, for workpapers in trash or conflict, for documents whose protection is neither
 * form-fields-only nor comments-only, and for finalized binders. It then needs a configured
 * footnote folder and opens a file dialog there. It inserts the chosen file only after the license
 * check for that file's GUIDs passes.
 */
using Galdalin.TrialBalance.AuditIntegration.Enums;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP;
using System;
using System.Windows.Forms;
using BL = Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office.Factories;
using WConst = Microsoft.Office.Interop.Word.Constants;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    
    public static class MELRILIXFootnoteInsertCommandWord
    {
        public static void Invoke(BL.Office.ICommandContextWord commandContext)
        {
            if (commandContext.AvailableOnlyInEngagement)
            {
                throw new ErrorMessageException(MessageId.DisplayErrorIfEnhancedReportIsSelected);
            }

            if (commandContext.Workpaper.IsInTrashOrConflict)
            {
                throw new ErrorMessageException(MessageId.CommandsMELRILIXFootnoteInsertCommandsWorkpaperIdMissing, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }

            if ((commandContext.Document.ProtectionType != Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyFormFields
               && commandContext.Document.ProtectionType != Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyComments)
               || commandContext.Binder.IsFinalized)
            {
                throw new ErrorMessageException(MessageId.WorkpaperImportIsNotAllowed, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }

            // Appending the backslash means an empty or null setting yields exactly "\", which is
            // how a missing folder is detected below.
            string melrilixFootnotesPath = TBSettings.GetMillerFootNotesPath() + @"\"; 
            if (melrilixFootnotesPath == @"\")
            {
                throw new ErrorMessageException(MessageId.MELRILIXFootnoteFolderPathMissing);
            }

            string filePathName = MELRILIXFootnoteInsertCommand.ShowInsertFileDialog(melrilixFootnotesPath);
            // An empty path means the dialog returned no file; nothing is inserted, but focus is
            // still restored below.
            if (filePathName.Length > 0)
            {
                string commandGuid = String.Empty;
                string melrilixFootnoteGuid = String.Empty;
                // This is the default message, shown if the license query fails without setting
                // its own message through the ref argument.
                MessageId messageId = MessageId.WorkpaperFootnoteLicenseDoesNotExist;
                // Both GUIDs are read from the chosen file and fill the two ref strings before the
                // license lookup.
                MELRILIXFootnotesInsertAction.GetMELRILIXFootnoteGuid(filePathName, ref commandGuid, ref melrilixFootnoteGuid);
                if (!LicenseEntityQueries.GetFensaTiaLicenseMillerFootNote(commandContext.BinderGuid, commandGuid, melrilixFootnoteGuid, ref messageId))
                {
                    ErrorHandler.DisplayMessageBox(messageId, Microsoft.VisualBasic.MsgBoxStyle.Critical, string.Empty);
                    return;
                }
                
                commandContext.WordApp.Selection.InsertFile(filePathName);
                // The refresh gets a new Ribbon-origin context for the same Word application, with
                // RefreshWp as its command.
                WorkpaperRefreshCommandWord.InvokeWithStateMgr(BL.Office.CommandContextWord.CreateInstance(
                        commandContext.WordApp,
                        BL.Enums.CommandOrigin.Ribbon,
                        CommandId.RefreshWp));

            }
            // This is skipped on the license failure return and whenever one of the checks above
            // throws.
            commandContext.WordApp.ActiveWindow.SetFocus();
        }
    }
}

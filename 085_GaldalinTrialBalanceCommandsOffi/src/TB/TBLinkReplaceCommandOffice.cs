/*
 * Validates the host document, then hands TB link replacement to the shared command together with
 * a host-specific action object, TBLinkReplaceActionWord or TBLinkReplaceActionExcel. In Word the
 * command is refused when the active document allows only form fields or only comments, or when
 * the workpaper is frozen; on success, focus returns to the active window. In Excel it is refused
 * when the active sheet is protected. The one exception is an LS report in enhanced mode whose
 * current sheet is the first one.
 */
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;
using System;
using Galdalin.CommonLibrary.Office;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using PostSharp.Reflection;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static class holding the TBLinkReplaceCommand command logic
    /// </summary>
    public static class TBLinkReplaceCommandOffice
    {
        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextWord commandContext)
        {
            // Mouse pointer default to I-beam
            commandContext.WordApp.System.Cursor = Microsoft.Office.Interop.Word.WdCursorType.wdCursorNormal;

            // Validations before executing the command
            // Check if document is protected or workpaper is frozen
            if ((commandContext.WordApp.GetActiveDocumentSafely().ProtectionType == Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyFormFields || commandContext.Workpaper.IsFrozen) ||
                commandContext.WordApp.GetActiveDocumentSafely().ProtectionType == Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyComments)
            {
                throw new ErrorMessageException(MessageId.WorkbookOrWorksheetIsProtected, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }

            // The Word action object is built from the same context and passed alongside it, so
            // the shared command performs host work through that object.
            Galdalin.TrialBalance.Commands.TB.TBLinkReplaceCommand.Invoke(commandContext,
                new TBLinkReplaceActionWord(commandContext));

             commandContext.WordApp.ActiveWindow.SetFocus();
        }

        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // Validations before executing the command
            // Validate if the sheet is protected
            if ((commandContext.Workpaper.IsLSReport && commandContext.IsEnhancedReport && commandContext.Sheet.Index == 1) == false &&
                (commandContext.ExcelApp.ActiveWorkbook.IsActiveSheetProtected()))
            {
                throw new ErrorMessageException(MessageId.NotPossibleWorkbookProtected, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }
                   
            Galdalin.TrialBalance.Commands.TB.TBLinkReplaceCommand.Invoke(commandContext,
                new TBLinkReplaceActionExcel(commandContext));
        }
    }
}

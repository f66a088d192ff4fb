/*
 * Guards and launches the shared quick view command from Word and Excel. Both overloads refuse to
 * run when the context reports AvailableOnlyInEngagement, throwing ErrorMessageException. Word
 * also refuses workpapers in trash or conflict with a critical message box style, and restores
 * focus to the active window afterwards. The Word overload's true return is reached only when
 * nothing throws.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;
using PostSharp.Patterns.Diagnostics;
using Word = Microsoft.Office.Interop.Word;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static class holding the QuickViewCommandOffice command logic
    /// </summary>
    public static class QuickViewCommandOffice
    {
        /// <summary>
        /// Invokes QuickView functionality
        /// </summary>
        /// <param name="commandContext"></param>
        public static bool Invoke(ICommandContextWord commandContext)
        {
            #region 1 - show error if workbook is chartviewer
            // Quick View should not be available in Binder workbook - moving out since it applies to Word as well
            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.TrialBalanceCommandWorkbookMustBeEngagementWorkpaper);
            #endregion

            #region 2 - if workpaper is in attic, it cannot be edited, show error
            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.CannotPerformThisActionInWorkpaperInAttic, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            #endregion

            Galdalin.TrialBalance.Commands.TB.QuickViewCommand.Invoke(commandContext);

            commandContext.WordApp.ActiveWindow.SetFocus();

            return true;
        }

        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // Unlike the Word overload, this path skips the trash or conflict check and does not
            // move focus after the shared command.
            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.TrialBalanceCommandWorkbookMustBeEngagementWorkpaper);

            Galdalin.TrialBalance.Commands.TB.QuickViewCommand.Invoke(commandContext);
        }
    }
}

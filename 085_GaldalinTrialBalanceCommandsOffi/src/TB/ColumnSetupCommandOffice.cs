/*
 * Runs the shared column setup command from Word or Excel, adding host-specific steps around it.
 * In Word it resets the cursor and rejects workpapers in trash or conflict by throwing
 * ErrorMessageException. It then delegates to the shared command and returns focus to the active
 * window. In Excel it records the Context time stamp and the command bar's view id, then delegates
 * with the view id passed by reference. If either value changed afterwards, it repopulates the
 * view combo box and refreshes the workpaper when auto refresh is on.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;
using PostSharp.Patterns.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Commands.Office.WM;
using Word = Microsoft.Office.Interop.Word;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static class holding the ColumnSetupCommandOffice command logic
    /// </summary>
    public static class ColumnSetupCommandOffice
    {
        #region word specific methods

        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextWord commandContext)
        {
            #region 1 - mouse pointer default to I-beam
            commandContext.WordApp.System.Cursor = Word.WdCursorType.wdCursorNormal;
            #endregion

            #region 2 - if workpaper is in attic, it cannot be edited, show error
            // Throwing here ends the command before the shared logic runs, so a workpaper in trash
            // or conflict is left untouched.
            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.CannotPerformThisActionInWorkpaperInAttic);
            #endregion

            Galdalin.TrialBalance.Commands.TB.ColumnSetupCommand.Invoke(commandContext);

            commandContext.WordApp.ActiveWindow.SetFocus();
        }

        #endregion

        #region Excel specific methods
        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // Both time stamp reads happen inside this using block, before Context.Instance is
            // disposed.
            using (var context = Context.Instance)
            {
                var currentTimeStamp = context.TimeStamp;

                //get viewid from command bar if available
                var viewId = ExcelCommandBarHelper.ViewId;

                // The shared command may replace viewId through the ref parameter; comparing it
                // afterwards with the command bar's stored value shows whether a different view
                // was chosen.
                Galdalin.TrialBalance.Commands.TB.ColumnSetupCommand.Invoke(commandContext, ref viewId);

                //update command bar combo box if view id has changed
                //view id updates irrespective of auto refresh property. So no need to 
                //have condition on auto refresh
                if ((currentTimeStamp !=  context.TimeStamp) || viewId != ExcelCommandBarHelper.ViewId)
                {
                    ExcelCommandBarHelper.PopulateViewComboBox(commandContext, viewId);
                    // A refresh needs both a change and auto refresh being on. For example, a
                    // changed view id with auto refresh off only repopulates the combo box.
                    if (TBSettings.GetAutoRefresh())
                    {
                        WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                    }
                }
            }
        }
        #endregion
    }
}

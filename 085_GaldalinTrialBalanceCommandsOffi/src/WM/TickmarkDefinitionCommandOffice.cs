using Microsoft.Office.Interop.Word;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.TickmarkDefinition;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
namespace Galdalin.TrialBalance.Commands.Office.WM
{
    /// <summary>
    /// Shows the tickmark definitions form and rebuilds the tickmark toolbar only when definitions
    /// changed.
    /// </summary>
    public static class TickmarkDefinitionCommandOffice
    {
        /// <summary>
        /// Thực thi lệnh Định nghĩa Tickmark
        /// </summary>
        public static void Invoke(ICommandContextWord commandContext)
        {
            if (commandContext.AvailableOnlyInEngagement)
            {
                // Hồ sơ này chỉ thực hiện trong giấy tờ làm việc.
                throw new ErrorMessageException(MessageId.EDIT_WORKPAPER_ONLY);
            }
            if (commandContext.Workpaper.IsInTrashOrConflict)
            {
                // Giấy tờ đang ở trong thùng rác. Vui lòng đưa về từ thùng rác để thực hiện thao tác này.
                throw new ErrorMessageException(MessageId.ERR_0050, Microsoft.VisualBasic.MsgBoxStyle.Critical);
            }

            // show_tickmark_definitions_frm
            var orchestrator = new TickmarkDefinitionOrchestrator(commandContext);
            // The form runs to completion before Changed is read, so the toolbar reflects the
            // saved definitions.
            orchestrator.RunWithStateMgr(false);
            // Word deletes the old toolbar before refreshing it, so the new toolbar is built from
            // scratch.
            if (orchestrator.Changed)
            {
                // Nếu có thay đổi tickmark thì
                // * Remove Tickmark Toolbar
                WordToolbar.DeleteTickMarkToolbar(commandContext.WordApp.CommandBars);

                // * Vẽ lại Tickmark bar
                WordTickmarkToolbar.Refresh(commandContext.WordApp);
            }        
            // Focus goes back to the document window after the form closes, whether or not
            // anything changed.
            commandContext.WordApp.ActiveWindow.SetFocus();
        }

        /// <summary>
        /// Thực thi lệnh Định nghĩa Tickmark
        /// </summary>
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // A missing workbook is reported before the engagement check, which reads the workbook
            // context.
            if (commandContext.Workbook == null)
                throw new ErrorMessageException(MessageId.SELECT_WORKBOOK_NOTICE);
            if (commandContext.AvailableOnlyInEngagement)
            {
                // Hồ sơ này chỉ thực hiện trong giấy tờ làm việc.
                throw new ErrorMessageException(MessageId.EDIT_WORKPAPER_ONLY);
            }

            // show_tickmark_definitions_frm
            var orchestrator = new TickmarkDefinitionOrchestrator(commandContext);
            orchestrator.RunWithStateMgr(false);
            // Excel updates its toolbar in place through a single call instead of deleting it
            // first.
            if (orchestrator.Changed)
            {
                // * Vẽ lại Tickmark bar
                ExcelTickmarkToolbar.ChangeTickmark(commandContext.ExcelApp);
            }           
        }
    }
}

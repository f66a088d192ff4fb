using System;
using Microsoft.Office.Interop.Word;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    /// <summary>
    /// Entry points that open the document a workpaper reference points to, taking the reference
    /// text from the Word selection or the active Excel cell.
    /// </summary>
    public static class WPRefOpenCommandOffice
    {
        /// <summary>
        /// Thực thi lệnh mở trở về tham chiếu
        /// </summary>
        public static bool Invoke(ICommandContextWord commandContext)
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
            // A null selection text becomes empty, so the later Replace and comparison never run
            // on null.
            string linkText = commandContext.WordApp.Selection.Text != null ? commandContext.WordApp.Selection.Text.Trim() : string.Empty;
            // Paragraph marks are stripped so a selection ending in one still matches the
            // reference text.
            linkText = linkText.Replace("\r", string.Empty);
            // Chr(7) is the character Word reports for an end-of-cell mark in a table; a selection
            // holding only that mark counts as no reference.
            if (linkText == Microsoft.VisualBasic.Strings.Chr(7).ToString())
            {
                linkText = string.Empty;
            }

            WPRefOpenCommand.InvokeWithStateMgr(commandContext, linkText, null);
            commandContext.WordApp.ActiveWindow.SetFocus();
            return true;
        }

        /// <summary>
        /// Thực thi lệnh mở trở về tham chiếu.
        /// </summary>
        public static void Invoke(ICommandContextExcel commandContext)
        {
            if (commandContext.Workbook == null)
                throw new ErrorMessageException(MessageId.SELECT_WORKBOOK_NOTICE);
            if (commandContext.AvailableOnlyInEngagement)
            {
                // Hồ sơ này chỉ thực hiện trong giấy tờ làm việc.
                throw new ErrorMessageException(MessageId.EDIT_WORKPAPER_ONLY);
            }
            // Test summary workpapers are rejected before any cell is read.
            if (commandContext.Workpaper.WorkpaperType == Infrastructure.Enums.WorkpaperType.TestSummary)
            {
                // Không thể thực hiện thao tác này trên TBLV do giấy tờ là TBLV.EXCEL.
                throw new ErrorMessageException(MessageId.ERR_0045);
            }
            var activeChecklistTitle = string.Empty;
            // An empty, null or missing cell leaves the title empty rather than passing "null"
            // text on.
            if (commandContext.Cell != null && commandContext.Cell.Value != null && string.IsNullOrEmpty(commandContext.Cell.Value.ToString()) == false)
                activeChecklistTitle = commandContext.Cell.Value.ToString();

            WPRefOpenCommand.InvokeWithStateMgr(commandContext, activeChecklistTitle, null);
        }
    }
}

/*
 * Shows the message for messageId, then reverts the user's last change in Excel with events turned
 * off so the undo raises no event handlers; events come back when the scope is disposed.
 */
using System;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ExcelUndoHelper
    {
        public static void ShowErrorAndUndoChange(Excel._Application excelApp, MessageId messageId)
        {
            try
            {
                // The OK-only box blocks until dismissed, so the undo runs only after the user has
                // seen the message.
                ErrorHandler.DisplayMessageBox(messageId, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                using (var disableEvents = new ScopeExcelEnableEvents(excelApp, false))
                {
                    excelApp.Undo();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

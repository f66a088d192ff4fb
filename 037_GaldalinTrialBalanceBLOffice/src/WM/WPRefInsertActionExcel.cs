/*
 * Writes a workpaper reference into the active Excel selection. The constructor takes a general
 * command context but requires an Excel one. Insert rejects non-workpaper contexts, opens a
 * sheet-protection scope and aborts if the sheet cannot be unprotected. ReplaceCellContents then
 * writes the reference with a leading apostrophe so Excel keeps it as text; non-trial-balance
 * workpapers also get fixed formatting. Any failure during the write is traced and rethrown as a
 * Tickmark_CannotInsert message shown over the parent window.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using System;
using System.Windows.Forms;
using WindowsFormsOffice = System.Windows.Forms.IWin32Window;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    public class WPRefInsertActionExcel
    {
        private readonly ICommandContextExcel _commandContext;
        private readonly WindowsFormsOffice _parent;

        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        public WPRefInsertActionExcel(ICommandContext commandContext, WindowsFormsOffice parent)
        {
            // The as-cast yields null for a null or non-Excel context, so the check below reports
            // both as an ArgumentException at construction time.
            _commandContext = commandContext as ICommandContextExcel;
            _parent = parent;

            if (_commandContext == null)
            {
                throw new System.ArgumentException("ICommandContextExcel required", "commandContext");
            }
        }

        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        public void Insert(string wpIndex)
        {
            if (!_commandContext.IsWorkpaper)
            {
                throw new ErrorMessageException(MessageId.WorkpaperRef_CannotInsert);
            }

            ProtectionStatus status;
            using (new ScopeExcelSheetProtection(_commandContext.Sheet, _commandContext.IsEnhancedReport, true, out status))
            {
                // Stopping here means no cell is touched when protection cannot be lifted.
                if (status == ProtectionStatus.ProtectedCannotUnprotect)
                {
                    throw new ErrorMessageException(MessageId.Tickmark_FileMustBeUnprotectedToInsert, MsgBoxStyle.Critical, _parent);
                }
                ReplaceCellContents(wpIndex);
            }
        }

        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        private void ReplaceCellContents(string wpIndex)
        {
            try
            {
                using (new ScopeExcelScreenUpdating(_commandContext.ExcelApp, false))
                {
                    // Trial-balance workpapers write through Value2 to the whole Selection and get
                    // no formatting. For example, a three-cell selection receives the reference in
                    // all three cells. Other workpapers write only to ActiveCell.
                    if (_commandContext.Workpaper.IsTrialBalance)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)_commandContext.ExcelApp.Selection).Value2 = "'" + wpIndex;
                    }
                    else
                    {
                        // Set Cell Value
                        Microsoft.Office.Interop.Excel.Range activeCell = _commandContext.ExcelApp.ActiveCell;
                        // The apostrophe prefix keeps references such as "1.2" or "3-4" as literal
                        // text rather than letting Excel convert them to numbers or dates.
                        activeCell.Value = "'" + wpIndex;
                        // Format Cell
                        ExceptionDiscard.Ignore(() => activeCell.NumberFormat = "General");
                        ExceptionDiscard.Ignore(() => activeCell.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Blue));
                        ExceptionDiscard.Ignore(() => activeCell.Font.SetBoldSafely(true));
                        ExceptionDiscard.Ignore(() => activeCell.Font.Size = 8);
                        ExceptionDiscard.Ignore(() => activeCell.Font.Name = "Arial");
                    }
                }
            }
            catch (Exception exc)
            {
                // The catch covers the value write and the screen-updating scope; the original
                // exception is traced, then replaced by a user-facing message.
                GaldalinTrace.WriteException(exc);
                throw new ErrorMessageException(MessageId.Tickmark_CannotInsert, MsgBoxStyle.Critical, _parent);
            }
        }
    }
}

/*
 * Starts a drill-down from the TB links selected in Word or Excel. Each public Invoke wraps a
 * private routine in TBStateMgr.Run under TBProcess.DrillDown. The routine checks preconditions,
 * throwing ErrorMessageException at the first failure, then gathers field-code text from the
 * selection into one string for TBLinkDrillDownOrchestrator.Run. Word reads codes from the
 * selected fields, and Excel reads cell formulas across every area of the selection with Excel
 * events switched off. In both, codes containing "Account[Account]" or "Description[Description]"
 * are skipped, and every catch block rethrows the exception unchanged.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Microsoft.VisualBasic;
using Field = Microsoft.Office.Interop.Word.Field;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class TBLinkDrillDownCommandOffice
    {
        public static bool Invoke(ICommandContextWord commandContext)
        {
            try
            {
                TBStateMgr.Run(commandContext, TBProcess.DrillDown, () => { InvokeInternal(commandContext); });
                // True is returned only when the state-managed run finishes without throwing;
                // otherwise the exception propagates.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void InvokeInternal(ICommandContextWord commandContext)
        {
            try
            {
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ErrOperationOnlyAvailableInEngagement);

                if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
                    throw new ErrorMessageException(MessageId.ErrForceReinsertTBCannotBeBlank);

                if (commandContext.Workpaper.IsInTrashOrConflict)
                    throw new ErrorMessageException(MessageId.ErrWPIsConflictOrTrash, MsgBoxStyle.Critical);

                if (!LicenseEntityQueries.HasTBLicense())
                    throw new ErrorMessageException(MessageId.ErrNoLicense);

                // A selection with no Word fields fails here, so the loop below always sees at
                // least one field.
                if (!(commandContext.WordApp.Selection.Fields.Count > 0))
                    throw new ErrorMessageException(MessageId.ErrSelectionHasNoField, MsgBoxStyle.Critical);

                var fieldCodes = string.Empty;

                //Get the field codes...
                foreach (Field field in commandContext.WordApp.Selection.Fields)
                {
                    // Each field's code text is cut with FindAfter("\\&") and then
                    // FindBefore("\\*"), and the result is trimmed.
                    var fieldCode = Convert.ToString(field.Code.Text).FindAfter("\\&");
                    fieldCode = fieldCode.FindBefore("\\*").Trim();
                    if (fieldCode.Contains("Account[Account]") || fieldCode.Contains("Description[Description]"))
                        continue;

                    // Codes are appended with no separator, so kept codes "A" and "B" give "AB".
                    // If every field is skipped, an empty string is passed on.
                    fieldCodes += fieldCode;
                }

                var drillDownOrchestrator = new TBLinkDrillDownOrchestrator(commandContext);
                drillDownOrchestrator.Run(fieldCodes);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Invoke(ICommandContextExcel commandContext)
        {
            try
            {
                TBStateMgr.Run(commandContext, TBProcess.DrillDown, () => { InvokeInternal(commandContext); });
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void InvokeInternal(ICommandContextExcel commandContext)
        {
            try
            {
                // A document that is not a workpaper is reported with ErrDatabaseCorrupt.
                if (!commandContext.IsWorkpaper)
                    throw new ErrorMessageException(MessageId.ErrDatabaseCorrupt);

                if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
                    throw new ErrorMessageException(MessageId.ErrForceReinsertTBCannotBeBlank);

                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ErrOperationOnlyAvailableInEngagement);

                // Drill-down from the trial balance workpaper itself is refused.
                if (commandContext.Workpaper.IsTrialBalance)
                    throw new ErrorMessageException(MessageId.ErrTBLinkFromWpOnly);

                string selectedFieldCodes = null;

                // The events scope is disposed when this block exits, including when the
                // empty-selection check below throws.
                using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.Revert))
                {
                    // A multi-area selection such as B2:C3,E5 is visited area by area.
                    foreach (Range area in ((Range) commandContext.ExcelApp.Selection).Areas)
                    {
                        // Example: for area B2:D4, Row is 2 and Rows.Count is 3, giving lastRow 4.
                        // Column is 2 and Columns.Count is 3, giving lastCol 4, so nine cells are
                        // read.
                        var firsRow = area.Row;
                        var lastRow = firsRow + area.Rows.Count - 1;
                        var firsCol = area.Column;
                        var lastCol = firsCol + area.Columns.Count - 1;


                        for (var row = firsRow; row <= lastRow; row++)
                        for (var col = firsCol; col <= lastCol; col++)
                        {
                            // Cells are read row by row, left to right within each row, and the
                            // Formula property is read through dynamic.
                            string fieldCode = ((dynamic) commandContext.ExcelApp.Cells[row, col]).Formula.Trim();
                            if (fieldCode.Contains("Account[Account]") || fieldCode.Contains("Description[Description]"))
                                continue;

                            // The variable starts as null, but concatenation treats null as empty.
                            // So formulas "=X" and "=Y" give " =X =Y".
                            selectedFieldCodes += " " + fieldCode;
                        }
                    }

                    // An empty cell's formula is an empty string, so a selection of only blank
                    // cells builds a string of spaces. That string, like null when every cell was
                    // skipped, fails this check.
                    if (selectedFieldCodes == null || selectedFieldCodes.Trim().Length == 0)
                        throw new ErrorMessageException(MessageId.ErrSelectionShouldContainCellsWithTBLink);
                }

                var drillDownOrchestrator = new TBLinkDrillDownOrchestrator(commandContext);
                drillDownOrchestrator.Run(selectedFieldCodes);
            }

            catch (Exception)
            {
                throw;
            }
        }
    }
}

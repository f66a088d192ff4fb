/*
 * Runs an Excel spell check over the visible cells of the current sheet and reports completion in
 * a message box. The check runs inside a sheet-unprotection scope. If unprotection fails, a
 * message says the check cannot proceed and no spell check runs. Any exception is swallowed, so
 * the command never fails to its caller.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.CSharp.RuntimeBinder;


namespace Galdalin.TrialBalance.Commands.Office.WM
{

    public class SpellCheckCommandExcel
    {

        /// <summary>
        /// This static list is created empty by the static constructor and is shared by all callers
        /// in the process.
        /// </summary>
        private static readonly List<string> WorkpapersWithNoSystemProtectionRepaired;

        static SpellCheckCommandExcel()
        {
            WorkpapersWithNoSystemProtectionRepaired = new List<string>();
        }

        public static void Invoke(ICommandContextExcel commandContext)
        {
            try
            {
                ProtectionStatus sheetProtStatus;
                using (ScopeExcelSheetProtection scopedSheetUnprotection = new ScopeExcelSheetProtection(commandContext.Sheet, commandContext.IsEnhancedReport, false, out sheetProtStatus))
                {
                    if (sheetProtStatus != ProtectionStatus.Failure)
                    {
                        //get the visible cells on this sheet
                        Range currentRegion = commandContext.Sheet.Cells.GetSpecialCellsSafely(XlCellType.xlCellTypeVisible);

                        //do a spell check of that whole region on this sheet
                        currentRegion.CheckSpelling(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        // The completion message appears only after CheckSpelling returns.
                        AppMessageBox.Show(Localizer.GetMessage(MessageId.ExcelFinishedSpellCheck), Localizer.GetMessage(MessageId.ExcelFinishedSpellCheckTitle), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                    }
                    else
                    {
                        // This message is shown when the sheet could not be unprotected, and no
                        // spell check runs.
                        AppMessageBox.Show(Localizer.GetMessage(MessageId.UnableToProceedWithSpellCheck), Localizer.GetMessage(MessageId.ExcelFinishedSpellCheckTitle), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

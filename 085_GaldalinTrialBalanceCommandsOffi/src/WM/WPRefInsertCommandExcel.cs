/*
 * Starts the nonmodal workpaper-reference insert for Excel. The context is validated while
 * ScopeExcelEnableEvents is in effect. WPRefInsertCommand then receives InvokeInsert as the
 * callback that performs the insert for a given workpaper index and parent window.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Factories;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.CommonLibrary.Office.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    // Immutable
    public static class WPRefInsertCommandExcel
    {
        public static void InvokeNonmodal(BL.Office.ICommandContextExcel commandContext)
        {
            Excel._Application application = commandContext.ExcelApp;
            using (var excelAppState = new ScopeExcelEnableEvents(application))
            {
                WPRefInsertValidationExcel.Validate(commandContext);

                WPRefInsertCommand.InvokeNonmodal(commandContext, 0, null, InvokeInsert);
            }
        }

        private static void InvokeInsert(string wpIndex, IWin32Window parent)
        {
            BL.Office.ICommandContextExcel context = null;
            try
            {
                // The callback does not use the original context; it builds a new one from the
                // in-process Excel application, so it validates that new context again before
                // inserting.
                context = BL.Office.CommandContextExcel.CreateInstance(ExcelInProcGlobals.ExcelApp,
                    CommandOrigin.Ribbon, CommandId.WpInsertRef);
                WPRefInsertValidationExcel.Validate(context);
                var wpRefInsert = new WPRefInsertActionExcel(context, parent);
                wpRefInsert.Insert(wpIndex);
            }
            catch
            {
                throw;
            }
        }
    }
}

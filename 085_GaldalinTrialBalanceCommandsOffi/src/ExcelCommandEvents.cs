/*
 * Static handlers for Excel print, print preview and share-workbook commands, each wrapped in a
 * FunctionTimer. OnPrintPreview sets the shared BeforePrintFromPreview flag, which
 * WorkbookBeforePrint in ExcelApplicationEvents reads and then resets.
 */
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office
{
    public static class ExcelCommandEvents
    {
        public static void OnPrint()
        {
            try
            {
                using (new FunctionTimer())
                { }
            }
            catch
            {
                throw;
            }
        }

        public static void OnPrintFromMenu()
        {
            try
            {
                using (new FunctionTimer())
                { }
            }
            catch
            {
                throw;
            }
        }

        public static void OnPrintPreview()
        {
            try
            {
                // WorkbookBeforePrint reads this flag to skip the refresh-before-print message
                // when auto refresh on print is off, and clears it in its finally block, so it
                // affects only the next print.
                using (new FunctionTimer())
                {
                    // Fine-tune print functionality:
                    ExcelCommandBarHelper.BeforePrintFromPreview = true;
                }
            }
            catch
            {
                throw;
            }
        }

        public static void OnShareWorkbook(ICommandContextExcel commandContext, ref bool cancelDefault)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // Files that are not workpapers leave cancelDefault as it was.
                    if (commandContext.IsWorkpaper)
                    {
                        // cancelDefault is a ref parameter, so setting it before the throw leaves
                        // the caller holding true even though the method exits by exception.
                        cancelDefault = true;
                        throw new ErrorMessageException(MessageId.CommandOnThisFileNotAllowed, Microsoft.VisualBasic.MsgBoxStyle.Critical);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}

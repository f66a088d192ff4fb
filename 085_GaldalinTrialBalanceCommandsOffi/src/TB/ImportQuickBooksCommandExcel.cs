// ImportQuickBooksCommandExcel: run by 057's ExcelVbaFacade.ImportFromQuickBook (CommandId.ImportQuickBooks), the macro
// 037's ExcelCommandBarHelper gives the "Import Excel QuickBooks Data" and "Copy QuickBooks to Clipboard" menu items;
// declared nowhere in the tree. It finds the QuickBooks report's layout on the active sheet (037's
// QuickBooksImportHelper), refuses a sheet that is not one (MessageId.ExcelWorkbookNotQuickBookTBReport), and has
// QuickBooksCopyToClipboardCommandExcel reformat the data and copy it, then says so (MessageId.ExcelQuickBookDataReformatted).
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.TB;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class ImportQuickBooksCommandExcel
    {
        public static void Invoke(ICommandContextExcel commandContext)
        {
            var qbCoord = QuickBooksImportHelper.GetQuikBookDataRow(commandContext.ExcelApp);
            if (!QuickBooksImportHelper.IsValidQuickBookFile(qbCoord))
                throw new ErrorMessageException(MessageId.ExcelWorkbookNotQuickBookTBReport);
            QuickBooksCopyToClipboardCommandExcel.Invoke(commandContext, qbCoord);
            ErrorHandler.DisplayMessageBox(MessageId.ExcelQuickBookDataReformatted);
        }
    }
}

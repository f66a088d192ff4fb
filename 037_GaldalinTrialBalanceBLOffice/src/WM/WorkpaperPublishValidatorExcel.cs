/*
 * Decides whether an Excel workpaper publish command can run, and makes the workbook and sheet
 * writable as part of that check.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office.WM
{
	public class WorkpaperPublishValidatorExcel
	{
		public static bool ValidateCommand(ICommandContextExcel commandContext)
		{
			// A missing binder GUID rejects the command silently, with no error message.
			if (EntityGuid.IsNullOrEmtpy(commandContext.BinderGuid))
				return false;

			if (commandContext.AvailableOnlyInEngagement)
			{
				throw new ErrorMessageException(MessageId.PublishAvailableOnlyInEngagement);
			}

		    // make the workbook writeble
            if (!ExcelProtection.UnprotectWorkbookIfNeeded(commandContext))
		        throw new ErrorMessageException(MessageId.ErrorUnprotectingWorkbook, MsgBoxStyle.Critical);

            // make the sheet writeble
            if (!ExcelProtection.UnprotectWorksheetIfNeeded(commandContext.Workbook, true))
                throw new ErrorMessageException(MessageId.ErrorUnprotectingWorkbook, MsgBoxStyle.Critical);

            // Reaching here means both unprotect calls succeeded, and this method does not protect
            // them again.
            return true;
		}
	}
}

/*
 * Before a pasted trial balance is imported, checks that a workbook is open, that the command's
 * AvailableOnlyInEngagement flag is not set, and that the clipboard holds usable text. The
 * clipboard text is pasted into a temporary workbook and the pasted selection copied again, so
 * Excel rewrites the clipboard. The refreshed text then goes through the accounts-page input
 * validator. Any failed check throws ErrorMessageException.
 */
namespace Galdalin.TrialBalance.BL.Office.TB
{
    using System;
    using Galdalin.CommonLibrary.ServiceAspects.LoggingTrace;
    using Galdalin.TrialBalance.BL.Import;
    using Galdalin.TrialBalance.BL.Office.Excel;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Infrastructure.Helpers;
    using Microsoft.Office.Interop.Excel;
    using Galdalin.CommonLibrary.Office.Excel;
    using Microsoft.VisualBasic;

	/// <summary>
	/// class for Validation
	/// </summary>
	public class ImportPasteTrialBalanceValidationExcel
	{
		/// <summary>
		/// Method Validate
		/// </summary>
		/// <param name="commandContext">The Command context</param>
		/// <exception cref="ErrorMessageException"></exception>
		[FunctionTrace]
		public static void Validate([TraceArguments] ICommandContextExcel commandContext)
		{
			if (commandContext.Workbook == null)
			{
				throw new ErrorMessageException(MessageId.MSG35A_NO_WORKBOOK_OPEN);
			}

			if (commandContext.AvailableOnlyInEngagement)
			{
				throw new ErrorMessageException(MessageId.MSG2070_FUNCTION_NOT_FOR_FIRM);
			}

			// Order matters: the paste and copy run only when text is present, and the format
			// check reads the clipboard content that the re-copy produced.
			if (!HasTextInClipboard(commandContext.ExcelApp)
				|| !SanitizeViaPasteAndCopy(commandContext)
				|| !ValidateClipboardFormat())
			{
				throw new ErrorMessageException(MessageId.MSG665_INVALID_CLIPBOARD_FORMAT);
			}
		}

		private static bool HasTextInClipboard(_Application excelApp)
		{
			try
			{
				// Any COM error while reading the formats counts as no text.
				return ExcelClipboardFormats.ContainsFormat(excelApp.ClipboardFormats as Array, XlClipboardFormat.xlClipboardFormatText);
			}
			catch
			{
				return false;
			}
		}

		private static bool ValidateClipboardFormat()
		{
			int rowCount;
			int columnCount;
			// The row and column counts are discarded; only the pass or fail result is used.
			return AccountsPageInputValidator.ValidateInputText(EnhancedClipboardHelper.GetText(), out rowCount, out columnCount);
		}

		private static bool SanitizeViaPasteAndCopy(ICommandContextExcel commandContext)
		{
			var success = false;
			var excelApp = commandContext.ExcelApp;
			// Alerts, events and screen updating stay off only for the paste and copy.
			using (new ScopeExcelDisplayAlerts(excelApp, false))
			using (new ScopeExcelEnableEvents(excelApp, false))
			using (new ScopeExcelScreenUpdating(excelApp, false))
			{
				_Workbook tempWorkbook = null;
				try
				{
					tempWorkbook = excelApp.Workbooks.Add(Type.Missing);
					((dynamic)tempWorkbook.ActiveSheet).Paste();
					excelApp.CutCopyMode = 0;
					var range = excelApp.Selection as Range;
					if (range != null)
					{
						range.Copy();
						success = true;
					}
				}
				finally
				{
					// The temporary workbook is closed unsaved only while it is still the active
					// one; the command's sheet is reactivated even if the paste throws.
					if (tempWorkbook != null && tempWorkbook.Name == excelApp.ActiveWorkbook.Name)
					{
						excelApp.ActiveWindow.Close(false);
					}

					commandContext.Sheet.Activate();
				}
			}

			return success;
		}
	}
}
